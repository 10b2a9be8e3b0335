/*
 * Short keys for stored pet fields: nickname and birthday.
 */
using UnityEngine;

public class PET
{
	public const string NICKNAME = "n";
	public const string BIRTHDAY = "b";

}
