/*
 * Holds the display and input state for one shop purchase button and fills its labels from the
 * CONST tables selected by id. Each serialized field has a public property whose setter goes
 * through SetProperty, passing the backing field, a cached change event and a lazily created
 * Subject, so other code can subscribe to per-property changes. SCDlg calls ShowPrice whenever id
 * changes. Its click handler reads pay, id and price.number to decide which command to send.
 * ShowPrice must run after id is set, because every label is looked up from id.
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
    /// The number in the ComponentId attribute and the value returned by the ComponentId override
    /// are both 36, and they are kept equal.
    /// </summary>
    [ComponentId(36)]
    [uFrameIdentifier("7852d03d-d69f-43e2-ae01-28b2f6ed9d1b")]
    public class BuyButton : EcsComponent {
        
        /// <summary>
        /// SerializeField lets Unity store these private fields with the scene or prefab and edit
        /// them in the Inspector; the public properties below wrap them.
        /// </summary>
        [SerializeField()]
        private Text _nameText;
        
        [SerializeField()]
        private bool _pay;
        
        [SerializeField()]
        private int _id;
        
        [SerializeField()]
        private ImageNumber _amount;
        
        [SerializeField()]
        private ImageNumber _price;
        
        [SerializeField()]
        private ImageNumber _discount;
        
        [SerializeField()]
        private Button _button;
        
        /// <summary>
        /// Each Subject field stays null until its observable property is first read. Until then,
        /// the setters pass null to SetProperty for that property.
        /// </summary>
        private Subject<PropertyChangedEvent<Text>> _nameTextObservable;
        
        private PropertyChangedEvent<Text> _nameTextEvent;
        
        private Subject<PropertyChangedEvent<bool>> _payObservable;
        
        private PropertyChangedEvent<bool> _payEvent;
        
        private Subject<PropertyChangedEvent<int>> _idObservable;
        
        private PropertyChangedEvent<int> _idEvent;
        
        private Subject<PropertyChangedEvent<ImageNumber>> _amountObservable;
        
        private PropertyChangedEvent<ImageNumber> _amountEvent;
        
        private Subject<PropertyChangedEvent<ImageNumber>> _priceObservable;
        
        private PropertyChangedEvent<ImageNumber> _priceEvent;
        
        private Subject<PropertyChangedEvent<ImageNumber>> _discountObservable;
        
        private PropertyChangedEvent<ImageNumber> _discountEvent;
        
        private Subject<PropertyChangedEvent<Button>> _buttonObservable;
        
        private PropertyChangedEvent<Button> _buttonEvent;
        
        /// <summary>
        /// The getter creates the Subject on first access and stores it with a null-coalescing
        /// assignment, so every later read returns the same instance.
        /// </summary>
        public IObservable<PropertyChangedEvent<Text>> nameTextObservable {
            get {
                return (_nameTextObservable = (_nameTextObservable ?? new Subject<PropertyChangedEvent<Text>>()));
            }
        }
        
        public IObservable<PropertyChangedEvent<bool>> payObservable {
            get {
                return (_payObservable = (_payObservable ?? new Subject<PropertyChangedEvent<bool>>()));
            }
        }
        
        public IObservable<PropertyChangedEvent<int>> idObservable {
            get {
                return (_idObservable = (_idObservable ?? new Subject<PropertyChangedEvent<int>>()));
            }
        }
        
        public IObservable<PropertyChangedEvent<ImageNumber>> amountObservable {
            get {
                return (_amountObservable = (_amountObservable ?? new Subject<PropertyChangedEvent<ImageNumber>>()));
            }
        }
        
        public IObservable<PropertyChangedEvent<ImageNumber>> priceObservable {
            get {
                return (_priceObservable = (_priceObservable ?? new Subject<PropertyChangedEvent<ImageNumber>>()));
            }
        }
        
        public IObservable<PropertyChangedEvent<ImageNumber>> discountObservable {
            get {
                return (_discountObservable = (_discountObservable ?? new Subject<PropertyChangedEvent<ImageNumber>>()));
            }
        }
        
        public IObservable<PropertyChangedEvent<Button>> buttonObservable {
            get {
                return (_buttonObservable = (_buttonObservable ?? new Subject<PropertyChangedEvent<Button>>()));
            }
        }
        
        /// <summary>
        /// Assigning through this property, rather than to _nameText, is what routes the change
        /// through SetProperty and its observable.
        /// </summary>
        public Text nameText {
            get {
                return this._nameText;
            }
            set {
                this.SetnameText(value);
            }
        }
        
        public bool pay {
            get {
                return this._pay;
            }
            set {
                this.Setpay(value);
            }
        }
        
        public int id {
            get {
                return this._id;
            }
            set {
                this.Setid(value);
            }
        }
        
        public ImageNumber amount {
            get {
                return this._amount;
            }
            set {
                this.Setamount(value);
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
        
        public ImageNumber discount {
            get {
                return this._discount;
            }
            set {
                this.Setdiscount(value);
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
        /// ContextMenu adds "show_price" to the component's Inspector menu, so the labels can be
        /// refreshed by hand in the editor.
        /// </summary>
        [ContextMenu("show_price")]
        public void ShowPrice() {
            // Each reference is checked for null before it is written, so a button may leave any
            // of its labels unassigned.
            if ((this.nameText != null)) {
                // The item name index is the item's type minus ItemType.seed, so an item of type
                // seed maps to the first name entry.
                this.nameText.text = CONST.ITEM_NAMES[CONST.SC_TYPE[this.id] - ItemType.seed];
            }
            if ((this.amount != null)) {
                this.amount.number = CONST.SC_NUMBER[this.id];
            }
            if ((this.price != null)) {
                this.price.number = CONST.SC_COST[this.id];
            }
            if ((this.discount != null)) {
                // This reads the amount and price numbers just written above, so the discount
                // shown always matches the current id. For example, amount 1200 and price 10 give
                // (1200 - 1000) / 10 = 20.
                this.discount.number = (((this.amount.number - (this.price.number * 100)) / this.price.number));
            }
            // Layout runs only after all three numbers are assigned, so each ImageNumber lays out
            // its final value.
            if ((this.amount != null)) {
                this.amount.DoLayout();
            }
            if ((this.price != null)) {
                this.price.DoLayout();
            }
            if ((this.discount != null)) {
                this.discount.DoLayout();
            }
        }
        
        /// <summary>
        /// The setters are virtual, and the property setters call them, so an override here also
        /// changes what plain property assignment does.
        /// </summary>
        public virtual void SetnameText(Text value) {
            SetProperty(ref this._nameText, value, ref _nameTextEvent, _nameTextObservable);
        }
        
        public virtual void Setpay(bool value) {
            SetProperty(ref this._pay, value, ref _payEvent, _payObservable);
        }
        
        public virtual void Setid(int value) {
            SetProperty(ref this._id, value, ref _idEvent, _idObservable);
        }
        
        public virtual void Setamount(ImageNumber value) {
            SetProperty(ref this._amount, value, ref _amountEvent, _amountObservable);
        }
        
        public virtual void Setprice(ImageNumber value) {
            SetProperty(ref this._price, value, ref _priceEvent, _priceObservable);
        }
        
        public virtual void Setdiscount(ImageNumber value) {
            SetProperty(ref this._discount, value, ref _discountEvent, _discountObservable);
        }
        
        public virtual void Setbutton(Button value) {
            SetProperty(ref this._button, value, ref _buttonEvent, _buttonObservable);
        }
        
        /// <summary>
        /// The runtime component id, which matches the ComponentId attribute on the class.
        /// </summary>
        public override int ComponentId {
            get {
                return 36;
            }
        }
    }
}
