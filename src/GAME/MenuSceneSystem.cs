/*
 * Runs the menu scene: joining rooms by type or by fight level, rejoining a remembered room after
 * login or scene load, and opening the store, feed page, subscription call and head image.
 * selectedLevel is shared: the login system sets it to Friend for a pending join, and a fight
 * button click sets it before sending the join. A JoinRoomMsg with a room ID switches to the scene
 * named after the room type; without one the pending rejoin is dropped.
 */
namespace GAME
{
    [uFrame.Attributes.uFrameIdentifier( "c21f9fbb-6ba3-47ad-ab0e-128b1670e4c3" )]
    public class MenuSceneSystem : MenuSceneSystemBase
    {
        public RoomLevel selectedLevel;
        private static MenuSceneSystem _Instance;

        /// <summary>
        /// True when any MenuSceneComponent is registered; it reads Instance, so a MenuSceneSystem
        /// must already exist.
        /// </summary>
        public static bool isMenuScene { get { return Instance.MenuSceneComponentManager.Components.Count > 0; } }

        public void RejoinRoom() {
            // The room level comes from the room_level key, which falls back to 0 when it was
            // never stored.
            if ( GameSystem.rejoinID > 0 && TNetSystem.isConnected ) {
                CmdSystem.SendCmd( CustomPacketEnum.JoinRoomCmd, () => new JoinRoomCmd {
                    roomID = GameSystem.rejoinID,
                    level = ( RoomLevel )UnityEngine.PlayerPrefs.GetInt( "room_level" )
                } );
            }
        }

        public void OnJoinRoomButton( NormalButton button ) {
            // A room ID of 0 asks for any room; the room type is the button's first integer cast
            // to RoomType.
            CmdSystem.SendCmd( CustomPacketEnum.JoinRoomCmd, () => new JoinRoomCmd { roomID = 0, level = selectedLevel, type = ( RoomType )button.ints[0] } );
        }

        protected override void MenuSceneSystemMenuSceneComponentSceneLoadedEventHandler( SceneLoadedEvent data, MenuSceneComponent group ) {
            if ( data.sceneName == "MenuScene" ) {
                RejoinRoom();
            }
        }

        protected override void MenuSceneSystemMenuSceneComponentJoinRoomMsgHandler( JoinRoomMsg data, MenuSceneComponent group ) {
            if ( data.roomID > 0 ) {
                // The scene name is the room type plus "Scene", so BackToBack leads to
                // "BackToBackScene".
                this.SwitchScene( "MenuScene", data.roomType.ToString() + "Scene" );
            } else {
                // Clearing rejoinID stops later RejoinRoom calls from retrying a room the server
                // refused.
                GameSystem.rejoinID = 0;
            }
        }

        protected override void MenuSceneSystemMenuSceneComponentLoginMsgHandler( LoginMsg data, MenuSceneComponent group ) {
            if ( !string.IsNullOrEmpty( data.userName ) ) {
                RejoinRoom();
            } else {
                this.SwitchScene( "MenuScene", "LoginScene" );
            }
        }

        protected override void MenuSceneSystemSceneLoadedEventHandler( SceneLoadedEvent data ) {
            ItemCounter.refresh();
        }

        protected override void MenuSceneSystemFightLevelButtonCreated( FightLevelButton data, FightLevelButton group ) {
            group.ShowWeight();
        }
        protected override void MenuSceneSystemFightLevelButtonPointerClickHandler( uFrame.ECS.PointerClickDispatcher data, FightLevelButton source ) {
            if( UserSystem.Instance.GetFightPet() == null ) {
                TipDlg.ShowTip( "你还没有参战宠物哦。", null );
                return;
            }
            // Coins come from customData key DB.SEED, default 0. level indexes ROOM_COST, MIN_WEIGHT
            // and MAX_WEIGHT, so each needs an entry per RoomLevel.
            var seed = UserSystem.me.customData.QueryInt( DB.SEED, 0 );
            var cost = CONST.ROOM_COST[(int)source.level];
            // The checks run in order: cost, then minimum, then maximum. With 800 coins, a cost of
            // 100 and a minimum of 1000, the second tip is shown.
            if( seed < cost ) {
                TipDlg.ShowTip( string.Format("<color=#FF0000>{0}</color>每场需要扣除<color=#FF0000>{1}</color>金币。你的金币不足哦，快去充值吧。", GlobalFunc.GetLevelName( source.level ), cost), NeedMoreSeed );
                return;
            }
            if( seed < CONST.MIN_WEIGHT[(int)source.level] ) {
                TipDlg.ShowTip( "你的金币不够啦，快去免费领金币吧。", NeedMoreSeed );
                return;
            }
            if( seed > CONST.MAX_WEIGHT[( int )source.level] ) {
                TipDlg.ShowTip( "你的金币太多啦，去更高级的场战斗吧。", null );
                return;
            }
            // The level is stored before sending, because the factory lambda reads selectedLevel
            // when it builds the command.
            selectedLevel = source.level;
            CmdSystem.SendCmd( CustomPacketEnum.JoinRoomCmd, () =>  new JoinRoomCmd { roomID = 0, level = selectedLevel, type = RoomType.BackToBack} );
        }
        public void NeedFeedPet() {
            UIAssistant.main.ShowPage( "FeedDlg" );
        }
        public void NeedMoreSeed() {
            DlgSystem.Instance.defaultIndex = 0;
            UIAssistant.main.ShowPage( "Store" );
        }

        public void OnSubscribeButton( NormalButton button ) {
            // The using declarations dispose both Java proxies when the method returns.
            using var jc = new UnityEngine.AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
            using var jo = jc.GetStatic<UnityEngine.AndroidJavaObject>( "currentActivity" );
            jo.Call( "subscribeMsg" );
        }

        protected override void MenuSceneSystemMyHeadCreated(MyHead data, MyHead group) {
            // An absent head URL gives an empty string.
            group.GetComponent<UrlImg>().url = UserSystem.me.customData.Query( DB.HEADURL, "" );
        }

        public MenuSceneSystem() {
            Instance = this;
        }

        public static MenuSceneSystem Instance {
            get { return _Instance; }
            set { _Instance = value; }
        }
    }
}
