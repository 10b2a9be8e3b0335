/*
 * Shows a pet's weight gain. ShowWeight stores the pet name and weight on the singleton and opens
 * the EarnWeightDlg scene. The created WeightShow displays "+weight" and the icon loaded from
 * Resources under Pets/. Destroying it rejoins a room when join_id is positive.
 */
using uFrame.ECS;
using uFrame.Attributes;
using UnityEngine;

namespace GAME
{
    [uFrameIdentifier("c553457a-951e-4eaf-949d-7be5fe8e8f35"), uFrameForceRebuild(2)]
    public class EarnWeightDlg : EarnWeightDlgBase
    {
        public string petName;
        public int weight;
        private static EarnWeightDlg _Instance;

        public static void ShowWeight(string petName, int weight)
        {
            // Fields are set before the scene switch because the created handler reads them. The
            // static call needs Instance to be constructed.
            Instance.petName = petName;
            Instance.weight = weight;
            Instance.SwitchScene("", "EarnWeightDlg");
        }

        protected override void EarnWeightDlgWeightShowCreated(WeightShow data, WeightShow group)
        {
            group.weightText.text = "+" + weight.ToString();
            // The cast yields null if the loaded resource is not a Texture.
            group.iconImage.texture = Resources.Load("Pets/" + PetDlg.GetPetIcon(petName)) as Texture;
            AudioAssistant.Shot("Buy");
        }

        protected override void WeightShowComponentDestroyed(WeightShow data, WeightShow group)
        {
            // Mirrors EarnDlg's unload path: a stored positive join_id rejoins the room after the
            // popup closes.
            if (PlayerPrefs.GetInt("join_id") > 0)
            {
                MenuSceneSystem.Instance.RejoinRoom();
            }
        }

        public EarnWeightDlg()
        {
            EarnWeightDlg.Instance = this;
        }

        public static EarnWeightDlg Instance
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
