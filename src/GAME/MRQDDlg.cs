using System;
using System.Linq;
using Invert.Core;
using Invert.Common;
using uFrame.Attributes;
using uFrame.MVVM;
using uFrame.MVVM.Bindings;
using uFrame.MVVM.Services;
using uFrame.MVVM.ViewModels;
using uFrame.ECS;
using UnityEngine;

namespace GAME {
    /// <summary>
    /// Intent:
    ///             Views/ Every thing the user sees on the screen
    /// 
    /// Responsibility:
    ///             1. Display Data
    ///             2. Handle User Input
    ///             
    /// Constraints:
    ///             1. Inherits from ViewBase
    ///             2. The ViewBase will have a different interface depending on the platform
    ///             3. Will have a corresponding view for each platform
    ///             4. Can contain ViewModels.
    ///             5. Can contain SubViews (Create empty subview to mark for code generation)
    ///             5. Can have Commands that flow from the view to the controller.
    ///             
    /// Knows About:
    ///             1. ViewModels
    ///         
    /// Created On: 2/3/2017 10:00:11 PM
    /// </summary>
    [uFrameIdentifier("c85bcd0f-5b61-40f2-9479-ffd7952ccc74")]
    public class MRQDDlg : MRQDDlgBase {
        private static MRQDDlg _Instance;

        /// <summary>
        /// Shows the first "days" covers and hides the rest, with the count clamped to the number
        /// of covers. For example, 3 days with 7 covers activates covers 0-2 and deactivates 3-6,
        /// while 9 days activates all 7.
        /// </summary>
        protected override void MRQDDlgContinuousDaysDaysChanged(ContinuousDays data, ContinuousDays group, PropertyChangedEvent<int> value) {
            int active_count = System.Math.Min (value.CurrentValue, group.covers.Count);
            for (int i = 0; i < active_count; ++i)
                group.covers [i].gameObject.SetActive (true);
            for (int i = active_count; i < group.covers.Count; ++i)
                group.covers [i].gameObject.SetActive (false);
        }
        /// <summary>
        /// The query result may already be stored in DlgSystem when the group is created, so it is
        /// applied here the same way as in the message handler.
        /// </summary>
        protected override void MRQDDlgContinuousDaysCreated(ContinuousDays data, ContinuousDays group)
        {
            if (DlgSystem.GetRewardMsg.type == RewardType.QueryMRQD)
            {
                group.days = DlgSystem.GetRewardMsg.param;
                foreach(var b in group.buttons)
                    b.interactable = (DlgSystem.GetRewardMsg.param2 == 0);
            }
        }
        protected override void MRQDDlgContinuousDaysGetRewardMsgHandler(GetRewardMsg data, ContinuousDays group)
        {
            if(data.type == RewardType.QueryMRQD)
            {
                group.days = data.param;
                foreach(var b in group.buttons)
                    b.interactable = (data.param2 == 0);
            }
            else if (data.type == RewardType.GetMRQD)
            {
                // A successful claim advances the count locally without a new query, and further
                // claims are blocked.
                group.days += 1;
                foreach(var b in group.buttons)
                    b.interactable = false;
            }
        }
        public static MRQDDlg Instance
        {
            get { return _Instance; }
            set { _Instance = value; }
        }
        
        public MRQDDlg ()
        {
            // Every construction replaces the static instance, so the latest one wins.
            Instance = this;
        }
    }
}
