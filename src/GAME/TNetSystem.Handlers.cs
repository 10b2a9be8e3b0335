/*
 * Disconnects when the disconnect button is clicked. On a host change event, each networked object
 * component whose TNO is found calls FinalizeTransfer with the event's channel and the object's
 * own uid.
 */
using System;
using TNet;
using UnityEngine;
using UnityEngine.SceneManagement;
using uFrame.Systems;
using UnityEngine.UI;
using AnimationState = UnityEngine.AnimationState;
using Random = UnityEngine.Random;

namespace GAME
{
    public partial class TNetSystem
    {
        protected override void TNetSystemDisconnectButtonPointerClickHandler(uFrame.ECS.PointerClickDispatcher data, DisconnectButton source)
        {
            Disconnect();
        }
        protected override void TNetSystemTNObjectComponentHostChangedEventHandler(HostChangedEvent data, TNObjectComponent group)
        {
            TNObject tno = group.GetTNO();
            if (tno != null)
            {
                tno.FinalizeTransfer(data.channelID, tno.uid);
            }
        }
    }
}
