/*
 * Links server messages, UI dialogs and ECS components for the game through uFrame handler
 * overrides. TipDlg keeps a queue of tip strings and their callbacks, and shows them one at a
 * time. UserSystem fills the blackboard Me entity from login, update and pet messages, and keeps
 * the local profile's lives and save time in step with that data. YQSDlg and YYYDlg show reward
 * state carried by GetRewardMsg. The EcsComponent classes that follow hold serialized fields that
 * are exposed through lazily created UniRx change streams. Each system class makes itself the
 * static Instance in its constructor, so the last one constructed is the one all static calls
 * reach.
 */
using System.Linq;
using Core;
using DG.Tweening;
using UnityEngine;

namespace GAME
{
    
    
    /// <summary>
    /// Dialog that shows queued tip strings one by one, and can run a callback as each tip is moved
    /// past with the next button.
    /// </summary>
    [uFrame.Attributes.uFrameIdentifier("fced43c0-5d4a-4fd1-8eb4-d9ac3a4ddf83")]
    public class TipDlg : TipDlgBase
    {
        
        private static TipDlg _Instance;
        
        /// <summary>
        /// Queues a tip and opens the dialog. Instance is null until a TipDlg has been constructed,
        /// so calling this before that point throws a NullReferenceException.
        /// </summary>
        public static void ShowTip(string tip, System.Action action = null)
        {
            // A tip whose text is already waiting in the queue is not added a second time, and its
            // first callback is kept. A tip that has already been shown is no longer in tips, so
            // queuing the same text again adds it back and replaces its stored callback.
            if (!GAME.TipDlg.Instance.tips.Contains(tip))
            {
                GAME.TipDlg.Instance.tips.Add(tip);
                GAME.TipDlg.Instance.actions[tip] = action;
            }
            // Runs on every call, even when the tip was already queued. OnNextTipButton and
            // OnCloseTipButton make the same call with the two arguments swapped.
            GAME.TipDlg.Instance.SwitchScene("", "TipDlg");
        }
        
        /// <summary>
        /// Turns a ShowTipMsg into a queued tip. When the tip is moved past, the callback sends
        /// data.func as a message to the parent object and all of its children.
        /// </summary>
        protected override void TipDlgShowTipMsgHandler(ShowTipMsg data)
        {
            TipDlg.ShowTip(data.tip, () => 
            {
                if (!string.IsNullOrEmpty(data.func))
                {
                    // DontRequireReceiver means nothing fails if no component has a method by that
                    // name. transform.parent must exist at the time the callback runs.
                    transform.parent.BroadcastMessage(data.func, SendMessageOptions.DontRequireReceiver);
                }
            });
        }
        
        /// <summary>
        /// Each newly created TipText takes the oldest queued tip. If the queue is empty, the
        /// component keeps whatever tip it already had.
        /// </summary>
        protected override void TipDlgTipTextCreated(TipText data, TipText group)
        {
            if (tips.Count > 0)
            {
                group.tip = tips[0];
                tips.RemoveAt(0);
            }
        }
        
        /// <summary>
        /// Copies each change of the tip string into the UI Text on the same GameObject, so only
        /// the tip property needs to be assigned.
        /// </summary>
        protected override void TipDlgTipTextTipChanged(TipText data, TipText group, uFrame.ECS.PropertyChangedEvent<string> value)
        {
            group.GetComponent<UnityEngine.UI.Text>().text = value.CurrentValue;
        }
        
        /// <summary>
        /// FIFO of tips that have not been shown yet. Index 0 is the next one to display.
        /// </summary>
        private System.Collections.Generic.List<string> tips = new System.Collections.Generic.List<string>();
        
        /// <summary>
        /// Maps tip text to its callback, which may be null. Entries stay after the tip is shown
        /// and are only removed by OnCloseTipButton.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, System.Action> actions = new System.Collections.Generic.Dictionary<string, System.Action>();
        
        /// <summary>
        /// Each construction replaces the static Instance that ShowTip uses.
        /// </summary>
        public TipDlg()
        {
            GAME.TipDlg.Instance = this;
        }
        
        /// <summary>
        /// Singleton Instance of TipDlg
        /// </summary>
        public static GAME.TipDlg Instance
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
        
        /// <summary>
        /// Runs the callback of the tip shown now, then shows the next one or closes the dialog.
        /// For example, after ShowTip("A") and ShowTip("B"), the created TipText shows A and the
        /// queue holds [B]. The first press runs A's callback and shows B. The second press runs
        /// B's callback and switches away.
        /// </summary>
        public void OnNextTipButton(NormalButton button)
        {
            System.Action action;
            // Looks up the callback by the text in the first TipText component, so that component
            // must exist. Two tips with the same text share one callback.
            if (actions.TryGetValue(TipTextManager.Components[0].tip, out action) && action != null)
            {
                action();
            }
            // The callback runs before the next tip is taken. A callback that calls ShowTip adds
            // to this same queue, and that tip can then be shown right away.
            if (tips.Count > 0)
            {
                TipTextManager.Components[0].tip = tips[0];
                tips.RemoveAt(0);
            }
            else
            {
                // The queue is empty, so the dialog closes after the last tip's callback has run.
                GAME.TipDlg.Instance.SwitchScene("TipDlg", "");
            }
        }
        
        /// <summary>
        /// Discards every pending tip and callback without running any of them, then closes the
        /// dialog.
        /// </summary>
        public void OnCloseTipButton(NormalButton button)
        {
            tips.Clear();
            actions.Clear();
            GAME.TipDlg.Instance.SwitchScene("TipDlg", "");
        }
    }
    
    [uFrame.Attributes.uFrameIdentifier("15b1423b-e452-48c3-8f54-e0c95613ff9b")]
    public class UserSystem : UserSystemBase
    {
        
        /// <summary>
        /// Timestamp from the last LoginMsg. Here it is only logged, after conversion through
        /// ToDateTime.
        /// </summary>
        public int serverTime;
        
        private static UserSystem _Instance;
        
        /// <summary>
        /// Reads the Me entity from the blackboard on each access. This needs UserSystem.Instance
        /// to be set.
        /// </summary>
        public static Me me
        {
            get
            {
                return UserSystem.Instance.BlackBoardSystem.Get<Me>();
            }
        }
        
        /// <summary>
        /// Builds a Mapping holding only the requested keys of me.customData. A key with no value
        /// is stored as an empty string, so every requested key is present in the result.
        /// </summary>
        public static Core.Mapping CopyData(params string[] keys)
        {
            Core.Mapping m = new Core.Mapping();
            foreach (string key in keys)
            {
                m.Set(key, GAME.UserSystem.me.customData.Query(key, ""));
            }
            return m;
        }
        
        public Core.Inventory GetFightPet()
        {
            // DB.FIGHT_PET holds the id of the fighting pet. Returns null when no owned pet has that id,
            // including the default 0 when none is set.
            int id = GAME.UserSystem.me.customData.QueryInt(DB.FIGHT_PET, 0);
            return GAME.UserSystem.me.pets.FirstOrDefault<Core.Inventory>((Core.Inventory p) => (p.id == id));
        }
        
        /// <summary>
        /// A login replaces the whole player state: customData is rebuilt from the JSON and the pet
        /// list is emptied. Pets are filled in later by UpdatePetsMsg.
        /// </summary>
        protected override void UserSystemMeLoginMsgHandler(LoginMsg data, Me group)
        {
            serverTime = data.timestamp;
            group.userName = data.userName;
            // A fresh Mapping is created before Absorb, so keys from a previous session do not
            // carry over. The update handler below merges into the existing mapping instead.
            group.customData = new Core.Mapping();
            group.customData.Absorb(Core.MiniJsonExtensions.hashtableFromJson(data.customData));
            group.pets.Clear();
            // Publishing UpdateMeEvent leads to UserSystemUpdateMeEventHandler, which clears md5
            // and reloads the profile.
            this.Publish(new UpdateMeEvent { me = group });
            UnityEngine.Debug.LogFormat("time = {0}\ndata = {1}", serverTime.ToDateTime(), data.customData);
        }
        
        /// <summary>
        /// Merges the partial customData JSON into the existing mapping, then publishes
        /// UpdateMeEvent just as login does.
        /// </summary>
        protected override void UserSystemMeUpdateMsgHandler(UpdateMsg data, Me group)
        {
            group.customData.Absorb(Core.MiniJsonExtensions.hashtableFromJson(data.customData));
            this.Publish(new UpdateMeEvent { me = group });
            UnityEngine.Debug.LogFormat("data = {0}",  data.customData);
        }
        
        /// <summary>
        /// Clears md5 and reloads the local profile from the device, then refreshes all ItemCounter
        /// displays.
        /// </summary>
        protected override void UserSystemUpdateMeEventHandler(UpdateMeEvent data)
        {
            // Setting md5 to "" does not trigger a server sync, because UserSystemMeMD5Changed
            // ignores changes to or from an empty value. A sync only happens when md5 changes from
            // one non-empty value to another.
            data.me.md5 = "";
            // Without a ProfileAssistant in the scene, the profile reload and counter refresh are
            // skipped, but md5 is still cleared.
            if (ProfileAssistant.main != null)
            {
                ProfileAssistant.main.local_profile = UserProfileUtils.ReadProfileFromDevice();
                ItemCounter.RefreshAll();
            }
        }
        
        /// <summary>
        /// Sends part of customData to the server whenever md5 changes between two non-empty
        /// values, then records the local save time.
        /// </summary>
        protected override void UserSystemMeMD5Changed(Me data, Me group, uFrame.ECS.PropertyChangedEvent<string> value)
        {
            // Skips the change made by UserSystemUpdateMeEventHandler when it clears md5, and also
            // the first time md5 is set after that.
            if (string.IsNullOrEmpty(value.PreviousValue) || string.IsNullOrEmpty(value.CurrentValue))
            {
                return;
            }
            // Only these six keys are sent. Any other customData stays local unless the server
            // sends it back.
            Core.Mapping copy = UserSystem.CopyData(new string[] {
                        DB.CURRENT_LEVEL,
                        DB.NEXT_LIFE_TIME,
                        DB.SEED,
                        DB.LIFE,
                        DB.INVENTORYS,
                        DB.SCORES});
            // SendCmd receives a factory. The JSON is produced from the captured copy when the
            // factory runs, not when this line runs.
            CmdSystem.SendCmd(CustomPacketEnum.UpdateCmd, () => new UpdateCmd { customData = copy.toJson() });
            if (ProfileAssistant.main != null)
            {
                UserProfile u = ProfileAssistant.main.local_profile;
                // lastSave is stored in UTC and written to PlayerPrefs as DateTime.ToBinary text,
                // under the key Profile_last_save.
                u.lastSave = System.DateTime.UtcNow;
                UnityEngine.PlayerPrefs.SetString("Profile_last_save", u.lastSave.ToBinary().ToString());
            }
        }
        
        /// <summary>
        /// Spends one life when a game starts, except in a channel session or the menu scene.
        /// </summary>
        protected override void UserSystemGameStartEventHandler(GameStartEvent data)
        {
            // This guard also matters because the lines below read ProfileAssistant.main and
            // ProjectParameters.main without null checks.
            if (TNetSystem.isInChannel || MenuSceneSystem.isMenuScene)
            {
                return;
            }
            // TimeSpan(hours, minutes, seconds), so refilling_time is counted in minutes.
            System.TimeSpan refillTime = new System.TimeSpan(0, ProjectParameters.main.refilling_time, 0);
            UserProfile p = ProfileAssistant.main.local_profile;
            int life = p["life"];
            p["life"] = life - 1;
            // Checks the count before the life is spent. The refill timer only starts when the
            // player was at or above the cap. For example, with lifes_limit 5, a count of 5
            // becomes 4 and next_life_time becomes now plus refillTime. A count of 3 becomes 2 and
            // the running timer is left alone. The time uses local DateTime.Now.
            if (life >= ProjectParameters.main.lifes_limit)
                ProfileAssistant.main.local_profile.next_life_time = System.DateTime.Now + refillTime;
        }
        
        /// <summary>
        /// Gives back the life spent at game start, but only when the target was reached and the
        /// game was not in a channel.
        /// </summary>
        protected override void UserSystemGameOverEventHandler(GameOverEvent data)
        {
            if (TNetSystem.isInChannel || !SessionAssistant.main.reachedTheTarget)
            {
                return;
            }
            System.TimeSpan refillTime = new System.TimeSpan(0, ProjectParameters.main.refilling_time, 0);
            UserProfile p = ProfileAssistant.main.local_profile;
            // Here the check uses the count after the increment. For example, with lifes_limit 5,
            // going from 4 to 5 sets next_life_time.
            int life = p["life"] + 1;
            p["life"] = life;
            if (life >= ProjectParameters.main.lifes_limit)
                ProfileAssistant.main.local_profile.next_life_time = System.DateTime.Now + refillTime;
        }
        
        /// <summary>
        /// Shows the purchase reward for a pet by matching its name in CONST.PET_NAMES. If no name
        /// matches, nothing is shown.
        /// </summary>
        private void ShowReward(string petName)
        {
            ItemType[] itemTypes = new ItemType[] {
                    ItemType.pet1,
                    ItemType.pet2,
                    ItemType.pet3,
                    ItemType.pet4};
            // The index i found in PET_NAMES is also used for itemTypes and PET_WEIGHT, so the
            // three are matched by position. Every entry that matches shows its own reward.
            for (int i = 0; i < CONST.PET_NAMES.Length; i++)
            {
                if (CONST.PET_NAMES[i] == petName)
                {
                    EarnDlg.Instance.ShowReward(itemTypes[i], CONST.PET_WEIGHT[i]);
                }
            }
        }
        
        /// <summary>
        /// Merges the pets in the message into group.pets by id. Depending on the update type, it
        /// also shows a buy reward or a weight gain.
        /// </summary>
        protected override void UserSystemMeUpdatePetsMsgHandler(UpdatePetsMsg data, Me group)
        {
            // Sorting a List copy leaves the order of data.pets unchanged. Dialogs are shown, and
            // new pets are appended, in this sorted order.
            System.Collections.Generic.List<Core.Inventory> pets = data.pets.ToList();
            // Ascending PET.BIRTHDAY, so the oldest pet comes first. A pet without a birthday
            // sorts as 0, ahead of all pets that have one.
            pets.Sort((Core.Inventory l, Core.Inventory r) => l.customData.QueryInt(PET.BIRTHDAY,0).CompareTo(r.customData.QueryInt(PET.BIRTHDAY,0)));
            foreach (Core.Inventory p in pets)
            {
                // Pets are matched by id. Pets missing from the message stay in group.pets,
                // because this handler never removes any.
                Core.Inventory c = group.pets.FirstOrDefault<Core.Inventory>((Core.Inventory a) => (a.id == p.id));
                if (c == null)
                {
                    c = new Core.Inventory();
                    group.pets.Add(c);
                }
                if (data.type == UpdatePetsMsg.UpdateType.Buy)
                {
                    ShowReward(p.name);
                }
                else if (data.type == UpdatePetsMsg.UpdateType.Feed)
                {
                    // Must run before c.quantity is overwritten below, because it shows the gain.
                    // For example, old quantity 12 and new quantity 15 shows 3. For a pet created
                    // just above, the old value is whatever a new Inventory starts with.
                    EarnWeightDlg.ShowWeight(p.name, p.quantity - c.quantity);
                }
                // Copies the fields into the existing object instead of replacing it, so code
                // holding a reference to the old entry sees the update. Clearing customData first
                // drops keys the server no longer sends.
                c.id = p.id;
                c.name = p.name;
                c.quantity = p.quantity;
                c.customData.Clear();
                c.customData.Absorb(p.customData);
            }
            foreach (Core.Inventory p in group.pets)
            {
                UnityEngine.Debug.LogFormat("id={0}, name={1}, weight={2}\ndata={3}", p.id, p.name, p.quantity, p.customData.toJson());
            }
        }
        
        /// <summary>
        /// Each construction replaces the static Instance that the static me and other callers
        /// depend on.
        /// </summary>
        public UserSystem()
        {
            GAME.UserSystem.Instance = this;
        }
        
        /// <summary>
        /// Singleton Instance of UserSystem
        /// </summary>
        public static GAME.UserSystem Instance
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
    
    /// <summary>
    /// Shows fruits on a tree according to a count reported by the server. The value of each fruit
    /// comes from the player's pay level.
    /// </summary>
    [uFrame.Attributes.uFrameIdentifier("1c69a7a3-5b53-4a60-8d85-c26c213676bc")]
    public class YQSDlg : YQSDlgBase
    {
        
        /// <summary>
        /// Number of fruits ready to collect. It is set by QueryYQS, reset to 0 by GetYQS, and read
        /// when the Tree is enabled.
        /// </summary>
        private int fruitNumber;
        
        private static YQSDlg _Instance;
        
        /// <summary>
        /// Only tracks the count. The visible fruits change when the Tree is enabled again or when
        /// YQSDlgTreeGetRewardMsgHandler runs.
        /// </summary>
        protected override void YQSDlgGetRewardMsgHandler(GetRewardMsg data)
        {
            if (data.type == RewardType.QueryYQS)
            {
                this.fruitNumber = data.param;
            }
            else if (data.type == RewardType.GetYQS)
            {
                this.fruitNumber = 0;
            }
        }
        
        /// <summary>
        /// Pay level indexes CONST.YQS_SEEDS, so GetPayLevel must return a valid index into that
        /// array.
        /// </summary>
        protected override void YQSDlgTreeOnEnableHandler(EnableDispatcher data, Tree source)
        {
            int level = GlobalFunc.GetPayLevel(UserSystem.me.customData.QueryInt(DB.PAY, 0));
            int seed = CONST.YQS_SEEDS[level];
            for (int i = 0; i < source.fruits.Count; i++)
            {
                UnityEngine.GameObject fruit = source.fruits[i];
                // Shows the first fruitNumber fruits at full size, each labelled with the seed
                // value, and hides the rest by scaling them to zero. For example, with fruitNumber
                // 2, five fruits and seed 100, fruits 0 and 1 read +100 and fruits 2 to 4 are
                // hidden. If fruitNumber is larger than the fruit count, every fruit is shown.
                if (i < this.fruitNumber)
                {
                    fruit.transform.localScale = UnityEngine.Vector3.one;
                    fruit.GetComponentInChildren<UnityEngine.UI.Text>().text = "+" + seed.ToString();
                }
                else
                {
                    fruit.transform.localScale = UnityEngine.Vector3.zero;
                }
            }
            // All buttons are enabled together, and only when at least one fruit is ready.
            foreach (UnityEngine.UI.Button btn in source.buttons)
            {
                btn.interactable = (this.fruitNumber > 0);
            }
        }
        
        /// <summary>
        /// When the fruits are collected, every fruit shrinks to zero over 0.5 seconds and every
        /// button is disabled, so the tree shows the empty state without being enabled again.
        /// </summary>
        protected override void YQSDlgTreeGetRewardMsgHandler(GetRewardMsg data, Tree group)
        {
            if (data.type == RewardType.GetYQS)
            {
                foreach (UnityEngine.GameObject fruit in group.fruits)
                {
                    fruit.transform.DOScale(0f, 0.5f);
                }
                foreach (UnityEngine.UI.Button btn in group.buttons)
                {
                    btn.interactable = false;
                }
            }
        }
        
        /// <summary>
        /// Shows either the top-level VIP message or what is needed to reach the next pay level.
        /// </summary>
        protected override void YQSDlgVipTipOnEnableHandler(EnableDispatcher data, VipTip source)
        {
            int level = GlobalFunc.GetPayLevel(UserSystem.me.customData.QueryInt(DB.PAY, 0));
            // The last index of YQS_SEEDS is the top level, so the number shown is
            // YQS_SEEDS.Length minus 1.
            if (level >= CONST.YQS_SEEDS.Length - 1)
            {
                source.tip.text = string.Format("恭喜你已经达到VIP{0}啦！！！", CONST.YQS_SEEDS.Length - 1);
            }
            else
            {
                // Shows the requirement, value and seed of the next level. For example, with level
                // 1 it shows VIP_PAY[2] formatted with thousand separators, VIP2, and
                // YQS_SEEDS[2]. VIP_PAY must therefore have an entry at level+1 for every level
                // below the top.
                source.tip.text = string.Format("累计获得{0:N0}次视频奖励，升级到\nVIP{1}，每颗果实可以收获{2}金币", CONST.VIP_PAY[level + 1], level + 1, CONST.YQS_SEEDS[level + 1]);
            }
        }
        
        public YQSDlg()
        {
            GAME.YQSDlg.Instance = this;
        }
        
        /// <summary>
        /// Singleton Instance of YQSDlg
        /// </summary>
        public static GAME.YQSDlg Instance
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
    
    /// <summary>
    /// Shake dialog. It sends a request when the player shakes, and reacts to the replies to update
    /// the remaining count, the coin amount and the page shown.
    /// </summary>
    [uFrame.Attributes.uFrameIdentifier("49953687-b029-47c1-8d82-680f92520dd0")]
    public class YYYDlg : YYYDlgBase
    {
        
        private static YYYDlg _Instance;
        
        /// <summary>
        /// DlgSystem.GetRewardMsg holds a message that already arrived. Components created after it
        /// still get the remaining count, but only when that message was a QueryYYY.
        /// </summary>
        protected override void YYYDlgLeftTimesCreated(LeftTimes data, LeftTimes group)
        {
            if (DlgSystem.GetRewardMsg.type == RewardType.QueryYYY)
            {
                group.times = DlgSystem.GetRewardMsg.param;
            }
        }
        
        /// <summary>
        /// Components that already exist follow each live GetRewardMsg from here. DoYYY lowers the
        /// count by one locally instead of reading param.
        /// </summary>
        protected override void YYYDlgLeftTimesGetRewardMsgHandler(GetRewardMsg data, LeftTimes group)
        {
            if (data.type == RewardType.QueryYYY)
            {
                group.times = data.param;
            }
            else if (data.type == RewardType.DoYYY)
            {
                group.times--;
                // DOPunchRotation(punch, duration, vibrato, elasticity) shakes the object 15
                // degrees around z for 1.5 seconds. The YYY2Dlg page opens only when the tween
                // completes.
                group.shakeObject.DOPunchRotation(new Vector3(0, 0, 15), 1.5f, 6, 1.0f).OnComplete(() => {UIAssistant.main.ShowPage("YYY2Dlg");});
                using AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                using AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
                // Calls doVibrate on the current Android activity through JNI. The two using
                // declarations release the Java references when the block ends.
                currentActivity.Call("doVibrate");
            }
        }
        
        protected override void YYYDlgLeftTimesTimesChanged(LeftTimes data, LeftTimes group, uFrame.ECS.PropertyChangedEvent<int> value)
        {
            group.text.text = group.times.ToString();
        }
        
        /// <summary>
        /// The shake only sends DoYYY. The count is lowered when a DoYYY GetRewardMsg comes back,
        /// not here.
        /// </summary>
        protected override void YYYDlgLeftTimesOnShakeHandler(ShakeDispatcher data, LeftTimes source)
        {
            CmdSystem.SendCmd(CustomPacketEnum.GetRewardCmd, () => new GetRewardCmd { type = RewardType.DoYYY });
        }
        
        /// <summary>
        /// Same cached-message rule as LeftTimes. A DoYYY result received before the button existed
        /// still sets the video ad button's param.
        /// </summary>
        protected override void YYYDlgPayYYYButtonCreated(PayYYYButton data, PayYYYButton group)
        {
            if (DlgSystem.GetRewardMsg.type == RewardType.DoYYY)
            {
                group.VideoAdButton.param = DlgSystem.GetRewardMsg.param;
            }
        }
        
        protected override void YYYDlgPayYYYButtonRewardMsgHandler(GetRewardMsg data, PayYYYButton group)
        {
            if (data.type == RewardType.DoYYY)
            {
                group.VideoAdButton.param = data.param;
            }
        }
        
        /// <summary>
        /// Shows the coin amount from a DoYYY result that has already arrived.
        /// </summary>
        protected override void YYYDlgYYYCoinLabelCreated(YYYCoinLabel data, YYYCoinLabel group)
        {
            if (DlgSystem.GetRewardMsg.type == RewardType.DoYYY)
            {
                group.coin.number = DlgSystem.GetRewardMsg.param;
            }
        }
        
        protected override void YYYDlgYYYCoinLabelGetRewardMsgHandler(GetRewardMsg data, YYYCoinLabel group)
        {
            // DoYYY updates the coin amount shown. GetYYY means the reward was taken, so the
            // dialog returns to the previous page.
            if (data.type == RewardType.DoYYY)
            {
                group.coin.number = data.param;
            }
            else if (data.type == RewardType.GetYYY)
            {
                UIAssistant.main.ShowPreviousPage();
            }
        }
        
        public YYYDlg()
        {
            GAME.YYYDlg.Instance = this;
        }
        
        /// <summary>
        /// Singleton Instance of YYYDlg
        /// </summary>
        public static GAME.YYYDlg Instance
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
namespace GAME
{
    /// <summary>
    /// Data-free marker component. Its ComponentId override returns the same number as the
    /// attribute, and every component below follows that pattern.
    /// </summary>
    [uFrame.Attributes.ComponentId(23)]
    [uFrame.Attributes.uFrameIdentifier("9a5578a3-7d49-445f-8d9e-56a361ad7d76")]
    public class BackToBack : uFrame.ECS.EcsComponent
    {
        
        public override int ComponentId
        {
            get
            {
                return 23;
            }
        }
    }
    
    /// <summary>
    /// Holds a countdown number and the Text that shows it. Each property setter goes through
    /// SetProperty so that change streams are raised.
    /// </summary>
    [uFrame.Attributes.ComponentId(55)]
    [uFrame.Attributes.uFrameIdentifier("7258bcef-d394-42c4-b208-7e3136e8e797")]
    public class BeginningCountdown : uFrame.ECS.EcsComponent
    {
        
        [UnityEngine.SerializeField()]
        private UnityEngine.UI.Text _countdownText;
        
        [UnityEngine.SerializeField()]
        private int _countdown;
        
        #region RX Properties
        /// <summary>
        /// Each reactive property has a Subject, which is created the first time its Observable
        /// getter is read, and a cached PropertyChangedEvent that is passed by ref to SetProperty.
        /// </summary>
        private UniRx.Subject<uFrame.ECS.PropertyChangedEvent<UnityEngine.UI.Text>> _countdownTextObservable;
        
        private uFrame.ECS.PropertyChangedEvent<UnityEngine.UI.Text> _countdownTextEvent;
        
        private UniRx.Subject<uFrame.ECS.PropertyChangedEvent<int>> _countdownObservable;
        
        private uFrame.ECS.PropertyChangedEvent<int> _countdownEvent;
        #endregion
        
        public override int ComponentId
        {
            get
            {
                return 55;
            }
        }
        
        public System.IObservable<uFrame.ECS.PropertyChangedEvent<UnityEngine.UI.Text>> countdownTextObservable
        {
            get
            {
                // The subject is made on first read and reused after that. Before any read, the
                // backing field is null.
                return _countdownTextObservable ?? (_countdownTextObservable = new UniRx.Subject<uFrame.ECS.PropertyChangedEvent<UnityEngine.UI.Text>>());
            }
        }
        
        public System.IObservable<uFrame.ECS.PropertyChangedEvent<int>> countdownObservable
        {
            get
            {
                return _countdownObservable ?? (_countdownObservable = new UniRx.Subject<uFrame.ECS.PropertyChangedEvent<int>>());
            }
        }
        
        public UnityEngine.UI.Text countdownText
        {
            get
            {
                return _countdownText;
            }
            set
            {
                this.SetcountdownText(value);
            }
        }
        
        public int countdown
        {
            get
            {
                return _countdown;
            }
            set
            {
                this.Setcountdown(value);
            }
        }
        
        public virtual void SetcountdownText(UnityEngine.UI.Text value)
        {
            // Passes the backing subject field itself, which is still null if nobody has read
            // countdownTextObservable.
            SetProperty<UnityEngine.UI.Text>(ref _countdownText, value, ref _countdownTextEvent, _countdownTextObservable);
        }
        
        public virtual void Setcountdown(int value)
        {
            SetProperty<int>(ref _countdown, value, ref _countdownEvent, _countdownObservable);
        }
    }
    
    /// <summary>
    /// Bomb selection entry with an info object, a bomb id string, a selected flag and a TestField
    /// reference. The four are exposed as reactive properties in the same way.
    /// </summary>
    [uFrame.Attributes.ComponentId(62)]
    [uFrame.Attributes.uFrameIdentifier("2b76a235-3e52-4e15-8d19-ddfa7b08a7b8")]
    public class BombSelector : uFrame.ECS.EcsComponent
    {
        
        [UnityEngine.SerializeField()]
        private UnityEngine.GameObject _info;
        
        [UnityEngine.SerializeField()]
        private string _bomb;
        
        [UnityEngine.SerializeField()]
        private bool _selected;
        
        [UnityEngine.SerializeField()]
        private TestField _field;
        
        #region RX Properties
        private UniRx.Subject<uFrame.ECS.PropertyChangedEvent<UnityEngine.GameObject>> _infoObservable;
        
        private uFrame.ECS.PropertyChangedEvent<UnityEngine.GameObject> _infoEvent;
        
        private UniRx.Subject<uFrame.ECS.PropertyChangedEvent<string>> _bombObservable;
        
        private uFrame.ECS.PropertyChangedEvent<string> _bombEvent;
        
        private UniRx.Subject<uFrame.ECS.PropertyChangedEvent<bool>> _selectedObservable;
        
        private uFrame.ECS.PropertyChangedEvent<bool> _selectedEvent;
        
        private UniRx.Subject<uFrame.ECS.PropertyChangedEvent<TestField>> _fieldObservable;
        
        private uFrame.ECS.PropertyChangedEvent<TestField> _fieldEvent;
        #endregion
        
        public override int ComponentId
        {
            get
            {
                return 62;
            }
        }
        
        public System.IObservable<uFrame.ECS.PropertyChangedEvent<UnityEngine.GameObject>> infoObservable
        {
            get
            {
                return _infoObservable ?? (_infoObservable = new UniRx.Subject<uFrame.ECS.PropertyChangedEvent<UnityEngine.GameObject>>());
            }
        }
        
        public System.IObservable<uFrame.ECS.PropertyChangedEvent<string>> bombObservable
        {
            get
            {
                return _bombObservable ?? (_bombObservable = new UniRx.Subject<uFrame.ECS.PropertyChangedEvent<string>>());
            }
        }
        
        public System.IObservable<uFrame.ECS.PropertyChangedEvent<bool>> selectedObservable
        {
            get
            {
                return _selectedObservable ?? (_selectedObservable = new UniRx.Subject<uFrame.ECS.PropertyChangedEvent<bool>>());
            }
        }
        
        public System.IObservable<uFrame.ECS.PropertyChangedEvent<TestField>> fieldObservable
        {
            get
            {
                return _fieldObservable ?? (_fieldObservable = new UniRx.Subject<uFrame.ECS.PropertyChangedEvent<TestField>>());
            }
        }
        
        public UnityEngine.GameObject info
        {
            get
            {
                return _info;
            }
            set
            {
                this.Setinfo(value);
            }
        }
        
        public string bomb
        {
            get
            {
                return _bomb;
            }
            set
            {
                this.Setbomb(value);
            }
        }
        
        public bool selected
        {
            get
            {
                return _selected;
            }
            set
            {
                this.Setselected(value);
            }
        }
        
        /// <summary>
        /// The @ prefix lets field be used as an identifier, since field is a contextual keyword in
        /// recent C# versions.
        /// </summary>
        public TestField @field
        {
            get
            {
                return _field;
            }
            set
            {
                this.Setfield(value);
            }
        }
        
        public virtual void Setinfo(UnityEngine.GameObject value)
        {
            SetProperty<UnityEngine.GameObject>(ref _info, value, ref _infoEvent, _infoObservable);
        }
        
        public virtual void Setbomb(string value)
        {
            SetProperty<string>(ref _bomb, value, ref _bombEvent, _bombObservable);
        }
        
        public virtual void Setselected(bool value)
        {
            SetProperty<bool>(ref _selected, value, ref _selectedEvent, _selectedObservable);
        }
        
        public virtual void Setfield(TestField value)
        {
            SetProperty<TestField>(ref _field, value, ref _fieldEvent, _fieldObservable);
        }
    }
    
    /// <summary>
    /// Marker component with no data of its own.
    /// </summary>
    [uFrame.Attributes.ComponentId(49)]
    [uFrame.Attributes.uFrameIdentifier("8f2f8d60-7758-43ac-8c74-7e59add6d155")]
    public class ClickOnceButton : uFrame.ECS.EcsComponent
    {
        
        public override int ComponentId
        {
            get
            {
                return 49;
            }
        }
    }
    
    /// <summary>
    /// Holds a single float duration as a reactive property.
    /// </summary>
    [uFrame.Attributes.ComponentId(16)]
    [uFrame.Attributes.uFrameIdentifier("118c8ac8-d4d2-4897-a57d-d88a16d8a994")]
    public class Connecting : uFrame.ECS.EcsComponent
    {
        
        [UnityEngine.SerializeField()]
        private float _duration;
        
        #region RX Properties
        private UniRx.Subject<uFrame.ECS.PropertyChangedEvent<float>> _durationObservable;
        
        private uFrame.ECS.PropertyChangedEvent<float> _durationEvent;
        #endregion
        
        public override int ComponentId
        {
            get
            {
                return 16;
            }
        }
        
        public System.IObservable<uFrame.ECS.PropertyChangedEvent<float>> durationObservable
        {
            get
            {
                return _durationObservable ?? (_durationObservable = new UniRx.Subject<uFrame.ECS.PropertyChangedEvent<float>>());
            }
        }
        
        public float duration
        {
            get
            {
                return _duration;
            }
            set
            {
                this.Setduration(value);
            }
        }
        
        public virtual void Setduration(float value)
        {
            SetProperty<float>(ref _duration, value, ref _durationEvent, _durationObservable);
        }
    }
    
    /// <summary>
    /// Holds a day count, plus arrays of buttons and cover objects. The arrays are exposed as
    /// ReactiveCollections instead of Subject-backed properties.
    /// </summary>
    [uFrame.Attributes.ComponentId(41)]
    [uFrame.Attributes.uFrameIdentifier("51b7e67e-958e-4b45-bd08-ef6f86eb353e")]
    public class ContinuousDays : uFrame.ECS.EcsComponent
    {
        
        [UnityEngine.SerializeField()]
        private int _days;
        
        [UnityEngine.SerializeField()]
        private UnityEngine.UI.Button[] _buttons;
        
        /// <summary>
        /// ReactiveCollection wrapper built from _buttons the first time buttons is read, and
        /// cached after that.
        /// </summary>
        private UniRx.ReactiveCollection<UnityEngine.UI.Button> _buttonsReactive;
        
        [UnityEngine.SerializeField()]
        private UnityEngine.GameObject[] _covers;
        
        private UniRx.ReactiveCollection<UnityEngine.GameObject> _coversReactive;
        
        #region RX Properties
        private UniRx.Subject<uFrame.ECS.PropertyChangedEvent<int>> _daysObservable;
        
        private uFrame.ECS.PropertyChangedEvent<int> _daysEvent;
        #endregion
        
        public override int ComponentId
        {
            get
            {
                return 41;
            }
        }
        
        public System.IObservable<uFrame.ECS.PropertyChangedEvent<int>> daysObservable
        {
            get
            {
                return _daysObservable ?? (_daysObservable = new UniRx.Subject<uFrame.ECS.PropertyChangedEvent<int>>());
            }
        }
        
        public int days
        {
            get
            {
                return _days;
            }
            set
            {
                this.Setdays(value);
            }
        }
        
        public UniRx.ReactiveCollection<UnityEngine.UI.Button> buttons
        {
            get
            {
                // A null serialized array gives an empty collection instead of null. Because the
                // wrapper is cached, reassigning _buttons after the first read has no effect on
                // it.
                if ((_buttonsReactive == null))
                {
                    _buttonsReactive = new UniRx.ReactiveCollection<UnityEngine.UI.Button>((_buttons ?? new UnityEngine.UI.Button[0]));
                }
                return _buttonsReactive;
            }
        }
        
        public UniRx.ReactiveCollection<UnityEngine.GameObject> covers
        {
            get
            {
                if ((_coversReactive == null))
                {
                    _coversReactive = new UniRx.ReactiveCollection<UnityEngine.GameObject>((_covers ?? new UnityEngine.GameObject[0]));
                }
                return _coversReactive;
            }
        }
        
        public virtual void Setdays(int value)
        {
            SetProperty<int>(ref _days, value, ref _daysEvent, _daysObservable);
        }
    }
    
    /// <summary>
    /// Marker component with no data of its own.
    /// </summary>
    [uFrame.Attributes.ComponentId(13)]
    [uFrame.Attributes.uFrameIdentifier("0b323c77-cd61-407a-b798-ee9122a707d5")]
    public class DisconnectButton : uFrame.ECS.EcsComponent
    {
        
        public override int ComponentId
        {
            get
            {
                return 13;
            }
        }
    }
    
    /// <summary>
    /// Holds the Text used for the tip shown at the end of a game.
    /// </summary>
    [uFrame.Attributes.ComponentId(57)]
    [uFrame.Attributes.uFrameIdentifier("ef802500-2b21-4099-8aed-2572d800650b")]
    public class EndGameTip : uFrame.ECS.EcsComponent
    {
        
        [UnityEngine.SerializeField()]
        private UnityEngine.UI.Text _tipText;
        
        #region RX Properties
        private UniRx.Subject<uFrame.ECS.PropertyChangedEvent<UnityEngine.UI.Text>> _tipTextObservable;
        
        private uFrame.ECS.PropertyChangedEvent<UnityEngine.UI.Text> _tipTextEvent;
        #endregion
        
        public override int ComponentId
        {
            get
            {
                return 57;
            }
        }
        
        public System.IObservable<uFrame.ECS.PropertyChangedEvent<UnityEngine.UI.Text>> tipTextObservable
        {
            get
            {
                return _tipTextObservable ?? (_tipTextObservable = new UniRx.Subject<uFrame.ECS.PropertyChangedEvent<UnityEngine.UI.Text>>());
            }
        }
        
        public UnityEngine.UI.Text tipText
        {
            get
            {
                return _tipText;
            }
            set
            {
                this.SettipText(value);
            }
        }
        
        public virtual void SettipText(UnityEngine.UI.Text value)
        {
            SetProperty<UnityEngine.UI.Text>(ref _tipText, value, ref _tipTextEvent, _tipTextObservable);
        }
    }
    
    /// <summary>
    /// Marker component with no data of its own.
    /// </summary>
    [uFrame.Attributes.ComponentId(66)]
    [uFrame.Attributes.uFrameIdentifier("8e133a0c-0db0-4529-910d-eca83e241d51")]
    public class FightPetIcon : uFrame.ECS.EcsComponent
    {
        
        public override int ComponentId
        {
            get
            {
                return 66;
            }
        }
    }
    
    /// <summary>
    /// Holds two Text references, one for weight and one for the tip.
    /// </summary>
    [uFrame.Attributes.ComponentId(40)]
    [uFrame.Attributes.uFrameIdentifier("d0f8528f-8601-48a0-b5e4-1042a5b90dcd")]
    public class FightPetInfo : uFrame.ECS.EcsComponent
    {
        
        [UnityEngine.SerializeField()]
        private UnityEngine.UI.Text _weightText;
        
        [UnityEngine.SerializeField()]
        private UnityEngine.UI.Text _tipText;
        
        #region RX Properties
        private UniRx.Subject<uFrame.ECS.PropertyChangedEvent<UnityEngine.UI.Text>> _weightTextObservable;
        
        private uFrame.ECS.PropertyChangedEvent<UnityEngine.UI.Text> _weightTextEvent;
        
        private UniRx.Subject<uFrame.ECS.PropertyChangedEvent<UnityEngine.UI.Text>> _tipTextObservable;
        
        private uFrame.ECS.PropertyChangedEvent<UnityEngine.UI.Text> _tipTextEvent;
        #endregion
        
        public override int ComponentId
        {
            get
            {
                return 40;
            }
        }
        
        public System.IObservable<uFrame.ECS.PropertyChangedEvent<UnityEngine.UI.Text>> weightTextObservable
        {
            get
            {
                return _weightTextObservable ?? (_weightTextObservable = new UniRx.Subject<uFrame.ECS.PropertyChangedEvent<UnityEngine.UI.Text>>());
            }
        }
        
        public System.IObservable<uFrame.ECS.PropertyChangedEvent<UnityEngine.UI.Text>> tipTextObservable
        {
            get
            {
                return _tipTextObservable ?? (_tipTextObservable = new UniRx.Subject<uFrame.ECS.PropertyChangedEvent<UnityEngine.UI.Text>>());
            }
        }
        
        public UnityEngine.UI.Text weightText
        {
            get
            {
                return _weightText;
            }
            set
            {
                this.SetweightText(value);
            }
        }
        
        public UnityEngine.UI.Text tipText
        {
            get
            {
                return _tipText;
            }
            set
            {
                this.SettipText(value);
            }
        }
        
        public virtual void SetweightText(UnityEngine.UI.Text value)
        {
            SetProperty<UnityEngine.UI.Text>(ref _weightText, value, ref _weightTextEvent, _weightTextObservable);
        }
        
        public virtual void SettipText(UnityEngine.UI.Text value)
        {
            SetProperty<UnityEngine.UI.Text>(ref _tipText, value, ref _tipTextEvent, _tipTextObservable);
        }
    }
    
    /// <summary>
    /// Holds the RewardType and the int parameter for a reward button, both as reactive properties.
    /// </summary>
    [uFrame.Attributes.ComponentId(30)]
    [uFrame.Attributes.uFrameIdentifier("b2cc99db-caaa-45be-b949-a5e0c75c11a5")]
    public class GetRewardButton : uFrame.ECS.EcsComponent
    {
        
        [UnityEngine.SerializeField()]
        private RewardType _type;
        
        [UnityEngine.SerializeField()]
        private int _param;
        
        #region RX Properties
        private UniRx.Subject<uFrame.ECS.PropertyChangedEvent<RewardType>> _typeObservable;
        
        private uFrame.ECS.PropertyChangedEvent<RewardType> _typeEvent;
        
        private UniRx.Subject<uFrame.ECS.PropertyChangedEvent<int>> _paramObservable;
        
        private uFrame.ECS.PropertyChangedEvent<int> _paramEvent;
        #endregion
        
        public override int ComponentId
        {
            get
            {
                return 30;
            }
        }
        
        public System.IObservable<uFrame.ECS.PropertyChangedEvent<RewardType>> typeObservable
        {
            get
            {
                return _typeObservable ?? (_typeObservable = new UniRx.Subject<uFrame.ECS.PropertyChangedEvent<RewardType>>());
            }
        }
        
        public System.IObservable<uFrame.ECS.PropertyChangedEvent<int>> paramObservable
        {
            get
            {
                return _paramObservable ?? (_paramObservable = new UniRx.Subject<uFrame.ECS.PropertyChangedEvent<int>>());
            }
        }
        
        public RewardType type
        {
            get
            {
                return _type;
            }
            set
            {
                this.Settype(value);
            }
        }
        
        public int param
        {
            get
            {
                return _param;
            }
            set
            {
                this.Setparam(value);
            }
        }
        
        public virtual void Settype(RewardType value)
        {
            SetProperty<RewardType>(ref _type, value, ref _typeEvent, _typeObservable);
        }
        
        /// <summary>
        /// As with every setter here, the change stream is only passed on once paramObservable has
        /// been read and its subject exists.
        /// </summary>
        public virtual void Setparam(int value)
        {
            SetProperty<int>(ref _param, value, ref _paramEvent, _paramObservable);
        }
    }
}
