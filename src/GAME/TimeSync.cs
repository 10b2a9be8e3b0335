/*
 * Keeps the session's remaining time in step across peers. The host sends its timeLeft at most
 * once per second. Every other peer overwrites its own value on receipt, without the tolerance
 * that FaceToFace.SyncTime applies.
 */
using UnityEngine;
using UniRx;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.Core;
using uFrame.Attributes;
using UnityEngine.EventSystems;
using uFrame.ECS;
using TNet;

namespace GAME
{
    [ComponentId(53)]
    [uFrameIdentifier("dbe29611-36e3-4a79-ab0a-3a54a8430fd8")]
    public class TimeSync : EcsComponent
    {
        float nextSyncTime;
        [RFC]
        public void SyncTime(float time)
        {
            SessionAssistant.main.timeLeft = time;
        }

        void FixedUpdate()
        {
            if (TNetSystem.isHosting && Time.time > nextSyncTime)
            {
                this.GetTNO().Send("SyncTime", TNet.Target.Others, SessionAssistant.main.timeLeft);
                nextSyncTime = Time.time + 1;
            }

        }

        #region Component

        public override int ComponentId
        {
            get
            {
                return 53;
            }
        }
        

        #endregion
    }

}
