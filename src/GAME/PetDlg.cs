/*
 * Drives the pet panel. It shows one owned pet at a time from UserSystem.me.pets, pages through
 * them, renames a pet and chooses the pet that fights. The PetInfo index is the single piece of
 * shared state: the enable handler, both message handlers and the prev/next buttons all assign it,
 * and the index-changed handler clamps it into range and redraws every field from the pet at that
 * position. Rename and fight read the first PetInfo component's index to find the pet and send
 * commands. The two static lookups translate a pet's internal name into its icon path and
 * nickname, and RankDlg uses them as well.
 */
using System;
using System.Collections.Generic;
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
using UnityEngine.UI;
using Core;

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
    [uFrameIdentifier("7f1088b8-03b8-4667-970d-1ae161b6bff0")]
    public class PetDlg : PetDlgBase {
        /// <summary>
        /// Built once, when the class is first used, from the first four PET_NAMES and PET_ICON
        /// entries. Dictionary.Add in the initializer throws if two names are equal.
        /// </summary>
        private static Dictionary<string, string> name_icon = new Dictionary<string, string>() { { CONST.PET_NAMES [0], CONST.PET_ICON [0] }, { CONST.PET_NAMES [1], CONST.PET_ICON [1] }, { CONST.PET_NAMES [2], CONST.PET_ICON [2] }, { CONST.PET_NAMES [3], CONST.PET_ICON [3] } };
        /// <summary>
        /// Maps each internal pet name to its nickname, so the server's pet names can be shown as
        /// nicknames here, in RankDlg and in SCDlg's ownership check.
        /// </summary>
        private static Dictionary<string, string> raw_name = new Dictionary<string, string>() { { CONST.PET_NAMES [0], CONST.PET_NICKNAMES [0] }, { CONST.PET_NAMES [1], CONST.PET_NICKNAMES [1] }, { CONST.PET_NAMES [2], CONST.PET_NICKNAMES [2] }, { CONST.PET_NAMES [3], CONST.PET_NICKNAMES [3] } };
        private static PetDlg _Instance;
        /// <summary>
        /// Returns the icon file name for a pet name. TryGetValue overwrites the out value with
        /// null for an unknown name, so the "" initial value is never returned.
        /// </summary>
        public static string GetPetIcon(string name)
        {
            // The TryGetValue result is discarded, so a missing name is told apart only by the
            // null return.
            string ret = ""; name_icon.TryGetValue(name, out ret);
            return ret;
        }
        public static string GetRawName(string name)
        {
            string ret = ""; raw_name.TryGetValue(name, out ret);
            return ret;
        }
        /// <summary>
        /// Selects the fighting pet each time the panel is enabled. IndexOf gives -1 if the pet is
        /// not in the list, which the index-changed handler clamps to 0.
        /// </summary>
        protected override void PetDlgPetInfoOnEnableHandler(EnableDispatcher data, PetInfo source)
        {
            source.index = UserSystem.me.pets.IndexOf(UserSystem.Instance.GetFightPet());
        }
        protected override void PetDlgPetInfoUpdateMsgHandler(UpdateMsg data, PetInfo group)
        {
            // Self-assignment pushes the current index back through the setter, the same path that
            // redraws the panel, after user data has been updated.
            group.index = group.index;
            // PlayerPrefs.GetInt returns 0 for a missing key, so the room is rejoined only when a
            // join id was stored and the update touched the fighting-pet entry.
            if(PlayerPrefs.GetInt("join_id") > 0 && data.customData.Contains(DB.FIGHT_PET))
                MenuSceneSystem.Instance.RejoinRoom();
        }
        protected override void PetDlgPetInfoUpdatePetsMsgHandler(UpdatePetsMsg data, PetInfo group)
        {
            group.index = group.index;
        }

        /// <summary>
        /// Clamps the index into 0..Count-1 and draws the panel. An out-of-range value is replaced
        /// and the handler returns without drawing, so drawing happens only on a call that carries
        /// an in-range index. For example, with 3 pets, 5 becomes 2 and -1 becomes 0.
        /// </summary>
        protected override void PetDlgPetInfoIndexChanged(PetInfo data, PetInfo group, PropertyChangedEvent<int> value) {
            var me = UserSystem.me;
            // With no pets, nothing is clamped or drawn, and the panel keeps whatever it showed
            // before.
            if (me.pets.Count == 0) return;
            if (value.CurrentValue < 0) {
                group.index = 0;
                return;
            }
            if (value.CurrentValue >= me.pets.Count) {
                group.index = me.pets.Count - 1;
                return;
            }
            Inventory pet = me.pets [value.CurrentValue];
            // The previous and next buttons are hidden at the ends of the list, so paging past
            // either end through the buttons cannot happen.
            group.prevButton.gameObject.SetActive(group.index > 0);
            group.nextButton.gameObject.SetActive(group.index < me.pets.Count - 1);
            group.nicknameText.text = pet.showName;
            // The pet that is already fighting cannot be chosen again. QueryInt falls back to 0
            // when no fighting pet is stored.
            group.fightButton.interactable = pet.id != me.customData.QueryInt(DB.FIGHT_PET,0);
            // Age in days from the birthday timestamp, where 86400 is the number of seconds in a
            // day. The + 1 makes the day of birth count as day one.
            group.daysText.text = ((UserSystem.Instance.serverTime - pet.customData.QueryInt(PET.BIRTHDAY, 0))/86400 + 1).ToString();
            group.weightText.text = pet.quantity.ToString();
            // The icon is loaded from Resources under "Pets/" by the file name mapped from the
            // pet's internal name.
            group.iconImage.texture = Resources.Load("Pets/" + GetPetIcon(pet.name)) as Texture;
        }

        /// <summary>
        /// Renames the pet shown by the first PetInfo component. The new name comes from the
        /// InputField on the button's first linked object.
        /// </summary>
        public void OnRenamePetButton(NormalButton button) {
            var pet = UserSystem.me.pets [PetInfoManager.Components [0].index];
            InputField input = button.objs [0].GetComponent<InputField>();
            // No command is sent when the text equals the current name.
            if (pet.showName != input.text)
            {
                // The delegate captures input and pet, so input.text is read when the command
                // object is built, not when the button was pressed.
                CmdSystem.SendCmd(CustomPacketEnum.RenamePetCmd, delegate(){
                    return new RenamePetCmd(){id = pet.id, name = input.text};
                });
            }
        }
        /// <summary>
        /// A non-interactable button means this pet is already fighting, so the click is ignored.
        /// </summary>
        public void OnPetFightButton(NormalButton button) {
            if (!button.GetComponent<Button>().interactable)
                return;
            Inventory pet = UserSystem.me.pets [PetInfoManager.Components [0].index];
            // The pet id is stored as a float in the mapping, then sent as JSON in an UpdateCmd.
            // The resulting UpdateMsg carries FIGHT_PET, which the UpdateMsg handler above checks
            // before rejoining.
            Mapping customData = new Mapping(); customData.Set(DB.FIGHT_PET, (float)pet.id);
            CmdSystem.SendCmd(CustomPacketEnum.UpdateCmd, delegate() {
                return new UpdateCmd(){customData = customData.toJson()};
            });
        }
        /// <summary>
        /// Only steps the index. Range clamping and redrawing are left to the index-changed
        /// handler.
        /// </summary>
        public void OnPrevPetButton(NormalButton button) {
            button.objs[0].GetComponent<PetInfo>().index -= 1;
        }
        public void OnNextPetButton(NormalButton button) {
            button.objs[0].GetComponent<PetInfo>().index += 1;
        }
        public static PetDlg Instance
        {
            get { return _Instance; }
            set { _Instance = value; }
        }
        
        /// <summary>
        /// Each construction overwrites the static Instance, so it refers to the most recently
        /// created PetDlg.
        /// </summary>
        public PetDlg ()
        {
            Instance = this;
        }
    }
}
