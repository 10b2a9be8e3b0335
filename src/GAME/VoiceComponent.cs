/*
 * Records from the default microphone for up to lengthSec seconds at frequency Hz and turns the
 * captured part into a standalone AudioClip. StartRecord begins capture, and StopRecord stores how
 * many samples were taken before ending it. GetAudioClip and GetLength use that count, so both
 * reflect only what was actually recorded.
 */
using System;
using uFrame.Attributes;
using uFrame.ECS;
using uFrame.Kernel;
using uFrame.MessagingSystem;
using uFrame.IOC;
using UnityEngine;
using UnityEngine.EventSystems;
using UniRx;

namespace GAME
{
    [ComponentId(73), uFrameIdentifier("847a436f-1c2d-4744-a83c-1859368a8270")]
    public class VoiceComponent : EcsComponent
    {

        AudioClip record;
        int samples;
        [SerializeField]
        private Int32 _frequency;
        private Subject<PropertyChangedEvent<Int32>> _frequencyObservable;
        private PropertyChangedEvent<Int32> _frequencyEvent;

        [SerializeField]
        private Int32 _lengthSec;
        private Subject<PropertyChangedEvent<Int32>> _lengthSecObservable;
        private PropertyChangedEvent<Int32> _lengthSecEvent;

        public override int ComponentId
        {
            get
            {
                return 73;
            }
        }

        public IObservable<PropertyChangedEvent<Int32>> frequencyObservable
        {
            get { return _frequencyObservable ?? (_frequencyObservable = new Subject<PropertyChangedEvent<Int32>>()); }
        }
        public IObservable<PropertyChangedEvent<Int32>> lengthSecObservable
        {
            get { return _lengthSecObservable ?? (_lengthSecObservable = new Subject<PropertyChangedEvent<Int32>>()); }
        }
        public Int32 frequency
        {
            get { return _frequency; }
            set { Setfrequency(value); }
        }
        public Int32 lengthSec
        {
            get { return _lengthSec; }
            set { SetlengthSec(value); }
        }

        public virtual void Setfrequency(Int32 value)
        {
            SetProperty(ref this._frequency, value, ref _frequencyEvent, _frequencyObservable);
        }
        public virtual void SetlengthSec(Int32 value)
        {
            SetProperty(ref this._lengthSec, value, ref _lengthSecEvent, _lengthSecObservable);
        }
        public bool isRecording
        {
            get
            {
                return Microphone.IsRecording(null);
            }
        }
        public void StartRecord()
        {
            // Any capture still running on the default device is ended before a new one starts.
            StopRecord();

            // The null device name selects the default microphone, and false turns looping off, so
            // capture stops by itself after lengthSec seconds.
            this.record = Microphone.Start(null, false, lengthSec, frequency);
            // Until StopRecord runs, samples is the full clip length. That value is kept if
            // capture reached its end before StopRecord was called, because isRecording is then
            // false.
            this.samples = this.record.samples;
        }
        public void StopRecord()
        {
            if (!this.isRecording) return;
            this.samples = Microphone.GetPosition(null);
            Microphone.End(null);
        }

        private float[] GetData()
        {
            var data = new float[this.samples];
            this.record.GetData(data, 0);
            return data;
        }

        public AudioClip GetAudioClip()
        {
            if (this.record == null || this.samples <= 0) return null;
            // The copy reuses the recording's channels and frequency but holds only samples
            // frames, trimming the unused tail of the fixed-length clip.
            var audio = AudioClip.Create("", this.samples, this.record.channels, this.record.frequency, false);
            audio.SetData(this.GetData() , 0);
            return audio;
        }

        public float GetLength()
        {
            // Divides by the configured frequency, not the clip's; for example, 48000 samples at
            // 16000 Hz gives 3 seconds. A zero frequency yields infinity or NaN rather than an
            // exception.
            return (float)this.samples / this.frequency;
        }
    }
}
