/*
 * Holds two sprites and the Image they relate to on an ECS component. Each value has a serialized
 * field, a property that writes through a virtual Set method, and a change subject. Each Set
 * method passes the field, a cached event object and the subject field to SetProperty. Each
 * subject is created only when its observable property is read. No code here assigns either sprite
 * to the image; this class only stores the three references.
 */
using System;
using UnityEngine;
using UniRx;
using GAME;
using uFrame.Attributes;
using uFrame.Kernel;
using uFrame.MVVM;
using uFrame.MVVM.Services;
using uFrame.ECS;
using uFrame.IOC;
using uFrame.Serialization;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.Events;

namespace GAME
{
    /// <summary>
    /// The attribute value 58 is the same number that ComponentId returns.
    /// </summary>
    [ComponentId(58)]
    [uFrameIdentifier("D1BBAE58-BB46-4EF3-8F99-A46F86ADD3FD")]
    public class TargetJam : EcsComponent
    {
        /// <summary>
        /// The two sprites and the image are set in the inspector. Those writes go straight into
        /// the fields without raising change events.
        /// </summary>
        [SerializeField]
        private Sprite _jamA;
        [SerializeField]
        private Sprite _jamB;
        [SerializeField]
        private Image _jamImage;
        
        public override int ComponentId
        {
        	get { return 58; }
        }
        
        #region Properties
        /// <summary>
        /// There are three subject and event pairs, one per reference. The subjects start null.
        /// </summary>
        private Subject<PropertyChangedEvent<Sprite>> _jamAObservable;
        private PropertyChangedEvent<Sprite> _jamAEvent;
        private Subject<PropertyChangedEvent<Sprite>> _jamBObservable;
        private PropertyChangedEvent<Sprite> _jamBEvent;
        private Subject<PropertyChangedEvent<Image>> _jamImageObservable;
        private PropertyChangedEvent<Image> _jamImageEvent;
        public IObservable<PropertyChangedEvent<Sprite>> jamAObservable
        {
            get { return _jamAObservable ?? (_jamAObservable = new Subject<PropertyChangedEvent<Sprite>>()); }
        }
        
        public IObservable<PropertyChangedEvent<Sprite>> jamBObservable
        {
            get { return _jamBObservable ?? (_jamBObservable = new Subject<PropertyChangedEvent<Sprite>>()); }
        }
        
        public IObservable<PropertyChangedEvent<Image>> jamImageObservable
        {
            get { return _jamImageObservable ?? (_jamImageObservable = new Subject<PropertyChangedEvent<Image>>()); }
        }
        public Sprite jamA
        {
            get { return _jamA; }
            // Assignment goes through the virtual SetjamA, so a subclass can intercept it.
            set { SetjamA(value); }
        }
        
        public Sprite jamB
        {
            get { return _jamB; }
            set { SetjamB(value); }
        }
        
        public Image jamImage
        {
            get { return _jamImage; }
            set { SetjamImage(value); }
        }
        #endregion
        
        public virtual void SetjamA(Sprite value)
        {
        	    SetProperty(ref _jamA, value, ref _jamAEvent, _jamAObservable);
        }
        
        public virtual void SetjamB(Sprite value)
        {
        	    SetProperty(ref _jamB, value, ref _jamBEvent, _jamBObservable);
        }
        
        public virtual void SetjamImage(Image value)
        {
        	    // Passes _jamImageObservable directly. It is null until jamImageObservable has
        	    // been read at least once.
        	    SetProperty(ref _jamImage, value, ref _jamImageEvent, _jamImageObservable);
        }
    }
    
}
