/*
 * Builds the menu scene's content for MenuTests, on top of Duel's scene registrations. It wraps
 * Duel's MenuScene content so that the menu's dialog pages are added after it, and it registers
 * the EarnDlg and EarnWeightDlg scenes. Each component is given only the Unity parts that its
 * fields point at. Object names are chosen so that tests can find them with Get or Click, such as
 * Buy0, CloseEarnDlg or Rank0. Scenes is passed to Host.Login or Host.Start, so all of it is
 * registered before the kernel builds.
 */
using System.Linq;
using GAME;
using uFrame.ECS;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Tests
{
    /// <summary>The menu's dialogs, as pages of the menu scene, and the reward dialogs' scenes.</summary>
    static class Menu
    {
        /// <summary>
        /// clickable adds a Button and a PointerClickDispatcher, and enable adds an
        /// EnableDispatcher. Without a name the object is named after T, as in Host.Entity.
        /// </summary>
        static T Add<T>(GameObject parent, string name = null, bool clickable = false, bool enable = false) where T : Component
        {
            var c = Host.Entity<T>(parent, name);
            if (clickable) { c.gameObject.AddComponent<Button>(); c.gameObject.AddComponent<PointerClickDispatcher>(); }
            if (enable) c.gameObject.AddComponent<EnableDispatcher>();
            return c;
        }

        static ImageNumber Number(Component c) { return c.gameObject.AddComponent<ImageNumber>(); }
        /// <summary>
        /// Returns the object's existing Text when it has one, so several fields can share the same
        /// label.
        /// </summary>
        static Text Text(Component c) { return c.gameObject.GetComponent<Text>() ?? c.gameObject.AddComponent<Text>(); }

        public static void Scenes()
        {
            // Duel.Scenes must run first: its MenuScene content is read here and then replaced by
            // the wrapper. Calling it afterwards would overwrite the wrapper and drop the dialogs.
            Duel.Scenes();
            var menu = Duel.SceneContent("MenuScene");
            Host.Scene("MenuScene", root => { menu(root); Dialogs(root); });
            Host.Scene("EarnDlg", root =>
            {
                // enable adds an EnableDispatcher. The texture and sprite lists are built from the
                // constants, each named after its entry, so a test can check which one RewardShow
                // picked by its name.
                var show = Add<RewardShow>(root, enable: true);
                show.numberText = Text(show);
                show.itemText = show.gameObject.AddComponent<Text>();
                show.itemImage = show.gameObject.AddComponent<Image>();
                show.petImage = show.gameObject.AddComponent<RawImage>();
                foreach (var icon in CONST.PET_ICON) show.pets.Add(new RenderTexture { name = icon });
                foreach (var name in CONST.ITEM_NAMES) show.icons.Add(new Sprite { name = name });
                // Named CloseEarnDlg, because MenuTests.CloseReward clicks it by that name to
                // unload EarnDlg.
                var close = Add<SwitchSceneButton>(root, "CloseEarnDlg");
                close.closeScenes.Add("EarnDlg");
                close.gameObject.AddComponent<PointerClickDispatcher>();
            });
            Host.Scene("EarnWeightDlg", root =>
            {
                var show = Add<WeightShow>(root);
                show.weightText = Text(show);
                show.iconImage = show.gameObject.AddComponent<RawImage>();
            });
        }

        static void Dialogs(GameObject root)
        {
            // One GetRewardButton for each RewardType value, named after the value. Tests click
            // them by name, for example GetDaily or QueryYQS.
            foreach (RewardType type in System.Enum.GetValues(typeof(RewardType)))
                Add<GetRewardButton>(root, type.ToString(), clickable: true).type = type;
            // The ints go to each button in the order given. OnOpenStoreButton carries 2, which
            // matches the defaultIndex that the shop test expects after opening the store.
            foreach (var (method, ints) in new[] { ("OnOpenStoreButton", new[] { 2 }), ("OnShareButton", new[] { 1, 8 }), ("OnPetRankButton", new int[0]),
                ("OnMyInfoButton", new int[0]), ("OnIntroductionButton", new int[0]), ("OnSubscribeButton", new int[0]), ("OnCloseDlg", new int[0]) })
                Host.Button(root, method, ints);
            var head = Add<MyHead>(root);
            head.gameObject.AddComponent<UrlImg>().image = head.gameObject.AddComponent<Image>();
            // A counter bound to the "life" item, which TheMenuShowsTheHeadAndTheItemCounts reads
            // through the object name Lives.
            Host.Entity<Text>(root, "Lives").gameObject.AddComponent<ItemCounter>().itemID = "life";
            Host.Entity<Dropdown>(root, "Languages").gameObject.AddComponent<LanguagesDropdownMenu>();

            // LeftTimes shakes its own transform. The ShakeDispatcher is there so that a shake,
            // set in the test through Input.acceleration, reaches the game.
            var yyy = Duel.Page(root, "YYYDlg");
            var times = Add<LeftTimes>(yyy);
            times.text = Text(times);
            times.shakeObject = times.transform;
            times.gameObject.AddComponent<ShakeDispatcher>();
            var yyy2 = Duel.Page(root, "YYY2Dlg");
            var label = Add<YYYCoinLabel>(yyy2);
            label.coin = Number(label);
            // The pay button also carries a VideoAdButton of type PayYYY, which the shake test
            // reads by the name PayYYY. Collect claims GetYYY.
            var pay = Add<PayYYYButtonComponent>(yyy2, "PayYYY", clickable: true);
            pay.gameObject.AddComponent<VideoAdButton>().type = RewardType.PayYYY;
            var collect = Add<GetRewardButton>(yyy2, "Collect", clickable: true);
            collect.type = RewardType.GetYYY;

            var yqs = Duel.Page(root, "YQSDlg");
            var tree = Add<Tree>(yqs, enable: true);
            // Three Text children named Fruit0 to Fruit2 are made first. The loop then collects
            // them in transform order, so fruits[0] is Fruit0.
            for (int i = 0; i < 3; i++) Host.Entity<Text>(tree.gameObject, "Fruit" + i);
            foreach (Transform fruit in tree.transform) tree.fruits.Add(fruit.gameObject);
            tree.buttons.Add(tree.gameObject.AddComponent<Button>());
            var vip = Add<VipTip>(yqs, enable: true);
            vip.tip = Text(vip);

            var mrqd = Duel.Page(root, "MRQDDlg");
            var days = Add<ContinuousDays>(mrqd);
            days.buttons.Add(days.gameObject.AddComponent<Button>());
            // Seven covers, Cover0 to Cover6, as children of the days object. The sign-in test
            // checks that only the first is active after one claim.
            for (int i = 0; i < 7; i++) days.covers.Add(Host.Entity<Transform>(days.gameObject, "Cover" + i).gameObject);

            var store = Duel.Page(root, "Store");
            // Makes Buy0, Buy8 and Buy9. Only Buy0 has pay set to true, and that is the pack the
            // shop test completes through a payment.
            foreach (var id in new[] { 0, 8, 9 })
            {
                var buy = Add<BuyButton>(store, "Buy" + id, clickable: true);
                buy.button = buy.GetComponent<Button>();
                buy.price = Number(buy);
                buy.pay = id == 0;
                buy.id = id;
            }
            var pet = Add<BuyPetButton>(store, "BuyPet", clickable: true, enable: true);
            pet.button = pet.GetComponent<Button>();
            pet.price = Number(pet);
            pet.nameText = Text(pet);
            pet.weightText = Host.Entity<Text>(pet.gameObject);
            // Index 1 is the pet that APetIsBoughtWithStarsOnce buys and checks by its nickname.
            pet.index = 1;
            // A VideoAdButton named Video, so AVideoAdRewardsOnlyAWatchedVideo can find it and set
            // its param.
            Add<VideoAdButton>(store, "Video", clickable: true).type = RewardType.PayYYY;

            var feed = Duel.Page(root, "FeedDlg");
            var info = Add<FightPetInfo>(feed, enable: true);
            info.weightText = Text(info);
            info.tipText = Host.Entity<Text>(info.gameObject);
            // Keeps its type's name, FeedPetButton, which the feeding test clicks. index 0 selects
            // the first food.
            var food = Add<FeedPetButton>(feed, clickable: true);
            food.foodValue = Text(food);
            food.foodPrice = Number(food);
            food.index = 0;

            var pets = Duel.Page(root, "PetDlg");
            var petInfo = Add<PetInfo>(pets, enable: true);
            petInfo.nicknameText = petInfo.gameObject.AddComponent<InputField>();
            petInfo.iconImage = petInfo.gameObject.AddComponent<RawImage>();
            petInfo.weightText = Text(petInfo);
            petInfo.daysText = Host.Entity<Text>(petInfo.gameObject);
            petInfo.fightButton = Host.Button(pets, "OnPetFightButton").GetComponent<Button>();
            petInfo.prevButton = Host.Button(pets, "OnPrevPetButton").GetComponent<Button>();
            petInfo.nextButton = Host.Button(pets, "OnNextPetButton").GetComponent<Button>();
            // The previous and next buttons target the PetInfo object instead of themselves.
            // Rename targets the NewName input field, where the test types the new name.
            foreach (var b in new[] { petInfo.prevButton, petInfo.nextButton }) { var nb = b.GetComponent<NormalButton>(); nb.objs.Clear(); nb.objs.Add(petInfo.gameObject); }
            var rename = Host.Button(pets, "OnRenamePetButton");
            rename.objs.Clear();
            rename.objs.Add(Host.Entity<InputField>(pets, "NewName").gameObject);

            var rank = Duel.Page(root, "RankDlg");
            for (int i = 0; i < 3; i++)
            {
                // Cells are named Rank0 to Rank2, which the leaderboard test reads in order.
                var cell = Add<RankCell>(rank, "Rank" + i, enable: true);
                cell.rankText = Text(cell);
                cell.nameText = Host.Entity<Text>(cell.gameObject, "Name");
                cell.weightText = Host.Entity<Text>(cell.gameObject, "Weight");
                cell.ownerText = Host.Entity<Text>(cell.gameObject, "Owner");
                cell.iconImage = cell.gameObject.AddComponent<RawImage>();
            }

            InfoCard(root);

            var intro = Duel.Page(root, "IntroductionDlg");
            var field = Add<TestField>(intro, enable: true);
            // The field has both an EnableDispatcher and a DisableDispatcher, so it hears both
            // when the page is shown and when it is hidden.
            field.gameObject.AddComponent<DisableDispatcher>();
            foreach (var bomb in new[] { "SimpleBomb", "Ladybird" })
            {
                // One selector for each bomb, named after it, each with an Info child and sharing
                // the same field.
                var selector = Add<BombSelector>(intro, bomb, clickable: true);
                selector.bomb = bomb;
                selector.info = Host.Entity<Transform>(selector.gameObject, "Info").gameObject;
                selector.field = field;
            }
            var mix = Add<TestMixButton>(intro, clickable: true);
            mix.field = field;
            // Six objects per list, made at the top level rather than under the page. The mix test
            // counts how many of each list are active.
            for (int i = 0; i < 6; i++) { mix.bomb1.Add(new GameObject("bomb1-" + i)); mix.bomb2.Add(new GameObject("bomb2-" + i)); }
        }

        public static void InfoCard(GameObject root)
        {
            // The card sits on an InfoDlg page. Its head image is a UrlImg drawing into an Image,
            // which the profile tests read for the sprite and its alpha.
            var card = Add<PopupInfoPanel>(Duel.Page(root, "InfoDlg"), enable: true);
            card.headImg = card.gameObject.AddComponent<UrlImg>();
            card.headImg.image = card.gameObject.AddComponent<Image>();
            card.nameText = Text(card);
            card.genderText = Host.Entity<Text>(card.gameObject, "Gender");
            card.petText = Host.Entity<Text>(card.gameObject, "Pet");
            card.weightText = Host.Entity<Text>(card.gameObject, "Weight");
        }

        public static T Get<T>(string name) where T : Component
        {
            // Finds by exact object name and throws when nothing matches. When several objects
            // match, the first one found wins.
            return Object.FindObjectsOfType<T>().First(c => c.name == name);
        }
    }
}
