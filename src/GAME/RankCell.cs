/*
 * Holds the UI parts of one rank entry: rank, name, weight and owner text fields, plus a RawImage
 * icon. Each part is exposed as an ECS component property. The serialized fields are set in the
 * inspector. The public setters go through virtual Set methods, and each of these passes the
 * backing field, a cached event object and a lazily made subject to the inherited SetProperty.
 * Code that wants change events subscribes through the matching observable property. That first
 * read is also the point where the subject comes into being.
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
    /// The number 54 here matches the number that the ComponentId property returns.
    /// </summary>
    [ComponentId(54)]
    [uFrameIdentifier("51CEFE59-8E3C-4EFB-8D89-F030D2C2CFF8")]
    public class RankCell : EcsComponent
    {
        /// <summary>
        /// Unity serialization writes these fields directly, so references wired in the inspector
        /// skip the Set methods and raise no change event.
        /// </summary>
        [SerializeField]
        private Text _rankText;
        [SerializeField]
        private Text _nameText;
        [SerializeField]
        private Text _weightText;
        [SerializeField]
        private Text _ownerText;
        /// <summary>
        /// This is a RawImage, not an Image like the text fields' siblings elsewhere, so it takes a
        /// Texture rather than a Sprite.
        /// </summary>
        [SerializeField]
        private RawImage _iconImage;
        
        public override int ComponentId
        {
        	get { return 54; }
        }
        
        #region Properties
        /// <summary>
        /// Every reference has a subject, which stays null until its observable property is read,
        /// and an event object that SetProperty receives by reference.
        /// </summary>
        private Subject<PropertyChangedEvent<Text>> _rankTextObservable;
        private PropertyChangedEvent<Text> _rankTextEvent;
        private Subject<PropertyChangedEvent<Text>> _nameTextObservable;
        private PropertyChangedEvent<Text> _nameTextEvent;
        private Subject<PropertyChangedEvent<Text>> _weightTextObservable;
        private PropertyChangedEvent<Text> _weightTextEvent;
        private Subject<PropertyChangedEvent<Text>> _ownerTextObservable;
        private PropertyChangedEvent<Text> _ownerTextEvent;
        private Subject<PropertyChangedEvent<RawImage>> _iconImageObservable;
        private PropertyChangedEvent<RawImage> _iconImageEvent;
        /// <summary>
        /// Uses null-coalescing assignment: the first read builds the subject and stores it, and
        /// every later read returns the stored one.
        /// </summary>
        public IObservable<PropertyChangedEvent<Text>> rankTextObservable
        {
            get { return _rankTextObservable ?? (_rankTextObservable = new Subject<PropertyChangedEvent<Text>>()); }
        }
        
        public IObservable<PropertyChangedEvent<Text>> nameTextObservable
        {
            get { return _nameTextObservable ?? (_nameTextObservable = new Subject<PropertyChangedEvent<Text>>()); }
        }
        
        public IObservable<PropertyChangedEvent<Text>> weightTextObservable
        {
            get { return _weightTextObservable ?? (_weightTextObservable = new Subject<PropertyChangedEvent<Text>>()); }
        }
        
        public IObservable<PropertyChangedEvent<Text>> ownerTextObservable
        {
            get { return _ownerTextObservable ?? (_ownerTextObservable = new Subject<PropertyChangedEvent<Text>>()); }
        }
        
        public IObservable<PropertyChangedEvent<RawImage>> iconImageObservable
        {
            get { return _iconImageObservable ?? (_iconImageObservable = new Subject<PropertyChangedEvent<RawImage>>()); }
        }
        public Text rankText
        {
            get { return _rankText; }
            // Goes through the virtual SetrankText, so overriding that method also affects plain
            // property assignment.
            set { SetrankText(value); }
        }
        
        public Text nameText
        {
            get { return _nameText; }
            set { SetnameText(value); }
        }
        
        public Text weightText
        {
            get { return _weightText; }
            set { SetweightText(value); }
        }
        
        public Text ownerText
        {
            get { return _ownerText; }
            set { SetownerText(value); }
        }
        
        public RawImage iconImage
        {
            get { return _iconImage; }
            set { SeticonImage(value); }
        }
        #endregion
        
        public virtual void SetrankText(Text value)
        {
        	    // Hands over _rankTextObservable directly instead of the rankTextObservable
        	    // property, so calling this never creates the subject.
        	    SetProperty(ref _rankText, value, ref _rankTextEvent, _rankTextObservable);
        }
        
        public virtual void SetnameText(Text value)
        {
        	    SetProperty(ref _nameText, value, ref _nameTextEvent, _nameTextObservable);
        }
        
        public virtual void SetweightText(Text value)
        {
        	    SetProperty(ref _weightText, value, ref _weightTextEvent, _weightTextObservable);
        }
        
        public virtual void SetownerText(Text value)
        {
        	    SetProperty(ref _ownerText, value, ref _ownerTextEvent, _ownerTextObservable);
        }
        
        /// <summary>
        /// Same pattern for the icon. The RawImage subject is null until iconImageObservable has
        /// been read.
        /// </summary>
        public virtual void SeticonImage(RawImage value)
        {
        	    SetProperty(ref _iconImage, value, ref _iconImageEvent, _iconImageObservable);
        }
    }
    
}
