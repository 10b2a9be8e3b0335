/*
 * Fills the player info popup from a PlayerInfo chosen by the button that opened it. That is
 * either the local player's profile, read from stored custom data, or another player's entry in
 * the room's JoinRoomMsg, found by seat. The button sets playerInfo before showing InfoDlg and the
 * panel's enable handler reads it, so the page must be opened through one of these buttons.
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

    [uFrameIdentifier("56a6aaad-2e07-4adc-a57d-857ba73b70ea")]
    
    public class InfoDlg : InfoDlgBase {
        private PlayerInfo playerInfo;

    #region Statics
    #endregion
        public InfoDlg() {
            Instance = this;
        }

        /// <summary>
        /// Singleton instance of the dialog
        /// </summary>
        private static InfoDlg _Instance;

        public static InfoDlg Instance {
            get {
                return _Instance;
            }
            set {
                _Instance = value;
            }
        }

        protected override void InfoDlgPopupInfoPanelOnEnableHandler(EnableDispatcher data, PopupInfoPanel source)
        {
            source.headImg.url = playerInfo.headurl;
            source.nameText.text = playerInfo.nickname;
            // Gender values other than male or female show the unknown label.
            source.genderText.text = string.Format("性别: {0}", playerInfo.gender == GenderEnum.Male ? "帅哥" : playerInfo.gender == GenderEnum.Female ? "美女" : "未知");
            source.petText.text = string.Format("宠物: {0}({1})", playerInfo.petNickName, PetDlg.GetRawName(playerInfo.pet));
            source.weightText.text = playerInfo.weight.ToString();
        }

        public void OnMyInfoButton(NormalButton button)
        {
            var me = UserSystem.me;
            playerInfo = new PlayerInfo();
            playerInfo.nickname = me.customData.Query(DB.NICKNAME, "");
            playerInfo.headurl = me.customData.Query(DB.HEADURL, "");
            playerInfo.gender = (GenderEnum)me.customData.QueryInt(DB.GENDER, 0);
            var item = UserSystem.Instance.GetFightPet();
            // Without a fight pet, the pet name, pet nickname and weight keep their defaults.
            if(item != null)
            {
                playerInfo.pet = item.name;
                playerInfo.petNickName = item.showName;
                // Weight is taken from DB.SEED, the same value FeedDlg compares with food prices.
                playerInfo.weight = me.customData.QueryInt(DB.SEED, 0);
            }
            UIAssistant.main.ShowPage("InfoDlg");
        }

        public void OnPlayerInfoButton(NormalButton button)
        {
            // The panel's seat indexes JoinRoomMsg.infos, so it must lie within that array.
            playerInfo = GameSystem.Instance.JoinRoomMsg.infos[button.GetComponent<PlayerInfoPanel>().seat];
            UIAssistant.main.ShowPage("InfoDlg");
        }
    }
}
