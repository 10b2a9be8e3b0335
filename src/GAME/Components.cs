/*
 * Declares the game's ECS component classes, each deriving from EcsComponent and identified by a
 * fixed number that appears twice: in a ComponentId attribute and in the ComponentId property
 * override. Every scalar or UI-reference field follows one pattern. It has a Unity-serialized
 * backing field and a public property whose setter calls a virtual Set method. That method passes
 * the field, the new value, a reusable event slot and a lazily created UniRx Subject to the base
 * class's SetProperty. Array fields have no Set method; they are exposed as a ReactiveCollection
 * built on first read from the serialized array. Several classes declare nothing beyond their id.
 */
using System;
using UnityEngine;
using UniRx;
using uFrame.Attributes;
using uFrame.IOC;
using uFrame.Kernel;
using uFrame.ECS;
using uFrame.MVVM;
namespace GAME {
    /// <summary>
    /// Holds an invited count and a Text reference under id 52. The number in the attribute and the
    /// value ComponentId returns are the same here, as in every class of this file.
    /// </summary>
    [uFrameIdentifier("a58afba0-a4a4-478e-ae8f-aa806b4bf6e1")]
    [ComponentId(52)]
    public class InviteButton  : EcsComponent {
        /// <summary>
        /// The field is serialized so Unity can fill it from the scene or prefab. Unity's
        /// serializer writes the field directly, so a value loaded that way goes through neither
        /// Setinvited nor the change stream.
        /// </summary>
        [SerializeField]
        private int _invited;
        /// <summary>
        /// This is a reference to a UI Text object, not the text itself. Replacing it through
        /// tipText reports a change of reference, not a change of the string the Text shows.
        /// </summary>
        [SerializeField]
        private UnityEngine.UI.Text _tipText;
        /// <summary>
        /// The Subject stays null until invitedObservable is first read. Until then Setinvited
        /// hands SetProperty a null Subject.
        /// </summary>
        private UniRx.Subject<PropertyChangedEvent<int>> _invitedObservable;
        /// <summary>
        /// SetProperty receives this field by ref, so it may create or replace the event object.
        /// Nothing else in this class reads or writes it.
        /// </summary>
        private uFrame.ECS.PropertyChangedEvent<int> _invitedEvent;
        private UniRx.Subject<PropertyChangedEvent<UnityEngine.UI.Text>> _tipTextObservable;
        private uFrame.ECS.PropertyChangedEvent<UnityEngine.UI.Text> _tipTextEvent;
        /// <summary>
        /// Must return the same number as the ComponentId attribute above (52); both identify this
        /// component type.
        /// </summary>
        public override int ComponentId {
            get {
                return 52;
            }
        }                      
        /// <summary>
        /// The ?? creates the Subject on the first read and returns that same instance on every
        /// later read. Subscribers and SetProperty therefore share one stream. It is exposed only
        /// as IObservable, so callers can subscribe but cannot push values into it.
        /// </summary>
        public System.IObservable<PropertyChangedEvent<int>> invitedObservable{
            get {
                return _invitedObservable ?? (_invitedObservable = new UniRx.Subject<PropertyChangedEvent<int>>());
            }
        }
        /// <summary>
        /// Same lazy creation as invitedObservable, but a separate Subject. A subscriber to one
        /// stream sees nothing from changes to the other field.
        /// </summary>
        public System.IObservable<PropertyChangedEvent<UnityEngine.UI.Text>> tipTextObservable{
            get {
                return _tipTextObservable ?? (_tipTextObservable = new UniRx.Subject<PropertyChangedEvent<UnityEngine.UI.Text>>());
            }
        }
        
        /// <summary>
        /// The getter returns the field with no side effects. The setter goes through the virtual
        /// Setinvited, so a subclass override also applies to plain property assignments such as
        /// invited = 3.
        /// </summary>
        public  int invited {
            get {
                return _invited;
            }
            set {
                Setinvited(value);
            }
        }
        
        /// <summary>
        /// The setter delegates to SettipText, so assigning a Text here takes the same path as
        /// calling the method directly.
        /// </summary>
        public  UnityEngine.UI.Text tipText {
            get {
                return _tipText;
            }
            set {
                SettipText(value);
            }
        }
        
        
        /// <summary>
        /// This passes the raw _invitedObservable field rather than invitedObservable. Calling
        /// Setinvited therefore never creates a Subject; if nobody has subscribed, SetProperty gets
        /// null.
        /// </summary>
        public virtual void Setinvited(int value){
            SetProperty(ref _invited, value, ref _invitedEvent, _invitedObservable);
        }
        
        /// <summary>
        /// Follows the same pattern as Setinvited, with the Text-typed event slot and Subject.
        /// </summary>
        public virtual void SettipText(UnityEngine.UI.Text value){
            SetProperty(ref _tipText, value, ref _tipTextEvent, _tipTextObservable);
        }
    }
    /// <summary>
    /// Holds a times count plus a Transform and a Text reference under id 42. Each of the three
    /// fields has its own event slot and Subject.
    /// </summary>
    [uFrameIdentifier("eea6df7e-38d8-4f87-86dd-3abfaef85c96")]
    [ComponentId(42)]
    public class LeftTimes  : EcsComponent {
        /// <summary>
        /// This is an int with no bounds check anywhere in this class. Negative or zero values are
        /// stored like any other value.
        /// </summary>
        [SerializeField]
        private int _times;
        [SerializeField]
        private UnityEngine.Transform _shakeObject;
        [SerializeField]
        private UnityEngine.UI.Text _text;
        /// <summary>
        /// Lazily created through timesObservable; it stays null while nobody has read that
        /// property.
        /// </summary>
        private UniRx.Subject<PropertyChangedEvent<int>> _timesObservable;
        private uFrame.ECS.PropertyChangedEvent<int> _timesEvent;
        private UniRx.Subject<PropertyChangedEvent<UnityEngine.Transform>> _shakeObjectObservable;
        private uFrame.ECS.PropertyChangedEvent<UnityEngine.Transform> _shakeObjectEvent;
        private UniRx.Subject<PropertyChangedEvent<UnityEngine.UI.Text>> _textObservable;
        private uFrame.ECS.PropertyChangedEvent<UnityEngine.UI.Text> _textEvent;
        /// <summary>
        /// Returns 42, the same number as the attribute on the class.
        /// </summary>
        public override int ComponentId {
            get {
                return 42;
            }
        }                      
        /// <summary>
        /// Each read after the first returns the same Subject. Subscribing twice gives two
        /// subscriptions on one stream, not two streams.
        /// </summary>
        public System.IObservable<PropertyChangedEvent<int>> timesObservable{
            get {
                return _timesObservable ?? (_timesObservable = new UniRx.Subject<PropertyChangedEvent<int>>());
            }
        }
        public System.IObservable<PropertyChangedEvent<UnityEngine.Transform>> shakeObjectObservable{
            get {
                return _shakeObjectObservable ?? (_shakeObjectObservable = new UniRx.Subject<PropertyChangedEvent<UnityEngine.Transform>>());
            }
        }
        public System.IObservable<PropertyChangedEvent<UnityEngine.UI.Text>> textObservable{
            get {
                return _textObservable ?? (_textObservable = new UniRx.Subject<PropertyChangedEvent<UnityEngine.UI.Text>>());
            }
        }
        
        /// <summary>
        /// Writing times goes through Settimes, so a subclass override of Settimes also sees
        /// property writes. Reading does not touch the Subject.
        /// </summary>
        public  int times {
            get {
                return _times;
            }
            set {
                Settimes(value);
            }
        }
        
        /// <summary>
        /// The Transform is stored by reference. Moving or changing that Transform does not pass
        /// through this setter and raises no event here; only assigning a different reference does.
        /// </summary>
        public  UnityEngine.Transform shakeObject {
            get {
                return _shakeObject;
            }
            set {
                SetshakeObject(value);
            }
        }
        
        public  UnityEngine.UI.Text text {
            get {
                return _text;
            }
            set {
                Settext(value);
            }
        }
        
        
        /// <summary>
        /// Passes the int field by ref together with its event slot and raw Subject. If
        /// timesObservable was never read, that Subject argument is null.
        /// </summary>
        public virtual void Settimes(int value){
            SetProperty(ref _times, value, ref _timesEvent, _timesObservable);
        }
        
        /// <summary>
        /// Same pattern for the Transform reference, with its own event slot and Subject.
        /// </summary>
        public virtual void SetshakeObject(UnityEngine.Transform value){
            SetProperty(ref _shakeObject, value, ref _shakeObjectEvent, _shakeObjectObservable);
        }
        
        /// <summary>
        /// Same pattern for the Text reference, with its own event slot and Subject.
        /// </summary>
        public virtual void Settext(UnityEngine.UI.Text value){
            SetProperty(ref _text, value, ref _textEvent, _textObservable);
        }
    }
    /// <summary>
    /// Holds a single float, duration, under id 19, using the same field, property and Subject
    /// pattern as the other classes.
    /// </summary>
    [uFrameIdentifier("41760f97-7084-4138-9dc4-77ec8f923ec4")]
    [ComponentId(19)]
    public class Loading  : EcsComponent {
        /// <summary>
        /// This is a float with no range check here. Zero or negative durations are stored as
        /// given.
        /// </summary>
        [SerializeField]
        private float _duration;
        private UniRx.Subject<PropertyChangedEvent<float>> _durationObservable;
        private uFrame.ECS.PropertyChangedEvent<float> _durationEvent;
        public override int ComponentId {
            get {
                return 19;
            }
        }                      
        /// <summary>
        /// The Subject is created on first read and shared by all later subscribers and by
        /// Setduration.
        /// </summary>
        public System.IObservable<PropertyChangedEvent<float>> durationObservable{
            get {
                return _durationObservable ?? (_durationObservable = new UniRx.Subject<PropertyChangedEvent<float>>());
            }
        }
        
        /// <summary>
        /// The getter returns the serialized field. The setter routes through the virtual
        /// Setduration.
        /// </summary>
        public  float duration {
            get {
                return _duration;
            }
            set {
                Setduration(value);
            }
        }
        
        
        /// <summary>
        /// Passes _durationObservable directly, so it is null unless durationObservable was read
        /// first.
        /// </summary>
        public virtual void Setduration(float value){
            SetProperty(ref _duration, value, ref _durationEvent, _durationObservable);
        }
    }
    /// <summary>
    /// Declares no fields, so an entity holding it carries only the type and id 34.
    /// </summary>
    [uFrameIdentifier("1031e527-4961-441d-99b8-08dd03ff588f")]
    [ComponentId(34)]
    public class LoginButtonComponent  : EcsComponent {
        /// <summary>
        /// Matches the 34 in the attribute above.
        /// </summary>
        public override int ComponentId {
            get {
                return 34;
            }
        }                      
    }
    /// <summary>
    /// Holds a user name, an md5 string, a Core.Mapping of custom data and a pets array under id
    /// 22. It also lists IBlackBoardComponent, for which it declares no members of its own.
    /// </summary>
    [uFrameIdentifier("662ee3ed-7cce-43a5-bb67-230739bd4db5")]
    [ComponentId(22)]
    public class Me  : EcsComponent, IBlackBoardComponent {
        /// <summary>
        /// This is a serialized string. A null or empty value is stored as is; nothing here checks
        /// it.
        /// </summary>
        [SerializeField]
        private string _userName;
        [SerializeField]
        private string _md5;
        /// <summary>
        /// Core.Mapping is held by reference. Changing its contents in place does not go through
        /// SetcustomData and raises no change event; only assigning a new reference does.
        /// </summary>
        [SerializeField]
        private Core.Mapping _customData;
        /// <summary>
        /// This is the serialized source for pets. It is read once, when pets is first accessed,
        /// and not again after that.
        /// </summary>
        [SerializeField]
        private Core.Inventory[] _pets;
        /// <summary>
        /// Caches the wrapper around _pets. It stays null until pets is first read, then holds the
        /// same instance for the component's lifetime.
        /// </summary>
        private ReactiveCollection<Core.Inventory> _petsReactive;
        private UniRx.Subject<PropertyChangedEvent<string>> _userNameObservable;
        private uFrame.ECS.PropertyChangedEvent<string> _userNameEvent;
        private UniRx.Subject<PropertyChangedEvent<string>> _md5Observable;
        private uFrame.ECS.PropertyChangedEvent<string> _md5Event;
        private UniRx.Subject<PropertyChangedEvent<Core.Mapping>> _customDataObservable;
        private uFrame.ECS.PropertyChangedEvent<Core.Mapping> _customDataEvent;
        /// <summary>
        /// Returns 22, equal to the attribute's value.
        /// </summary>
        public override int ComponentId {
            get {
                return 22;
            }
        }                      
        /// <summary>
        /// Like the other observables, the ?? means the Subject exists only after this getter has
        /// run once.
        /// </summary>
        public System.IObservable<PropertyChangedEvent<string>> userNameObservable{
            get {
                return _userNameObservable ?? (_userNameObservable = new UniRx.Subject<PropertyChangedEvent<string>>());
            }
        }
        public System.IObservable<PropertyChangedEvent<string>> md5Observable{
            get {
                return _md5Observable ?? (_md5Observable = new UniRx.Subject<PropertyChangedEvent<string>>());
            }
        }
        public System.IObservable<PropertyChangedEvent<Core.Mapping>> customDataObservable{
            get {
                return _customDataObservable ?? (_customDataObservable = new UniRx.Subject<PropertyChangedEvent<Core.Mapping>>());
            }
        }
        
        /// <summary>
        /// The setter routes through SetuserName. The getter simply returns the backing field.
        /// </summary>
        public  string userName {
            get {
                return _userName;
            }
            set {
                SetuserName(value);
            }
        }
        
        public  string md5 {
            get {
                return _md5;
            }
            set {
                Setmd5(value);
            }
        }
        
        /// <summary>
        /// Assigning customData replaces the whole Mapping reference via SetcustomData. Only such
        /// an assignment reports a change.
        /// </summary>
        public  Core.Mapping customData {
            get {
                return _customData;
            }
            set {
                SetcustomData(value);
            }
        }
        
        /// <summary>
        /// Builds the ReactiveCollection once, from _pets, or from an empty array when _pets is
        /// null, and then returns that cached instance on every read. For example, with _pets
        /// holding 2 items, the first read yields a 2-item collection. If _pets is later assigned a
        /// 5-item array, pets still returns the 2-item collection. There is no setter or Set
        /// method; changes are seen through the collection's own notifications.
        /// </summary>
        public ReactiveCollection<Core.Inventory> pets {
            get {
                if ( _petsReactive == null ) {
                   _petsReactive = new ReactiveCollection<Core.Inventory>(_pets ??  new Core.Inventory[0]);
                }
                return _petsReactive;
            }
        }
        
        
        /// <summary>
        /// Passes the raw _userNameObservable field, so it never forces the Subject into existence.
        /// </summary>
        public virtual void SetuserName(string value){
            SetProperty(ref _userName, value, ref _userNameEvent, _userNameObservable);
        }
        
        public virtual void Setmd5(string value){
            SetProperty(ref _md5, value, ref _md5Event, _md5Observable);
        }
        
        /// <summary>
        /// Same pattern for the Mapping reference: field by ref, new value, event slot by ref, raw
        /// Subject.
        /// </summary>
        public virtual void SetcustomData(Core.Mapping value){
            SetProperty(ref _customData, value, ref _customDataEvent, _customDataObservable);
        }
    }
    /// <summary>
    /// Declares no fields, so it carries only its type and id 25.
    /// </summary>
    [uFrameIdentifier("6695ae44-7fbc-4a69-8ee0-b50ac5d49c8c")]
    [ComponentId(25)]
    public class MenuSceneComponent  : EcsComponent {
        public override int ComponentId {
            get {
                return 25;
            }
        }                      
    }
    /// <summary>
    /// Declares no fields, so it carries only its type and id 50.
    /// </summary>
    [uFrameIdentifier("81065b0b-3804-480c-b005-6424aa689c09")]
    [ComponentId(50)]
    public class MyHead  : EcsComponent {
        public override int ComponentId {
            get {
                return 50;
            }
        }                      
    }
    /// <summary>
    /// Holds a string called method plus int, bool, string and GameObject arrays under id 11. Only
    /// method has a Subject and a Set method. Each array is reached through a lazily built
    /// ReactiveCollection.
    /// </summary>
    [uFrameIdentifier("b75abf2b-8c57-4414-89c4-32023c38f351")]
    [ComponentId(11)]
    public class NormalButton  : EcsComponent {
        /// <summary>
        /// This is the only field of NormalButton that reports changes through a Subject. It is
        /// stored as a plain string with no validation here.
        /// </summary>
        [SerializeField]
        private string _method;
        /// <summary>
        /// Serialized int array, read once when ints is first accessed; later reassignment of this
        /// field is not reflected in ints.
        /// </summary>
        [SerializeField]
        private int[] _ints;
        /// <summary>
        /// Cached wrapper; null until ints is read, then kept. The same holds for the bool, string
        /// and GameObject wrappers below.
        /// </summary>
        private ReactiveCollection<int> _intsReactive;
        [SerializeField]
        private bool[] _bools;
        private ReactiveCollection<bool> _boolsReactive;
        [SerializeField]
        private string[] _strings;
        private ReactiveCollection<string> _stringsReactive;
        [SerializeField]
        private UnityEngine.GameObject[] _objs;
        private ReactiveCollection<UnityEngine.GameObject> _objsReactive;
        private UniRx.Subject<PropertyChangedEvent<string>> _methodObservable;
        private uFrame.ECS.PropertyChangedEvent<string> _methodEvent;
        public override int ComponentId {
            get {
                return 11;
            }
        }                      
        /// <summary>
        /// Lazily creates the method Subject and returns the same instance on later reads.
        /// </summary>
        public System.IObservable<PropertyChangedEvent<string>> methodObservable{
            get {
                return _methodObservable ?? (_methodObservable = new UniRx.Subject<PropertyChangedEvent<string>>());
            }
        }
        
        public  string method {
            get {
                return _method;
            }
            set {
                Setmethod(value);
            }
        }
        
        /// <summary>
        /// Builds the collection once from _ints, or from an empty int array when _ints is null, so
        /// the result is never null. Later reads return the same instance even if _ints changes.
        /// </summary>
        public ReactiveCollection<int> ints {
            get {
                if ( _intsReactive == null ) {
                   _intsReactive = new ReactiveCollection<int>(_ints ??  new int[0]);
                }
                return _intsReactive;
            }
        }
        
        /// <summary>
        /// Same lazy build as ints; a null _bools gives an empty collection rather than null.
        /// </summary>
        public ReactiveCollection<bool> bools {
            get {
                if ( _boolsReactive == null ) {
                   _boolsReactive = new ReactiveCollection<bool>(_bools ??  new bool[0]);
                }
                return _boolsReactive;
            }
        }
        
        public ReactiveCollection<string> strings {
            get {
                if ( _stringsReactive == null ) {
                   _stringsReactive = new ReactiveCollection<string>(_strings ??  new string[0]);
                }
                return _stringsReactive;
            }
        }
        
        /// <summary>
        /// Same lazy build for the GameObject array. A null _objs gives an empty collection; null
        /// entries inside a non-null array are kept as they are.
        /// </summary>
        public ReactiveCollection<UnityEngine.GameObject> objs {
            get {
                if ( _objsReactive == null ) {
                   _objsReactive = new ReactiveCollection<UnityEngine.GameObject>(_objs ??  new UnityEngine.GameObject[0]);
                }
                return _objsReactive;
            }
        }
        
        
        /// <summary>
        /// Passes the raw _methodObservable, which is null until methodObservable has been read.
        /// </summary>
        public virtual void Setmethod(string value){
            SetProperty(ref _method, value, ref _methodEvent, _methodObservable);
        }
    }
    /// <summary>
    /// Holds an index plus three GameObject arrays (unselected, selected, area) under id 61. Only
    /// index has a Subject and a Set method; the arrays are exposed as lazily built
    /// ReactiveCollections.
    /// </summary>
    [uFrameIdentifier("0bd585b4-c1e7-42d2-ac8d-d8bdf1274141")]
    [ComponentId(61)]
    public class NormalTab  : EcsComponent {
        /// <summary>
        /// This is a plain int. Nothing in this class bounds it by the lengths of the three arrays.
        /// </summary>
        [SerializeField]
        private int _index;
        /// <summary>
        /// Serialized source for unselected, read only when unselected is first accessed.
        /// </summary>
        [SerializeField]
        private UnityEngine.GameObject[] _unselected;
        private ReactiveCollection<UnityEngine.GameObject> _unselectedReactive;
        [SerializeField]
        private UnityEngine.GameObject[] _selected;
        private ReactiveCollection<UnityEngine.GameObject> _selectedReactive;
        [SerializeField]
        private UnityEngine.GameObject[] _area;
        private ReactiveCollection<UnityEngine.GameObject> _areaReactive;
        private UniRx.Subject<PropertyChangedEvent<int>> _indexObservable;
        private uFrame.ECS.PropertyChangedEvent<int> _indexEvent;
        public override int ComponentId {
            get {
                return 61;
            }
        }                      
        /// <summary>
        /// The index Subject is created on first read and shared by all subscribers.
        /// </summary>
        public System.IObservable<PropertyChangedEvent<int>> indexObservable{
            get {
                return _indexObservable ?? (_indexObservable = new UniRx.Subject<PropertyChangedEvent<int>>());
            }
        }
        
        /// <summary>
        /// The setter accepts any int. For example, index = 3 is stored even when each array has 2
        /// elements; any range check must happen in the code that reads it.
        /// </summary>
        public  int index {
            get {
                return _index;
            }
            set {
                Setindex(value);
            }
        }
        
        /// <summary>
        /// Built once from _unselected, or from an empty array when it is null, then cached. The
        /// three collections are independent, and nothing here keeps their lengths equal.
        /// </summary>
        public ReactiveCollection<UnityEngine.GameObject> unselected {
            get {
                if ( _unselectedReactive == null ) {
                   _unselectedReactive = new ReactiveCollection<UnityEngine.GameObject>(_unselected ??  new UnityEngine.GameObject[0]);
                }
                return _unselectedReactive;
            }
        }
        
        public ReactiveCollection<UnityEngine.GameObject> selected {
            get {
                if ( _selectedReactive == null ) {
                   _selectedReactive = new ReactiveCollection<UnityEngine.GameObject>(_selected ??  new UnityEngine.GameObject[0]);
                }
                return _selectedReactive;
            }
        }
        
        /// <summary>
        /// Same lazy build for area. Reassigning _area after the first read is not seen.
        /// </summary>
        public ReactiveCollection<UnityEngine.GameObject> area {
            get {
                if ( _areaReactive == null ) {
                   _areaReactive = new ReactiveCollection<UnityEngine.GameObject>(_area ??  new UnityEngine.GameObject[0]);
                }
                return _areaReactive;
            }
        }
        
        
        /// <summary>
        /// Passes _indexObservable directly, so Setindex does not create it.
        /// </summary>
        public virtual void Setindex(int value){
            SetProperty(ref _index, value, ref _indexEvent, _indexObservable);
        }
    }
    /// <summary>
    /// Declares no fields, so it carries only its type and id 33.
    /// </summary>
    [uFrameIdentifier("ff025a7a-7249-418f-b1ea-94777c914878")]
    [ComponentId(33)]
    public class PayYYYButtonComponent  : EcsComponent {
        public override int ComponentId {
            get {
                return 33;
            }
        }                      
    }
    /// <summary>
    /// Holds an index plus seven UI references under id 37: an InputField, a RawImage, two Texts
    /// and three Buttons. Each of the eight fields has its own event slot and Subject.
    /// </summary>
    [uFrameIdentifier("37953e6e-da11-4b3d-995a-00b5c5cd955f")]
    [ComponentId(37)]
    public class PetInfo  : EcsComponent {
        /// <summary>
        /// This is an int with no range check here. It is stored as given, whether negative or
        /// beyond any list it may refer to.
        /// </summary>
        [SerializeField]
        private int _index;
        [SerializeField]
        private UnityEngine.UI.InputField _nicknameText;
        [SerializeField]
        private UnityEngine.UI.RawImage _iconImage;
        [SerializeField]
        private UnityEngine.UI.Text _weightText;
        [SerializeField]
        private UnityEngine.UI.Text _daysText;
        [SerializeField]
        private UnityEngine.UI.Button _fightButton;
        [SerializeField]
        private UnityEngine.UI.Button _prevButton;
        [SerializeField]
        private UnityEngine.UI.Button _nextButton;
        /// <summary>
        /// This is one of eight Subject fields in this class. Each stays null until its matching
        /// observable property is read.
        /// </summary>
        private UniRx.Subject<PropertyChangedEvent<int>> _indexObservable;
        private uFrame.ECS.PropertyChangedEvent<int> _indexEvent;
        private UniRx.Subject<PropertyChangedEvent<UnityEngine.UI.InputField>> _nicknameTextObservable;
        private uFrame.ECS.PropertyChangedEvent<UnityEngine.UI.InputField> _nicknameTextEvent;
        private UniRx.Subject<PropertyChangedEvent<UnityEngine.UI.RawImage>> _iconImageObservable;
        private uFrame.ECS.PropertyChangedEvent<UnityEngine.UI.RawImage> _iconImageEvent;
        private UniRx.Subject<PropertyChangedEvent<UnityEngine.UI.Text>> _weightTextObservable;
        private uFrame.ECS.PropertyChangedEvent<UnityEngine.UI.Text> _weightTextEvent;
        private UniRx.Subject<PropertyChangedEvent<UnityEngine.UI.Text>> _daysTextObservable;
        private uFrame.ECS.PropertyChangedEvent<UnityEngine.UI.Text> _daysTextEvent;
        private UniRx.Subject<PropertyChangedEvent<UnityEngine.UI.Button>> _fightButtonObservable;
        private uFrame.ECS.PropertyChangedEvent<UnityEngine.UI.Button> _fightButtonEvent;
        private UniRx.Subject<PropertyChangedEvent<UnityEngine.UI.Button>> _prevButtonObservable;
        private uFrame.ECS.PropertyChangedEvent<UnityEngine.UI.Button> _prevButtonEvent;
        private UniRx.Subject<PropertyChangedEvent<UnityEngine.UI.Button>> _nextButtonObservable;
        private uFrame.ECS.PropertyChangedEvent<UnityEngine.UI.Button> _nextButtonEvent;
        public override int ComponentId {
            get {
                return 37;
            }
        }                      
        /// <summary>
        /// Reading indexObservable creates this class's own Subject. It is unrelated to
        /// NormalTab.indexObservable, even though the names match.
        /// </summary>
        public System.IObservable<PropertyChangedEvent<int>> indexObservable{
            get {
                return _indexObservable ?? (_indexObservable = new UniRx.Subject<PropertyChangedEvent<int>>());
            }
        }
        public System.IObservable<PropertyChangedEvent<UnityEngine.UI.InputField>> nicknameTextObservable{
            get {
                return _nicknameTextObservable ?? (_nicknameTextObservable = new UniRx.Subject<PropertyChangedEvent<UnityEngine.UI.InputField>>());
            }
        }
        public System.IObservable<PropertyChangedEvent<UnityEngine.UI.RawImage>> iconImageObservable{
            get {
                return _iconImageObservable ?? (_iconImageObservable = new UniRx.Subject<PropertyChangedEvent<UnityEngine.UI.RawImage>>());
            }
        }
        public System.IObservable<PropertyChangedEvent<UnityEngine.UI.Text>> weightTextObservable{
            get {
                return _weightTextObservable ?? (_weightTextObservable = new UniRx.Subject<PropertyChangedEvent<UnityEngine.UI.Text>>());
            }
        }
        public System.IObservable<PropertyChangedEvent<UnityEngine.UI.Text>> daysTextObservable{
            get {
                return _daysTextObservable ?? (_daysTextObservable = new UniRx.Subject<PropertyChangedEvent<UnityEngine.UI.Text>>());
            }
        }
        public System.IObservable<PropertyChangedEvent<UnityEngine.UI.Button>> fightButtonObservable{
            get {
                return _fightButtonObservable ?? (_fightButtonObservable = new UniRx.Subject<PropertyChangedEvent<UnityEngine.UI.Button>>());
            }
        }
        public System.IObservable<PropertyChangedEvent<UnityEngine.UI.Button>> prevButtonObservable{
            get {
                return _prevButtonObservable ?? (_prevButtonObservable = new UniRx.Subject<PropertyChangedEvent<UnityEngine.UI.Button>>());
            }
        }
        public System.IObservable<PropertyChangedEvent<UnityEngine.UI.Button>> nextButtonObservable{
            get {
                return _nextButtonObservable ?? (_nextButtonObservable = new UniRx.Subject<PropertyChangedEvent<UnityEngine.UI.Button>>());
            }
        }
        
        /// <summary>
        /// The setter routes through the virtual Setindex. No bounds are applied, as with the
        /// field.
        /// </summary>
        public  int index {
            get {
                return _index;
            }
            set {
                Setindex(value);
            }
        }
        
        /// <summary>
        /// The getter returns the InputField reference. Editing the field's text in the UI does not
        /// pass through this setter.
        /// </summary>
        public  UnityEngine.UI.InputField nicknameText {
            get {
                return _nicknameText;
            }
            set {
                SetnicknameText(value);
            }
        }
        
        public  UnityEngine.UI.RawImage iconImage {
            get {
                return _iconImage;
            }
            set {
                SeticonImage(value);
            }
        }
        
        public  UnityEngine.UI.Text weightText {
            get {
                return _weightText;
            }
            set {
                SetweightText(value);
            }
        }
        
        public  UnityEngine.UI.Text daysText {
            get {
                return _daysText;
            }
            set {
                SetdaysText(value);
            }
        }
        
        /// <summary>
        /// The three Button properties are independent. Replacing one raises an event only on that
        /// button's own Subject.
        /// </summary>
        public  UnityEngine.UI.Button fightButton {
            get {
                return _fightButton;
            }
            set {
                SetfightButton(value);
            }
        }
        
        public  UnityEngine.UI.Button prevButton {
            get {
                return _prevButton;
            }
            set {
                SetprevButton(value);
            }
        }
        
        public  UnityEngine.UI.Button nextButton {
            get {
                return _nextButton;
            }
            set {
                SetnextButton(value);
            }
        }
        
        
        /// <summary>
        /// Passes the int field by ref with its event slot and the raw Subject, which is null until
        /// indexObservable is read.
        /// </summary>
        public virtual void Setindex(int value){
            SetProperty(ref _index, value, ref _indexEvent, _indexObservable);
        }
        
        public virtual void SetnicknameText(UnityEngine.UI.InputField value){
            SetProperty(ref _nicknameText, value, ref _nicknameTextEvent, _nicknameTextObservable);
        }
        
        public virtual void SeticonImage(UnityEngine.UI.RawImage value){
            SetProperty(ref _iconImage, value, ref _iconImageEvent, _iconImageObservable);
        }
        
        public virtual void SetweightText(UnityEngine.UI.Text value){
            SetProperty(ref _weightText, value, ref _weightTextEvent, _weightTextObservable);
        }
        
        public virtual void SetdaysText(UnityEngine.UI.Text value){
            SetProperty(ref _daysText, value, ref _daysTextEvent, _daysTextObservable);
        }
        
        /// <summary>
        /// Same pattern for a Button reference; prevButton and nextButton below follow it exactly.
        /// </summary>
        public virtual void SetfightButton(UnityEngine.UI.Button value){
            SetProperty(ref _fightButton, value, ref _fightButtonEvent, _fightButtonObservable);
        }
        
        public virtual void SetprevButton(UnityEngine.UI.Button value){
            SetProperty(ref _prevButton, value, ref _prevButtonEvent, _prevButtonObservable);
        }
        
        public virtual void SetnextButton(UnityEngine.UI.Button value){
            SetProperty(ref _nextButton, value, ref _nextButtonEvent, _nextButtonObservable);
        }
    }
    /// <summary>
    /// Holds a userName, a seat number, a UrlImg reference and a Text reference under id 43. Each
    /// field has its own event slot and Subject.
    /// </summary>
    [uFrameIdentifier("3e8bb087-4abc-4699-808d-58cda9baa068")]
    [ComponentId(43)]
    public class PlayerInfoPanel  : EcsComponent {
        [SerializeField]
        private string _userName;
        [SerializeField]
        private int _seat;
        /// <summary>
        /// The field is typed UrlImg and serialized like the UI references in the other classes.
        /// </summary>
        [SerializeField]
        private UrlImg _headImg;
        [SerializeField]
        private UnityEngine.UI.Text _nameText;
        /// <summary>
        /// Lazily created by userNameObservable. It is separate from the Subject of the same name
        /// in Me.
        /// </summary>
        private UniRx.Subject<PropertyChangedEvent<string>> _userNameObservable;
        private uFrame.ECS.PropertyChangedEvent<string> _userNameEvent;
        private UniRx.Subject<PropertyChangedEvent<int>> _seatObservable;
        private uFrame.ECS.PropertyChangedEvent<int> _seatEvent;
        private UniRx.Subject<PropertyChangedEvent<UrlImg>> _headImgObservable;
        private uFrame.ECS.PropertyChangedEvent<UrlImg> _headImgEvent;
        private UniRx.Subject<PropertyChangedEvent<UnityEngine.UI.Text>> _nameTextObservable;
        private uFrame.ECS.PropertyChangedEvent<UnityEngine.UI.Text> _nameTextEvent;
        /// <summary>
        /// Returns 43, equal to the attribute on the class.
        /// </summary>
        public override int ComponentId {
            get {
                return 43;
            }
        }                      
        public System.IObservable<PropertyChangedEvent<string>> userNameObservable{
            get {
                return _userNameObservable ?? (_userNameObservable = new UniRx.Subject<PropertyChangedEvent<string>>());
            }
        }
        public System.IObservable<PropertyChangedEvent<int>> seatObservable{
            get {
                return _seatObservable ?? (_seatObservable = new UniRx.Subject<PropertyChangedEvent<int>>());
            }
        }
        public System.IObservable<PropertyChangedEvent<UrlImg>> headImgObservable{
            get {
                return _headImgObservable ?? (_headImgObservable = new UniRx.Subject<PropertyChangedEvent<UrlImg>>());
            }
        }
        public System.IObservable<PropertyChangedEvent<UnityEngine.UI.Text>> nameTextObservable{
            get {
                return _nameTextObservable ?? (_nameTextObservable = new UniRx.Subject<PropertyChangedEvent<UnityEngine.UI.Text>>());
            }
        }
        
        /// <summary>
        /// This field is separate from Me.userName, and nothing in this file copies one to the
        /// other.
        /// </summary>
        public  string userName {
            get {
                return _userName;
            }
            set {
                SetuserName(value);
            }
        }
        
        /// <summary>
        /// seat is a plain int with no range check here; any value, including negatives, is stored.
        /// </summary>
        public  int seat {
            get {
                return _seat;
            }
            set {
                Setseat(value);
            }
        }
        
        public  UrlImg headImg {
            get {
                return _headImg;
            }
            set {
                SetheadImg(value);
            }
        }
        
        public  UnityEngine.UI.Text nameText {
            get {
                return _nameText;
            }
            set {
                SetnameText(value);
            }
        }
        
        
        /// <summary>
        /// Passes the raw _userNameObservable, so setting the name does not create a Subject.
        /// </summary>
        public virtual void SetuserName(string value){
            SetProperty(ref _userName, value, ref _userNameEvent, _userNameObservable);
        }
        
        public virtual void Setseat(int value){
            SetProperty(ref _seat, value, ref _seatEvent, _seatObservable);
        }
        
        /// <summary>
        /// Same pattern for the UrlImg reference; only assigning a different reference goes through
        /// here.
        /// </summary>
        public virtual void SetheadImg(UrlImg value){
            SetProperty(ref _headImg, value, ref _headImgEvent, _headImgObservable);
        }
        
        public virtual void SetnameText(UnityEngine.UI.Text value){
            SetProperty(ref _nameText, value, ref _nameTextEvent, _nameTextObservable);
        }
    }
}
