/*
 * Runs the turn-based face-to-face duel, where the current player alone may move and jam coverage
 * per seat decides the result. Game start either syncs (CheckBusy to others, wait, then GetDataCmd
 * and a round-0 SwitchTurnCmd) or saves and hides Loading. A SwitchTurnMsg waits, reseeds Slot,
 * and sets round and current player. That change toggles local input, moves the clock and restarts
 * the countdown. Local swaps are forwarded to the other clients. A timed-out tie adds 60 seconds,
 * and game over reports the result from the local seat's jam count. Pets scale with their seat's
 * jam share.
 */
using uFrame.ECS;
using uFrame.Attributes;
using System.Collections;
using Berry.Utils;
using System;
using UnityEngine;
using TNet;

namespace GAME
{
    [uFrameIdentifier("7ba196a3-56e1-4243-80bb-f291cf668f05"), uFrameForceRebuild(8)]
    public class FaceToFaceSystem : FaceToFaceSystemBase
    {
        private static FaceToFaceSystem _Instance;

        /// <summary>
        /// True while any FaceToFace component is registered; shared-component handlers below check
        /// it first.
        /// </summary>
        public static bool isFaceToFace { get { return Instance.FaceToFaceManager.Components.Count > 0; } }

        protected override void FaceToFaceSystemFaceToFaceGameStartEventHandler(GameStartEvent data, FaceToFace group)
        {
            group.currentPlayer = group.currentPlayer;
            // An int.MaxValue move count keeps moves from ending this mode.
            SessionAssistant.main.movesCount = int.MaxValue;


            if (GameSystem.Instance.syncData)
            {
                // isBusy is raised before the coroutine starts. The coroutine then waits until it
                // is cleared or no other players remain.
                group.isBusy = true;
                StartCoroutine(GetDataCoroutine(group));
            }
            else
            {
                MatchSystem.Instance.SaveData(false);

                UIAssistant.main.SetPanelVisible("Loading", false);
            }
        }

        private IEnumerator GetDataCoroutine(FaceToFace group)
        {

            // CheckBusy goes only to other clients; with none connected, the wait ends
            // immediately.
            if (TNetSystem.players.Length > 0)
            {
                group.GetTNO().Send("CheckBusy", Target.Others);
            }
            yield return StartCoroutine(Utils.WaitFor(() => !group.isBusy || TNetSystem.players.Length == 0, 0));

            // Data is requested first, then round 0 is requested, and the Loading panel is hidden
            // only after both sends.
            CmdSystem.SendCmd(CustomPacketEnum.GetDataCmd, () => new GetDataCmd());

            CmdSystem.SendCmd(CustomPacketEnum.SwitchTurnCmd, () => new SwitchTurnCmd()
            {
                round = 0
            });

            UIAssistant.main.SetPanelVisible("Loading", false);
        }

        protected override void FaceToFaceSystemFaceToFaceSwitchTurnMsgHandler(SwitchTurnMsg data, FaceToFace group)
        {
            StartCoroutine(SwitchTurnCoroutine(data, group));
        }

        private IEnumerator SwitchTurnCoroutine(SwitchTurnMsg data, FaceToFace group)
        {
            // Waits on CanIWait (0.5 as second argument) so the turn does not change mid-cascade.
            yield return StartCoroutine(Utils.WaitFor(SessionAssistant.main.CanIWait, 0.5f));

            // Reseeds Slot with the seed carried in the message.
            Slot.InitRandom(data.seed);

            // Setting currentPlayer raises the current-player change handler, which starts the new
            // turn's countdown.
            group.currentPlayer = data.name;
            group.currentRound = data.round;

            // ChipPhysics is stopped before it is restarted on each chip, so no chip runs two
            // copies.
            foreach (var slot in Slot.all.Values)
            {
                if (slot.chip != null)
                {
                    slot.chip.StopCoroutine("ChipPhysics");
                    slot.chip.StartCoroutine("ChipPhysics");
                }
            }
        }

        protected override void FaceToFaceSystemFaceToFaceCurrentPlayerChanged(FaceToFace data, FaceToFace group, PropertyChangedEvent<string> value)
        {
            // Stops the coroutines started by name on the group, ending any pending turn switch or
            // countdown before a new turn starts.
            group.StopCoroutine("SwitchTurnCoroutine");
            group.StopCoroutine("CountdownCoroutine");

            // An empty current player leaves both stopped, with no input change and no clock.
            if (string.IsNullOrEmpty(value.CurrentValue))
            {
                return;
            }

            // Local input is enabled only on the local player's turn.
            SessionAssistant.main.iteraction = group.currentPlayer == UserSystem.me.userName;

            // playerTurn is true when the seat-0 player is current; the clock moves to pos1 for
            // seat 0 and to pos2 otherwise.
            DuelTargetPanel.playerTurn = group.currentPlayer == GameSystem.Instance.JoinRoomMsg.infos[0].userName;
            group.clock.position = DuelTargetPanel.playerTurn ? group.pos1.position : group.pos2.position;
            group.StartCoroutine("CountdownCoroutine");
        }

        protected override void FaceToFaceSystemFaceToFaceSwapChipEventHandler(SwapChipEvent data, FaceToFace group)
        {
            group.StopCoroutine("SwitchTurnCoroutine");
            group.StopCoroutine("CountdownCoroutine");

            // AI swaps are not forwarded. A player swap is sent to the others with the next round
            // number.
            if (!data.byAI)
            {
                Vector2 from = new Vector2(data.from.x, data.from.y);
                Vector2 to = new Vector2(data.to.x, data.to.y);
                group.GetTNO().Send("SwapChip", Target.Others, from, to, group.currentRound + 1);
            }
            // Restarts the group's turn-switch coroutine by name after every swap, including AI
            // swaps.
            group.StartCoroutine("SwitchTurnCoroutine");
        }

        protected override void FaceToFaceSystemFaceToFaceApplicationPauseEventHandler(ApplicationPauseEvent data, FaceToFace group)
        {
            if (data.paused && SessionAssistant.main.isPlaying)
            {
                TNetSystem.Disconnect();
            }
        }

        protected override void FaceToFaceSystemFaceToFaceNetworkDisconnectEventHandler(NetworkDisconnectEvent data, FaceToFace group)
        {
            this.SwitchScene("FaceToFaceScene", "MenuScene");
        }

        protected override void FaceToFaceSystemFaceToFaceSceneLoadedEventHandler(SceneLoadedEvent data, FaceToFace group)
        {
            if (data.sceneName == "FaceToFaceScene")
            {
                CmdSystem.SendCmd(CustomPacketEnum.ReadyCmd, () => new ReadyCmd());
            }
        }

        protected override void FaceToFaceSystemFaceToFaceOutOfLimitEventHandler(OutOfLimitEvent data, FaceToFace group)
        {
            // Overtime applies only when time has run out and both jam counts are equal. It adds
            // 60 seconds and shows "Draw, 60 extra seconds".
            if (SessionAssistant.main.timeLeft <= 0 && DuelTargetPanel.jamAcount == DuelTargetPanel.jamBcount)
            {
                SessionAssistant.main.timeLeft += 60;
                TipDlg.ShowTip("平局，加赛60秒。", null);
            }
        }

        protected override void FaceToFaceSystemFaceToFaceGameOverEventHandler(GameOverEvent data, FaceToFace group)
        {
            CmdSystem.SendCmd(CustomPacketEnum.EndGameCmd, () =>
            {
                // The seat-0 player wins with more A jam and the seat-1 player with more B jam.
                // Equal counts, or a user in neither seat, count as a loss. For example, the
                // seat-0 player at 30 to 20 with no time left sends Complete|Timeout with a
                // multiple of 1.
                bool win = false;
                if (GameSystem.Instance.JoinRoomMsg.infos[0].userName == UserSystem.me.userName)
                {
                    win = DuelTargetPanel.jamAcount > DuelTargetPanel.jamBcount;
                }
                else if (GameSystem.Instance.JoinRoomMsg.infos[1].userName == UserSystem.me.userName)
                {
                    win = DuelTargetPanel.jamAcount < DuelTargetPanel.jamBcount;
                }

                var type = win ? EndGameEnum.Complete : EndGameEnum.Fail;
                if (SessionAssistant.main.timeLeft <= 0)
                {
                    type |= EndGameEnum.Timeout;
                }
                return new EndGameCmd()
                {
                    type = type,
                    multiple = (short)(SessionAssistant.main.timeLeft > 0 ? 2 : 1)
                };
            });
        }

        protected override void FaceToFaceSystemEndGameTipOnEnableHandler(EnableDispatcher data, EndGameTip source)
        {
            if (!isFaceToFace)
            {
                return;
            }
            switch (GameSystem.Instance.endGameMsg.type)
            {
                case EndGameEnum.Complete:
                case EndGameEnum.Fail:
                // Covers all four combinations of Complete or Fail with or without Timeout; Giveup
                // is handled separately and any other type leaves the text unchanged.
                case EndGameEnum.Complete | EndGameEnum.Timeout:
                case EndGameEnum.Fail | EndGameEnum.Timeout:
                    if ((GameSystem.Instance.endGameMsg.type & EndGameEnum.Timeout) != 0)
                    {
                        // Uses the local seat's jam count, shown as a share of all slots. For
                        // example, 27 of 60 formats as 45% under P0, followed by "win" or "lose"
                        // by reward.
                        int jamCount = GameSystem.Instance.JoinRoomMsg.infos[0].userName == UserSystem.me.userName ? DuelTargetPanel.jamAcount : DuelTargetPanel.jamBcount;
                        source.tipText.text = string.Format("时间到！\n{0:P0}占领，{1}！", (float)jamCount / Slot.all.Count,
                        GameSystem.Instance.endGameMsg.reward > 0 ? "胜利" : "失败");
                    }
                    else
                    {
                        // Without timeout the text is a complete win or loss, chosen by whether
                        // reward is positive.
                        source.tipText.text = GameSystem.Instance.endGameMsg.reward > 0 ? "完胜！" : "完败！";
                    }

                    break;

                case EndGameEnum.Giveup:
                    source.tipText.text = GameSystem.Instance.endGameMsg.reward > 0 ? "对方认输，胜利！" : "你认输了，失败！";
                    break;
            }
        }

        protected override void FaceToFaceSystemFaceToFaceEndGameMsgHandler(EndGameMsg data, FaceToFace group)
        {
            // Once the game ends, turn switching and the countdown stop and the clock is hidden.
            group.StopCoroutine("SwitchTurnCoroutine");
            group.StopCoroutine("CountdownCoroutine");
            group.clock.gameObject.SetActive(false);
        }

        protected override void FaceToFaceSystemTargetJamCreated(TargetJam data, TargetJam group)
        {
            // The seat-0 player sees jamA and the other player sees jamB.
            group.jamImage.sprite = GameSystem.Instance.JoinRoomMsg.infos[0].userName == UserSystem.me.userName ? group.jamA : group.jamB;
        }

        protected override void FaceToFaceSystemFightPetOnEnableHandler(EnableDispatcher data, FightPet source)
        {
            JoinRoomMsg msg = GameSystem.Instance.JoinRoomMsg;
            // Before a room is joined there is no message, and the pets keep their current
            // visibility.
            if (msg == null)
            {
                return;
            }
            PlayerInfo info = msg.infos[source.playerSeat];
            // Within a seat, only the pet whose name at petIndex matches the seat's chosen pet
            // stays active.
            source.gameObject.SetActive(CONST.PET_NAMES[source.petIndex] == info.pet);
        }

        protected override void FaceToFaceSystemFightPetJoinRoomMsgHandler(JoinRoomMsg data, FightPet group)
        {
            PlayerInfo info = data.infos[group.playerSeat];
            // Repeats the visibility rule when the join message arrives, for pets that were
            // already enabled.
            group.gameObject.SetActive(CONST.PET_NAMES[group.petIndex] == info.pet);
        }

        private void SetPetMass(FightPet group)
        {
            // t is the seat's share of all slots covered by jam; seats other than 0 and 1 keep t =
            // 0. For example, 30 of 60 slots gives t = 0.5, net scale 1.25 and mass 1.5.
            float t = 0;
            if (group.playerSeat == 0)
            {
                t = (float)DuelTargetPanel.jamAcount / Slot.all.Count;
            }
            else if (group.playerSeat == 1)
            {
                t = (float)DuelTargetPanel.jamBcount / Slot.all.Count;
            }
            var jellySprite = group.GetComponent<UnityJellySprite>();
            // Scale is relative, so dividing by lastScale sets the net size to 1 + t/2 whatever it
            // was before.
            jellySprite.Scale((1 + t / 2) / group.lastScale);
            group.lastScale = (1 + t / 2);

            jellySprite.m_Mass = 1 + t;
            jellySprite.InitMass();
        }

        protected override void FaceToFaceSystemMatchSolutionEventHandler(MatchSolutionEvent data, FightPet group)
        {
            if (!group.isActiveAndEnabled || !isFaceToFace)
            {
                return;
            }
            // Size and mass are updated before the push so the force acts on the new mass.
            SetPetMass(group);
            group.AddForce();
        }

        protected override void FaceToFaceSystemFightPetBombEventHandler(BombEvent data, FightPet group)
        {
            if (!group.isActiveAndEnabled || !isFaceToFace)
            {
                return;
            }
            SetPetMass(group);
            group.AddForce();
        }

        protected override void FaceToFaceSystemFightPetGameStartEventHandler(GameStartEvent data, FightPet group)
        {
            if (!group.isActiveAndEnabled || !isFaceToFace)
            {
                return;
            }
            // Restores the position captured in Awake. Size and mass are then set from the current
            // jam counts rather than reset to 1.
            var jellySprite = group.GetComponent<UnityJellySprite>();
            jellySprite.transform.localPosition = group.originalPos;
            jellySprite.SetPosition(group.transform.position, false);

            SetPetMass(group);
        }


        public FaceToFaceSystem()
        {
            // Each construction replaces the static Instance, so the latest system wins.
            FaceToFaceSystem.Instance = this;
        }

        public static FaceToFaceSystem Instance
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
