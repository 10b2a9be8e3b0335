/*
 * Shows earned rewards one popup at a time. ShowReward queues an item and amount, and opens the
 * EarnDlg scene unless it is already showing. Each RewardShow that is enabled takes the head of
 * the queue, and its number-change handler fills the text and picks pet or item art. When the
 * EarnDlg scene unloads it reopens while entries remain, and rejoins a room if join_id is
 * positive. Get-type reward messages feed ShowReward.
 */
using uFrame.ECS;
using uFrame.Attributes;
using UnityEngine;
using System.Collections.Generic;

namespace GAME
{
    [uFrameIdentifier("6805e1f9-a038-4448-b34f-d2d512d2b42f"), uFrameForceRebuild(5)]
    public class EarnDlg : EarnDlgBase
    {
        /// <summary>
        /// items and numbers are parallel queues. Entries are added and removed in pairs, so the
        /// same index refers to one reward.
        /// </summary>
        private List<ItemType> items = new List<ItemType>();
        private List<int> numbers = new List<int>();

        /// <summary>
        /// Prevents a second EarnDlg scene from being opened while one is up. It is cleared on
        /// unload.
        /// </summary>
        private bool isShow;

        private static EarnDlg _Instance;

        public void ShowReward(ItemType item, int number)
        {
            items.Add(item);
            numbers.Add(number);
            if (!isShow)
            {
                this.SwitchScene("", "EarnDlg");
                isShow = true;
            }
            // Gaining lives closes the NotEnoughLifes page if it is current. Otherwise the page is
            // removed from history so navigating back does not return to it.
            if (item == ItemType.life)
            {
                if (UIAssistant.main.GetCurrentPage() == "NotEnoughLifes")
                {
                    UIAssistant.main.ShowPreviousPage();
                }
                else
                {
                    UIAssistant.main.history.Remove("NotEnoughLifes");
                }
            }
        }

        protected override void EarnDlgGetRewardMsgHandler(GetRewardMsg data)
        {
            switch (data.type)
            {
                case RewardType.GetYYY:
                case RewardType.GetYQS:
                case RewardType.GetWX:
                case RewardType.GetPYQ:
                case RewardType.GetMRQD:
                case RewardType.GetSC:
                case RewardType.GetDaily:
                    // param2 carries the item type and param carries the amount.
                    ShowReward((ItemType)data.param2, data.param);
                    break;
            }
        }

        protected override void EarnDlgRewardShowNumberChanged(RewardShow data, RewardShow group, PropertyChangedEvent<int> value)
        {
            // Seeds use thousands separators ("+12,000" for 12000 under an English culture). Pets
            // show the amount as weight in kilograms (公斤). Other items show "+" and the amount.
            switch (group.item)
            {
                case ItemType.seed:
                    group.numberText.text = string.Format("+{0:N0}", value.CurrentValue);
                    break;
                case ItemType.pet1:
                case ItemType.pet2:
                case ItemType.pet3:
                case ItemType.pet4:
                    group.numberText.text = value.CurrentValue + "公斤";
                    break;
                default:
                    group.numberText.text = "+" + value.CurrentValue;
                    break;
            }


            switch (group.item)
            {
                case ItemType.pet1:
                case ItemType.pet2:
                case ItemType.pet3:
                case ItemType.pet4:
                    // Pet types are indexed by their offset from pet1 into PET_NICKNAMES and pets,
                    // so those arrays follow the enum order.
                    int petIndex = group.item - ItemType.pet1;
                    group.itemText.text = CONST.PET_NICKNAMES[petIndex];
                    group.petImage.texture = group.pets[petIndex];
                    // The unused image is hidden by zero scale rather than deactivation.
                    group.petImage.transform.localScale = Vector3.one;
                    group.itemImage.transform.localScale = Vector3.zero;
                    break;

                default:
                    // Non-pet items are indexed from seed into ITEM_NAMES and icons.
                    int itemIndex = group.item - ItemType.seed;
                    group.itemText.text = CONST.ITEM_NAMES[itemIndex];
                    group.itemImage.sprite = group.icons[itemIndex];
                    group.itemImage.transform.localScale = Vector3.one;
                    group.petImage.transform.localScale = Vector3.zero;
                    break;
            }
        }

        protected override void EarnDlgRewardShowOnEnableHandler(EnableDispatcher data, RewardShow source)
        {
            // With an empty queue the popup keeps its previous values, but the sound still plays.
            if (items.Count > 0)
            {
                // item is assigned before number because the number-change handler reads
                // group.item to choose text and art.
                source.item = items[0];
                items.RemoveAt(0);
                source.number = numbers[0];
                numbers.RemoveAt(0);
            }

            AudioAssistant.Shot("Buy");
        }

        protected override void EarnDlgSceneUnloadedEventHandler(SceneUnloadedEvent data)
        {
            if (data.sceneName == "EarnDlg")
            {
                isShow = false;
                // Entries queued while the popup was closing open it again straight away.
                if (numbers.Count > 0)
                {
                    this.SwitchScene("", "EarnDlg");
                    isShow = true;
                }
                // PlayerPrefs.GetInt returns 0 for a missing key, so only a stored positive id
                // triggers the rejoin.
                if (PlayerPrefs.GetInt("join_id") > 0)
                {
                    MenuSceneSystem.Instance.RejoinRoom();
                }
            }
        }

        public EarnDlg()
        {
            EarnDlg.Instance = this;
        }

        public static EarnDlg Instance
        {
            get
            {
                return _Instance;
            }
            set
            {
                _Instance = value;
            }
        }
    }
}
