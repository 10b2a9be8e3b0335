/*
 * Holds the display state for one pet-purchase button and fills its nickname, weight and price
 * from the CONST pet tables at position index. Properties wrap serialized fields and notify
 * per-property Subjects through SetProperty, which are created lazily on first read. SCDlg calls
 * ShowPrice when index changes and re-enables button whenever the component is enabled. On a
 * click, SCDlg compares nameText.text with owned pets' nicknames, checks price.number against the
 * player's stars and sends index as the reward parameter.
 */
using System;
using UniRx;
using uFrame.Attributes;
using uFrame.ECS;
using UnityEngine;
using UnityEngine.Events;
using uFrame.Kernel.Serialization;
using System.Xml.Serialization;
using ProtoBuf;
using UnityEngine.UI;
#pragma warning disable 414

namespace GAME {
    /// <summary>
    /// The value returned by ComponentId below matches this attribute's 38.
    /// </summary>
    [ComponentId(38)]
    [uFrameIdentifier("c1a2c327-63d5-4e97-b881-f175a08652b8")]
    public class BuyPetButton : EcsComponent {
        
        /// <summary>
        /// Position in the CONST pet arrays. The same number is sent to the server as the pet to
        /// grant.
        /// </summary>
        [SerializeField()]
        private int _index;
        
        [SerializeField()]
        private Text _nameText;
        
        [SerializeField()]
        private Text _weightText;
        
        [SerializeField()]
        private ImageNumber _price;
        
        [SerializeField()]
        private Button _button;
        
        /// <summary>
        /// Each Subject field stays null until its observable property is read, so SetProperty may
        /// receive null here.
        /// </summary>
        private Subject<PropertyChangedEvent<int>> _indexObservable;
        
        private PropertyChangedEvent<int> _indexEvent;
        
        private Subject<PropertyChangedEvent<Text>> _nameTextObservable;
        
        private PropertyChangedEvent<Text> _nameTextEvent;
        
        private Subject<PropertyChangedEvent<Text>> _weightTextObservable;
        
        private PropertyChangedEvent<Text> _weightTextEvent;
        
        private Subject<PropertyChangedEvent<ImageNumber>> _priceObservable;
        
        private PropertyChangedEvent<ImageNumber> _priceEvent;
        
        private Subject<PropertyChangedEvent<Button>> _buttonObservable;
        
        private PropertyChangedEvent<Button> _buttonEvent;
        
        /// <summary>
        /// The Subject is created and stored on first read, so later reads return the same
        /// instance.
        /// </summary>
        public IObservable<PropertyChangedEvent<int>> indexObservable {
            get {
                return (_indexObservable = (_indexObservable ?? new Subject<PropertyChangedEvent<int>>()));
            }
        }
        
        public IObservable<PropertyChangedEvent<Text>> nameTextObservable {
            get {
                return (_nameTextObservable = (_nameTextObservable ?? new Subject<PropertyChangedEvent<Text>>()));
            }
        }
        
        public IObservable<PropertyChangedEvent<Text>> weightTextObservable {
            get {
                return (_weightTextObservable = (_weightTextObservable ?? new Subject<PropertyChangedEvent<Text>>()));
            }
        }
        
        public IObservable<PropertyChangedEvent<ImageNumber>> priceObservable {
            get {
                return (_priceObservable = (_priceObservable ?? new Subject<PropertyChangedEvent<ImageNumber>>()));
            }
        }
        
        public IObservable<PropertyChangedEvent<Button>> buttonObservable {
            get {
                return (_buttonObservable = (_buttonObservable ?? new Subject<PropertyChangedEvent<Button>>()));
            }
        }
        
        /// <summary>
        /// Assigning index through this property runs SetProperty, which is the path by which
        /// SCDlg's index-changed handler reaches ShowPrice.
        /// </summary>
        public int index {
            get {
                return this._index;
            }
            set {
                this.Setindex(value);
            }
        }
        
        public Text nameText {
            get {
                return this._nameText;
            }
            set {
                this.SetnameText(value);
            }
        }
        
        public Text weightText {
            get {
                return this._weightText;
            }
            set {
                this.SetweightText(value);
            }
        }
        
        public ImageNumber price {
            get {
                return this._price;
            }
            set {
                this.Setprice(value);
            }
        }
        
        public Button button {
            get {
                return this._button;
            }
            set {
                this.Setbutton(value);
            }
        }
        
        /// <summary>
        /// Unlike BuyButton.ShowPrice, nothing here is null-checked. nameText, weightText and price
        /// must all be assigned, and index must be within the PET_NICKNAMES, PET_WEIGHT and
        /// PET_COST arrays.
        /// </summary>
        [ContextMenu("show_price")]
        public void ShowPrice() {
            // The label shows the nickname, and SCDlg's duplicate-ownership check compares this
            // text with PetDlg.GetRawName of owned pets, so the two must come from the same table.
            this.nameText.text = CONST.PET_NICKNAMES[index];
            this.weightText.text = CONST.PET_WEIGHT[this.index].ToString();
            // The price is written before DoLayout so the digits are laid out for the new value.
            this.price.number = CONST.PET_COST[this.index];
            this.price.DoLayout();
        }
        
        /// <summary>
        /// Virtual and called by the index property setter, so an override changes property
        /// assignment too.
        /// </summary>
        public virtual void Setindex(int value) {
            SetProperty(ref this._index, value, ref _indexEvent, _indexObservable);
        }
        
        public virtual void SetnameText(Text value) {
            SetProperty(ref this._nameText, value, ref _nameTextEvent, _nameTextObservable);
        }
        
        public virtual void SetweightText(Text value) {
            SetProperty(ref this._weightText, value, ref _weightTextEvent, _weightTextObservable);
        }
        
        public virtual void Setprice(ImageNumber value) {
            SetProperty(ref this._price, value, ref _priceEvent, _priceObservable);
        }
        
        public virtual void Setbutton(Button value) {
            SetProperty(ref this._button, value, ref _buttonEvent, _buttonObservable);
        }
        
        /// <summary>
        /// Matches the ComponentId attribute value of 38.
        /// </summary>
        public override int ComponentId {
            get {
                return 38;
            }
        }
    }
}
