/*
 * Tests the menu's dialogs end to end against one shared ServerFixture. Each test logs in as a new
 * guest with Menu.Scenes and acts through clicks, server console commands or calls to the game's
 * callbacks. It then waits with RunUntil for the client and the server record to agree. Coin
 * checks start from the 200 that a new guest has; a few tests set another amount with Host.Coins.
 * The private helpers wrap the recurring waits: a component appearing, a page showing, a reward
 * showing and EarnDlg closing.
 */
using System.Linq;
using GAME;
using uFrame.ECS;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>The menu's dialogs: rewards, the shop, pets, the leaderboard and profile cards.</summary>
    public class MenuTests : IClassFixture<ServerFixture>
    {
        readonly ServerFixture server;

        public MenuTests(ServerFixture server) { this.server = server; }

        void Login(bool withPet = true)
        {
            // With a pet, Host.Login's GivePet pops a reward dialog. It is checked and closed
            // here, so that the test's own Reward() calls read later rewards and not this one.
            Host.Login(server, Menu.Scenes, withPet);
            if (withPet) { Assert.Equal("600公斤", Reward().numberText.text); CloseReward(); }
        }

        static T Wait<T>() where T : IEcsComponent
        {
            // Fails the test when T is still missing after 20 s.
            Assert.True(Host.RunUntil(() => Host.Get<T>() != null));
            return Host.Get<T>();
        }

        int Coins() { return UserSystem.me.customData.QueryInt("s", 0); }

        /// <summary>
        /// Finds by object name through its Transform, so it works for any component on the object.
        /// </summary>
        static void Click(string name) { Host.Click(Menu.Get<Transform>(name)); }

        /// <summary>
        /// Waits up to 20 s for UIAssistant's current page to be the named one.
        /// </summary>
        static bool Showing(string page) { return Host.RunUntil(() => UIAssistant.main.GetCurrentPage() == page); }

        /// <summary>
        /// Waits until a RewardShow exists and its number text is non-empty. While none exists, ?.
        /// yields null and the comparison is false, so the wait goes on.
        /// </summary>
        static RewardShow Reward() { Assert.True(Host.RunUntil(() => Host.Get<RewardShow>()?.numberText.text.Length > 0)); return Host.Get<RewardShow>(); }

        static void CloseReward()
        {
            Click("CloseEarnDlg");
            Assert.True(Host.RunUntil(() => !Host.Loaded("EarnDlg")));
        }

        [Fact]
        public void TheServerConsoleSendsTipsWithAnActionAndShowsPages()
        {
            Login(withPet: false);
            // The console's tip command names the user, an action and a text. Confirming the tip
            // runs the action, which here shows the Store page.
            server.Handler.HandleCommand("tip " + UserSystem.me.userName + " NeedMoreSeed 金币活动开始啦");
            Assert.True(Host.ConfirmUntil("金币活动开始啦"));
            Host.Press("OnNextTipButton");
            Assert.True(Showing("Store"));

            // The dlg command shows the page with 1 and hides it with 0. The page's object is kept
            // from before it is hidden and then checked directly.
            server.Handler.HandleCommand("dlg " + UserSystem.me.userName + " YQSDlg 1");
            Assert.True(Showing("YQSDlg"));
            var page = GameObject.Find("YQSDlg");
            server.Handler.HandleCommand("dlg " + UserSystem.me.userName + " YQSDlg 0");
            Assert.True(Host.RunUntil(() => !page.activeSelf));
        }

        [Fact]
        public void AShakeWinsCoinsThatAreCollected()
        {
            Login();
            Click("QueryYYY");
            Assert.True(Showing("YYYDlg"));
            var times = Wait<LeftTimes>();
            // A fresh guest has five shakes.
            Assert.True(Host.RunUntil(() => times.text.text == "5"));

            // A strong acceleration for one frame, then reset, so that exactly one shake is
            // counted and times drops from 5 to 4.
            Input.acceleration = new Vector3(0, 3, 0);
            Host.Frames();
            Input.acceleration = Vector3.zero;
            Assert.True(Showing("YYY2Dlg"));
            // The won amount comes from the server's reward message. For example, 37 coins must
            // show as "+37" and bring the coins to 237.
            var coins = DlgSystem.GetRewardMsg.param;
            Assert.InRange(coins, CONST.YYY_MIN, CONST.YYY_MAX);
            Assert.Equal("4", times.text.text);
            Assert.True(Host.Logged("currentActivity.doVibrate()"));
            Assert.True(Host.RunUntil(() => Host.Get<YYYCoinLabel>()?.coin.number == coins));
            Assert.True(Host.RunUntil(() => Host.Get<VideoAdButton>(v => v.name == "PayYYY")?.param == coins));

            Click("Collect");
            Assert.Equal("+" + coins.ToString("N0"), Reward().numberText.text);
            Assert.True(Showing("YYYDlg"));
            Assert.True(Host.RunUntil(() => Coins() == 200 + coins));
        }

        [Fact]
        public void TheMoneyTreeGivesItsFruitsOnceADay()
        {
            Login();
            Click("QueryYQS");
            Assert.True(Showing("YQSDlg"));
            var tree = Wait<Tree>();
            // A fruit shows +5, and collecting adds 5 times YQS_MAX to the base of 200.
            Assert.True(Host.RunUntil(() => tree.fruits[0].GetComponent<Text>().text == "+5"));
            Assert.True(tree.buttons[0].interactable);
            Assert.Contains("累计获得1次视频奖励，升级到\nVIP1，每颗果实可以收获10金币", Host.Get<VipTip>().tip.text);

            Click("GetYQS");
            Assert.True(Host.RunUntil(() => Coins() == 200 + 5 * CONST.YQS_MAX));
            Assert.Equal(Vector3.zero, tree.fruits[0].transform.localScale);
            Assert.False(tree.buttons[0].interactable);
            // A second claim on the same day gives a tip instead of coins.
            Click("GetYQS");
            Assert.True(Host.ConfirmUntil("果实还没有成熟哦。"));
        }

        [Fact]
        public void TheDailySignInIsClaimedOnce()
        {
            Login();
            Click("QueryMRQD");
            Assert.True(Showing("MRQDDlg"));
            var days = Wait<ContinuousDays>();
            Assert.True(Host.RunUntil(() => days.buttons[0].interactable));
            // No days claimed yet. One claim sets days to 1 and shows only the first cover.
            Assert.Equal(0, days.days);
            Click("GetMRQD");
            Assert.True(Host.RunUntil(() => days.days == 1));
            Assert.False(days.buttons[0].interactable);
            Assert.True(days.covers[0].activeSelf && !days.covers[1].activeSelf);
            Assert.True(Host.RunUntil(() => Coins() == 200 + CONST.MRQD_NUMBER[0]));
            // Opening the dialog again reports param2 1 from the server, and the button stays off.
            Click("QueryMRQD");
            Assert.True(Host.RunUntil(() => DlgSystem.GetRewardMsg.param2 == 1));
            Assert.False(days.buttons[0].interactable);
        }

        [Fact]
        public void SharingIsRewardedAtOnceOrAfterTheNextLogin()
        {
            // Logs in by hand instead of Host.Login, so that the share reward can be made before
            // the login and no pet reward gets in the way.
            Host.Start(Menu.Scenes, server.Lobby.port);
            // A share before login sends no GetRewardCmd. Its lives are added after the login:
            // DEFAULT_LIFE plus PYQ_LIFES.
            FXDlg.Instance.OnWXShareOK("8");
            Assert.False(Host.Logged("[Send] GetRewardCmd"));
            PlayerPrefs.SetString("guest_id", "guest-" + ++Host.players);
            Assert.True(Host.RunUntil(() => TNetSystem.isConnected));
            Host.Press("OnGuestLoginButton");
            Host.ConfirmUntil("游客账号");
            Host.Press("OnNextTipButton");
            Assert.True(Host.RunUntil(() => UserSystem.me.customData?.QueryInt("l", 0) == CONST.DEFAULT_LIFE + CONST.PYQ_LIFES));
            Assert.Equal("+" + CONST.PYQ_LIFES, Reward().numberText.text);

            Host.Press("OnShareButton");
            Assert.True(Host.Logged("currentActivity.shareUrl(1, http://match.game.example/share.html"));
            // A share while logged in is rewarded without a new login, adding WX_LIFES.
            FXDlg.Instance.OnWXShareOK("7");
            Assert.True(Host.RunUntil(() => UserSystem.me.customData.QueryInt("l", 0) == CONST.DEFAULT_LIFE + CONST.PYQ_LIFES + CONST.WX_LIFES));
        }

        [Fact]
        public void AVideoAdRewardsOnlyAWatchedVideo()
        {
            Login();
            Host.Press("OnOpenStoreButton");
            Assert.True(Showing("Store"));
            var video = Menu.Get<VideoAdButton>("Video");
            // A price of 100, so a watched video brings 200 coins to 300.
            video.param = 100;
            Host.Click(video);
            Assert.True(Host.ConfirmUntil("还没有广告哦，稍后再来吧。"));
            Host.Press("OnCloseTipButton");

            Mintegral.MakeVideoReady("YOUR_MTG_UNIT_ID");
            Host.Click(video);
            Assert.True(Host.Logged("[Mintegral] show YOUR_MTG_UNIT_ID buy_coin"));
            // Closing without a reward logs that there is no reward and leaves the coins as they
            // were. The video must be made ready again before the next show.
            MintegralManager.CloseVideo(false);
            Assert.True(Host.Logged("onRewardedVideoClosedEvent: No Reward"));
            Mintegral.MakeVideoReady("YOUR_MTG_UNIT_ID");
            Host.Click(video);
            MintegralManager.CloseVideo(true);
            Assert.True(Host.RunUntil(() => Coins() == 300));
            // The watched video is counted as 1 in "p".
            Assert.Equal(1, UserSystem.me.customData.QueryInt("p", 0));
        }

        [Fact]
        public void AOneTapRewardNeedsAnInteractableButton()
        {
            Login();
            var daily = Menu.Get<Button>("GetDaily");
            // Baseline count. The click while the button is off must send nothing, so the total
            // rises by exactly one.
            int sent = Host.Sent("GetRewardCmd");
            daily.interactable = false;
            Click("GetDaily");
            daily.interactable = true;
            Click("GetDaily");
            Assert.Equal("+" + CONST.MRQD_NUMBER[0], Reward().numberText.text);
            Assert.True(Host.RunUntil(() => Coins() == 200 + CONST.MRQD_NUMBER[0]));
            Assert.Equal(sent + 1, Host.Sent("GetRewardCmd"));
        }

        [Fact]
        public void TheShopSellsForCoinsAndMoneyPacksOnlyOncePaid()
        {
            Login();
            Host.Press("OnOpenStoreButton");
            Assert.True(Showing("Store"));
            // Opening the store with the int 2 selects page index 2.
            Assert.Equal(2, DlgSystem.Instance.defaultIndex);
            Click("Buy8");
            Assert.True(Host.ConfirmUntil("你的金币不足哦，快去充值吧。"));
            Host.Press("OnCloseTipButton");

            // Buy8 failed with 200 coins. With 1000, Buy9 brings the coins to 750, so it costs
            // 250, and adds five bombs.
            Host.Coins(server, 1000);
            int bombs = ProfileAssistant.main.local_profile["bombs"];
            Click("Buy9");
            Assert.True(Host.RunUntil(() => Coins() == 750));
            Assert.Equal(bombs + 5, ProfileAssistant.main.local_profile["bombs"]);
            Assert.Equal("+5", Reward().numberText.text);
            CloseReward();

            // Without a payment the pack gives a tip and the coins stay 750. Recording the last
            // order on the server and then calling OnPaid with that order number grants
            // SC_NUMBER[0].
            Click("Buy0");
            Assert.True(Host.ConfirmUntil("订单还没有支付哦。"));
            Assert.Equal(750, Coins());
            Server.Billing.RecordPayment(Server.Billing.LastOrder);
            SCDlg.Instance.OnPaid("{\"alipay_trade_app_pay_response\":{\"out_trade_no\":\"" + Server.Billing.LastOrder + "\"}}");
            Assert.True(Host.RunUntil(() => Coins() == 750 + CONST.SC_NUMBER[0]));
        }

        [Fact]
        public void RewardsPopUpOneAfterAnother()
        {
            Login(withPet: false);
            // Pet 1 is the first pet here. Its reward shows first, and the daily coins wait until
            // that dialog is closed and EarnDlg loads again.
            Host.GivePet(1);
            Click("GetDaily");
            var pet = Reward();
            Assert.Equal(("600公斤", CONST.PET_NICKNAMES[1], "Pet 2"), (pet.numberText.text, pet.itemText.text, pet.petImage.texture.name));
            CloseReward();
            Assert.True(Host.RunUntil(() => Host.Loaded("EarnDlg")));
            var coins = Reward();
            Assert.Equal(("+" + CONST.MRQD_NUMBER[0], "金币"), (coins.numberText.text, coins.itemText.text));
        }

        [Fact]
        public void APetIsBoughtWithStarsOnce()
        {
            Login();
            Host.Press("OnOpenStoreButton");
            Assert.True(Showing("Store"));
            // Ten stars are too few. With 60 stars the purchase leaves 10, so the pet costs 50.
            ProfileAssistant.main.local_profile["star"] = 10;
            Click("BuyPet");
            Assert.True(Host.ConfirmUntil("你获得的星星还不够哦，快去冒险模式获得更多星星吧。"));
            Host.Press("OnCloseTipButton");
            ProfileAssistant.main.local_profile["star"] = 60;
            Click("BuyPet");
            Assert.False(Menu.Get<Button>("BuyPet").interactable);
            Assert.Equal(10, ProfileAssistant.main.local_profile["star"]);
            Assert.Equal(CONST.PET_NICKNAMES[1], Reward().itemText.text);
            // Two pets: pet 0 from the login and the one bought here.
            Assert.Equal(2, UserSystem.me.pets.Count);

            // Closing and reopening the store makes the button interactable again, but a second
            // purchase gives the already-owned tip.
            Host.Press("OnCloseDlg");
            Host.Press("OnOpenStoreButton");
            Assert.True(Host.RunUntil(() => Menu.Get<Button>("BuyPet").interactable));
            Click("BuyPet");
            Assert.True(Host.ConfirmUntil("你已经有一只“猪古丽”啦！"));
        }

        [Fact]
        public void FeedingCostsCoinsAndShowsTheWeightGained()
        {
            Login();
            // Choosing the heavy room makes NeedFeedPet open the feed dialog, whose tip gives the
            // weight still missing.
            MenuSceneSystem.Instance.selectedLevel = RoomLevel.Heavy;
            MenuSceneSystem.Instance.NeedFeedPet();
            var info = Wait<FightPetInfo>();
            Assert.True(Host.RunUntil(() => info.weightText.text == "600"));
            Assert.Contains("还需要增重<color=#FF0000>1400</color>公斤才能进入重量级场", info.tipText.text);
            // With 50 coins feeding fails. Confirming the tip opens the Store, which is then
            // closed.
            Host.Coins(server, 50);
            Click("FeedPetButton");
            Assert.True(Host.ConfirmUntil("你的金币不足哦，快去充值吧。"));
            Host.Press("OnNextTipButton");
            Assert.True(Showing("Store"));
            Host.Press("OnCloseDlg");

            Host.Coins(server, 200);
            Click("FeedPetButton");
            Assert.True(Host.RunUntil(() => Host.Get<WeightShow>()?.weightText.text == "+" + CONST.FEED_VALUE[0]));
            Assert.Equal("Pets/" + PetDlg.GetPetIcon("Pet1"), Host.Get<WeightShow>().iconImage.texture?.name);
            // With 200 coins one feed costs FEED_COST[0] and raises the weight from 600 to 750.
            Assert.True(Host.RunUntil(() => Coins() == 200 - CONST.FEED_COST[0] && info.weightText.text == "750"));
        }

        [Fact]
        public void PetsAreBrowsedRenamedAndSentToFight()
        {
            Login(withPet: false);
            UIAssistant.main.ShowPage("PetDlg");
            var info = Wait<PetInfo>();
            // The page is shown before the pets exist. Switching to Store and back makes it read
            // them again.
            Host.Frames(3);
            Host.GivePet(0);
            Host.GivePet(1);
            UIAssistant.main.ShowPage("Store");
            UIAssistant.main.ShowPage("PetDlg");
            // The page opens on the last pet, index 1. GivePet also made it the fighting pet, so
            // its fight button is off, previous is shown and next is hidden.
            Assert.True(Host.RunUntil(() => info.nicknameText.text == CONST.PET_NICKNAMES[1]));
            Assert.False(info.fightButton.interactable);
            Assert.True(info.prevButton.gameObject.activeSelf && !info.nextButton.gameObject.activeSelf);

            // Moving back to pet 0, which is not fighting, turns the fight button on.
            Host.Press("OnPrevPetButton");
            Assert.Equal((0, CONST.PET_NICKNAMES[0], "600", "Pets/" + PetDlg.GetPetIcon("Pet1")), (info.index, info.nicknameText.text, info.weightText.text, info.iconImage.texture?.name));
            Assert.True(info.fightButton.interactable);
            Menu.Get<InputField>("NewName").text = "小牛";
            Host.Press("OnRenamePetButton");
            Assert.True(Host.RunUntil(() => info.nicknameText.text == "小牛"));
            Host.Press("OnPetFightButton");
            Assert.True(Host.RunUntil(() => UserSystem.Instance.GetFightPet()?.name == "Pet1" && !info.fightButton.interactable));
        }

        [Fact]
        public void TheLeaderboardListsPetsByWeight()
        {
            Login();
            // Changed only in the server's record, so that the client's own pet ranks first on the
            // leaderboard.
            server.User(UserSystem.me.userName).pets[0].quantity = 99999;
            Host.Press("OnPetRankButton");
            Assert.True(Showing("RankDlg"));
            Assert.True(Host.RunUntil(() => Menu.Get<RankCell>("Rank0").weightText.text == "99999"));
            var cells = Enumerable.Range(0, 3).Select(i => Menu.Get<RankCell>("Rank" + i)).ToArray();
            Assert.Equal(("1", CONST.PET_NICKNAMES[0], UserSystem.me.customData.Query("n", ""), "Pets/" + PetDlg.GetPetIcon("Pet1")), (cells[0].rankText.text, cells[0].nameText.text, cells[0].ownerText.text, cells[0].iconImage.texture?.name));
            // Cells showing "----" are skipped. The remaining weights must already be in
            // descending order.
            var weights = cells.Where(c => c.weightText.text != "----").Select(c => int.Parse(c.weightText.text)).ToList();
            Assert.Equal(weights.OrderByDescending(w => w), weights);
        }

        /// <summary>A head picture on a loopback web server; its address, and one where nothing answers.</summary>
        static (string, string) Avatars()
        {
            // Port 0 makes the system pick a free port. The listener is stopped at once so that
            // the HttpListener can take that port.
            var port = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            port.Start();
            int free = ((System.Net.IPEndPoint)port.LocalEndpoint).Port;
            port.Stop();
            var web = new System.Net.HttpListener();
            web.Prefixes.Add("http://127.0.0.1:" + free + "/");
            web.Start();
            // Answers every request with the same four bytes, for as long as the listener listens.
            System.Threading.Tasks.Task.Run(() =>
            {
                while (web.IsListening)
                {
                    var context = web.GetContext();
                    context.Response.OutputStream.Write(new byte[] { 137, 80, 78, 71 }, 0, 4);
                    context.Response.Close();
                }
            });
            // Port 1 is given as the address where nothing answers, for the failing head.
            return ("http://127.0.0.1:" + free + "/h.png", "http://127.0.0.1:1/h.png");
        }

        [Fact]
        public void ProfileCardsShowEitherPlayerAndTheirHead()
        {
            var (avatar, missing) = Avatars();
            Login();
            // Pushes the head address and "g" 2, then waits until the client has merged them
            // before opening the card.
            Server.GameHandler.Send(server.User(UserSystem.me.userName).player, CustomPacketEnum.UpdateMsg, new UpdateMsg { customData = "{\"h\":\"" + avatar + "\",\"g\":2}" });
            Assert.True(Host.RunUntil(() => UserSystem.me.customData.Query("h", "") == avatar));
            Host.Press("OnMyInfoButton");
            var card = Wait<PopupInfoPanel>();
            Assert.True(Host.RunUntil(() => card.nameText.text == UserSystem.me.customData.Query("n", "")));
            Assert.Equal(("性别: 美女", "宠物: 牛小掰(牛小掰)", "200"), (card.genderText.text, card.petText.text, card.weightText.text));
            // The card's head counts as loaded when it has a sprite at full alpha.
            Assert.True(Host.RunUntil(() => card.headImg.image.sprite != null && card.headImg.image.color.a == 1));

            var room = new JoinRoomMsg { roomID = 9, roomType = RoomType.BackToBack, roomLevel = RoomLevel.Friend };
            room.infos[0] = new PlayerInfo { userName = UserSystem.me.userName, nickname = "A", headurl = avatar, pet = "Pet1", petNickName = "x" };
            // The opponent in seat 1 has the head address where nothing answers.
            room.infos[1] = new PlayerInfo { userName = "other", nickname = "对手", headurl = missing, gender = GenderEnum.Male, pet = "Pet3", petNickName = "小猫", weight = 800 };
            Server.GameHandler.Send(server.User(UserSystem.me.userName).player, CustomPacketEnum.JoinRoomMsg, room);
            Assert.True(Host.RunUntil(() => Host.Loaded("BackToBackScene")));
            // Clicking the seat-1 panel of the BackToBackScene opens the opponent's card.
            Host.Click(Object.FindObjectsOfType<PlayerInfoPanel>().Single(p => p.seat == 1));
            card = Wait<PopupInfoPanel>();
            Assert.True(Host.RunUntil(() => card.nameText.text == "对手"));
            Assert.Equal(("性别: 帅哥", "宠物: 小猫(涩会猫)", "800"), (card.genderText.text, card.petText.text, card.weightText.text));
            // A head that fails to load leaves the image at alpha 0.
            Assert.True(Host.RunUntil(() => card.headImg.image.color.a == 0));
        }

        [Fact]
        public void TheOwnCardWithoutAFightingPetShowsNoPet()
        {
            Login(withPet: false);
            Host.Press("OnMyInfoButton");
            var card = Wait<PopupInfoPanel>();
            // With no fighting pet both names are empty, and the weight is 0.
            Assert.True(Host.RunUntil(() => card.petText.text == "宠物: ()"));
            Assert.Equal("0", card.weightText.text);
        }

        [Fact]
        public void TheMenuShowsTheHeadAndTheItemCounts()
        {
            var (avatar, _) = Avatars();
            Host.Start(Menu.Scenes, server.Lobby.port);
            Assert.True(Host.RunUntil(() => TNetSystem.isConnected));
            // Logs in through the external login callback with a new unionid for each run, so the
            // head address comes from that login.
            LoginSceneSystem.Instance.OnWXLoginOK("{\"unionid\":\"wx-" + ++Host.players + "\",\"nickname\":\"小红\",\"headimgurl\":\"" + avatar + "\",\"sex\":\"2\"}");
            Assert.True(Host.RunUntil(() => Host.Loaded("MenuScene")));
            var head = Wait<MyHead>().GetComponent<UrlImg>();
            Assert.Equal(avatar, head.url);
            Assert.True(Host.RunUntil(() => head.image.sprite != null));

            var lives = Menu.Get<Text>("Lives");
            Assert.Equal(ProfileAssistant.main.local_profile["life"].ToString(), lives.text);
            // The counter does not change by itself. Setting 42 must show only after a server
            // push, made here through Host.Coins.
            ProfileAssistant.main.local_profile["life"] = 42;
            Host.Coins(server, 300);
            Assert.Equal("42", lives.text);
        }

        [Fact]
        public void TheBombGuidePlaysTheChosenBombsOnTheMenuBoard()
        {
            Login();
            // The menu board is ready once 64 slots exist.
            Assert.True(Host.RunUntil(() => Slot.all.Count == 64));
            Host.Press("OnIntroductionButton");
            Assert.True(Showing("IntroductionDlg"));
            var field = Wait<TestField>();
            Click("Ladybird");
            var selectors = Object.FindObjectsOfType<BombSelector>();
            // Ordering by whether the name is Ladybird puts SimpleBomb first, so only Ladybird
            // must be selected.
            Assert.Equal(new[] { false, true }, selectors.OrderBy(b => b.name == "Ladybird").Select(b => b.selected));
            Assert.True(Menu.Get<BombSelector>("Ladybird").info.activeSelf);
            Assert.Equal(("Ladybird", ""), (field.bomb1, field.bomb2));
            int events = SessionAssistant.main.eventCount;
            // Playing the chosen bomb on the board must raise the session's event count.
            Assert.True(Host.RunUntil(() => SessionAssistant.main.eventCount > events));

            Click("TestMixButton");
            var mix = Host.Get<TestMixButton>();
            // Mixing turns on exactly one object in each list and fills the field's second bomb.
            Assert.Equal(1, mix.bomb1.Count(b => b.activeSelf));
            Assert.Equal(1, mix.bomb2.Count(b => b.activeSelf));
            Assert.NotEqual("", field.bomb2);
        }

        [Fact]
        public void TheLanguageIsPickedFromTheList()
        {
            Login();
            var menu = Menu.Get<Dropdown>("Languages");
            Assert.Equal(new[] { "Chinese", "English" }, menu.options.Select(o => o.text));
            // The second option, English, is chosen, and the language is then set back to the
            // first option.
            menu.value = 1;
            Assert.Equal(SystemLanguage.English, LocalizationAssistant.main.current_language);
            menu.value = 0;
        }

        [Fact]
        public void SubscribingAsksTheAndroidSide()
        {
            Login();
            Host.Press("OnSubscribeButton");
            Assert.True(Host.Logged("currentActivity.subscribeMsg()"));
        }

        [Fact]
        public void ASinglePlayerLevelSpendsALifeAndAChangedProfileIsUploaded()
        {
            Login();
            var profile = ProfileAssistant.main.local_profile;
            // Starting a level spends one life, 5 to 4, and sets a future time for the next life.
            // Swapping until the session ends brings it back to 5.
            profile["life"] = 5;
            MenuSceneSystem.Instance.SwitchScene("MenuScene", "LevelScene");
            Assert.True(Host.RunUntil(() => Host.Loaded("LevelScene") && Level.all.Count > 0));
            LevelProfile.main = Level.all[1];
            FieldAssistant.main.StartCoroutine("StartLevelRoutine");
            Assert.Equal(4, profile["life"]);
            Assert.True(profile.next_life_time > System.DateTime.Now);
            do Duel.Swap(); while (SessionAssistant.main.isPlaying);
            Assert.Equal(5, profile["life"]);

            int sent = Host.Sent("UpdateCmd");
            // The first md5 change sends no UpdateCmd and the second sends one.
            UserSystem.me.md5 = "first";
            Assert.Equal(sent, Host.Sent("UpdateCmd"));
            UserSystem.me.md5 = "second";
            Assert.Equal(sent + 1, Host.Sent("UpdateCmd"));
            var user = server.User(UserSystem.me.userName);
            // The server record then holds all six profile keys, with the coins at "200".
            Assert.True(Host.RunUntil(() => new[] { "cl", "nlt", "s", "l", "is", "ss" }.All(k => user.data.ContainsKey(k))));
            Assert.Equal("200", user.data["s"]);
            Assert.True(PlayerPrefs.HasKey("Profile_last_save"));
        }
    }
}
