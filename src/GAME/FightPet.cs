/*
 * ECS component for a duel pet sprite. It records its starting local position and the net scale
 * that systems have applied. It pushes its jelly sprite sideways at most once per half-second,
 * rightward for seat 0 and leftward for seat 1. playerSeat and petIndex are observable properties
 * whose setters go through SetProperty, so changes reach subscribers.
 */
using System;
using UnityEngine;
using uFrame.ECS;
using uFrame.Attributes;
using UniRx;

namespace GAME
{
    [uFrameIdentifier("f3f52d83-0abe-4093-9f25-d9b1b333a55d"), ComponentId(65), uFrameForceRebuild(4)]
    public class FightPet : EcsComponent
    {
        /// <summary>
        /// Time.time, in seconds, of the last accepted push.
        /// </summary>
        public float lastForceTime;

        public Vector3 originalPos;

        /// <summary>
        /// Net scale the systems have applied; they divide by it to turn relative Scale calls into
        /// absolute sizes, so it starts at 1.
        /// </summary>
        public float lastScale = 1;

        [SerializeField]
        private int _playerSeat;

        [SerializeField]
        private int _petIndex;

        private Subject<PropertyChangedEvent<int>> _playerSeatObservable;

        private PropertyChangedEvent<int> _playerSeatEvent;

        private Subject<PropertyChangedEvent<int>> _petIndexObservable;

        private PropertyChangedEvent<int> _petIndexEvent;

        private void Awake()
        {
            // Captured before any system moves the sprite; game-start handlers restore it.
            originalPos = transform.localPosition;
        }

        public void AddForce()
        {
            // A call within 0.5 s of the last accepted one is ignored and does not restart the
            // timer. After a push at 3.0 s, a call at 3.2 s does nothing and a call at 3.5 s
            // pushes.
            if (Time.time - lastForceTime < 0.5f)
            {
                return;
            }
            // The timer updates before the seat check, so seats other than 0 and 1 are throttled
            // too but never pushed.
            lastForceTime = Time.time;
            if (playerSeat == 0)
            {
                GetComponent<UnityJellySprite>().AddForce(new Vector2(1000, 0));
            }
            else if (playerSeat == 1)
            {
                GetComponent<UnityJellySprite>().AddForce(new Vector2(-1000, 0));
            }
        }

        public override int ComponentId
        {
            get
            {
                // Returns the same id, 65, as the ComponentId attribute on the class.
                return 65;
            }
        }

        public IObservable<PropertyChangedEvent<int>> playerSeatObservable
        {
            get
            {
                // The subject is created on first access, so the field stays null until something
                // reads the observable.
                return _playerSeatObservable ?? (_playerSeatObservable = new Subject<PropertyChangedEvent<int>>());
            }
        }

        public IObservable<PropertyChangedEvent<int>> petIndexObservable
        {
            get
            {
                return _petIndexObservable ?? (_petIndexObservable = new Subject<PropertyChangedEvent<int>>());
            }
        }

        public int playerSeat
        {
            get
            {
                return _playerSeat;
            }
            set
            {
                SetplayerSeat(value);
            }
        }

        public int petIndex
        {
            get
            {
                return _petIndex;
            }
            set
            {
                SetpetIndex(value);
            }
        }

        public virtual void SetplayerSeat(int value)
        {
            // Changes go through SetProperty with the cached event object and the subject field,
            // which is how change handlers elsewhere are notified.
            SetProperty(ref _playerSeat, value, ref _playerSeatEvent, _playerSeatObservable);
        }

        public virtual void SetpetIndex(int value)
        {
            SetProperty(ref _petIndex, value, ref _petIndexEvent, _petIndexObservable);
        }
    }
}
