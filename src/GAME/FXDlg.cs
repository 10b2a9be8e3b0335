/*
 * Handles the share flow. A share button passes its integer settings to the Android activity's
 * shareUrl method. A share confirmation becomes a GetRewardCmd, or, while offline, is kept in
 * needRewardType until the next login message replays it.
 */
namespace GAME {
    using UnityEngine;
    using UI = UnityEngine.UI;
    using uFrame.ECS;
    using uFrame.Attributes;
    using uFrame.Kernel;
    using UniRx;
    using Berry.Utils;
    using DG.Tweening;
    using uFrame.IOC;
    using uFrame.Serialization;

    [uFrameIdentifier("98d98e90-ddf8-4107-acb9-6fa3cfb5128a")]
    
    public class FXDlg : FXDlgBase {
        public FXDlg() {
            Instance = this;
        }

        [HideInInspector]
        public string needRewardType = string.Empty;

        private static FXDlg _Instance;

        public static FXDlg Instance {
            get {
                return _Instance;
            }
            set {
                _Instance = value;
            }
        }

        /// <summary>
        /// rewardType must be a decimal integer string naming a RewardType value, because int.Parse
        /// throws on anything else. ShareEvent is published whether the command was sent or
        /// deferred.
        /// </summary>
        public void OnWXShareOK(string rewardType)
        {
            if (TNetSystem.isConnected)
            {
                CmdSystem.SendCmd(CustomPacketEnum.GetRewardCmd, () =>
                {
                    return new GetRewardCmd
                    {
                        type = (RewardType)int.Parse(rewardType),
                    };
                });
            }
            else
            {
                // Only one deferred reward is kept, so a second offline share overwrites the
                // first.
                needRewardType = rewardType;
            }
            Publish(new ShareEvent());
        }

        public void OnShareButton(NormalButton button)
        {
            var name = UserSystem.me.customData.Query(DB.NICKNAME, "");
            using var jc = new UnityEngine.AndroidJavaClass("com.unity3d.player.UnityPlayer");
            using var jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            // ints[0] goes in as the first int argument and ints[1] as the reward-type string, in
            // the same argument order that GameSceneSystem.OnInviteButton uses.
            jo.Call("shareUrl", button.ints[0], "http://match.game.example/share.html", string.Format("{0} 邀请你一起玩\n《消消食神大战》", name), "", button.ints[1].ToString());
        }

        protected override void FXDlgLoginMsgHandler(LoginMsg data)
        {
            if (!string.IsNullOrEmpty(needRewardType))
            {
                OnWXShareOK(needRewardType);
                needRewardType = string.Empty;
            }
        }
    }
}
