/*
 * Holds references to a popup's head image and to its name, gender, pet and weight text fields, so
 * that ECS systems can read them and reassign them. Each reference has three parts: a serialized
 * backing field, a public property whose setter calls a virtual Set method, and a subject exposed
 * as an observable of change events. Each Set method passes three things to the inherited
 * SetProperty: the backing field, a cached event object and the raw subject field. A subject field
 * stays null until its observable property is read for the first time.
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
using UnityEngine.UI;


namespace GAME
{
    /// <summary>
    /// The number in this attribute, 42, is the same number that the ComponentId property below
    /// returns.
    /// </summary>
    [ComponentId(42)]
    [uFrameIdentifier("8B491026-E80F-40BF-BFC3-716EC480E59B")]
    public class PopupInfoPanel : EcsComponent
    {
        /// <summary>
        /// The Unity inspector fills this field. Values it writes go straight into the field and
        /// never pass through SetheadImg, so no change event is raised for them.
        /// </summary>
        [SerializeField]
        private UrlImg _headImg;
        [SerializeField]
        private Text _nameText;
        [SerializeField]
        private Text _genderText;
        [SerializeField]
        private Text _petText;
        [SerializeField]
        private Text _weightText;
        
        public override int ComponentId
        {
        	get { return 42; }
        }
        
        #region Properties
        /// <summary>
        /// The fields below come in pairs for each reference. The subject is created only by its
        /// observable property. The event object is passed by reference into SetProperty, together
        /// with that subject field.
        /// </summary>
        private Subject<PropertyChangedEvent<UrlImg>> _headImgObservable;
        private PropertyChangedEvent<UrlImg> _headImgEvent;
        private Subject<PropertyChangedEvent<Text>> _nameTextObservable;
        private PropertyChangedEvent<Text> _nameTextEvent;
        private Subject<PropertyChangedEvent<Text>> _genderTextObservable;
        private PropertyChangedEvent<Text> _genderTextEvent;
        private Subject<PropertyChangedEvent<Text>> _petTextObservable;
        private PropertyChangedEvent<Text> _petTextEvent;
        private Subject<PropertyChangedEvent<Text>> _weightTextObservable;
        private PropertyChangedEvent<Text> _weightTextEvent;
        /// <summary>
        /// The subject is created on the first read. Every later read returns that same instance.
        /// </summary>
        public IObservable<PropertyChangedEvent<UrlImg>> headImgObservable
        {
            get { return _headImgObservable ?? (_headImgObservable = new Subject<PropertyChangedEvent<UrlImg>>()); }
        }
        
        public IObservable<PropertyChangedEvent<Text>> nameTextObservable
        {
            get { return _nameTextObservable ?? (_nameTextObservable = new Subject<PropertyChangedEvent<Text>>()); }
        }
        
        public IObservable<PropertyChangedEvent<Text>> genderTextObservable
        {
            get { return _genderTextObservable ?? (_genderTextObservable = new Subject<PropertyChangedEvent<Text>>()); }
        }
        
        public IObservable<PropertyChangedEvent<Text>> petTextObservable
        {
            get { return _petTextObservable ?? (_petTextObservable = new Subject<PropertyChangedEvent<Text>>()); }
        }
        
        public IObservable<PropertyChangedEvent<Text>> weightTextObservable
        {
            get { return _weightTextObservable ?? (_weightTextObservable = new Subject<PropertyChangedEvent<Text>>()); }
        }
        public UrlImg headImg
        {
            get { return _headImg; }
            // Assignments go through the virtual Set method, so a subclass that overrides
            // SetheadImg also changes how this setter behaves.
            set { SetheadImg(value); }
        }
        
        public Text nameText
        {
            get { return _nameText; }
            set { SetnameText(value); }
        }
        
        public Text genderText
        {
            get { return _genderText; }
            set { SetgenderText(value); }
        }
        
        public Text petText
        {
            get { return _petText; }
            set { SetpetText(value); }
        }
        
        public Text weightText
        {
            get { return _weightText; }
            set { SetweightText(value); }
        }
        #endregion
        
        public virtual void SetheadImg(UrlImg value)
        {
        	    // This passes the subject field, not headImgObservable, so nothing here creates
        	    // the subject. The field is null if no code has read headImgObservable yet. The
        	    // other Set methods below follow the same pattern.
        	    SetProperty(ref _headImg, value, ref _headImgEvent, _headImgObservable);
        }
        
        public virtual void SetnameText(Text value)
        {
        	    SetProperty(ref _nameText, value, ref _nameTextEvent, _nameTextObservable);
        }
        
        public virtual void SetgenderText(Text value)
        {
        	    SetProperty(ref _genderText, value, ref _genderTextEvent, _genderTextObservable);
        }
        
        public virtual void SetpetText(Text value)
        {
        	    SetProperty(ref _petText, value, ref _petTextEvent, _petTextObservable);
        }
        
        public virtual void SetweightText(Text value)
        {
        	    SetProperty(ref _weightText, value, ref _weightTextEvent, _weightTextObservable);
        }
    }
    
}
