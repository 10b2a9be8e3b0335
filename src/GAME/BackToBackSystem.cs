/*
 * Runs the back-to-back duel mode. On game start it lifts the move limit, sets three thresholds,
 * and either loads or saves match data. After each swap it waits and saves again. It sends ready
 * and end-game commands, writes the end-game tip, and grows, weighs and pushes each seat's pet
 * sprite from that seat's progress. Handlers for the shared EndGameTip and FightPet components
 * check isBackToBack first, so they do nothing in other modes. Pausing during play disconnects,
 * and a network disconnect swaps back to the menu scene.
 */
using uFrame.ECS;
using uFrame.Attributes;
using UnityEngine;
using System.Collections;
using Berry.Utils;

namespace GAME
{
    [uFrameIdentifier("5e5a9370-b579-4c3a-8db2-134bad5d4846"), uFrameForceRebuild(3)]
    public class BackToBackSystem : BackToBackSystemBase
    {
        /// <summary>
        /// The three thresholds are written only by the game-start handler. With a level target
        /// they take the first, second and third star scores in that order. Without one they are
        /// 55%, 75% and 100% of the level limit, e.g. a limit of 120 gives 66, 90 and 120.
        /// </summary>
        public float multiplyTime3;

        public float multiplyTime2;

        public float multiplyTime1;

        private static BackToBackSystem _Instance;

        /// <summary>
        /// True while at least one BackToBack component is registered. It reads Instance, so the
        /// system must already be constructed.
        /// </summary>
        public static bool isBackToBack { get { return Instance.BackToBackManager.Components.Count > 0; } }

        protected override void BackToBackSystemBackToBackGameStartEventHandler(GameStartEvent data, BackToBack group)
        {
            // An int.MaxValue move count keeps moves from running out in this mode.
            SessionAssistant.main.movesCount = int.MaxValue;

            // Levels with no target reuse the limit as the base for the thresholds instead of the
            // star scores.
            if (LevelProfile.main.target != FieldTarget.None)
            {
                multiplyTime3 = LevelProfile.main.firstStarScore;
                multiplyTime2 = LevelProfile.main.secondStarScore;
                multiplyTime1 = LevelProfile.main.thirdStarScore;
            }
            else
            {
                multiplyTime3 = LevelProfile.main.limit * 55 / 100;
                multiplyTime2 = LevelProfile.main.limit * 75 / 100;
                multiplyTime1 = LevelProfile.main.limit;
            }

            // With syncData set, the match state comes from the local copy. Otherwise the current
            // state is saved with the true argument, which is also the argument passed by the save
            // after each swap.
            if (GameSystem.Instance.syncData)
            {
                MatchSystem.Instance.LoadDataLocally();
            }
            else
            {
                MatchSystem.Instance.SaveData(true);
            }
        }

        protected override void BackToBackSystemBackToBackApplicationPauseEventHandler(ApplicationPauseEvent data, BackToBack group)
        {
            // The connection is dropped only when the app pauses mid-game. Pausing outside play
            // keeps it.
            if (data.paused && SessionAssistant.main.isPlaying)
            {
                TNetSystem.Disconnect();
            }
        }

        protected override void BackToBackSystemBackToBackNetworkDisconnectEventHandler(NetworkDisconnectEvent data, BackToBack group)
        {
            // Any disconnect in this mode unloads BackToBackScene and loads MenuScene.
            this.SwitchScene("BackToBackScene", "MenuScene");
        }

        protected override void BackToBackSystemBackToBackSwapChipEventHandler(SwapChipEvent data, BackToBack group)
        {
            // The save runs in a coroutine so the handler returns at once and the save can be
            // delayed.
            StartCoroutine(SaveDataCoroutine());
        }

        private IEnumerator SaveDataCoroutine()
        {
            // Waits through Utils.WaitFor on CanIWait (0.5 as second argument) before saving, so
            // the saved state is taken after that wait and not at the moment of the swap.
            yield return StartCoroutine(Utils.WaitFor(SessionAssistant.main.CanIWait, 0.5f));

            MatchSystem.Instance.SaveData(true);
        }

        protected override void BackToBackSystemBackToBackSceneLoadedEventHandler(SceneLoadedEvent data, BackToBack group)
        {
            // Only loading BackToBackScene sends ReadyCmd; other scene loads in this mode are
            // ignored.
            if (data.sceneName == "BackToBackScene")
            {
                CmdSystem.SendCmd(CustomPacketEnum.ReadyCmd, () => new ReadyCmd());
            }

        }

        protected override void BackToBackSystemBackToBackGameOverEventHandler(GameOverEvent data, BackToBack group)
        {
            // Reads the first Multiple component, so one must exist when the game ends. Its value
            // is narrowed to short for the command.
            short multiplier = (short)MultipleComponentManager.Components[0].multiple;
            // The command is built inside SendCmd. Reaching the target reports Complete with the
            // multiplier; otherwise it reports Timeout with a multiple of 1.
            CmdSystem.SendCmd(CustomPacketEnum.EndGameCmd, () => new EndGameCmd()
            {
                type = SessionAssistant.main.reachedTheTarget ? EndGameEnum.Complete : EndGameEnum.Timeout,
                multiple = SessionAssistant.main.reachedTheTarget ? multiplier : (short)1
            });
        }

        protected override void BackToBackSystemEndGameTipOnEnableHandler(EnableDispatcher data, EndGameTip source)
        {
            // EndGameTip is also handled by the face-to-face system, so this handler leaves the
            // text alone outside back-to-back.
            if (!isBackToBack)
            {
                return;
            }
            // For Complete and Giveup, a positive reward picks the winning text and anything else
            // the losing text. Timeout always shows a loss. Other types leave the text unchanged.
            switch (GameSystem.Instance.endGameMsg.type)
            {
                case EndGameEnum.Complete:
                    source.tipText.text = GameSystem.Instance.endGameMsg.reward > 0 ? "你先完成任务，胜利！" : "对方先完成任务，失败！";
                    break;
                case EndGameEnum.Timeout:
                    source.tipText.text = "超时未完成，失败！";
                    break;
                case EndGameEnum.Giveup:
                    source.tipText.text = GameSystem.Instance.endGameMsg.reward > 0 ? "对方认输，胜利！" : "你认输了，失败！";
                    break;
            }
        }

        protected override void BackToBackSystemProgressSyncOnEnableHandler(EnableDispatcher data, ProgressSync source)
        {
            // Only the local player's panel names its color items "ColorTargetItem" plus the chip
            // type at the same index, so Chip.chipTypes needs at least as many entries as there
            // are items. The opponent's items are all named "----".
            if (source.playerInfo.userName == UserSystem.me.userName)
            {
                for (int i = 0; i < source.colorTargetItems.Count; i++)
                {
                    source.colorTargetItems[i].name = "ColorTargetItem" + Chip.chipTypes[i];
                }
            }
            else
            {
                for (int i = 0; i < source.colorTargetItems.Count; i++)
                {
                    source.colorTargetItems[i].name = "----";
                }
            }
        }

        private void SetPetMass(FightPet group, ProgressSync progress)
        {
            // Each progress panel updates only the pet sitting in the same seat; other pairs
            // return without changes.
            if (progress.GetComponent<PlayerInfoPanel>().seat != group.playerSeat)
            {
                return;
            }
            // t is the seat's progress as a fraction. Jelly, Block and Color count what is left,
            // so they use 1 minus the remaining share: 10 of 40 jellies left gives t = 0.75. Color
            // sums all remaining values against the sum of all target counts. Targets not listed
            // keep t = 0.
            float t = 0;
            switch (LevelProfile.main.target)
            {
                case FieldTarget.None:
                    t = (float)progress.values[0] / LevelProfile.main.firstStarScore;
                    break;
                case FieldTarget.Jelly:
                    t = 1 - (float)progress.values[0] / SessionAssistant.main.jellyCountTotal;
                    break;
                case FieldTarget.Block:
                    t = 1 - (float)progress.values[0] / SessionAssistant.main.blockCountTotal;
                    break;
                case FieldTarget.Color:
                    int targetTotal = 0, leftTotal = 0;
                    foreach (int v in progress.values)
                    {
                        leftTotal += v;
                    }
                    foreach (int v in LevelProfile.main.countOfEachTargetCount)
                    {
                        targetTotal += v;
                    }
                    t = 1 - (float)leftTotal / targetTotal;
                    break;
                case FieldTarget.SugarDrop:
                    t = (float)progress.values[0] / LevelProfile.main.targetSugarDropsCount;
                    break;
                case FieldTarget.Jam:
                    t = (float)progress.values[0] / Slot.all.Count;
                    break;
            }
            // Scale is applied relative to the current size, so dividing by lastScale makes the
            // net scale 1 + t/2. With t = 0.5 and lastScale 1.1 the call scales by 1.25 / 1.1, and
            // lastScale becomes 1.25.
            var jellySprite = group.GetComponent<UnityJellySprite>();
            jellySprite.Scale((1 + t / 2) / group.lastScale);
            group.lastScale = (1 + t / 2);

            // Mass grows from 1 to 2 as t goes from 0 to 1. InitMass is called after the field is
            // set so the new mass takes effect.
            jellySprite.m_Mass = 1 + t;
            jellySprite.InitMass();
        }

        protected override void BackToBackSystemFightPetGameStartEventHandler(GameStartEvent data, FightPet group)
        {
            // Inactive pets and pets outside back-to-back keep their state.
            if (!group.isActiveAndEnabled || !isBackToBack)
            {
                return;
            }
            // Restores the position captured in Awake, then undoes the accumulated scale by
            // dividing by lastScale. This brings size and mass back to their base values of 1.
            var jellySprite = group.GetComponent<UnityJellySprite>();
            jellySprite.transform.localPosition = group.originalPos;
            jellySprite.SetPosition(group.transform.position, false);
            jellySprite.Scale(1 / group.lastScale);
            group.lastScale = 1;

            jellySprite.m_Mass = 1;
            jellySprite.InitMass();
        }

        protected override void BackToBackSystemFightPetProgressEventHandler(ProgressEvent data, FightPet group)
        {
            // Progress arriving while the game is not playing does not resize pets.
            if (!group.isActiveAndEnabled || !isBackToBack || !SessionAssistant.main.isPlaying)
            {
                return;
            }
            SetPetMass(group, data.progress);
        }

        protected override void BackToBackSystemFightPetMatchSolutionEventHandler(MatchSolutionEvent data, FightPet group)
        {
            if (!group.isActiveAndEnabled || !isBackToBack)
            {
                return;
            }
            // FightPet.AddForce throttles itself, so bursts of matches push at most once per
            // half-second.
            group.AddForce();
        }

        protected override void BackToBackSystemFightPetBombEventHandler(BombEvent data, FightPet group)
        {
            if (!group.isActiveAndEnabled || !isBackToBack)
            {
                return;
            }
            // Bombs push the pet like a match does, and share the same throttle.
            group.AddForce();
        }

        public BackToBackSystem()
        {
            // Each construction replaces the static Instance, so the most recently created system
            // is the one used.
            BackToBackSystem.Instance = this;
        }

        public static BackToBackSystem Instance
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
