/*
 * Runs the turn timer and field consistency checks for a networked match through TNet remote
 * calls. A countdown coroutine shows a number from 12 down to 0, and the host broadcasts it
 * through SyncTime. At zero it starts the turn-switch coroutine, which saves local data, sends a
 * switch command and sends peers an MD5 of the field through CheckField. A peer whose hash differs
 * reseeds its random state and requests the data. SwapChip cancels both coroutines by name and
 * replays the move with the hand animation, and CheckBusy and SetBusy exchange the busy flag.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UniRx;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.Core;
using uFrame.Attributes;
using UnityEngine.EventSystems;
using uFrame.ECS;
using TNet;
using Berry.Utils;

namespace GAME
{

    [ComponentId(18)]
    [uFrameIdentifier("7066285d-d659-4eeb-9a69-6c0f97233ec0")]
    public class FaceToFace : EcsComponent
    {
        [SerializeField]
        private string _currentPlayer;
        [SerializeField]
        private int _currentRound;
        [SerializeField]
        private ImageNumber _countdown;
        [SerializeField]
        private Transform _clock;
        [SerializeField]
        private Transform _pos1;
        [SerializeField]
        private Transform _pos2;

        /// <summary>
        /// Only SetBusy writes this. A CheckBusy request makes the receiving peers send false back
        /// once their session can wait.
        /// </summary>
        public bool isBusy;

        /// <summary>
        /// Replays a swap locally. The float coordinates are truncated into int2, so 3.7 becomes 3.
        /// The hand item is reparented under Slot.folder before it plays the move, so it sits in
        /// the field's hierarchy.
        /// </summary>
        private void DoSwap(Vector2 from, Vector2 to)
        {
            if (!SessionAssistant.main.isPlaying) return;
            var move = new SessionAssistant.Move()
            {
                from = new int2((int)from.x, (int)from.y),
                to = new int2((int)to.x, (int)to.y),
            };

            var hand = ContentAssistant.main.GetItem<TedsHand>("TedsHand");
            hand.transform.SetParent(Slot.folder);
            hand.Play(move);

        }
        /// <summary>
        /// Remote entry for a move. Stopping both coroutines by name cancels a running turn timer
        /// and a pending turn switch, but Unity only stops a coroutine by name if it was started
        /// with that string. The swap is replayed only when the round number is above zero.
        /// </summary>
        [RFC]
        public void SwapChip(Vector2 from, Vector2 to, int nextRound)
        {
            StopCoroutine("SwitchTurnCoroutine");
            StopCoroutine("CountdownCoroutine");
            if (currentRound > 0)
            {
                DoSwap(from, to);
            }
        }

        [RFC]
        public void CheckField(int seed, string field)
        {
            StartCoroutine(CheckFieldCoroutine(seed, field));
        }


        /// <summary>
        /// Waits until the session reports it can wait, then compares this client's field hash with
        /// the hash the sender sent. On a mismatch it reinitialises the slots' random state with
        /// the sender's seed and asks for the data with GetDataCmd. A match only logs.
        /// </summary>
        private IEnumerator CheckFieldCoroutine(int seed, string field)
        {
            yield return StartCoroutine(Utils.WaitFor(SessionAssistant.main.CanIWait, 0.5f));

            if (gf.GetMD5(MatchSystem.Instance.GetField()) != field)
            {
                Slot.InitRandom(seed);
                CmdSystem.SendCmd(CustomPacketEnum.GetDataCmd, () => new GetDataCmd());
            }
            else
            {
                Debug.Log("Check field ok!");
            }
        }

        /// <summary>
        /// Ends the current turn. If the turn belongs to another user, it first waits until
        /// TNetSystem.players is empty. It then blocks interaction, waits for the session, saves
        /// data and sends the switch command with the round narrowed to short. Last, it sends peers
        /// the seed and the field hash for CheckField.
        /// </summary>
        private IEnumerator SwitchTurnCoroutine()
        {

            if (currentPlayer != UserSystem.me.userName)
            {
                while (TNetSystem.players.Length > 0)
                {
                    yield return 0;
                }
            }

            SessionAssistant.main.iteraction = false;
            yield return StartCoroutine(Utils.WaitFor(SessionAssistant.main.CanIWait, 0.5f));
            MatchSystem.Instance.SaveData(false);

            CmdSystem.SendCmd(CustomPacketEnum.SwitchTurnCmd, () => new SwitchTurnCmd()
            {
                round = (short)currentRound,
            });
            this.GetTNO().Send("CheckField", TNet.Target.Others, Slot.seed, gf.GetMD5(MatchSystem.Instance.GetField()));
        }

        /// <summary>
        /// Applies a broadcast count only when it differs from the local one by more than one, so
        /// small drift does not make the number jump. With a local 7, a received 9 sets 9, while a
        /// received 8 keeps 7.
        /// </summary>
        [RFC]
        public void SyncTime(int t)
        {
            if (Math.Abs(countdown.number - t) > 1)
            {
                countdown.number = t;
            }
        }

        /// <summary>
        /// Turn timer. It waits until the session can wait and time runs at normal speed, then
        /// shows the clock and counts 12 down to 0, one step per second.
        /// </summary>
        private IEnumerator CountdownCoroutine()
        {
            yield return StartCoroutine(Utils.WaitFor(SessionAssistant.main.CanIWait, 0.1f));
            yield return StartCoroutine(Utils.WaitFor(() => Time.timeScale == 1, 0.1f));

            clock.gameObject.SetActive(true);

            countdown.number = 12;

            while (countdown.number > 0)
            {
                // Only the host broadcasts the count, so every peer follows a single clock through
                // SyncTime.
                if (TNetSystem.isHosting)
                {
                    this.GetTNO().Send("SyncTime", TNet.Target.Others, countdown.number);
                }
                // The warning sound plays each tick, but only on the machine whose user holds the
                // turn and only while the session's timeLeft is above 5.
                if (currentPlayer == UserSystem.me.userName && SessionAssistant.main.timeLeft > 5) 
                    AudioAssistant.Shot("TimeWarrning");
                yield return StartCoroutine(Utils.WaitForSeconds(1));

                // SyncTime may set the number to 0 during the one-second wait, so the decrement is
                // guarded to keep it from going below zero.
                if (countdown.number > 0) countdown.number--;

            }

            // The turn switch waits for any swap in progress to finish.
            while (SessionAssistant.main.swaping)
            {
                yield return 0;
            }

            // Started by name so that the StopCoroutine call in SwapChip can cancel it.
            StartCoroutine("SwitchTurnCoroutine");

            // After the switch starts, the host keeps broadcasting the count every 0.2 s for 100
            // iterations, which is about 20 seconds.
            for (int i = 0; i < 100; i++)
            {
                if (TNetSystem.isHosting)
                {
                    this.GetTNO().Send("SyncTime", TNet.Target.Others, countdown.number);
                }
                yield return StartCoroutine(Utils.WaitForSeconds(0.2f));

            }


        }

        [RFC]
        public void CheckBusy()
        {
            StartCoroutine("SendBusyCoroutine");
        }


        /// <summary>
        /// Answers a busy query. Once the session can wait, it tells the other peers to set their
        /// isBusy to false.
        /// </summary>
        private IEnumerator SendBusyCoroutine()
        {
            yield return StartCoroutine(Utils.WaitFor(SessionAssistant.main.CanIWait, 0.5f));
            this.GetTNO().Send("SetBusy", TNet.Target.Others, false);
        }

        [RFC]
        public void SetBusy(bool b)
        {
            isBusy = b;
        }

        #region Component

        public override int ComponentId
        {
            get
            {
                // Returns the same value as the ComponentId attribute on the class.
                return 18;
            }
        }

        /// <summary>
        /// The observable getters create these subjects lazily. The setters pass these fields
        /// directly, so setting a value never creates a subject.
        /// </summary>
        private Subject<PropertyChangedEvent<string>> _currentPlayerObservable;
        private PropertyChangedEvent<string> _currentPlayerEvent;
        private Subject<PropertyChangedEvent<int>> _currentRoundObservable;
        private PropertyChangedEvent<int> _currentRoundEvent;
        private Subject<PropertyChangedEvent<ImageNumber>> _countdownObservable;
        private PropertyChangedEvent<ImageNumber> _countdownEvent;
        private Subject<PropertyChangedEvent<Transform>> _clockObservable;
        private PropertyChangedEvent<Transform> _clockEvent;
        private Subject<PropertyChangedEvent<Transform>> _pos1Observable;
        private PropertyChangedEvent<Transform> _pos1Event;
        private Subject<PropertyChangedEvent<Transform>> _pos2Observable;
        private PropertyChangedEvent<Transform> _pos2Event;

        public IObservable<PropertyChangedEvent<string>> currentPlayerObservable
        {
            get
            {
                return _currentPlayerObservable ?? (_currentPlayerObservable = new Subject<PropertyChangedEvent<string>>());
            }
        }

        public IObservable<PropertyChangedEvent<int>> currentRoundObservable
        {
            get
            {
                return _currentRoundObservable ?? (_currentRoundObservable = new Subject<PropertyChangedEvent<int>>());
            }
        }

        public IObservable<PropertyChangedEvent<ImageNumber>> countdownObservable
        {
            get
            {
                return _countdownObservable ?? (_countdownObservable = new Subject<PropertyChangedEvent<ImageNumber>>());
            }
        }

        public IObservable<PropertyChangedEvent<Transform>> clockObservable
        {
            get
            {
                return _clockObservable ?? (_clockObservable = new Subject<PropertyChangedEvent<Transform>>());
            }
        }

        public IObservable<PropertyChangedEvent<Transform>> pos1Observable
        {
            get
            {
                return _pos1Observable ?? (_pos1Observable = new Subject<PropertyChangedEvent<Transform>>());
            }
        }

        public IObservable<PropertyChangedEvent<Transform>> pos2Observable
        {
            get
            {
                return _pos2Observable ?? (_pos2Observable = new Subject<PropertyChangedEvent<Transform>>());
            }
        }
        

        public string currentPlayer
        {
            get { return _currentPlayer; }
            set { SetcurrentPlayer(value); }
        }

        public int currentRound
        {
            get { return _currentRound; }
            set { SetcurrentRound(value); }
        }

        public ImageNumber countdown
        {
            get { return _countdown; }
            set { Setcountdown(value); }
        }

        public Transform clock
        {
            get { return _clock; }
            set { Setclock(value); }
        }

        public Transform pos1
        {
            get { return _pos1; }
            set { Setpos1(value); }
        }

        public Transform pos2
        {
            get { return _pos2; }
            set { Setpos2(value); }
        }

        public virtual void SetcurrentPlayer(string value)
        {
            // Each setter routes through SetProperty with its backing field, its cached event and
            // its subject field.
            this.SetProperty(ref _currentPlayer, value, ref _currentPlayerEvent, _currentPlayerObservable);
        }

        public virtual void SetcurrentRound(int value)
        {
            this.SetProperty(ref _currentRound, value, ref _currentRoundEvent, _currentRoundObservable);
        }

        public virtual void Setcountdown(ImageNumber value)
        {
            this.SetProperty(ref _countdown, value, ref _countdownEvent, _countdownObservable);
        }

        public virtual void Setclock(Transform value)
        {
            this.SetProperty(ref _clock, value, ref _clockEvent, _clockObservable);
        }

        public virtual void Setpos1(Transform value)
        {
            this.SetProperty(ref _pos1, value, ref _pos1Event, _pos1Observable);
        }

        public virtual void Setpos2(Transform value)
        {
            this.SetProperty(ref _pos2, value, ref _pos2Event, _pos2Observable);
        }


        #endregion
    }

}
