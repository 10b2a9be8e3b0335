/*
 * Key names for per-player flags: ready and two hinted markers.
 */
using UnityEngine;

public class PLAYER
{
	public const string READY = "ready";
	public const string WX_HINTED = "wh";
	public const string PYQ_HINTED = "ph";
}
