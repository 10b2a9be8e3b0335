/*
 * Declares the game's ECS components and the event and message classes passed between its systems
 * and over the network. Each component reports a fixed ComponentId. Scalar fields are exposed as
 * properties whose setters go through a virtual SetX method into the base SetProperty, together
 * with a Subject that is created lazily. Array fields are wrapped once, on first read, in a UniRx
 * ReactiveCollection. Message classes pair Read and Write methods that must stay in the same field
 * order over BinaryReader and BinaryWriter. The EventId values 1 through 38 are each used once,
 * and the Cmd classes carry no EventId.
 */
namespace GAME
{
    /// <summary>
    /// Component with one reactive field and two GameObject lists. The id 63 appears both in this
    /// attribute and in the ComponentId override, so changing one without the other leaves them
    /// disagreeing.
    /// </summary>
    [uFrame.Attributes.ComponentId(63), uFrame.Attributes.uFrameIdentifier("44d7aedc-fb06-4a07-a4a1-e7e3d1408f53")]
    public class TestMixButton : uFrame.ECS.EcsComponent
    {

        /// <summary>
        /// Serialized so the value set in the inspector is the starting value. Runtime changes
        /// should go through the field property or Setfield so that SetProperty sees them.
        /// </summary>
        [UnityEngine.SerializeField]
        private TestField _field;

        [UnityEngine.SerializeField]
        private UnityEngine.GameObject[] _bomb1;

        /// <summary>
        /// Stays null until bomb1 is first read. From then on it is the collection returned on
        /// every read.
        /// </summary>
        private UniRx.ReactiveCollection<UnityEngine.GameObject> _bomb1Reactive;

        [UnityEngine.SerializeField]
        private UnityEngine.GameObject[] _bomb2;

        private UniRx.ReactiveCollection<UnityEngine.GameObject> _bomb2Reactive;
        /// <summary>
        /// Returns the same id as the class attribute.
        /// </summary>
        public override int ComponentId {
            get {
                return 63;
            }
        }

        /// <summary>
        /// Created only by the fieldObservable getter. Until something reads that getter it is
        /// null, and Setfield passes that null to SetProperty.
        /// </summary>
        private UniRx.Subject<uFrame.ECS.PropertyChangedEvent<TestField>> _fieldObservable;

        /// <summary>
        /// Passed by ref to SetProperty, which may assign it. Nothing else in this class reads or
        /// writes it.
        /// </summary>
        private uFrame.ECS.PropertyChangedEvent<TestField> _fieldEvent;

        public System.IObservable<uFrame.ECS.PropertyChangedEvent<TestField>> fieldObservable {
            get {
                // The first read creates the Subject and later reads return the same instance, so
                // every subscriber listens to one stream.
                return this._fieldObservable ?? (this._fieldObservable = new UniRx.Subject<uFrame.ECS.PropertyChangedEvent<TestField>>());
            }
        }

        public TestField field {
            get {
                return this._field;
            }
            // Goes through the virtual Setfield, so a subclass that overrides Setfield also
            // intercepts plain property assignment.
            set {
                this.Setfield(value);
            }
        }

        public UniRx.ReactiveCollection<UnityEngine.GameObject> bomb1 {
            get {
                // Wraps the serialized array the first time only, and uses an empty array when it
                // is null, so a null _bomb1 yields a collection with Count 0. Later edits to the
                // _bomb1 array itself are not seen once the cache exists.
                if ((this._bomb1Reactive == null)) {
                    this._bomb1Reactive = new UniRx.ReactiveCollection<UnityEngine.GameObject>((this._bomb1 ?? new UnityEngine.GameObject[0]));
                }
                return this._bomb1Reactive;
            }
        }

        public UniRx.ReactiveCollection<UnityEngine.GameObject> bomb2 {
            get {
                // Same lazy wrap as bomb1, over _bomb2 and with its own cache.
                if ((this._bomb2Reactive == null)) {
                    this._bomb2Reactive = new UniRx.ReactiveCollection<UnityEngine.GameObject>((this._bomb2 ?? new UnityEngine.GameObject[0]));
                }
                return this._bomb2Reactive;
            }
        }

        public virtual void Setfield(TestField value) {
            // Hands over the backing field and the cached event by ref, along with the Subject as
            // it stands now, which may still be null.
            base.SetProperty(ref this._field, value, ref this._fieldEvent, this._fieldObservable);
        }
    }

    /// <summary>
    /// Component holding a single tip string that can be observed, under id 26.
    /// </summary>
    [uFrame.Attributes.ComponentId(26), uFrame.Attributes.uFrameIdentifier("24f4eeef-a2bd-4bed-99fa-2d60d9587a29")]
    public class TipText : uFrame.ECS.EcsComponent
    {

        [UnityEngine.SerializeField]
        private string _tip;
        public override int ComponentId {
            get {
                return 26;
            }
        }

        private UniRx.Subject<uFrame.ECS.PropertyChangedEvent<string>> _tipObservable;

        private uFrame.ECS.PropertyChangedEvent<string> _tipEvent;

        public System.IObservable<uFrame.ECS.PropertyChangedEvent<string>> tipObservable {
            get {
                // Created on the first read and shared by all subscribers. Settip passes null
                // while nothing has read it.
                return this._tipObservable ?? (this._tipObservable = new UniRx.Subject<uFrame.ECS.PropertyChangedEvent<string>>());
            }
        }

        public string tip {
            get {
                return this._tip;
            }
            set {
                this.Settip(value);
            }
        }

        public virtual void Settip(string value) {
            // Assigning tip through the property lands here, so this virtual method is the single
            // path for changes to _tip.
            base.SetProperty(ref this._tip, value, ref this._tipEvent, this._tipObservable);
        }
    }

    /// <summary>
    /// Component with no data of its own beyond its id, 72.
    /// </summary>
    [uFrame.Attributes.ComponentId(72), uFrame.Attributes.uFrameIdentifier("b548f31f-406c-4a87-902f-b44c61dd049e")]
    public class TNObjectComponent : uFrame.ECS.EcsComponent
    {
        public override int ComponentId {
            get {
                return 72;
            }
        }
    }

    /// <summary>
    /// Component holding two serialized lists, fruits and buttons, each exposed as a lazily built
    /// ReactiveCollection. It has no scalar properties.
    /// </summary>
    [uFrame.Attributes.ComponentId(40), uFrame.Attributes.uFrameIdentifier("f0116ca9-318d-4bd3-96de-d72de6663800")]
    public class Tree : uFrame.ECS.EcsComponent
    {

        [UnityEngine.SerializeField]
        private UnityEngine.GameObject[] _fruits;

        private UniRx.ReactiveCollection<UnityEngine.GameObject> _fruitsReactive;

        [UnityEngine.SerializeField]
        private UnityEngine.UI.Button[] _buttons;

        private UniRx.ReactiveCollection<UnityEngine.UI.Button> _buttonsReactive;
        public override int ComponentId {
            get {
                return 40;
            }
        }

        public UniRx.ReactiveCollection<UnityEngine.GameObject> fruits {
            get {
                // A null _fruits becomes an empty collection. After the first read, the cached
                // collection is returned even if the serialized array is replaced.
                if ((this._fruitsReactive == null)) {
                    this._fruitsReactive = new UniRx.ReactiveCollection<UnityEngine.GameObject>((this._fruits ?? new UnityEngine.GameObject[0]));
                }
                return this._fruitsReactive;
            }
        }

        public UniRx.ReactiveCollection<UnityEngine.UI.Button> buttons {
            get {
                // Same pattern for the Button array, with a separate cache, so reading fruits
                // never builds buttons.
                if ((this._buttonsReactive == null)) {
                    this._buttonsReactive = new UniRx.ReactiveCollection<UnityEngine.UI.Button>((this._buttons ?? new UnityEngine.UI.Button[0]));
                }
                return this._buttonsReactive;
            }
        }
    }

    /// <summary>
    /// Component for a reward button, holding a RewardType and an int parameter, both observable,
    /// under id 67.
    /// </summary>
    [uFrame.Attributes.ComponentId(67), uFrame.Attributes.uFrameIdentifier("55a36f74-5d15-4fb8-9236-1bed9d93ad33")]
    public class VideoAdButton : uFrame.ECS.EcsComponent
    {

        [UnityEngine.SerializeField]
        private RewardType _type;

        [UnityEngine.SerializeField]
        private int _param;
        public override int ComponentId {
            get {
                return 67;
            }
        }

        private UniRx.Subject<uFrame.ECS.PropertyChangedEvent<RewardType>> _typeObservable;

        private uFrame.ECS.PropertyChangedEvent<RewardType> _typeEvent;

        public System.IObservable<uFrame.ECS.PropertyChangedEvent<RewardType>> typeObservable {
            get {
                // type and param each get their own Subject and cached event, so subscribing to
                // one never delivers changes of the other.
                return this._typeObservable ?? (this._typeObservable = new UniRx.Subject<uFrame.ECS.PropertyChangedEvent<RewardType>>());
            }
        }

        public RewardType type {
            get {
                return this._type;
            }
            set {
                this.Settype(value);
            }
        }

        public virtual void Settype(RewardType value) {
            // Only this method, or the type setter, feeds typeObservable. A direct write to _type,
            // as by serialization, bypasses it.
            base.SetProperty(ref this._type, value, ref this._typeEvent, this._typeObservable);
        }

        private UniRx.Subject<uFrame.ECS.PropertyChangedEvent<int>> _paramObservable;

        private uFrame.ECS.PropertyChangedEvent<int> _paramEvent;

        public System.IObservable<uFrame.ECS.PropertyChangedEvent<int>> paramObservable {
            get {
                return this._paramObservable ?? (this._paramObservable = new UniRx.Subject<uFrame.ECS.PropertyChangedEvent<int>>());
            }
        }

        public int param {
            get {
                return this._param;
            }
            set {
                this.Setparam(value);
            }
        }

        public virtual void Setparam(int value) {
            // Same flow as Settype, for the int param field and its own Subject.
            base.SetProperty(ref this._param, value, ref this._paramEvent, this._paramObservable);
        }
    }

    /// <summary>
    /// Component that holds a reference to a UI Text, under id 57.
    /// </summary>
    [uFrame.Attributes.ComponentId(57), uFrame.Attributes.uFrameIdentifier("ee12f645-befa-4c65-880f-f3f4e51a93fb")]
    public class VipTip : uFrame.ECS.EcsComponent
    {

        /// <summary>
        /// The property tracks which Text object is referenced. Editing the contents of that Text
        /// does not call Settip, so it is not reported through tipObservable.
        /// </summary>
        [UnityEngine.SerializeField]
        private UnityEngine.UI.Text _tip;
        public override int ComponentId {
            get {
                return 57;
            }
        }

        private UniRx.Subject<uFrame.ECS.PropertyChangedEvent<UnityEngine.UI.Text>> _tipObservable;

        private uFrame.ECS.PropertyChangedEvent<UnityEngine.UI.Text> _tipEvent;

        public System.IObservable<uFrame.ECS.PropertyChangedEvent<UnityEngine.UI.Text>> tipObservable {
            get {
                return this._tipObservable ?? (this._tipObservable = new UniRx.Subject<uFrame.ECS.PropertyChangedEvent<UnityEngine.UI.Text>>());
            }
        }

        public UnityEngine.UI.Text tip {
            get {
                return this._tip;
            }
            set {
                this.Settip(value);
            }
        }

        public virtual void Settip(UnityEngine.UI.Text value) {
            // Passes the reference itself to SetProperty, so only assigning a different Text
            // object goes through here.
            base.SetProperty(ref this._tip, value, ref this._tipEvent, this._tipObservable);
        }
    }

    /// <summary>
    /// Component pairing an observable visible flag with a list of GameObjects, under id 10.
    /// </summary>
    [uFrame.Attributes.ComponentId(10), uFrame.Attributes.uFrameIdentifier("f3a337eb-5207-4922-98b4-95028c500678")]
    public class VisibleComponent : uFrame.ECS.EcsComponent
    {

        /// <summary>
        /// Serialized starting value of the flag. Changes made through the visible property or
        /// Setvisible go to SetProperty and visibleObservable.
        /// </summary>
        [UnityEngine.SerializeField]
        private bool _visible;

        [UnityEngine.SerializeField]
        private UnityEngine.GameObject[] _objects;

        /// <summary>
        /// Cache for objects, null until the first read.
        /// </summary>
        private UniRx.ReactiveCollection<UnityEngine.GameObject> _objectsReactive;
        public override int ComponentId {
            get {
                return 10;
            }
        }

        private UniRx.Subject<uFrame.ECS.PropertyChangedEvent<bool>> _visibleObservable;

        private uFrame.ECS.PropertyChangedEvent<bool> _visibleEvent;

        public System.IObservable<uFrame.ECS.PropertyChangedEvent<bool>> visibleObservable {
            get {
                return this._visibleObservable ?? (this._visibleObservable = new UniRx.Subject<uFrame.ECS.PropertyChangedEvent<bool>>());
            }
        }

        public bool visible {
            get {
                return this._visible;
            }
            set {
                this.Setvisible(value);
            }
        }

        public UniRx.ReactiveCollection<UnityEngine.GameObject> objects {
            get {
                if ((this._objectsReactive == null)) {
                    // An empty array stands in for a null _objects, so callers can iterate without
                    // a null check. The collection is built once and then reused.
                    this._objectsReactive = new UniRx.ReactiveCollection<UnityEngine.GameObject>((this._objects ?? new UnityEngine.GameObject[0]));
                }
                return this._objectsReactive;
            }
        }

        public virtual void Setvisible(bool value) {
            // Only the flag is observable here. The objects list reports through its own
            // ReactiveCollection and not through this Subject.
            base.SetProperty(ref this._visible, value, ref this._visibleEvent, this._visibleObservable);
        }
    }

    /// <summary>
    /// Component holding references to an icon RawImage and a weight Text, each observable on its
    /// own, under id 41.
    /// </summary>
    [uFrame.Attributes.ComponentId(41), uFrame.Attributes.uFrameIdentifier("3218f031-12bb-44af-9c69-19862ea38cfd")]
    public class WeightShow : uFrame.ECS.EcsComponent
    {

        [UnityEngine.SerializeField]
        private UnityEngine.UI.RawImage _iconImage;

        [UnityEngine.SerializeField]
        private UnityEngine.UI.Text _weightText;
        public override int ComponentId {
            get {
                return 41;
            }
        }

        private UniRx.Subject<uFrame.ECS.PropertyChangedEvent<UnityEngine.UI.RawImage>> _iconImageObservable;

        private uFrame.ECS.PropertyChangedEvent<UnityEngine.UI.RawImage> _iconImageEvent;

        public System.IObservable<uFrame.ECS.PropertyChangedEvent<UnityEngine.UI.RawImage>> iconImageObservable {
            get {
                // Each of the two fields has its own lazily created Subject. Reading
                // iconImageObservable does not create weightTextObservable.
                return this._iconImageObservable ?? (this._iconImageObservable = new UniRx.Subject<uFrame.ECS.PropertyChangedEvent<UnityEngine.UI.RawImage>>());
            }
        }

        public UnityEngine.UI.RawImage iconImage {
            get {
                return this._iconImage;
            }
            set {
                this.SeticonImage(value);
            }
        }

        public virtual void SeticonImage(UnityEngine.UI.RawImage value) {
            base.SetProperty(ref this._iconImage, value, ref this._iconImageEvent, this._iconImageObservable);
        }

        private UniRx.Subject<uFrame.ECS.PropertyChangedEvent<UnityEngine.UI.Text>> _weightTextObservable;

        private uFrame.ECS.PropertyChangedEvent<UnityEngine.UI.Text> _weightTextEvent;

        public System.IObservable<uFrame.ECS.PropertyChangedEvent<UnityEngine.UI.Text>> weightTextObservable {
            get {
                return this._weightTextObservable ?? (this._weightTextObservable = new UniRx.Subject<uFrame.ECS.PropertyChangedEvent<UnityEngine.UI.Text>>());
            }
        }

        public UnityEngine.UI.Text weightText {
            get {
                return this._weightText;
            }
            set {
                this.SetweightText(value);
            }
        }

        public virtual void SetweightText(UnityEngine.UI.Text value) {
            // Like SeticonImage, this passes the Subject as it stands, which may still be null.
            base.SetProperty(ref this._weightText, value, ref this._weightTextEvent, this._weightTextObservable);
        }
    }

    /// <summary>
    /// Component holding one observable ImageNumber reference, under id 28.
    /// </summary>
    [uFrame.Attributes.ComponentId(28), uFrame.Attributes.uFrameIdentifier("05ec579e-ee4c-4761-b2c3-02ddd97ab082")]
    public class YYYCoinLabel : uFrame.ECS.EcsComponent
    {

        [UnityEngine.SerializeField]
        private ImageNumber _coin;
        public override int ComponentId {
            get {
                return 28;
            }
        }

        private UniRx.Subject<uFrame.ECS.PropertyChangedEvent<ImageNumber>> _coinObservable;

        private uFrame.ECS.PropertyChangedEvent<ImageNumber> _coinEvent;

        public System.IObservable<uFrame.ECS.PropertyChangedEvent<ImageNumber>> coinObservable {
            get {
                return this._coinObservable ?? (this._coinObservable = new UniRx.Subject<uFrame.ECS.PropertyChangedEvent<ImageNumber>>());
            }
        }

        public ImageNumber coin {
            get {
                return this._coin;
            }
            set {
                this.Setcoin(value);
            }
        }

        public virtual void Setcoin(ImageNumber value) {
            // The single path for assigning _coin through code, with the same ref hand-off to
            // SetProperty as the other components.
            base.SetProperty(ref this._coin, value, ref this._coinEvent, this._coinObservable);
        }
    }
}

namespace GAME
{

    /// <summary>
    /// Plain event holder for the paused flag, with no Read or Write methods of its own.
    /// </summary>
    [uFrame.Attributes.EventId(3)]
    public class ApplicationPauseEvent
    {

        [UnityEngine.SerializeField]
        private bool _paused;


        public bool paused {
            get { return _paused; }
            set { _paused = value; }
        }

    }

    /// <summary>
    /// Event carrying a bomb identifier as a string.
    /// </summary>
    [uFrame.Attributes.EventId(36)]
    public class BombEvent
    {

        [UnityEngine.SerializeField]
        private string _bomb;


        public string bomb {
            get { return _bomb; }
            set { _bomb = value; }
        }

    }

    /// <summary>
    /// Version check message. Its wire layout is Int32 verCode, then verName, apkURL and updateMsg
    /// as length-prefixed strings.
    /// </summary>
    [uFrame.Attributes.EventId(38)]
    public class CheckVersionMsg
    {
        public int verCode;
        public string verName;
        public string apkURL;
        public string updateMsg;

        public void Read(System.IO.BinaryReader reader)
        {
            // Fields are read in exactly the order Write emits them. Swapping two lines on one
            // side only would shift every later field.
            verCode = reader.ReadInt32();
            verName = reader.ReadString();
            apkURL = reader.ReadString();
            updateMsg = reader.ReadString();
        }

        public void Write(System.IO.BinaryWriter writer)
        {
            // BinaryWriter.Write(string) throws on null, so all three strings must be set before
            // this call.
            writer.Write(verCode);
            writer.Write(verName);
            writer.Write(apkURL);
            writer.Write(updateMsg);
        }
    }

    /// <summary>
    /// End of game result with its reward.
    /// </summary>
    [uFrame.Attributes.EventId(19)]
    public class EndGameMsg
    {
        public EndGameEnum type;
        public int reward;

        public void Read(System.IO.BinaryReader reader)
        {
            // The enum travels as its numeric value in an Int16, not by name, so renumbering
            // EndGameEnum changes the meaning of stored or in-flight messages.
            type = (EndGameEnum)reader.ReadInt16();
            reward = reader.ReadInt32();
        }

        public void Write(System.IO.BinaryWriter writer)
        {
            writer.Write((short)type);
            writer.Write(reward);
        }
    }

    /// <summary>
    /// Carries no fields; the event type alone is the signal.
    /// </summary>
    [uFrame.Attributes.EventId(14)]
    public class GameOverEvent
    {
    }

    [uFrame.Attributes.EventId(15)]
    public class GameStartEvent
    {
    }

    /// <summary>
    /// Wraps one TNet DataNode tree.
    /// </summary>
    [uFrame.Attributes.EventId(20)]
    public class GetDataMsg
    {
        public TNet.DataNode node;

        public void Read(System.IO.BinaryReader reader)
        {
            // Reads the node in TNet's DataNode serialization, the same format SaveDataCmd uses
            // for the opposite direction.
            node = TNet.Serialization.ReadDataNode(reader);
        }

        public void Write(System.IO.BinaryWriter writer)
        {
            TNet.Serialization.Write(writer, node);
        }
    }

    /// <summary>
    /// Carries a single order info string.
    /// </summary>
    [uFrame.Attributes.EventId(28)]
    public class GetOrderInfoMsg
    {
        public string orderInfo;

        public void Read(System.IO.BinaryReader reader)
        {
            orderInfo = reader.ReadString();
        }

        public void Write(System.IO.BinaryWriter writer)
        {
            writer.Write(orderInfo);
        }
    }

    /// <summary>
    /// Reward grant message. It carries two int parameters, unlike GetRewardCmd, which carries one.
    /// </summary>
    [uFrame.Attributes.EventId(27)]
    public class GetRewardMsg
    {
        public RewardType type;
        public int param;
        public int param2;

        public void Read(System.IO.BinaryReader reader)
        {
            // Wire layout is Int16 type, then Int32 param and Int32 param2, for 10 bytes in all.
            type = (RewardType)reader.ReadInt16();
            param = reader.ReadInt32();
            param2 = reader.ReadInt32();
        }

        public void Write(System.IO.BinaryWriter writer)
        {
            writer.Write((short)type);
            writer.Write(param);
            writer.Write(param2);
        }
    }

    /// <summary>
    /// Event naming the new host player for a channel.
    /// </summary>
    [uFrame.Attributes.EventId(2)]
    public class HostChangedEvent
    {

        [UnityEngine.SerializeField]
        private TNet.Player _host;

        [UnityEngine.SerializeField]
        private int _channelID;


        public TNet.Player host {
            get { return _host; }
            set { _host = value; }
        }


        public int channelID {
            get { return _channelID; }
            set { _channelID = value; }
        }

    }

    /// <summary>
    /// Outcome of a channel join: the channel id, a success flag and a message.
    /// </summary>
    [uFrame.Attributes.EventId(6)]
    public class JoinChannelEvent
    {

        [UnityEngine.SerializeField]
        private int _channelID;

        [UnityEngine.SerializeField]
        private bool _result;

        [UnityEngine.SerializeField]
        private string _message;


        public int channelID {
            get { return _channelID; }
            set { _channelID = value; }
        }


        public bool result {
            get { return _result; }
            set { _result = value; }
        }


        public string message {
            get { return _message; }
            set { _message = value; }
        }

    }

    /// <summary>
    /// One seat of a room, as JoinRoomMsg carries it.
    /// </summary>
    public class PlayerInfo
    {
        /// <summary>
        /// Fields start as empty strings rather than null, so a freshly built PlayerInfo can go
        /// through JoinRoomMsg.Write, which would throw on a null string.
        /// </summary>
        public string userName = "";
        public string nickname = "";
        public string headurl = "";
        public GenderEnum gender;
        public string pet = "";
        public string petNickName = "";
        public int weight;
    }

    /// <summary>
    /// Room state with one PlayerInfo per seat. Only roomID is on the wire when roomID is zero or
    /// negative.
    /// </summary>
    [uFrame.Attributes.EventId(11)]
    public class JoinRoomMsg
    {
        public int roomID;
        public RoomType roomType;
        public RoomLevel roomLevel;
        public short level;
        public bool playing;
        public PlayerInfo[] infos;

        public JoinRoomMsg()
        {
            // The seat count comes from CONST.PLAYER_COUNT on both sides. Reader and writer must
            // agree on it, since no count is written.
            infos = new PlayerInfo[CONST.PLAYER_COUNT];
            for (int i = 0; i < infos.Length; ++i)
            {
                infos[i] = new PlayerInfo();
            }
        }

        /// <summary>
        /// Fills the PlayerInfo objects made in the constructor in place, and allocates no new
        /// ones.
        /// </summary>
        public void Read(System.IO.BinaryReader reader)
        {
            roomID = reader.ReadInt32();
            // A roomID of 0 or below ends the message after 4 bytes. The remaining fields keep
            // whatever values they held before, so callers should check roomID before trusting
            // them.
            if(roomID <= 0)
            {
                return;
            }
            roomType = (RoomType)reader.ReadInt16();
            roomLevel = (RoomLevel)reader.ReadInt16();
            level = reader.ReadInt16();
            playing = reader.ReadBoolean();
            // Per seat, the fields come in this order: userName, nickname, headurl, Int16 gender,
            // pet, petNickName, Int32 weight. With two seats, that block repeats twice.
            for (int i = 0; i < infos.Length; ++i)
            {
                infos[i].userName = reader.ReadString();
                infos[i].nickname = reader.ReadString();
                infos[i].headurl = reader.ReadString();
                infos[i].gender = (GenderEnum)reader.ReadInt16();
                infos[i].pet = reader.ReadString();
                infos[i].petNickName = reader.ReadString();
                infos[i].weight = reader.ReadInt32();
            }
        }

        public void Write(System.IO.BinaryWriter writer)
        {
            writer.Write(roomID);
            // Mirrors the early return in Read. With roomID 0 only four bytes are written, and the
            // rest of the object is ignored.
            if(roomID <= 0)
            {
                return;
            }
            writer.Write((short)roomType);
            writer.Write((short)roomLevel);
            writer.Write(level);
            writer.Write(playing);
            // Writes one block per element of infos, so replacing infos with an array of another
            // length breaks agreement with Read.
            for (int i = 0; i < infos.Length; ++i)
            {
                writer.Write(infos[i].userName);
                writer.Write(infos[i].nickname);
                writer.Write(infos[i].headurl);
                writer.Write((short)infos[i].gender);
                writer.Write(infos[i].pet);
                writer.Write(infos[i].petNickName);
                writer.Write(infos[i].weight);
            }
        }
    }

    /// <summary>
    /// List of pet weights with their owners, prefixed by an Int16 count.
    /// </summary>
    [uFrame.Attributes.EventId(32)]
    public class LeaderboardMsg
    {
        public class PetWeight
        {
            public string name;
            public int weight;
            public string owner;
        }
        public System.Collections.Generic.List<PetWeight> weights;

        public void Read(System.IO.BinaryReader reader)
        {
            // A new list on every Read, so earlier contents are dropped rather than appended to.
            weights = new System.Collections.Generic.List<PetWeight>();
            // A zero or negative count leaves the list empty. Each entry is name, then Int32
            // weight, then owner.
            short count = reader.ReadInt16();
            for (int i = 0; i < count; ++i)
            {
                PetWeight item = new PetWeight();
                item.name = reader.ReadString();
                item.weight = reader.ReadInt32();
                item.owner = reader.ReadString();
                weights.Add(item);
            }
        }

        public void Write(System.IO.BinaryWriter writer)
        {
            // The count is cast to short, so lists of up to 32767 entries round-trip. weights must
            // be non-null here, or Count throws.
            writer.Write((short)weights.Count);
            foreach (var item in weights)
            {
                writer.Write(item.name);
                writer.Write(item.weight);
                writer.Write(item.owner);
            }
        }
    }

    /// <summary>
    /// Event naming the channel that was left.
    /// </summary>
    [uFrame.Attributes.EventId(8)]
    public class LeaveChannelEvent
    {

        [UnityEngine.SerializeField]
        private int _channelID;


        public int channelID {
            get { return _channelID; }
            set { _channelID = value; }
        }

    }

    /// <summary>
    /// Login command with identity fields. Its wire layout is unionid, nickname and headimgurl,
    /// then Int16 sex and a Boolean isNew.
    /// </summary>
    [uFrame.Attributes.EventId(23)]
    public class LoginCmd
    {
        public string unionid;
        public string nickname;
        public string headimgurl;
        public short sex;
        public bool isNew;

        public void Read(System.IO.BinaryReader reader)
        {
            unionid = reader.ReadString();
            nickname = reader.ReadString();
            headimgurl = reader.ReadString();
            sex = reader.ReadInt16();
            isNew = reader.ReadBoolean();
        }

        public void Write(System.IO.BinaryWriter writer)
        {
            // All three strings must be non-null, as BinaryWriter rejects null strings.
            writer.Write(unionid);
            writer.Write(nickname);
            writer.Write(headimgurl);
            writer.Write(sex);
            writer.Write(isNew);
        }
    }

    /// <summary>
    /// Unlike most message classes, this one and the other Cmd classes carry no EventId attribute.
    /// </summary>
    public class LogoutCmd
    {
        /// <summary>
        /// Carries no fields.
        /// </summary>
        public void Read(System.IO.BinaryReader reader)
        {
        }

        public void Write(System.IO.BinaryWriter writer)
        {
        }
    }

    /// <summary>
    /// Sends custom data as a single string.
    /// </summary>
    public class UpdateCmd
    {
        public string customData;

        /// <summary>
        /// Wire layout is customData as plain JSON; unlike UpdateMsg it is not compressed.
        /// </summary>
        public void Read(System.IO.BinaryReader reader)
        {
            customData = reader.ReadString();
        }

        public void Write(System.IO.BinaryWriter writer)
        {
            // Writes the string as is. UpdateMsg runs the same kind of field through Compression.
            writer.Write(customData);
        }
    }

    public class JoinRoomCmd
    {
        public int roomID;
        public RoomLevel level;
        public RoomType type;

        /// <summary>
        /// Wire layout is Int32 roomID, then Int16 level and Int16 type. roomID 0 asks for any room.
        /// </summary>
        public void Read(System.IO.BinaryReader reader)
        {
            roomID = reader.ReadInt32();
            level = (RoomLevel)reader.ReadInt16();
            type = (RoomType)reader.ReadInt16();
        }

        /// <summary>
        /// Same order as Read. level is written before type, the reverse of the order the fields
        /// are declared in.
        /// </summary>
        public void Write(System.IO.BinaryWriter writer)
        {
            writer.Write(roomID);
            writer.Write((short)level);
            writer.Write((short)type);
        }
    }

    public class LeaveRoomCmd
    {
        /// <summary>
        /// Carries no fields.
        /// </summary>
        public void Read(System.IO.BinaryReader reader)
        {
        }

        public void Write(System.IO.BinaryWriter writer)
        {
        }
    }

    public class ReadyCmd
    {
        /// <summary>
        /// Carries no fields.
        /// </summary>
        public void Read(System.IO.BinaryReader reader)
        {
        }

        public void Write(System.IO.BinaryWriter writer)
        {
        }
    }

    /// <summary>
    /// Carries the round number being switched to.
    /// </summary>
    public class SwitchTurnCmd
    {
        public short round;

        /// <summary>
        /// Wire layout is Int16 round.
        /// </summary>
        public void Read(System.IO.BinaryReader reader)
        {
            round = reader.ReadInt16();
        }

        public void Write(System.IO.BinaryWriter writer)
        {
            writer.Write(round);
        }
    }

    /// <summary>
    /// Carries a DataNode to be saved.
    /// </summary>
    public class SaveDataCmd
    {
        public TNet.DataNode node;

        /// <summary>
        /// The node travels in TNet's DataNode format, as in GetDataMsg.
        /// </summary>
        public void Read(System.IO.BinaryReader reader)
        {
            node = TNet.Serialization.ReadDataNode(reader);
        }

        public void Write(System.IO.BinaryWriter writer)
        {
            TNet.Serialization.Write(writer, node);
        }
    }

    public class GetDataCmd
    {
        /// <summary>
        /// Carries no fields.
        /// </summary>
        public void Read(System.IO.BinaryReader reader)
        {
        }

        public void Write(System.IO.BinaryWriter writer)
        {
        }
    }

    /// <summary>
    /// End of game request with a type and a multiplier.
    /// </summary>
    public class EndGameCmd
    {
        public EndGameEnum type;
        public short multiple;

        /// <summary>
        /// Wire layout is Int16 type, then Int16 multiple.
        /// </summary>
        public void Read(System.IO.BinaryReader reader)
        {
            type = (EndGameEnum)reader.ReadInt16();
            multiple = reader.ReadInt16();
        }

        public void Write(System.IO.BinaryWriter writer)
        {
            writer.Write((short)type);
            writer.Write(multiple);
        }
    }

    /// <summary>
    /// Reward request with a single parameter. The reply class, GetRewardMsg, reads one more int.
    /// </summary>
    public class GetRewardCmd
    {
        public RewardType type;
        public int param;

        /// <summary>
        /// Wire layout is Int16 type, then Int32 param.
        /// </summary>
        public void Read(System.IO.BinaryReader reader)
        {
            type = (RewardType)reader.ReadInt16();
            param = reader.ReadInt32();
        }

        public void Write(System.IO.BinaryWriter writer)
        {
            writer.Write((short)type);
            writer.Write(param);
        }
    }

    /// <summary>
    /// Order info request with an amount and a parameter.
    /// </summary>
    public class GetOrderInfoCmd
    {
        public int money;
        public int param;

        /// <summary>
        /// Wire layout is Int32 money, then Int32 param.
        /// </summary>
        public void Read(System.IO.BinaryReader reader)
        {
            money = reader.ReadInt32();
            param = reader.ReadInt32();
        }

        public void Write(System.IO.BinaryWriter writer)
        {
            writer.Write(money);
            writer.Write(param);
        }
    }

    /// <summary>
    /// Feed request. Its id is Int32 here, whereas RenamePetCmd sends a pet id as Int64.
    /// </summary>
    public class FeedPetCmd
    {
        public int id;
        public int index;

        /// <summary>
        /// Wire layout is Int32 id, then Int32 index.
        /// </summary>
        public void Read(System.IO.BinaryReader reader)
        {
            id = reader.ReadInt32();
            index = reader.ReadInt32();
        }

        public void Write(System.IO.BinaryWriter writer)
        {
            writer.Write(id);
            writer.Write(index);
        }
    }

    /// <summary>
    /// Rename request for a pet, identified by a 64-bit id.
    /// </summary>
    public class RenamePetCmd
    {
        public long id;
        public string name;

        /// <summary>
        /// Wire layout is Int64 id, then name.
        /// </summary>
        public void Read(System.IO.BinaryReader reader)
        {
            id = reader.ReadInt64();
            name = reader.ReadString();
        }

        public void Write(System.IO.BinaryWriter writer)
        {
            writer.Write(id);
            writer.Write(name);
        }
    }

    public class LeaderboardCmd
    {
        /// <summary>
        /// Carries no fields.
        /// </summary>
        public void Read(System.IO.BinaryReader reader)
        {
        }

        public void Write(System.IO.BinaryWriter writer)
        {
        }
    }

    /// <summary>
    /// Login result with user name, custom data and a timestamp.
    /// </summary>
    [uFrame.Attributes.EventId(7)]
    public class LoginMsg
    {
        public string userName;
        public string customData;
        public int timestamp;

        public void Read(System.IO.BinaryReader reader)
        {
            userName = reader.ReadString();
            // The custom data arrives as a compressed string and is expanded before it is stored,
            // so customData always holds the plain text.
            customData = Compression.DecompressString(reader.ReadString());
            timestamp = reader.ReadInt32();
        }

        public void Write(System.IO.BinaryWriter writer)
        {
            writer.Write(userName);
            // Compresses before writing, mirroring Read. The timestamp follows as an Int32, after
            // the compressed string.
            writer.Write(Compression.CompressString(customData));
            writer.Write(timestamp);
        }
    }

    /// <summary>
    /// Carries no fields.
    /// </summary>
    [uFrame.Attributes.EventId(35)]
    public class MatchSolutionEvent
    {
    }

    /// <summary>
    /// Result of a network connect attempt, with a message.
    /// </summary>
    [uFrame.Attributes.EventId(5)]
    public class NetworkConnectEvent
    {

        [UnityEngine.SerializeField]
        private string _message;

        [UnityEngine.SerializeField]
        private bool _result;


        public string message {
            get { return _message; }
            set { _message = value; }
        }


        public bool result {
            get { return _result; }
            set { _result = value; }
        }

    }

    /// <summary>
    /// Carries no fields; its arrival is the whole signal.
    /// </summary>
    [uFrame.Attributes.EventId(10)]
    public class NetworkDisconnectEvent
    {
    }

    [uFrame.Attributes.EventId(34)]
    public class NewColorMaskEvent
    {
    }

    [uFrame.Attributes.EventId(33)]
    public class OutOfLimitEvent
    {
    }

    /// <summary>
    /// Event for a player joining a channel.
    /// </summary>
    [uFrame.Attributes.EventId(9)]
    public class PlayerJoinEvent
    {

        [UnityEngine.SerializeField]
        private int _channelID;

        [UnityEngine.SerializeField]
        private TNet.Player _player;


        public int channelID {
            get { return _channelID; }
            set { _channelID = value; }
        }


        public TNet.Player player {
            get { return _player; }
            set { _player = value; }
        }

    }

    /// <summary>
    /// Event for a player leaving a channel, with the same shape as PlayerJoinEvent.
    /// </summary>
    [uFrame.Attributes.EventId(12)]
    public class PlayerLeaveEvent
    {

        [UnityEngine.SerializeField]
        private int _channelID;

        [UnityEngine.SerializeField]
        private TNet.Player _player;


        public int channelID {
            get { return _channelID; }
            set { _channelID = value; }
        }


        public TNet.Player player {
            get { return _player; }
            set { _player = value; }
        }

    }

    /// <summary>
    /// Wraps a single ProgressSync value.
    /// </summary>
    [uFrame.Attributes.EventId(37)]
    public class ProgressEvent
    {

        [UnityEngine.SerializeField]
        private ProgressSync _progress;


        public ProgressSync progress {
            get { return _progress; }
            set { _progress = value; }
        }

    }

    /// <summary>
    /// The three scene events, loaded, loading and unloaded, each carry only the scene name.
    /// </summary>
    [uFrame.Attributes.EventId(1)]
    public class SceneLoadedEvent
    {

        [UnityEngine.SerializeField]
        private string _sceneName;


        public string sceneName {
            get { return _sceneName; }
            set { _sceneName = value; }
        }

    }

    [uFrame.Attributes.EventId(18)]
    public class SceneLoadingEvent
    {

        [UnityEngine.SerializeField]
        private string _sceneName;


        public string sceneName {
            get { return _sceneName; }
            set { _sceneName = value; }
        }

    }

    [uFrame.Attributes.EventId(4)]
    public class SceneUnloadedEvent
    {

        [UnityEngine.SerializeField]
        private string _sceneName;


        public string sceneName {
            get { return _sceneName; }
            set { _sceneName = value; }
        }

    }

    /// <summary>
    /// Carries no fields.
    /// </summary>
    [uFrame.Attributes.EventId(16)]
    public class ServerListChangedEvent
    {
    }

    [uFrame.Attributes.EventId(31)]
    public class ShareEvent
    {
    }

    /// <summary>
    /// Asks for a dialog, by name, to be shown or hidden.
    /// </summary>
    [uFrame.Attributes.EventId(29)]
    public class ShowDlgMsg
    {
        public string dlgName;
        public bool show;

        public void Read(System.IO.BinaryReader reader)
        {
            dlgName = reader.ReadString();
            show = reader.ReadBoolean();
        }

        public void Write(System.IO.BinaryWriter writer)
        {
            writer.Write(dlgName);
            writer.Write(show);
        }
    }

    /// <summary>
    /// Carries tip text and a func string, written in that order.
    /// </summary>
    [uFrame.Attributes.EventId(24)]
    public class ShowTipMsg
    {
        public string tip;
        public string func;

        public void Read(System.IO.BinaryReader reader)
        {
            tip = reader.ReadString();
            func = reader.ReadString();
        }

        public void Write(System.IO.BinaryWriter writer)
        {
            writer.Write(tip);
            writer.Write(func);
        }
    }

    /// <summary>
    /// Game start with level and seed, both Int32, for 8 bytes in all.
    /// </summary>
    [uFrame.Attributes.EventId(17)]
    public class StartGameMsg
    {
        public int level;
        public int seed;

        public void Read(System.IO.BinaryReader reader)
        {
            level = reader.ReadInt32();
            seed = reader.ReadInt32();
        }

        public void Write(System.IO.BinaryWriter writer)
        {
            writer.Write(level);
            writer.Write(seed);
        }
    }

    /// <summary>
    /// Event for a swap of two grid cells, with a flag for whether the AI made it.
    /// </summary>
    [uFrame.Attributes.EventId(22)]
    public class SwapChipEvent
    {

        [UnityEngine.SerializeField]
        private bool _byAI;

        /// <summary>
        /// from and to are int2 grid coordinates.
        /// </summary>
        [UnityEngine.SerializeField]
        private Berry.Utils.int2 _from;

        [UnityEngine.SerializeField]
        private Berry.Utils.int2 _to;


        public bool byAI {
            get { return _byAI; }
            set { _byAI = value; }
        }


        public Berry.Utils.int2 from {
            get { return _from; }
            set { _from = value; }
        }


        public Berry.Utils.int2 to {
            get { return _to; }
            set { _to = value; }
        }

    }

    /// <summary>
    /// Turn switch announcement. Its wire layout is name, Int32 seed, then Int16 round, which
    /// matches SwitchTurnCmd's round width.
    /// </summary>
    [uFrame.Attributes.EventId(21)]
    public class SwitchTurnMsg
    {
        public string name;
        public int seed;
        public short round;

        public void Read(System.IO.BinaryReader reader)
        {
            name = reader.ReadString();
            seed = reader.ReadInt32();
            round = reader.ReadInt16();
        }

        public void Write(System.IO.BinaryWriter writer)
        {
            writer.Write(name);
            writer.Write(seed);
            writer.Write(round);
        }
    }

    /// <summary>
    /// Wraps the current Me object for listeners.
    /// </summary>
    [uFrame.Attributes.EventId(25)]
    public class UpdateMeEvent
    {

        [UnityEngine.SerializeField]
        private Me _me;


        public Me me {
            get { return _me; }
            set { _me = value; }
        }

    }

    /// <summary>
    /// Compressed counterpart of UpdateCmd.
    /// </summary>
    [uFrame.Attributes.EventId(13)]
    public class UpdateMsg
    {
        public string customData;

        public void Read(System.IO.BinaryReader reader)
        {
            // Decompresses on read, so customData never holds the compressed form in memory.
            customData = Compression.DecompressString(reader.ReadString());
        }

        public void Write(System.IO.BinaryWriter writer)
        {
            writer.Write(Compression.CompressString(customData));
        }
    }

    /// <summary>
    /// Pet inventory update, tagged with what caused it.
    /// </summary>
    [uFrame.Attributes.EventId(30)]
    public class UpdatePetsMsg
    {
        public enum UpdateType
        {
            /// <summary>
            /// Default numbering makes Login 0, Rename 1, Buy 2, Feed 3 and Combat 4. Since these
            /// numbers go on the wire as Int16, reordering the members changes their meaning.
            /// </summary>
            Login,
            Rename,
            Buy,
            Feed,
            Combat
        }
        public Core.Inventory[] pets;
        public UpdateType type;

        public void Read(System.IO.BinaryReader reader)
        {
            // type comes before the count, the reverse of the order the fields are declared in.
            type = (UpdateType)reader.ReadInt16();
            // The count is an Int16 widened to int. A negative count would make the array
            // allocation throw rather than yield an empty array.
            int count = reader.ReadInt16();
            pets = new Core.Inventory[count];
            for (int i = 0; i < count; ++i)
            {
                pets[i] = new Core.Inventory();
                pets[i].id = reader.ReadInt64();
                pets[i].name = reader.ReadString();
                pets[i].quantity = reader.ReadInt32();
                // customData arrives as a JSON string, is parsed with hashtableFromJson, and is
                // then merged through Absorb into the new inventory's customData.
                pets[i].customData.Absorb(Core.MiniJsonExtensions.hashtableFromJson(reader.ReadString()));
            }
        }

        public void Write(System.IO.BinaryWriter writer)
        {
            writer.Write((short)type);
            // pets must be non-null. Its length is cast to short like the other counts in this
            // file.
            writer.Write((short)pets.Length);
            foreach (var item in pets)
            {
                writer.Write(item.id);
                writer.Write(item.name);
                writer.Write(item.quantity);
                // Serializes customData back to JSON with toJson, matching the hashtableFromJson
                // parse in Read.
                writer.Write(item.customData.toJson());
            }
        }
    }

    /// <summary>
    /// Event pairing an audio clip with the id of the player it belongs to.
    /// </summary>
    [uFrame.Attributes.EventId(26)]
    public class VoiceEvent
    {

        [UnityEngine.SerializeField]
        private UnityEngine.AudioClip _clip;

        [UnityEngine.SerializeField]
        private int _playerID;


        public UnityEngine.AudioClip clip {
            get { return _clip; }
            set { _clip = value; }
        }


        public int playerID {
            get { return _playerID; }
            set { _playerID = value; }
        }

    }

}
