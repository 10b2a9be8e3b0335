/*
 * Runs the store dialog. It handles seed and item purchases, paid orders, pet purchases with stars
 * and rewarded video ads. Buy buttons either request a payment order or spend seeds directly.
 * Order results arrive either as a GetOrderInfoMsg or through OnPaid, and both are turned into a
 * reward parameter and passed to GetReward(string). Video ads store the requested reward in type
 * and param before playing. The close callback sends the reward, or sets needVideoReward when
 * offline, and the reward is then sent on the next LoginMsg. waitMsg blocks a second order request
 * until the order reply or a disconnect clears it.
 */
using System;
using System.Linq;
using System.Collections;
using Invert.Core;
using Invert.Common;
using uFrame.Attributes;
using uFrame.MVVM;
using uFrame.MVVM.Bindings;
using uFrame.MVVM.Services;
using uFrame.MVVM.ViewModels;
using uFrame.ECS;
using UnityEngine;
using Core;
using UnityEngine.UI;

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
    [uFrameIdentifier("b52183e3-cbbb-4f05-bb13-62f680cdae4e")]
    public class SCDlg : SCDlgBase {
        /// <summary>
        /// The ad unit id used for every Mintegral load, request, show and cache call in this
        /// class.
        /// </summary>
        private const string MTGUnitID = "YOUR_MTG_UNIT_ID"; 

        #region override
        /// <summary>
        /// Initializes the Mintegral SDK, subscribes to the video-closed event and requests the
        /// first video, so an ad can be ready before the first click.
        /// </summary>
        public override void Setup ()
        {
            base.Setup ();
            Mintegral.initMTGSDK("YOUR_MTG_APP_ID", "YOUR_MTG_APP_KEY");
            // The handler is subscribed before any video is requested or shown, so every close is
            // handled.
            MintegralManager.onRewardedVideoClosedEvent += onRewardedVideoClosedEvent;

            Mintegral.loadRewardedVideoPluginsForAdUnits (new string[]{MTGUnitID});
            Mintegral.requestRewardedVideo (MTGUnitID);
        }
        /// <summary>
        /// Whenever a buy button's id changes, its labels are reloaded from the CONST tables for
        /// the new id.
        /// </summary>
        protected override void SCDlgBuyButtonIDChanged(BuyButton data, BuyButton group, PropertyChangedEvent<int> value) {
            group.ShowPrice ();
        }
        protected override void SCDlgBuyPetButtonIndexChanged(BuyPetButton data, BuyPetButton group, PropertyChangedEvent<int> value) {
            group.ShowPrice ();
        }

        /// <summary>
        /// Paid items start a payment order; other items are bought with seeds through a
        /// GetRewardCmd of type GetSC. The click sound plays only when one of the two commands was
        /// actually sent.
        /// </summary>
        protected override void SCDlgBuyButtonPointerClickHandler(PointerClickDispatcher data, BuyButton source)
        {
            if (!source.button.interactable)
                return;
            if (source.pay)
            {
                // Only one order request can be pending. The flag is cleared by the order reply
                // handler or by a network disconnect.
                if (waitMsg)
                    return;
                waitMsg = true;
                CmdSystem.SendCmd(CustomPacketEnum.GetOrderInfoCmd, delegate() {
                    // The price is sent as the money amount and the button id as the parameter,
                    // which later comes back to pick the reward.
                    return new GetOrderInfoCmd(){money=source.price.number, param = source.id};
                });
            }
            else
            {
                // The seed balance is read from the user's customData, with 0 when missing. When
                // it is below the price, a tip is shown and no command is sent.
                if(UserSystem.me.customData.QueryInt(DB.SEED, 0) < source.price.number)
                {
                    TipDlg.ShowTip("你的金币不足哦，快去充值吧。");
                    return;
                }
                CmdSystem.SendCmd(CustomPacketEnum.GetRewardCmd, delegate() {
                    return new GetRewardCmd(){type = RewardType.GetSC, param = source.id};
                });
            }
            AudioAssistant.Shot ("UIButton");
        }
        protected override void SCDlgBuyPetButtonOnEnableHandler(EnableDispatcher data, BuyPetButton source)
        {
            source.button.interactable = true;
        }
        /// <summary>
        /// Buys a pet with stars. It is refused if a pet with the same nickname is already owned or
        /// if there are not enough stars.
        /// </summary>
        protected override void SCDlgBuyPetButtonPointerClickHandler(PointerClickDispatcher data, BuyPetButton source)
        {
            if (!source.button.interactable)
                return;
            // Owned pets are compared by nickname, mapped from their internal names, against the
            // button's label text.
            if (UserSystem.me.pets.FirstOrDefault(p=>PetDlg.GetRawName(p.name) == source.nameText.text) != null)
            {
                TipDlg.ShowTip(string.Format("你已经有一只“{0}”啦！", source.nameText.text));
                return;
            }
            if (ProfileAssistant.main.local_profile ["star"] < source.price.number)
            {
                TipDlg.ShowTip("你获得的星星还不够哦，快去冒险模式获得更多星星吧。");
                return;
            }
            // The button stays disabled until the component is next enabled, when the enable
            // handler turns it back on, so one pet cannot be bought twice in a row.
            source.button.interactable = false;
            // Stars are taken from the local profile at once, before any reply to the command.
            ProfileAssistant.main.local_profile ["star"] = ProfileAssistant.main.local_profile ["star"] - source.price.number;
            CmdSystem.SendCmd(CustomPacketEnum.GetRewardCmd, delegate() {
                return new GetRewardCmd(){type = RewardType.GetPet, param = source.index};
            });
            AudioAssistant.Shot ("UIButton");
        }

        /// <summary>
        /// Extracts the reward parameter from the order string. The string is split on '&amp;', the
        /// biz_content pair is URL-unescaped, parsed as JSON, and its passback_params value is
        /// passed to GetReward.
        /// </summary>
        protected override void SCDlgGetOrderInfoMsgHandler(GetOrderInfoMsg data)
        {
            waitMsg = false;
            // Clearing waitMsg first lets paid buttons be used again even when no passback_params
            // entry is found.
            foreach (var params_str in data.orderInfo.Split (new char[]{ '&' })) {
                if (params_str.StartsWith ("biz_content")) {
                    // Only a pair that splits into exactly two parts is used, so a value
                    // containing another '=' is skipped.
                    var ps = params_str.Split (new char[]{ '=' }); 
                    if (ps.Length == 2) {
                        var json_data = Core.MiniJsonExtensions.hashtableFromJson (WWW.UnEscapeURL(ps [1]));      
                        if (json_data.ContainsKey ("passback_params")) {
                            GetReward(json_data ["passback_params"].ToString());
                        }
                    }
                }
            }
        }

        #endregion

        #region SDK
        /// <summary>
        /// Handles a payment result given as a JSON string. The reward parameter is taken from
        /// out_trade_no inside alipay_trade_app_pay_response.
        /// </summary>
        public void OnPaid(string result)
        {
            var data = result.hashtableFromJson ();
            if (data == null)
                return;
            if (data.ContainsKey ("alipay_trade_app_pay_response")) {
                var response = (System.Collections.Hashtable)data ["alipay_trade_app_pay_response"];
                if (response != null) {
                  if (response.ContainsKey ("out_trade_no"))
                  {
                      // The six characters starting at offset 12 of the trade number are the
                      // reward parameter. Substring throws if the string is shorter than 18
                      // characters.
                      GetReward(((string)response["out_trade_no"]).Substring(12,6));
                  }
                }
            }
        }
        #endregion

        #region MSG
        /// <summary>
        /// int.Parse throws on text that is not a whole number.
        /// </summary>
        public void GetReward(string strParam) {
            var param = int.Parse (strParam);
            // Values up to and including the length of SC_NUMBER are item purchases, and larger
            // ones are VIP rewards. For example, with 6 entries, 6 gives GetSC and 7 gives GetVIP.
            var type = (param <= CONST.SC_NUMBER.Length) ? RewardType.GetSC : RewardType.GetVIP;
            CmdSystem.SendCmd(CustomPacketEnum.GetRewardCmd, delegate() {
                return new GetRewardCmd(){type = type, param = param};
            });
        }
        /// <summary>
        /// For GetSC, param2 holds the item type and param the amount. Each non-seed item is added
        /// to the local profile under its enum name.
        /// </summary>
        protected override void SCDlgGetRewardMsgHandler(GetRewardMsg data)
        {
            if(data.type == RewardType.GetSC)
            {
                ItemType item_type = (ItemType)data.param2;
                // Seed rewards are not added to the local profile here; seed balances are read
                // from the user's customData in the click handler.
                if (item_type != ItemType.seed)
                    ProfileAssistant.main.local_profile [item_type.ToString()] += data.param;
            }
        }
        /// <summary>
        /// A disconnect drops any pending order reply, so the flag is cleared to re-enable paid
        /// buttons.
        /// </summary>
        protected override void SCDlgNetworkDisconnectEventHandler(NetworkDisconnectEvent data)
        {
            waitMsg = false;
        }

        #endregion

        #region UI
        #pragma warning disable 414
        /// <summary>
        /// Set when an ad reward could not be sent while offline. The LoginMsg handler reads it to
        /// resend the reward.
        /// </summary>
        private bool needVideoReward = false;
        private bool waitMsg = false;
        public void OnOpenStoreButton(NormalButton button)
        {
            // Without strings, the store opens at the tab given by ints[0]. With a string, it
            // opens at tab 0 only when that profile value is 0.
            if (button.strings.Count == 0)
            {
                DlgSystem.Instance.defaultIndex = button.ints[0];
                UIAssistant.main.ShowPage("Store");
            }
            else
            {
                if (ProfileAssistant.main.local_profile [button.strings [0]] == 0)
                {
                    DlgSystem.Instance.defaultIndex = 0;
                    UIAssistant.main.ShowPage("Store");
                }
            }
        }
        #pragma warning restore 414

        /// <summary>
        /// Sends the reward now when connected. Otherwise it only sets needVideoReward, and the
        /// LoginMsg handler later resends it using the type and param fields.
        /// </summary>
        void GetReward(RewardType type, int param)
        {
            if (TNetSystem.isConnected) {
                CmdSystem.SendCmd(CustomPacketEnum.GetRewardCmd, delegate () {
                    return new GetRewardCmd () { type = type, param = param }; 
                });
            } 
            else
            {
                // Only the flag is kept, and the reward itself is rebuilt from the type and param
                // fields, so just one pending reward survives.
                needVideoReward = true;
            }
        }

        #pragma warning disable 414
        /// <summary>
        /// The reward chosen by the last ad button click, kept because the video-closed callback
        /// has no reference to the button.
        /// </summary>
        RewardType type;
        int param = 0;
        #pragma warning restore 414

        protected override void SCDlgVideoAdButtonPointerClickHandler(PointerClickDispatcher data, VideoAdButton source)
        {
            if (!source.GetComponent<Button> ().interactable)
                return;
            if (Mintegral.isVideoReadyToPlay (MTGUnitID))
            {
                // The reward is stored before the video is shown, so the close callback and any
                // later login replay use this button's values.
                type = source.type; param = source.param;
                Mintegral.showRewardedVideo(MTGUnitID, "buy_coin", "userId");
            } 
            else
            {
                TipDlg.ShowTip("还没有广告哦，稍后再来吧。");
            }

        }

        /// <summary>
        /// The reward is sent only when the SDK reports the view as converted.
        /// </summary>
        private void onRewardedVideoClosedEvent( MintegralManager.MTGRewardData rewardData ){
            Debug.LogFormat("MTGSDK video was shown, {0}", rewardData.ToString());
            if (rewardData.converted)
                GetReward(type, param);
            else
                Debug.Log("onRewardedVideoClosedEvent: No Reward");
            // The next video is requested after every close, rewarded or not, so a later click can
            // find one ready.
            Mintegral.requestRewardedVideo (MTGUnitID);
        }

        /// <summary>
        /// Clears the cached video files for this unit when the dialog is destroyed.
        /// </summary>
        protected override void OnDestroy ()
        {
            Mintegral.cleanAllVideoFileCache (MTGUnitID);
        }

        /// <summary>
        /// Resends an ad reward that was earned while offline, then clears the flag so it is sent
        /// only once.
        /// </summary>
        protected override void SCDlgLoginMsgHandler(LoginMsg data)
        {
            if(needVideoReward)
            {
                GetReward(type, param);
                needVideoReward = false;
            }
        }

        #endregion

        #pragma warning disable 414
        private static SCDlg _Instance;
        public static SCDlg Instance {
            get { return _Instance; }
            set { _Instance = value; }
        }
        #pragma warning restore 414
        
        /// <summary>
        /// Each construction overwrites the static Instance with the newest SCDlg.
        /// </summary>
        public SCDlg() {
            Instance = this;
        }
    }		
}
