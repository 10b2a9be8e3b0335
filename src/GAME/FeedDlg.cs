/*
 * Drives the feeding dialog. It shows the fight pet's icon and weight, tells how much weight is
 * missing for the selected room level, and sends a FeedPetCmd when a food button is clicked and
 * the player can pay. The pet panel is refreshed on enable and on each UpdatePetsMsg. It closes
 * through ShowPreviousPage once the pet reaches the level's minimum.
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

    [uFrameIdentifier("2042430f-8462-4ad0-85a2-565b7087fe29")]
    
    public class FeedDlg : FeedDlgBase {
        public FeedDlg() {
            Instance = this;
        }

        /// <summary>
        /// Singleton instance of the dialog
        /// </summary>
        private static FeedDlg _Instance;

        public static FeedDlg Instance {
            get {
                return _Instance;
            }
            set {
                _Instance = value;
            }
        }

        /// <summary>
        /// With no fight pet the panel is left as it is. Example: with min 100 and quantity 70 it
        /// shows 70 and a tip asking for 30 more. A quantity of 100 or more leaves the dialog
        /// instead.
        /// </summary>
        private void UpdateFightPet(FightPetInfo group)
        {
            var item = UserSystem.Instance.GetFightPet();
            if(item == null) return;

            var level = MenuSceneSystem.Instance.selectedLevel;
            // selectedLevel is cast to int to index MIN_WEIGHT, so every RoomLevel value needs an
            // entry.
            var min = CONST.MIN_WEIGHT[(int)level];

            if(item.quantity >= min)
            {
                UIAssistant.main.ShowPreviousPage();
                return;
            }

            group.weightText.text = item.quantity.ToString();
            group.tipText.text = string.Format("<color=#FF0000>{0}</color>还需要增重<color=#FF0000>{1}</color>公斤才能进入{2}场", item.showName, min - item.quantity, GlobalFunc.GetLevelName(level));
        }


        /// <summary>
        /// With no fight pet the icon keeps its current texture.
        /// </summary>
        protected override void FeedDlgFightPetIconOnEnableHandler(EnableDispatcher data, FightPetIcon source)
        {
            var item = UserSystem.Instance.GetFightPet();
            if(item == null) return;
            // The loaded asset must be a Texture. Any other type makes the as-cast yield
            // null.
            source.GetComponent<UI.RawImage>().texture = Resources.Load("Pets/" + PetDlg.GetPetIcon(item.name)) as Texture;
        }

        protected override void FeedDlgFightPetInfoOnEnableHandler(EnableDispatcher data, FightPetInfo source)
        {
            UpdateFightPet(source);
        }

        /// <summary>
        /// Runs after each pets update, so a feed that lifts the pet to the minimum closes the
        /// dialog.
        /// </summary>
        protected override void FeedDlgFightPetInfoUpdatePetsMsgHandler(UpdatePetsMsg data, FightPetInfo group)
        {
             UpdateFightPet(group);
        }
        
        /// <summary>
        /// Keeps the food label and price in step with the option index.
        /// </summary>
        protected override void FeedDlgFeedPetButtonIndexChanged(FeedPetButton data, FeedPetButton group, PropertyChangedEvent<int> value)
        {
            group.ShowPrice();       
        }   

        protected override void FeedDlgFeedPetButtonPointerClickHandler(PointerClickDispatcher data, FeedPetButton source)
        {
            // DB.SEED is the coin balance, checked here against the price shown on the button.
            // When the balance is short, the tip's callback opens the Store page on tab 0.
            if(UserSystem.me.customData.QueryInt(DB.SEED, 0) < source.foodPrice.number)
            {
                TipDlg.ShowTip("你的金币不足哦，快去充值吧。", () =>
                {
                    DlgSystem.Instance.defaultIndex = 0;
                    UIAssistant.main.ShowPage("Store");
                });
                return;
            }

            // The command is built by a factory. The id comes from the DB.FIGHT_PET value and index picks
            // the food option.
            CmdSystem.SendCmd(CustomPacketEnum.FeedPetCmd, () =>
            {
                return new FeedPetCmd
                {
                    id = UserSystem.me.customData.QueryInt(DB.FIGHT_PET, 0),
                    index = source.index,
                };
            });
        }
    }
}
