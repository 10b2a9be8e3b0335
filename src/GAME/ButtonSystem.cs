/*
 * Declares ButtonSystem, a class in the GAME namespace with no members and no base type.
 */
using UnityEngine;
#region Namespaces

using UniRx;
using uFrame.Kernel;
using uFrame.Attributes;
using uFrame.IOC;
using uFrame.ECS;
using uFrame.Multiplayer; 
#endregion

namespace GAME
{
    public class ButtonSystem
    {
        
    }
}
