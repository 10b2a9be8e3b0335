/*
 * Runs the in-room scene. Push-to-talk voice buttons mute game audio while recording or playing.
 * Player panels fill from the room data by seat, invite controls share a room link and count
 * shares, and leave and give-up buttons send their commands. Mute saves the current volumes into
 * musicVolume and sfxVolume, so RestoreVolume can only bring back what the last effective Mute
 * saved. A JoinRoomMsg with a room id of zero or less sends the player from the face-to-face or
 * back-to-back scene to MenuScene.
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
    using System.Collections;
    using uFrame.IOC;
    using uFrame.Serialization;

    [uFrameIdentifier("321b661f-084b-4ada-8bbb-e6c012324929")]
    
    public class GameSceneSystem : GameSceneSystemBase {
        public float musicVolume;
        public float sfxVolume;

    #region Statics

        public GameSceneSystem() {
            Instance = this;
        }

        /// <summary>
        /// Singleton instance of the system
        /// </summary>
        private static GameSceneSystem _Instance;

        /// <summary>
        /// Provides access to the Singleton instance.
        /// </summary>
        public static GameSceneSystem Instance {
            get {
                return _Instance;
            }
            set {
                _Instance = value;
            }
        }
        
        /// <summary>
        /// Returns early when both volumes are already zero, so a second Mute in a row does not
        /// overwrite the saved levels with zeros.
        /// </summary>
        public void Mute()
        {
            if(AudioAssistant.main.musicVolume == 0f && AudioAssistant.main.sfxVolume == 0f) return;
            musicVolume = AudioAssistant.main.musicVolume;
            sfxVolume = AudioAssistant.main.sfxVolume;
            AudioAssistant.main.ChangeMusicVolume(0f);
            AudioAssistant.main.ChangeSFXVolume(0f);

        }

        public void RestoreVolume()
        {
            AudioAssistant.main.ChangeMusicVolume(this.musicVolume);
            AudioAssistant.main.ChangeSFXVolume(this.sfxVolume);
        }

        /// <summary>
        /// Recording starts only when the button is idle. RecordCoroutine is started by name, so
        /// the exit handler can stop it by the same name.
        /// </summary>
        protected override void GameSceneSystemVoiceButtonPointerDownHandler(PointerDownDispatcher data, VoiceButton source)
        {
            if(!source.isPlaying && !source.isRecording)
            {
                source.isRecording = true;
                source.StartCoroutine("RecordCoroutine");
            }
        }

        protected override void GameSceneSystemVoiceButtonPointerUpHandler(PointerUpDispatcher data, VoiceButton source)
        {
            source.isRecording = false;
        }

        /// <summary>
        /// Leaving the button while recording stops the recording coroutine. Volume comes back only
        /// when no playback is running, because playback keeps audio muted.
        /// </summary>
        protected override void GameSceneSystemVoiceButtonPointerExitHandler(PointerExitDispatcher data, VoiceButton source)
        {
            if(source.isRecording)
            {
                source.StopCoroutine("RecordCoroutine");
                source.isRecording = false;
                if(!source.isPlaying && !source.isRecording)
                {
                    RestoreVolume();
                }
            }
        }
        
        /// <summary>
        /// The button is disabled during playback. When playback ends, NextVoice is called rather
        /// than RestoreVolume.
        /// </summary>
        protected override void GameSceneSystemVoiceButtonIsPlayingChanged(VoiceButton data, VoiceButton group, PropertyChangedEvent<bool> value)
        {
            group.GetComponent<UI.Button>().interactable = !value.CurrentValue;
            if(value.CurrentValue)
            {
                Mute();
            }
            else
            {
                group.NextVoice();
            }
        }   

        protected override void GameSceneSystemVoiceButtonIsRecordingChanged(VoiceButton data, VoiceButton group, PropertyChangedEvent<bool> value)
        {
            group.transform.localScale = value.CurrentValue ? Vector3.one * 1.5f : Vector3.one;
            if(value.CurrentValue)
            {
                Mute();
            }
            else
            {
                group.NextVoice();
                group.countdownText.text = "";
            }
        }   

        protected override void GameSceneSystemVoiceEventHandler(VoiceEvent data)
        {
            AudioSource.PlayClipAtPoint(data.clip, Vector3.zero);
        }

        protected override void GameSceneSystemPlayerInfoPanelSeatChanged(PlayerInfoPanel data, PlayerInfoPanel group, PropertyChangedEvent<int> value)
        {
            // value.CurrentValue is the new seat and indexes JoinRoomMsg.infos directly, so each
            // seat number must lie inside that array.
            var item = GameSystem.Instance.JoinRoomMsg.infos[value.CurrentValue];
            group.userName = item.userName;
            group.headImg.url = item.headurl;
            group.nameText.text = item.nickname;
        }

        protected override void GameSceneSystemPlayerInfoPanelJoinRoomMsgHandler(JoinRoomMsg data, PlayerInfoPanel group)
        {
            if(data.roomID > 0)
            {
                // Assigns the seat back through its setter. If that raises the seat change, the
                // handler above reloads the panel from GameSystem's stored JoinRoomMsg.
                group.seat = group.seat; 
            }
            else
            {
                // If neither the face-to-face nor the back-to-back flag is set, no scene switch
                // happens.
                if(FaceToFaceSystem.isFaceToFace)
                {
                    this.SwitchScene("FaceToFaceScene", "MenuScene");
                }
                else if(BackToBackSystem.isBackToBack)
                {
                    this.SwitchScene("BackToBackScene", "MenuScene");
                }
            }
        }
        
        public void OnInviteButton(NormalButton button)
        {
            // The reward type is sent as the decimal string of RewardType.GetWX, which is the form
            // FXDlg.OnWXShareOK parses.
            var rewardType = ((int)RewardType.GetWX).ToString();
            var name = UserSystem.me.customData.Query(DB.NICKNAME, "");
            // The link carries the server read from the PlayerPrefs key ext_address and the
            // current room id as query parameters.
            var server = PlayerPrefs.GetString("ext_address");
            var number = GameSystem.Instance.JoinRoomMsg.roomID.ToString();
            var jc = new UnityEngine.AndroidJavaClass("com.unity3d.player.UnityPlayer");
            var jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("shareUrl", (int)WXReqScene.WXSceneSession, string.Format("http://match.game.example/share.html?server={0}&room={1}", server, number), string.Format("{0} 邀请你一起玩\n《消消食神大战》", name), "在浏览器中打开链接，可直接进入好友场", rewardType);
        }

        protected override void GameSceneSystemRoomLevelMaskCreated(RoomLevelMask data, RoomLevelMask group)
        {
             // An Equal mask survives only on its own level and a NotEqual mask only on other
             // levels. For example, with Friend selected, an Equal mask for Friend stays and a
             // NotEqual mask for Friend is destroyed.
             if(group.comparer == Comparer.Equal && MenuSceneSystem.Instance.selectedLevel != group.level)
             {
                Destroy(group.gameObject);
             }
             else if(group.comparer == Comparer.NotEqual && MenuSceneSystem.Instance.selectedLevel == group.level)
             {
                Destroy(group.gameObject);
             }
        }

        public void OnLeaveRoomButton(NormalButton button)
        {
            // Clearing rejoinID first also deletes the stored rejoin key, so GameSystem's rejoin
            // check on scene load no longer passes for this room.
            GameSystem.rejoinID = 0;
            CmdSystem.SendCmd(CustomPacketEnum.LeaveRoomCmd, () =>
            {
                return new LeaveRoomCmd();
            });
        }

        protected override void GameSceneSystemInviteButtonOnEnableHandler(EnableDispatcher data, InviteButton source)
        {
            // The share count restarts at zero each time the button is enabled. Each ShareEvent
            // adds one, such as the one FXDlg publishes after a share.
            source.invited = 0;
        }
        
        protected override void GameSceneSystemInviteButtonShareEventHandler(ShareEvent data, InviteButton group)
        {
            group.invited++;
        }

        protected override void GameSceneSystemInviteButtonInvitedChanged(InviteButton data, InviteButton group, PropertyChangedEvent<int> value)
        {
            if(group.invited > 0)
            {
                group.tipText.text = string.Format("你邀请了 <color=#FF0000>{0}</color> 位好友", group.invited);
            }
        }
        
        protected override void GameSceneSystemInviteButtonFixedUpdateHandler(InviteButton group)
        {
            // The button is shown only while TNetSystem.players is empty. Comparing against the
            // previous activeSelf changes the tip text only on a transition: once when a player
            // arrives and the button hides, and once when they leave and it reappears.
            var old = group.gameObject.activeSelf;
            group.gameObject.SetActive(TNetSystem.players.Length == 0);
            if(old && !group.gameObject.activeSelf)
            {
                group.tipText.text = "等待好友开始";
            }
            else if(!old && group.gameObject.activeSelf)
            {
                group.tipText.text = "好友已经离开";
            }
        }

        public void OnGiveupButton(NormalButton button)
        {
            // The give-up command is sent only after the player confirms the tip, with multiple
            // fixed at 1.
            TipDlg.ShowTip("你确定要认输吗？", () =>
            {
                CmdSystem.SendCmd(CustomPacketEnum.EndGameCmd, () =>
                {
                    return new EndGameCmd
                    {
                        type = EndGameEnum.Giveup,
                        multiple = 1,
                    };
                });
            });
        }
    #endregion
    }
}
