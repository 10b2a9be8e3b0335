/*
 * Shows a score multiplier that steps down from x3 to x2 to x1 as the session's timeLeft falls
 * below the level limit. On each physics step it reads the limit, the two multiplier windows from
 * BackToBackSystem and timeLeft. It then picks the multiplier, writes it as text and sets three
 * fill images. OnEnable empties the fills first, so nothing shows until a step runs with a nonzero
 * limit.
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

namespace GAME
{
    [ComponentId(60)]
    [uFrameIdentifier("372312a5-3fdc-46bf-8a96-5babd5517558")]
    public class MultipleComponent : EcsComponent
    {
        [SerializeField]
        private int _multiple;
        [SerializeField]
        private Text _multipleText;
        [SerializeField]
        private Image _image3;
        [SerializeField]
        private Image _image2;
        [SerializeField]
        private Image _image1;

        /// <summary>
        /// Each enable starts with empty bars. If the level has no limit, FixedUpdate returns early
        /// and the bars stay empty.
        /// </summary>
        private void OnEnable()
        {
            image3.fillAmount = 0;
            image2.fillAmount = 0;
            image1.fillAmount = 0;
        }

        void FixedUpdate()
        {
            // A limit of zero means there is no timed multiplier. Returning here also keeps the
            // divisions by the limit below from running.
            if (LevelProfile.main.limit == 0) return;
            var multiplyTime3 = BackToBackSystem.Instance.multiplyTime3;
            var multiplyTime2 = BackToBackSystem.Instance.multiplyTime2;

            var timeLeft = SessionAssistant.main.timeLeft;

            // Example with limit 60, multiplyTime3 10 and multiplyTime2 30: timeLeft 55 gives x3
            // (above 50), 40 gives x2 (above 30) and 20 gives x1. The x3 test runs first, so it
            // wins wherever both conditions hold.
            if (timeLeft > LevelProfile.main.limit - multiplyTime3) multiple = 3;
            else if (timeLeft > LevelProfile.main.limit - multiplyTime2) multiple = 2;
            else multiple = 1;

            multipleText.text = "x" + multiple;


            // full is timeLeft taken as a share of the limit.
            var full = timeLeft / LevelProfile.main.limit;

            var f3 = full;
            // image3 follows the whole share. image2 is capped at the point where the x3 window
            // begins, and image1 at the point where the x2 window begins. As time runs down,
            // image2 only starts shrinking once the x3 window has passed, and image1 only once the
            // x2 window has passed.
            var f2 = Mathf.Min(full, 1 - multiplyTime3 / LevelProfile.main.limit);
            var f1 = Mathf.Min(full, 1 - multiplyTime2 / LevelProfile.main.limit);
            // Each fill maps its share f to 0.07 + 0.85·f, so a share of 0 shows 0.07 and a share
            // of 1 shows 0.92.
            image3.fillAmount = 0.07f + 0.85f * f3;
            image2.fillAmount = 0.07f + 0.85f * f2;
            image1.fillAmount = 0.07f + 0.85f * f1;
        }

        #region Component

        public override int ComponentId
        {
            get
            {
                // Returns the same value as the ComponentId attribute on the class.
                return 60;
            }
        }

        /// <summary>
        /// The observable getters below create these subjects lazily. The setters pass the fields
        /// directly, so setting a value never creates a subject.
        /// </summary>
        private Subject<PropertyChangedEvent<int>> _multipleObservable;
        private PropertyChangedEvent<int> _multipleEvent;
        private Subject<PropertyChangedEvent<Text>> _multipleTextObservable;
        private PropertyChangedEvent<Text> _multipleTextEvent;
        private Subject<PropertyChangedEvent<Image>> _image3Observable;
        private PropertyChangedEvent<Image> _image3Event;
        private Subject<PropertyChangedEvent<Image>> _image2Observable;
        private PropertyChangedEvent<Image> _image2Event;
        private Subject<PropertyChangedEvent<Image>> _image1Observable;
        private PropertyChangedEvent<Image> _image1Event;

        public IObservable<PropertyChangedEvent<int>> multipleObservable
        {
            get
            {
                return _multipleObservable ?? (_multipleObservable = new Subject<PropertyChangedEvent<int>>());
            }
        }

        public IObservable<PropertyChangedEvent<Text>> multipleTextObservable
        {
            get
            {
                return _multipleTextObservable ?? (_multipleTextObservable = new Subject<PropertyChangedEvent<Text>>());
            }
        }

        public IObservable<PropertyChangedEvent<Image>> image3Observable
        {
            get
            {
                return _image3Observable ?? (_image3Observable = new Subject<PropertyChangedEvent<Image>>());
            }
        }

        public IObservable<PropertyChangedEvent<Image>> image2Observable
        {
            get
            {
                return _image2Observable ?? (_image2Observable = new Subject<PropertyChangedEvent<Image>>());
            }
        }

        public IObservable<PropertyChangedEvent<Image>> image1Observable
        {
            get
            {
                return _image1Observable ?? (_image1Observable = new Subject<PropertyChangedEvent<Image>>());
            }
        }
        

        public int multiple
        {
            get { return _multiple; }
            set { Setmultiple(value); }
        }

        public Text multipleText
        {
            get { return _multipleText; }
            set { SetmultipleText(value); }
        }

        public Image image3
        {
            get { return _image3; }
            set { Setimage3(value); }
        }

        public Image image2
        {
            get { return _image2; }
            set { Setimage2(value); }
        }

        public Image image1
        {
            get { return _image1; }
            set { Setimage1(value); }
        }

        public virtual void Setmultiple(int value)
        {
            this.SetProperty(ref _multiple, value, ref _multipleEvent, _multipleObservable);
        }

        public virtual void SetmultipleText(Text value)
        {
            this.SetProperty(ref _multipleText, value, ref _multipleTextEvent, _multipleTextObservable);
        }

        public virtual void Setimage3(Image value)
        {
            this.SetProperty(ref _image3, value, ref _image3Event, _image3Observable);
        }

        public virtual void Setimage2(Image value)
        {
            this.SetProperty(ref _image2, value, ref _image2Event, _image2Observable);
        }

        public virtual void Setimage1(Image value)
        {
            this.SetProperty(ref _image1, value, ref _image1Event, _image1Observable);
        }


        #endregion
    }

}
