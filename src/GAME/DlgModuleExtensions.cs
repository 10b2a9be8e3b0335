/*
 * Gives each ECS system a short, typed way to reach the component manager, or that manager's
 * component list, for each of 25 GAME component types. Every method is an extension on
 * uFrame.ECS.IEcsSystem. It reads the system's ComponentSystem and calls RegisterComponent<T> with
 * the argument 0, and the list variants read Components from the manager that same call returns.
 * The helpers hold no state and keep no cache, so each call goes back to the component system. The
 * result therefore depends wholly on how RegisterComponent treats a type it has already seen. No
 * call order is needed among these methods.
 */
using System.Collections.Generic;

namespace GAME
{
    /// <summary>
    /// Static and non-generic, as C# requires for a class of extension methods. Its members form
    /// two blocks: 25 manager getters, then 25 list getters in the same type order. Adding a
    /// component type means adding one method to each block.
    /// </summary>
    public static class DlgModuleExtensions
    {
        /// <summary>
        /// Called as system.YYYCoinLabelManager(). Because this is an extension method, a null
        /// system is passed in as-is, and reading ComponentSystem on it throws a
        /// NullReferenceException instead of returning null.
        /// </summary>
        public static uFrame.ECS.IEcsComponentManagerOf<YYYCoinLabel> YYYCoinLabelManager(this uFrame.ECS.IEcsSystem system)
        {
            // The literal 0 is passed by every helper in this class, so changing it here alone
            // would make this call differ from the other 49.
            return system.ComponentSystem.RegisterComponent<YYYCoinLabel>(0);
        }

        public static uFrame.ECS.IEcsComponentManagerOf<NormalTab> NormalTabManager(this uFrame.ECS.IEcsSystem system)
        {
            return system.ComponentSystem.RegisterComponent<NormalTab>(0);
        }

        public static uFrame.ECS.IEcsComponentManagerOf<TipText> TipTextManager(this uFrame.ECS.IEcsSystem system)
        {
            return system.ComponentSystem.RegisterComponent<TipText>(0);
        }

        /// <summary>
        /// The generic argument is written twice, once in the return type and once in the
        /// RegisterComponent call. When copying this pattern for a new type, both must be changed
        /// together.
        /// </summary>
        public static uFrame.ECS.IEcsComponentManagerOf<BombSelector> BombSelectorManager(this uFrame.ECS.IEcsSystem system)
        {
            return system.ComponentSystem.RegisterComponent<BombSelector>(0);
        }

        public static uFrame.ECS.IEcsComponentManagerOf<WeightShow> WeightShowManager(this uFrame.ECS.IEcsSystem system)
        {
            return system.ComponentSystem.RegisterComponent<WeightShow>(0);
        }

        public static uFrame.ECS.IEcsComponentManagerOf<PetInfo> PetInfoManager(this uFrame.ECS.IEcsSystem system)
        {
            return system.ComponentSystem.RegisterComponent<PetInfo>(0);
        }

        public static uFrame.ECS.IEcsComponentManagerOf<TestMixButton> TestMixButtonManager(this uFrame.ECS.IEcsSystem system)
        {
            return system.ComponentSystem.RegisterComponent<TestMixButton>(0);
        }

        public static uFrame.ECS.IEcsComponentManagerOf<FeedPetButton> FeedPetButtonManager(this uFrame.ECS.IEcsSystem system)
        {
            return system.ComponentSystem.RegisterComponent<FeedPetButton>(0);
        }

        public static uFrame.ECS.IEcsComponentManagerOf<RewardShow> RewardShowManager(this uFrame.ECS.IEcsSystem system)
        {
            return system.ComponentSystem.RegisterComponent<RewardShow>(0);
        }

        public static uFrame.ECS.IEcsComponentManagerOf<ContinuousDays> ContinuousDaysManager(this uFrame.ECS.IEcsSystem system)
        {
            return system.ComponentSystem.RegisterComponent<ContinuousDays>(0);
        }

        public static uFrame.ECS.IEcsComponentManagerOf<RankCell> RankCellManager(this uFrame.ECS.IEcsSystem system)
        {
            return system.ComponentSystem.RegisterComponent<RankCell>(0);
        }

        public static uFrame.ECS.IEcsComponentManagerOf<VideoAdButton> VideoAdButtonManager(this uFrame.ECS.IEcsSystem system)
        {
            return system.ComponentSystem.RegisterComponent<VideoAdButton>(0);
        }

        /// <summary>
        /// Type names are used only as generic arguments, so nothing in these helpers checks or
        /// depends on what a component holds.
        /// </summary>
        public static uFrame.ECS.IEcsComponentManagerOf<TestField> TestFieldManager(this uFrame.ECS.IEcsSystem system)
        {
            return system.ComponentSystem.RegisterComponent<TestField>(0);
        }

        public static uFrame.ECS.IEcsComponentManagerOf<BuyButton> BuyButtonManager(this uFrame.ECS.IEcsSystem system)
        {
            return system.ComponentSystem.RegisterComponent<BuyButton>(0);
        }

        public static uFrame.ECS.IEcsComponentManagerOf<PopupInfoPanel> PopupInfoPanelManager(this uFrame.ECS.IEcsSystem system)
        {
            return system.ComponentSystem.RegisterComponent<PopupInfoPanel>(0);
        }

        public static uFrame.ECS.IEcsComponentManagerOf<FightPetIcon> FightPetIconManager(this uFrame.ECS.IEcsSystem system)
        {
            return system.ComponentSystem.RegisterComponent<FightPetIcon>(0);
        }

        public static uFrame.ECS.IEcsComponentManagerOf<ClickOnceButton> ClickOnceButtonManager(this uFrame.ECS.IEcsSystem system)
        {
            return system.ComponentSystem.RegisterComponent<ClickOnceButton>(0);
        }

        public static uFrame.ECS.IEcsComponentManagerOf<GetRewardButton> GetRewardButtonManager(this uFrame.ECS.IEcsSystem system)
        {
            return system.ComponentSystem.RegisterComponent<GetRewardButton>(0);
        }

        /// <summary>
        /// Getters with a shared name prefix, such as BuyButton and BuyPetButton or FightPetIcon
        /// and FightPetInfo, reach different managers because each passes its own type to
        /// RegisterComponent.
        /// </summary>
        public static uFrame.ECS.IEcsComponentManagerOf<BuyPetButton> BuyPetButtonManager(this uFrame.ECS.IEcsSystem system)
        {
            return system.ComponentSystem.RegisterComponent<BuyPetButton>(0);
        }

        public static uFrame.ECS.IEcsComponentManagerOf<FightPetInfo> FightPetInfoManager(this uFrame.ECS.IEcsSystem system)
        {
            return system.ComponentSystem.RegisterComponent<FightPetInfo>(0);
        }

        public static uFrame.ECS.IEcsComponentManagerOf<VipTip> VipTipManager(this uFrame.ECS.IEcsSystem system)
        {
            return system.ComponentSystem.RegisterComponent<VipTip>(0);
        }

        public static uFrame.ECS.IEcsComponentManagerOf<LeftTimes> LeftTimesManager(this uFrame.ECS.IEcsSystem system)
        {
            return system.ComponentSystem.RegisterComponent<LeftTimes>(0);
        }

        public static uFrame.ECS.IEcsComponentManagerOf<Tree> TreeManager(this uFrame.ECS.IEcsSystem system)
        {
            return system.ComponentSystem.RegisterComponent<Tree>(0);
        }

        /// <summary>
        /// PayYYYButtonComponent and PayYYYButton are separate generic arguments, so each gets its
        /// own manager. A caller must pick the helper matching the type it wants, and the
        /// near-identical names make a mix-up easy.
        /// </summary>
        public static uFrame.ECS.IEcsComponentManagerOf<PayYYYButtonComponent> PayYYYButtonComponentManager(this uFrame.ECS.IEcsSystem system)
        {
            return system.ComponentSystem.RegisterComponent<PayYYYButtonComponent>(0);
        }

        public static uFrame.ECS.IEcsComponentManagerOf<PayYYYButton> PayYYYButtonManager(this uFrame.ECS.IEcsSystem system)
        {
            return system.ComponentSystem.RegisterComponent<PayYYYButton>(0);
        }

        /// <summary>
        /// Gives the same result as YYYCoinLabelManager().Components, but repeats the
        /// RegisterComponent call instead of calling the manager getter, so both paths reach the
        /// component system the same way. A null system throws here just as it does in the manager
        /// getter.
        /// </summary>
        public static System.Collections.Generic.List<YYYCoinLabel> YYYCoinLabelComponents(this uFrame.ECS.IEcsSystem system)
        {
           // This method adds no null check and no copy. If Components is null, null reaches the
           // caller.
           return system.ComponentSystem.RegisterComponent<YYYCoinLabel>(0).Components;
        }

        public static System.Collections.Generic.List<NormalTab> NormalTabComponents(this uFrame.ECS.IEcsSystem system)
        {
           return system.ComponentSystem.RegisterComponent<NormalTab>(0).Components;
        }

        public static System.Collections.Generic.List<TipText> TipTextComponents(this uFrame.ECS.IEcsSystem system)
        {
           return system.ComponentSystem.RegisterComponent<TipText>(0).Components;
        }

        public static System.Collections.Generic.List<BombSelector> BombSelectorComponents(this uFrame.ECS.IEcsSystem system)
        {
           return system.ComponentSystem.RegisterComponent<BombSelector>(0).Components;
        }

        public static System.Collections.Generic.List<WeightShow> WeightShowComponents(this uFrame.ECS.IEcsSystem system)
        {
           return system.ComponentSystem.RegisterComponent<WeightShow>(0).Components;
        }

        /// <summary>
        /// List&lt;T&gt; is written fully qualified although the file imports
        /// System.Collections.Generic; both forms name the same type.
        /// </summary>
        public static System.Collections.Generic.List<PetInfo> PetInfoComponents(this uFrame.ECS.IEcsSystem system)
        {
           return system.ComponentSystem.RegisterComponent<PetInfo>(0).Components;
        }

        public static System.Collections.Generic.List<TestMixButton> TestMixButtonComponents(this uFrame.ECS.IEcsSystem system)
        {
           return system.ComponentSystem.RegisterComponent<TestMixButton>(0).Components;
        }

        public static System.Collections.Generic.List<FeedPetButton> FeedPetButtonComponents(this uFrame.ECS.IEcsSystem system)
        {
           return system.ComponentSystem.RegisterComponent<FeedPetButton>(0).Components;
        }

        public static System.Collections.Generic.List<RewardShow> RewardShowComponents(this uFrame.ECS.IEcsSystem system)
        {
           return system.ComponentSystem.RegisterComponent<RewardShow>(0).Components;
        }

        /// <summary>
        /// Each list getter makes one RegisterComponent call per invocation, so calling it inside a
        /// frequently run loop repeats that call every time. Holding the manager from the matching
        /// Manager helper and reading Components from it avoids the repeated call.
        /// </summary>
        public static System.Collections.Generic.List<ContinuousDays> ContinuousDaysComponents(this uFrame.ECS.IEcsSystem system)
        {
           return system.ComponentSystem.RegisterComponent<ContinuousDays>(0).Components;
        }

        public static System.Collections.Generic.List<RankCell> RankCellComponents(this uFrame.ECS.IEcsSystem system)
        {
           return system.ComponentSystem.RegisterComponent<RankCell>(0).Components;
        }

        public static System.Collections.Generic.List<VideoAdButton> VideoAdButtonComponents(this uFrame.ECS.IEcsSystem system)
        {
           return system.ComponentSystem.RegisterComponent<VideoAdButton>(0).Components;
        }

        public static System.Collections.Generic.List<TestField> TestFieldComponents(this uFrame.ECS.IEcsSystem system)
        {
           return system.ComponentSystem.RegisterComponent<TestField>(0).Components;
        }

        public static System.Collections.Generic.List<BuyButton> BuyButtonComponents(this uFrame.ECS.IEcsSystem system)
        {
           return system.ComponentSystem.RegisterComponent<BuyButton>(0).Components;
        }

        public static System.Collections.Generic.List<PopupInfoPanel> PopupInfoPanelComponents(this uFrame.ECS.IEcsSystem system)
        {
           return system.ComponentSystem.RegisterComponent<PopupInfoPanel>(0).Components;
        }

        public static System.Collections.Generic.List<FightPetIcon> FightPetIconComponents(this uFrame.ECS.IEcsSystem system)
        {
           return system.ComponentSystem.RegisterComponent<FightPetIcon>(0).Components;
        }

        public static System.Collections.Generic.List<ClickOnceButton> ClickOnceButtonComponents(this uFrame.ECS.IEcsSystem system)
        {
           return system.ComponentSystem.RegisterComponent<ClickOnceButton>(0).Components;
        }

        public static System.Collections.Generic.List<GetRewardButton> GetRewardButtonComponents(this uFrame.ECS.IEcsSystem system)
        {
           return system.ComponentSystem.RegisterComponent<GetRewardButton>(0).Components;
        }

        public static System.Collections.Generic.List<BuyPetButton> BuyPetButtonComponents(this uFrame.ECS.IEcsSystem system)
        {
           return system.ComponentSystem.RegisterComponent<BuyPetButton>(0).Components;
        }

        public static System.Collections.Generic.List<FightPetInfo> FightPetInfoComponents(this uFrame.ECS.IEcsSystem system)
        {
           return system.ComponentSystem.RegisterComponent<FightPetInfo>(0).Components;
        }

        public static System.Collections.Generic.List<VipTip> VipTipComponents(this uFrame.ECS.IEcsSystem system)
        {
           return system.ComponentSystem.RegisterComponent<VipTip>(0).Components;
        }

        public static System.Collections.Generic.List<LeftTimes> LeftTimesComponents(this uFrame.ECS.IEcsSystem system)
        {
           return system.ComponentSystem.RegisterComponent<LeftTimes>(0).Components;
        }

        public static System.Collections.Generic.List<Tree> TreeComponents(this uFrame.ECS.IEcsSystem system)
        {
           return system.ComponentSystem.RegisterComponent<Tree>(0).Components;
        }

        /// <summary>
        /// The name is the type name PayYYYButtonComponent with Components appended, the same rule
        /// every list getter follows, which is why it reads doubled. It returns
        /// PayYYYButtonComponent items, not PayYYYButton items.
        /// </summary>
        public static System.Collections.Generic.List<PayYYYButtonComponent> PayYYYButtonComponentComponents(this uFrame.ECS.IEcsSystem system)
        {
           return system.ComponentSystem.RegisterComponent<PayYYYButtonComponent>(0).Components;
        }

        /// <summary>
        /// Last list getter of the class. It returns the PayYYYButton list, which comes from a
        /// different manager than the PayYYYButtonComponent list just above.
        /// </summary>
        public static System.Collections.Generic.List<PayYYYButton> PayYYYButtonComponents(this uFrame.ECS.IEcsSystem system)
        {
           return system.ComponentSystem.RegisterComponent<PayYYYButton>(0).Components;
        }

    }
}
