/*
 * Turns dialog messages and button clicks into UI changes. Reward-query messages open their dialog
 * page and are kept in the static GetRewardMsg. Reward buttons send GetRewardCmd with a click
 * sound, and ShowDlgMsg shows or hides a named page. Click-once buttons disable themselves when
 * clicked and re-enable on the next enable. Tabs show the panel matching the shared defaultIndex.
 */
using uFrame.ECS;
using uFrame.Attributes;
using UnityEngine.UI;
using UnityEngine;

namespace GAME
{
    [uFrameIdentifier("f1bfaf5b-ce10-47ca-9424-67a6b85315c4"), uFrameForceRebuild(6)]
    public class DlgSystem : DlgSystemBase
    {
        /// <summary>
        /// One index is shared by every NormalTab. It keeps the last clicked tab across later
        /// enables.
        /// </summary>
        public int defaultIndex = 0;
        /// <summary>
        /// Overwritten by every reward message, including types that open no page.
        /// </summary>
        public static GetRewardMsg GetRewardMsg;
        private static DlgSystem _Instance;

        protected override void DlgSystemGetRewardMsgHandler(GetRewardMsg data)
        {
            Debug.LogFormat("GetRewardMsg {0} {1} {2}", data.type, data.param, data.param2);
            GetRewardMsg = data;

            // Only the three Query types open a page; other reward types are stored and nothing
            // else happens here.
            switch (data.type)
            {
                case RewardType.QueryYQS:
                    UIAssistant.main.ShowPage("YQSDlg");
                    break;

                case RewardType.QueryYYY:
                    UIAssistant.main.ShowPage("YYYDlg");
                    break;

                case RewardType.QueryMRQD:
                    UIAssistant.main.ShowPage("MRQDDlg");
                    break;
            }
        }

        protected override void DlgSystemGetRewardButtonPointerClickHandler(PointerClickDispatcher data, GetRewardButton source)
        {
            // A non-interactable button sends no command and plays no sound.
            if (!source.GetComponent<Button>().interactable)
            {
                return;
            }
            // The lambda reads type and param from the clicked button when SendCmd builds the
            // command.
            CmdSystem.SendCmd(CustomPacketEnum.GetRewardCmd, () => new GetRewardCmd() { type = source.type, param = source.param });
            AudioAssistant.Shot("UIButton");
        }

        protected override void DlgSystemShowDlgMsgHandler(ShowDlgMsg data)
        {
            if (data.show)
            {
                UIAssistant.main.ShowPage(data.dlgName);
            }
            else
            {
                // Hiding goes through SetPanelVisible rather than page navigation.
                UIAssistant.main.SetPanelVisible(data.dlgName, false);
            }
        }

        protected override void DlgSystemNormalButtonPointerClickHandler(PointerClickDispatcher data, NormalButton source)
        {
            AudioAssistant.Shot("UIButton");
        }

        protected override void DlgSystemClickOnceButtonPointerClickHandler(PointerClickDispatcher data, ClickOnceButton source)
        {
            // Stays disabled until the button is enabled again, so it fires once per showing.
            source.GetComponent<Button>().interactable = false;
        }

        protected override void DlgSystemClickOnceButtonOnEnableHandler(EnableDispatcher data, ClickOnceButton source)
        {
            source.GetComponent<Button>().interactable = true;
        }

        protected override void DlgSystemNormalTabOnEnableHandler(EnableDispatcher data, NormalTab source)
        {
            // Only the tab whose index equals defaultIndex lays out the group. It walks the
            // selected, unselected and area lists together, so all three need at least as many
            // entries as selected. With defaultIndex 1 and three tabs, selected[1] and area[1]
            // turn on, and unselected[0] and unselected[2] turn on.
            if (source.index == defaultIndex)
            {
                for (int i = 0; i < source.selected.Count; i++)
                {
                    source.selected[i].SetActive(i == source.index);
                    source.unselected[i].SetActive(!(i == source.index));
                    source.area[i].SetActive(i == source.index);
                }
            }
        }

        protected override void DlgSystemNormalTabPointerClickHandler(PointerClickDispatcher data, NormalTab source)
        {
            defaultIndex = source.index;
            // Reuses the enable handler to relayout at once after a click. The null dispatcher
            // argument is not read there.
            DlgSystemNormalTabOnEnableHandler(null, source);
        }

        public DlgSystem()
        {
            DlgSystem.Instance = this;
        }

        public static DlgSystem Instance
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
