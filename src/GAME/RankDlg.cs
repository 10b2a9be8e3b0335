using System;
using System.Linq;
using Invert.Core;
using Invert.Common;
using uFrame.Attributes;
using uFrame.MVVM;
using uFrame.MVVM.Bindings;
using uFrame.MVVM.Services;
using uFrame.MVVM.ViewModels;
using UnityEngine;
using Core;
using System.Collections.Generic;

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
	[uFrameIdentifier("65497b1b-b15e-4455-b687-2ed2d181ead5")]
	public class RankDlg : RankDlgBase {

        private List<LeaderboardMsg.PetWeight> weights;

		public void OnPetRankButton(NormalButton button)
        {
            CmdSystem.SendCmd(CustomPacketEnum.LeaderboardCmd, delegate() { return new LeaderboardCmd();});
        }
        protected override void RankDlgLeaderboardMsgHandler(LeaderboardMsg data)
        {
            // Stored before the page is shown so that cells enabled by ShowPage read the new list.
            weights = data.weights;
            UIAssistant.main.ShowPage("RankDlg");
        }
        protected override void RankDlgRankCellOnEnableHandler(EnableDispatcher data, RankCell source)
        {
            // A cell's position among its siblings is its zero-based rank, and the displayed rank
            // is one higher.
            int index = source.transform.GetSiblingIndex();
            if (index < weights.Count)
            {
                // rankText is optional; the other fields must be assigned.
                if (source.rankText != null)
                    source.rankText.text = (index+1).ToString();
                source.nameText.text = PetDlg.GetRawName(weights[index].name);
                source.weightText.text = weights[index].weight.ToString();
                source.ownerText.text = weights[index].owner;
                source.iconImage.texture = Resources.Load("Pets/" + PetDlg.GetPetIcon(weights[index].name)) as Texture;
                source.iconImage.transform.localScale = Vector3.one;
            }
            else
            {
                if (source.rankText != null)
                    source.rankText.text = (index+1).ToString();
                // Cells past the end of the list show placeholders, and the icon is scaled to zero
                // to hide it. The filled branch scales it back to one, because a cell can be
                // enabled again when the list is longer.
                source.nameText.text = "----";
                source.weightText.text = "----";
                source.ownerText.text = "----";
                source.iconImage.texture = null;
                source.iconImage.transform.localScale = Vector3.zero;
            }
        }

		private static RankDlg _Instance;
		public static RankDlg Instance {
			get { return _Instance; }
			set { _Instance = value; }
		}
		
		public RankDlg() {
			Instance = this;
		}
	}
}
