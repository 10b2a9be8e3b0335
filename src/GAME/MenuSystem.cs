/*
 * Declares an empty plain class, not an EcsSystem, with no members.
 */
using uFrame.ECS;
using UnityEngine;
using UnityEngine.UI;

namespace GAME
{
	public class MenuSystem
	{

	}
}
