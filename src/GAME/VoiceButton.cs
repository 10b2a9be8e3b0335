/*
 * Records, sends and plays back short voice messages between networked players. A recording
 * coroutine shows the seconds left, then encodes the captured clip as WAV, compresses it and sends
 * it to all peers with the sender's player ID, the sender included. A received message is
 * decompressed and played at once if the component is idle. Otherwise it is queued in two parallel
 * lists that NextVoice drains one clip at a time. isPlaying and isRecording gate both paths, and
 * the game volume is restored only when both are false.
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

namespace GAME
{

    [ComponentId(24)]
    [uFrameIdentifier("dc1bacbb-6512-41d2-9165-b56bde691e5d")]
    public class VoiceButton : EcsComponent
    {
        /// <summary>
        /// The visible countdown stops at this many seconds left, and recording goes on for this
        /// long before it stops.
        /// </summary>
        private const float END_DELAY = 0.5f;
        [SerializeField]
        private bool _isPlaying;
        [SerializeField]
        private float _loudness;
        [SerializeField]
        private bool _isRecording;
        [SerializeField]
        private Text _countdownText;

        /// <summary>
        /// Parallel queues: entry i in playerIDs belongs to clip i, and entries are added to and
        /// removed from both lists together.
        /// </summary>
        private List<int> playerIDs = new List<int>();
        private List<AudioClip> clips = new List<AudioClip>();

        private VoiceComponent voiceComponent;

        private void Awake()
        {
            voiceComponent = GetComponent<VoiceComponent>();
        }

        [RFC]
        private void RFCSendVoice(int playerID, byte[] data)
        {
            // Empty packets are dropped before decompression.
            if (data == null || data.Length == 0) return;

            int length = data.Length;
            data = Compression.Decompress(data);
            Debug.LogFormat("Uncompress {0} --> {1}", length, data.Length);

            AudioClip clip = WavUtility.ToAudioClip(data);
            // A clip that arrives while another one plays, or while recording, is queued so the
            // two do not overlap.
            if (isPlaying || isRecording)
            {
                playerIDs.Add(playerID);
                clips.Add(clip);
            }
            else
            {
                PublishVoice(playerID, clip);
            }
        }

        /// <summary>
        /// Scales the clip's volume by loudness and hands the clip to listeners through VoiceEvent.
        /// It then schedules OnPlayEnd after the clip's length in seconds, and OnPlayEnd is what
        /// clears isPlaying.
        /// </summary>
        private void PublishVoice(int playerID, AudioClip clip)
        {
            isPlaying = true;
            clip.MulVolume(loudness);

            Publish(new VoiceEvent()
            {
                playerID = playerID,
                clip = clip,
            });
            Invoke("OnPlayEnd", clip.length);
        }

        /// <summary>
        /// Restores the game volume only if no recording is running.
        /// </summary>
        private void OnPlayEnd()
        {
            isPlaying = false;
            if (!isPlaying && !isRecording)
            {
                GameSceneSystem.Instance.RestoreVolume();
            }
        }

        /// <summary>
        /// Plays the oldest queued clip when the component is idle. It does nothing if either queue
        /// is empty, and each call plays at most one clip.
        /// </summary>
        public void NextVoice()
        {
            if (!isPlaying && !isRecording && playerIDs.Count > 0 && clips.Count > 0)
            {
                PublishVoice(playerIDs[0], clips[0]);
                playerIDs.RemoveAt(0);
                clips.RemoveAt(0);
            }
        }

        private IEnumerator RecordCoroutine()
        {
            yield return new WaitForSeconds(0.2f);

            // If isRecording was cleared during the 0.2 s delay, nothing is recorded.
            if (isRecording)
            {
                voiceComponent.StartRecord();

                // Counts down from the recorder's length and shows whole seconds rounded up, so
                // 4.3 s left shows 5". The loop ends at END_DELAY or when isRecording is cleared.
                // In both cases the tail wait, the stop and the send still run.
                for (float t = voiceComponent.lengthSec; t > END_DELAY && isRecording; t -= Time.deltaTime)
                {
                    countdownText.text = string.Format("{0}\"", Mathf.CeilToInt(t));
                    yield return null;
                }

                yield return new WaitForSeconds(END_DELAY);

                voiceComponent.StopRecord();
                isRecording = false;

                AudioClip clip = voiceComponent.GetAudioClip();
                if (clip != null)
                {
                    byte[] data = WavUtility.FromAudioClip(clip);
                    data = Compression.Compress(data);

                    // Target.All includes this client, so the sender also receives its own message
                    // through RFCSendVoice.
                    this.GetTNO().Send("RFCSendVoice", Target.All, TNetSystem.playerID, data);
                }
            }

            // This runs even when nothing was recorded, so the volume comes back unless a clip is
            // playing.
            if (!isPlaying && !isRecording)
            {
                GameSceneSystem.Instance.RestoreVolume();
            }
        }

        #region Component

        public override int ComponentId
        {
            get
            {
                // Returns the same value as the ComponentId attribute on the class.
                return 24;
            }
        }

        private Subject<PropertyChangedEvent<bool>> _isPlayingObservable;
        private PropertyChangedEvent<bool> _isPlayingEvent;
        private Subject<PropertyChangedEvent<float>> _loudnessObservable;
        private PropertyChangedEvent<float> _loudnessEvent;
        private Subject<PropertyChangedEvent<bool>> _isRecordingObservable;
        private PropertyChangedEvent<bool> _isRecordingEvent;
        private Subject<PropertyChangedEvent<Text>> _countdownTextObservable;
        private PropertyChangedEvent<Text> _countdownTextEvent;

        public IObservable<PropertyChangedEvent<bool>> isPlayingObservable
        {
            get
            {
                return _isPlayingObservable ?? (_isPlayingObservable = new Subject<PropertyChangedEvent<bool>>());
            }
        }

        public IObservable<PropertyChangedEvent<float>> loudnessObservable
        {
            get
            {
                return _loudnessObservable ?? (_loudnessObservable = new Subject<PropertyChangedEvent<float>>());
            }
        }

        public IObservable<PropertyChangedEvent<bool>> isRecordingObservable
        {
            get
            {
                return _isRecordingObservable ?? (_isRecordingObservable = new Subject<PropertyChangedEvent<bool>>());
            }
        }

        public IObservable<PropertyChangedEvent<Text>> countdownTextObservable
        {
            get
            {
                return _countdownTextObservable ?? (_countdownTextObservable = new Subject<PropertyChangedEvent<Text>>());
            }
        }
        

        public bool isPlaying
        {
            get { return _isPlaying; }
            set { SetisPlaying(value); }
        }

        public float loudness
        {
            get { return _loudness; }
            set { Setloudness(value); }
        }

        public bool isRecording
        {
            get { return _isRecording; }
            set { SetisRecording(value); }
        }

        public Text countdownText
        {
            get { return _countdownText; }
            set { SetcountdownText(value); }
        }

        public virtual void SetisPlaying(bool value)
        {
            this.SetProperty(ref _isPlaying, value, ref _isPlayingEvent, _isPlayingObservable);
        }

        public virtual void Setloudness(float value)
        {
            this.SetProperty(ref _loudness, value, ref _loudnessEvent, _loudnessObservable);
        }

        public virtual void SetisRecording(bool value)
        {
            this.SetProperty(ref _isRecording, value, ref _isRecordingEvent, _isRecordingObservable);
        }

        public virtual void SetcountdownText(Text value)
        {
            this.SetProperty(ref _countdownText, value, ref _countdownTextEvent, _countdownTextObservable);
        }


        #endregion
    }

}
