// Stand-in for the game's server logic (plain): rewards, the shop and pets, from CONST's tables and
// from counters kept per user and day.
using System;
using System.Collections.Generic;
using System.Linq;
using Core;
using GAME;

namespace Server
{
    public partial class GameHandler
    {
        long nextPetID = 1000;

        static int Today { get { return (int)(DateTime.UtcNow - DateTime.UnixEpoch).TotalDays; } }

        /// <summary>How often the user has had this reward today.</summary>
        static int Used(User user, string key)
        {
            if (user.day != Today) { user.day = Today; user.used.Clear(); }
            return user.used.TryGetValue(key, out var n) ? n : 0;
        }

        static void Use(User user, string key) { user.used[key] = Used(user, key) + 1; }

        /// <summary>Gives the user n of the item, answers GetRewardMsg and sends the new totals.</summary>
        void Give(User user, RewardType type, ItemType item, int n, params string[] changed)
        {
            var keys = changed.ToList();
            if (item == ItemType.seed) { user.data[DB.SEED] = user.Get(DB.SEED) + n; keys.Add(DB.SEED); }
            if (item == ItemType.life) { user.data[DB.LIFE] = user.Get(DB.LIFE) + n; keys.Add(DB.LIFE); }
            Send(user.player, CustomPacketEnum.GetRewardMsg, new GetRewardMsg { type = type, param = n, param2 = (int)item });
            if (keys.Count > 0) SendUpdate(user, keys.Distinct().ToArray());
        }

        void Answer(User user, RewardType type, int param, int param2 = 0)
        {
            Send(user.player, CustomPacketEnum.GetRewardMsg, new GetRewardMsg { type = type, param = param, param2 = param2 });
        }

        bool Pay(User user, int cost)
        {
            if (user.Get(DB.SEED) < cost) { Tip(user, "你的金币不足哦，快去充值吧。"); return false; }
            user.data[DB.SEED] = user.Get(DB.SEED) - cost;
            return true;
        }

        int ShakeCoins()
        {
            double u = 1 - random.NextDouble(), v = random.NextDouble();
            double normal = Math.Sqrt(-2 * Math.Log(u)) * Math.Cos(2 * Math.PI * v);
            return Math.Max(CONST.YYY_MIN, Math.Min(CONST.YYY_MAX, (int)Math.Round(CONST.MEAN + CONST.SD * normal)));
        }

        void GetReward(User user, GetRewardCmd cmd)
        {
            int left = CONST.YYY_TIMES - Used(user, DB.YYY);
            bool signedYesterday = user.signedDay == Today - 1;
            switch (cmd.type)
            {
                case RewardType.QueryYYY: Answer(user, cmd.type, left); break;
                case RewardType.DoYYY:
                    if (left <= 0) { Tip(user, "今天的摇一摇次数用完啦，明天再来吧。"); return; }
                    Use(user, DB.YYY);
                    user.shake = ShakeCoins();
                    Answer(user, cmd.type, user.shake);
                    break;
                case RewardType.GetYYY:
                    if (user.shake == 0) { Tip(user, "先摇一摇吧。"); return; }
                    Give(user, cmd.type, ItemType.seed, user.shake);
                    user.shake = 0;
                    break;
                case RewardType.PayYYY:
                    user.data[DB.PAY] = user.Get(DB.PAY) + 1;
                    Give(user, cmd.type, ItemType.seed, Math.Min(cmd.param, CONST.YYY_MAX), DB.PAY);
                    break;
                case RewardType.QueryYQS: Answer(user, cmd.type, Used(user, DB.YQS) > 0 ? 0 : CONST.YQS_MAX); break;
                case RewardType.GetYQS:
                    if (Used(user, DB.YQS) > 0) { Tip(user, "果实还没有成熟哦。"); return; }
                    Use(user, DB.YQS);
                    Give(user, cmd.type, ItemType.seed, CONST.YQS_SEEDS[GlobalFunc.GetPayLevel(user.Get(DB.PAY))] * CONST.YQS_MAX);
                    break;
                case RewardType.QueryMRQD:
                    Answer(user, cmd.type, signedYesterday || user.signedDay == Today ? user.Get(DB.MRQD) : 0, user.signedDay == Today ? 1 : 0);
                    break;
                case RewardType.GetMRQD:
                    if (user.signedDay == Today) { Tip(user, "今天已经签到过啦。"); return; }
                    int days = signedYesterday ? user.Get(DB.MRQD) : 0;
                    user.data[DB.MRQD] = days + 1;
                    user.signedDay = Today;
                    Give(user, cmd.type, CONST.MRQD_TYPE[days % 7], CONST.MRQD_NUMBER[days % 7], DB.MRQD);
                    break;
                case RewardType.GetWX:
                case RewardType.GetPYQ:
                    bool wx = cmd.type == RewardType.GetWX;
                    string key = wx ? DB.WX : DB.PYQ;
                    if (Used(user, key) >= (wx ? CONST.WX_TIMES : CONST.PYQ_TIMES)) { Tip(user, "今天的分享奖励已经领完啦。"); return; }
                    Use(user, key);
                    Give(user, cmd.type, ItemType.life, wx ? CONST.WX_LIFES : CONST.PYQ_LIFES);
                    break;
                case RewardType.GetSC: BuyItem(user, cmd.param); break;
                case RewardType.GetVIP:
                    if (!Billing.IsPaid(user.orders.GetValueOrDefault(cmd.param))) { Tip(user, "订单还没有支付哦。"); return; }
                    user.orders.Remove(cmd.param);
                    user.data[DB.PAY] = user.Get(DB.PAY) + 1;
                    Give(user, cmd.type, 0, 1, DB.PAY);
                    break;
                case RewardType.GetDaily:
                    if (Used(user, DB.DAILY) > 0) { Tip(user, "今天的礼物已经领过啦。"); return; }
                    Use(user, DB.DAILY);
                    Give(user, cmd.type, ItemType.seed, CONST.MRQD_NUMBER[0]);
                    break;
                case RewardType.GetPet: BuyPet(user, cmd.param); break;
            }
        }

        /// <summary>Items 0 to 7 are coins bought with money, once billing has them paid; the others cost coins.</summary>
        void BuyItem(User user, int id)
        {
            if (id < 0 || id >= CONST.SC_TYPE.Length) return;
            if (CONST.SC_TYPE[id] == ItemType.seed)
            {
                if (!Billing.IsPaid(user.orders.GetValueOrDefault(id))) { Tip(user, "订单还没有支付哦。"); return; }
                user.orders.Remove(id);
            }
            else if (!Pay(user, CONST.SC_COST[id])) return;
            Give(user, RewardType.GetSC, CONST.SC_TYPE[id], CONST.SC_NUMBER[id], DB.SEED);
        }

        void BuyPet(User user, int index)
        {
            if (index < 0 || index >= CONST.PET_NAMES.Length || user.pets.Any(p => p.name == CONST.PET_NAMES[index]))
            {
                Tip(user, "你已经有这只宠物啦！");
                return;
            }
            var pet = new Inventory { id = ++nextPetID, name = CONST.PET_NAMES[index], quantity = CONST.PET_WEIGHT[index] };
            pet.customData.Set(PET.BIRTHDAY, Now);
            pet.customData.Set(PET.NICKNAME, CONST.PET_NICKNAMES[index]);
            user.pets.Add(pet);
            SendPets(user, UpdatePetsMsg.UpdateType.Buy, pet);
        }

        /// <summary>An Alipay-style order: key=value pairs, the passback of biz_content naming the item.</summary>
        void OrderInfo(User user, GetOrderInfoCmd cmd)
        {
            var order = user.orders[cmd.param] = Billing.Open(cmd.param);
            var biz = new Mapping();
            biz.Set("out_trade_no", order);
            biz.Set("total_amount", cmd.money.ToString());
            biz.Set("passback_params", cmd.param.ToString());
            var info = "app_id=stand-in&method=alipay.trade.app.pay&charset=utf-8&biz_content=" + Uri.EscapeDataString(biz.toJson());
            Send(user.player, CustomPacketEnum.GetOrderInfoMsg, new GetOrderInfoMsg { orderInfo = info });
        }

        void Feed(User user, FeedPetCmd cmd)
        {
            var pet = user.pets.FirstOrDefault(p => p.id == cmd.id);
            if (pet == null || cmd.index < 0 || cmd.index >= CONST.FEED_COST.Length) { Tip(user, "你还没有参战宠物哦。"); return; }
            if (!Pay(user, CONST.FEED_COST[cmd.index])) return;
            pet.quantity += CONST.FEED_VALUE[cmd.index];
            SendPets(user, UpdatePetsMsg.UpdateType.Feed, pet);
            SendUpdate(user, DB.SEED);
        }

        void Rename(User user, RenamePetCmd cmd)
        {
            var pet = user.pets.FirstOrDefault(p => p.id == cmd.id);
            if (pet == null) return;
            pet.customData.Set(PET.NICKNAME, cmd.name);
            SendPets(user, UpdatePetsMsg.UpdateType.Rename, pet);
        }

        void Leaderboard(User user)
        {
            var weights = users.Values.SelectMany(u => u.pets.Select(p => new LeaderboardMsg.PetWeight { name = p.name, weight = p.quantity, owner = u.data[DB.NICKNAME] as string ?? "" }));
            Send(user.player, CustomPacketEnum.LeaderboardMsg, new LeaderboardMsg { weights = weights.OrderByDescending(w => w.weight).Take(100).ToList() });
        }
    }
}
