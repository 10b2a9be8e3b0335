// Stand-in for the game's server logic (plain): rewards, the shop and pets, from CONST's tables.
using System;
using System.Linq;
using Core;
using GAME;

namespace Server
{
    public partial class GameHandler
    {
        long nextPetID = 1000;

        void GetReward(User user, GetRewardCmd cmd)
        {
            switch (cmd.type)
            {
                case RewardType.GetPet:
                    if (cmd.param < 0 || cmd.param >= CONST.PET_NAMES.Length || user.pets.Any(p => p.name == CONST.PET_NAMES[cmd.param]))
                    {
                        Tip(user, "你已经有这只宠物啦！");
                        return;
                    }
                    var pet = new Inventory { id = ++nextPetID, name = CONST.PET_NAMES[cmd.param], quantity = CONST.PET_WEIGHT[cmd.param] };
                    pet.customData.Set(PET.BIRTHDAY, Now);
                    pet.customData.Set(PET.NICKNAME, CONST.PET_NICKNAMES[cmd.param]);
                    user.pets.Add(pet);
                    SendPets(user, UpdatePetsMsg.UpdateType.Buy, pet);
                    break;
            }
        }
    }
}
