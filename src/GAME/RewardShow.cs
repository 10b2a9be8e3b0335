/*
 * Describes a reward display that pairs an item value and a count with the UI that shows them:
 * item text, item image, pet image and number text. It also keeps a list of sprite icons and a
 * list of pet render textures, each exposed as a UniRx reactive collection. The scalar and UI
 * references follow one pattern. Each has a serialized field, a public property that routes writes
 * through a virtual Set method, and SetProperty calls fed with a cached event and a subject that
 * is created on demand. The two arrays get no Set method or change subject. Each is instead
 * wrapped once, on first access, into a cached reactive collection.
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
    /// The attribute carries 43, the same value the ComponentId property returns.
    /// </summary>
    [ComponentId(43)]
    [uFrameIdentifier("4CD59E7E-3800-4E48-90F4-D052F518A309")]
    public class RewardShow : EcsComponent
    {
        /// <summary>
        /// The inspector serializes this value directly. Inspector edits are not routed through
        /// Setitem.
        /// </summary>
        [SerializeField]
        private ItemType _item;
        [SerializeField]
        private Text _itemText;
        [SerializeField]
        private Image _itemImage;
        [SerializeField]
        private RawImage _petImage;
        /// <summary>
        /// This is a plain int that defaults to 0 until it is set in the inspector or through
        /// Setnumber.
        /// </summary>
        [SerializeField]
        private int _number;
        [SerializeField]
        private Text _numberText;
        /// <summary>
        /// This array is only the serialized source for the icons collection and is not exposed
        /// directly.
        /// </summary>
        [SerializeField]
        private Sprite[] _icons;
        /// <summary>
        /// This cache is built by the icons property and returned on every read after that.
        /// </summary>
        private ReactiveCollection<Sprite> _iconsReactive;
        [SerializeField]
        private RenderTexture[] _pets;
        /// <summary>
        /// This cache is filled by the pets property on its first read, in the same way as the
        /// icons cache.
        /// </summary>
        private ReactiveCollection<RenderTexture> _petsReactive;
        
        public override int ComponentId
        {
        	get { return 43; }
        }
        
        #region Properties
        /// <summary>
        /// There is one subject and event pair per scalar or UI property. The collections have no
        /// such pair.
        /// </summary>
        private Subject<PropertyChangedEvent<ItemType>> _itemObservable;
        private PropertyChangedEvent<ItemType> _itemEvent;
        private Subject<PropertyChangedEvent<Text>> _itemTextObservable;
        private PropertyChangedEvent<Text> _itemTextEvent;
        private Subject<PropertyChangedEvent<Image>> _itemImageObservable;
        private PropertyChangedEvent<Image> _itemImageEvent;
        private Subject<PropertyChangedEvent<RawImage>> _petImageObservable;
        private PropertyChangedEvent<RawImage> _petImageEvent;
        private Subject<PropertyChangedEvent<int>> _numberObservable;
        private PropertyChangedEvent<int> _numberEvent;
        private Subject<PropertyChangedEvent<Text>> _numberTextObservable;
        private PropertyChangedEvent<Text> _numberTextEvent;
        public IObservable<PropertyChangedEvent<ItemType>> itemObservable
        {
            get { return _itemObservable ?? (_itemObservable = new Subject<PropertyChangedEvent<ItemType>>()); }
        }
        
        public IObservable<PropertyChangedEvent<Text>> itemTextObservable
        {
            get { return _itemTextObservable ?? (_itemTextObservable = new Subject<PropertyChangedEvent<Text>>()); }
        }
        
        public IObservable<PropertyChangedEvent<Image>> itemImageObservable
        {
            get { return _itemImageObservable ?? (_itemImageObservable = new Subject<PropertyChangedEvent<Image>>()); }
        }
        
        public IObservable<PropertyChangedEvent<RawImage>> petImageObservable
        {
            get { return _petImageObservable ?? (_petImageObservable = new Subject<PropertyChangedEvent<RawImage>>()); }
        }
        
        /// <summary>
        /// The int change subject is created here on the first read. Setnumber passes the field,
        /// which is null before that read.
        /// </summary>
        public IObservable<PropertyChangedEvent<int>> numberObservable
        {
            get { return _numberObservable ?? (_numberObservable = new Subject<PropertyChangedEvent<int>>()); }
        }
        
        public IObservable<PropertyChangedEvent<Text>> numberTextObservable
        {
            get { return _numberTextObservable ?? (_numberTextObservable = new Subject<PropertyChangedEvent<Text>>()); }
        }
        public ItemType item
        {
            get { return _item; }
            set { Setitem(value); }
        }
        
        public Text itemText
        {
            get { return _itemText; }
            set { SetitemText(value); }
        }
        
        public Image itemImage
        {
            get { return _itemImage; }
            set { SetitemImage(value); }
        }
        
        public RawImage petImage
        {
            get { return _petImage; }
            set { SetpetImage(value); }
        }
        
        public int number
        {
            get { return _number; }
            // Writes call the virtual Setnumber, so a subclass override sees every property
            // assignment.
            set { Setnumber(value); }
        }
        
        public Text numberText
        {
            get { return _numberText; }
            set { SetnumberText(value); }
        }
        /// <summary>
        /// The collection is built on the first read. If the serialized array is null, for example
        /// on a component created in code, an empty array is used instead, so the collection is
        /// never null. Every later read returns the cached collection.
        /// </summary>
        public ReactiveCollection<Sprite> icons
        {
            get
            {
                return _iconsReactive ?? (_iconsReactive = new ReactiveCollection<Sprite>(_icons ?? new Sprite[0]));
            }
        }
        
        public ReactiveCollection<RenderTexture> pets
        {
            get
            {
                // Same rule as icons: a null _pets array gives an empty collection, and the first
                // collection built is the one kept.
                return _petsReactive ?? (_petsReactive = new ReactiveCollection<RenderTexture>(_pets ?? new RenderTexture[0]));
            }
        }
        #endregion
        
        public virtual void Setitem(ItemType value)
        {
        	    // Passes the raw subject field, so this call does not create the subject.
        	    SetProperty(ref _item, value, ref _itemEvent, _itemObservable);
        }
        
        public virtual void SetitemText(Text value)
        {
        	    SetProperty(ref _itemText, value, ref _itemTextEvent, _itemTextObservable);
        }
        
        public virtual void SetitemImage(Image value)
        {
        	    SetProperty(ref _itemImage, value, ref _itemImageEvent, _itemImageObservable);
        }
        
        public virtual void SetpetImage(RawImage value)
        {
        	    SetProperty(ref _petImage, value, ref _petImageEvent, _petImageObservable);
        }
        
        public virtual void Setnumber(int value)
        {
        	    // The number goes through SetProperty together with its event and subject field.
        	    // The subject is null if numberObservable has not been read yet.
        	    SetProperty(ref _number, value, ref _numberEvent, _numberObservable);
        }
        
        public virtual void SetnumberText(Text value)
        {
        	    SetProperty(ref _numberText, value, ref _numberTextEvent, _numberTextObservable);
        }
    }
    
}
