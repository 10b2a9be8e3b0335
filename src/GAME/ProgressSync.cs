/*
 * Shares each player's progress toward the level target with the other peers. Only the instance
 * whose panel belongs to the local user measures progress, choosing the counter by target type. At
 * most once per second while playing, it sends the values array through SyncValue. Both the sender
 * and each receiver then publish a ProgressEvent carrying this component.
 */
using UnityEngine;
using System;
using System.Linq;
using UniRx;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.Core;
using uFrame.Attributes;
using UnityEngine.EventSystems;
using uFrame.ECS;
using TNet;

namespace GAME
{
    [ComponentId(44)]
    [uFrameIdentifier("681c6fcd-f727-4ed3-8cc5-e362eabca5ae")]
    public class ProgressSync : EcsComponent
    {
        [SerializeField]
        private PlayerInfoPanel _playerInfo;
        [SerializeField]
        private Transform[] _colorTargetItems;
        private ReactiveCollection<Transform> _colorTargetItemsReactive;

        /// <summary>
        /// For most targets, element 0 holds the single count. The Color target replaces the whole
        /// array.
        /// </summary>
        public int[] values = new int[6];
        float nextSyncTime;

        /// <summary>
        /// Remote side. It replaces values with the received array and notifies listeners.
        /// </summary>
        [RFC]
        public void SyncValue(int[] values)
        {
            this.values = values;

            Publish(new ProgressEvent()
            {
                progress = this
            });
        }

        void FixedUpdate()
        {

            // Instances for remote players are driven only by SyncValue.
            if (playerInfo.userName != UserSystem.me.userName) return;


            switch (LevelProfile.main.target)
            {
                case FieldTarget.None:
                    values[0] = SessionAssistant.main.score;
                    break;
                case FieldTarget.Jelly:
                    values[0] = Slot.all.Count(x => x.Value.jelly);
                    break;
                case FieldTarget.Block:
                    values[0] = GameObject.FindObjectsOfType<Block>().Length;
                    break;
                case FieldTarget.Color:
                    // Assigns the session's array itself rather than a copy, so later changes to
                    // it show up here and the six-element array is dropped.
                    values = SessionAssistant.main.countOfEachTargetCount;
                    break;
                case FieldTarget.SugarDrop:
                    values[0] = SessionAssistant.main.targetSugarDropsCount;
                    break;
                case FieldTarget.Jam:
                    values[0] = Slot.all.Count(x => Jam.GetType(x.Value) == "Jam A");
                    break;
            }


            // nextSyncTime limits sending to once a second. It starts at 0, so the first check
            // passes straight away.
            if (Time.time > nextSyncTime && SessionAssistant.main.isPlaying)
            {
                this.GetTNO().Send("SyncValue", TNet.Target.Others, values);
                nextSyncTime = Time.time + 1;

                Publish(new ProgressEvent()
                {
                    progress = this
                });
            }

        }

        #region Component

        public override int ComponentId
        {
            get
            {
                return 44;
            }
        }

        private Subject<PropertyChangedEvent<PlayerInfoPanel>> _playerInfoObservable;
        private PropertyChangedEvent<PlayerInfoPanel> _playerInfoEvent;

        public IObservable<PropertyChangedEvent<PlayerInfoPanel>> playerInfoObservable
        {
            get
            {
                return _playerInfoObservable ?? (_playerInfoObservable = new Subject<PropertyChangedEvent<PlayerInfoPanel>>());
            }
        }
        

        public PlayerInfoPanel playerInfo
        {
            get { return _playerInfo; }
            set { SetplayerInfo(value); }
        }

        public ReactiveCollection<Transform> colorTargetItems
        {
            get
            {
                // On first access this wraps the serialized array, or an empty array when none is
                // set.
                return _colorTargetItemsReactive ?? (_colorTargetItemsReactive = new ReactiveCollection<Transform>(_colorTargetItems ?? new Transform[0]));
            }
        }

        public virtual void SetplayerInfo(PlayerInfoPanel value)
        {
            this.SetProperty(ref _playerInfo, value, ref _playerInfoEvent, _playerInfoObservable);
        }


        #endregion
    }

}
