/*
 * Provides app-wide support: on kernel load, a first-run tip and WeChat initialisation. It keeps a
 * server connection alive by toggling a UDP lobby client and connecting to the least busy listed
 * server, or to the saved server when a room rejoin is pending. It also shows connecting and
 * loading overlays, confirms quitting on a key press, closes dialogs and disconnects on request.
 * DoConnect writes the ext_address and int_address keys that Reconnect reads.
 */
using System.Collections.Generic;
using System.Linq;
using System.Collections;

namespace GAME
{
    [uFrame.Attributes.uFrameIdentifier( "3138f00a-54d7-4c60-8c64-b2906d1be34c" )]
    public class MiscSystem : MiscSystemBase
    {
        private static MiscSystem _Instance;

        public override void KernelLoaded() {
            // show_tip is set only inside the tip's callback, so the tip appears on each launch
            // until that callback runs.
            if( UnityEngine.PlayerPrefs.GetInt( "show_tip", 0 ) == 0 ) {
                TipDlg.ShowTip( "如果您是受朋友邀请首次进入游戏，您需要再次点击微信邀请链接加入好友对局。", () => {
                    UnityEngine.PlayerPrefs.SetInt( "show_tip", 1 );
                } );
            }
            var jc = new UnityEngine.AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
            var jo = jc.GetStatic<UnityEngine.AndroidJavaObject>( "currentActivity" );
            jo.Call( "initializeWX", "YOUR_WX_APP_KEY" );

        }

        private string[] showLoadingScenes = { "LoginScene", "MenuScene", "LevelScene", "BackToBackScene", "FaceToFaceScene" };

        private IEnumerator ConnectCoroutine( ServerConnector group ) {
            var service = GetComponentInParent<uFrame.Kernel.SceneManagementService>();
            bool connected = TNetSystem.isConnected;
            TNet.TNUdpLobbyClient udp = null;
            while( true ) {
                // Polls every 0.1 seconds until at least one scene is loaded and none are queued,
                // so the lobby client is not toggled mid-load.
                yield return StartCoroutine( Berry.Utils.Utils.WaitFor( () => service.LoadedScenes.Count > 0 && service.ScenesQueue.Count == 0, 0.1f ) );
                connected = TNetSystem.isConnected;
                // The UDP lobby client is switched on only while disconnected, and gets the
                // connector's address and port only when a client comes back.
                udp = group.SwitchComponent<TNet.TNUdpLobbyClient>( !connected );
                if( udp ) {
                    udp.remoteAddress = group.address;
                    udp.remotePort = group.port;
                }
                // The loop then waits for the connection state to flip before toggling again, and
                // it repeats for as long as the coroutine runs.
                yield return StartCoroutine( Berry.Utils.Utils.WaitFor( () => connected != TNetSystem.isConnected, 0.1f ) );
            }
        }
        protected override void MiscSystemServerConnectorCreated( ServerConnector data, ServerConnector group ) {
            StartCoroutine( ConnectCoroutine( group ) );
        }
        public void Reconnect() {
            var ext_address = UnityEngine.PlayerPrefs.GetString( "ext_address" );
            var int_address = UnityEngine.PlayerPrefs.GetString( "int_address" );
            TNetSystem.Connect( ext_address, int_address );
            UnityEngine.Debug.LogFormat( "Reconnect to {0}", ext_address );
        }
        public void DoConnect( TNet.ServerList.Entry[] serverList ) {
            if( serverList.Length == 0 ) return;
            // The server with the fewest players wins; OrderBy is stable, so ties keep list order.
            // Counts 12, 3, 7 pick the server with 3.
            var entry = serverList.OrderBy( e => e.playerCount ).ElementAt( 0 );
            TNetSystem.Connect( entry.externalAddress, entry.internalAddress );
            UnityEngine.Debug.LogFormat( "Connect to {0} {1}", entry.name, entry.externalAddress.ToString() );
            UnityEngine.PlayerPrefs.SetString( "ext_address", entry.externalAddress.ToString() );
            UnityEngine.PlayerPrefs.SetString( "int_address", entry.internalAddress.ToString() );
        }
        protected override void MiscSystemServerConnectorServerListChangedEventHandler( ServerListChangedEvent data, ServerConnector group ) {
            // A pending rejoin reconnects to the saved addresses instead of the least busy server,
            // so the player returns to the same host.
            if( GameSystem.rejoinID > 0 ) {
                Reconnect();
            } else {
                if( TNetSystem.serverList.Length != 0 ) {
                    DoConnect( TNetSystem.serverList );
                }
            }
        }

        private IEnumerator ShowConnecting( Connecting group ) {
            while( true ) {
                yield return new UnityEngine.WaitForSeconds( group.duration );
                // Every duration seconds, the indicator is shown while disconnected and hidden
                // once connected.
                group.GetComponent<VisibleComponent>().visible = !TNetSystem.isConnected;
            }
        }
        protected override void MiscSystemConnectingCreated( Connecting data, Connecting group ) {
            StartCoroutine( ShowConnecting( group ) );
        }

        protected override void MiscSystemLoadingSceneLoadingEventHandler( SceneLoadingEvent data, Loading group ) {
            // Only the listed scenes show the overlay, and it hides after the group's duration
            // whether or not loading has finished.
            if( showLoadingScenes.Contains( data.sceneName ) ) {
                group.GetComponent<VisibleComponent>().visible = true;
                StartCoroutine( HideLoading( group ) );
            }
        }
        private IEnumerator HideLoading( Loading group ) {
            yield return new UnityEngine.WaitForSeconds( group.duration );
            group.GetComponent<VisibleComponent>().visible = false;
        }

        public void OnCloseDlg( NormalButton button ) {
            UIAssistant.main.ShowPreviousPage();
        }

        protected override void MiscSystemMeOnKeyDownHandler( KeyDownDispatcher data, Me source ) {
            // Any key-down reaching Me asks for confirmation, and the game quits only inside the
            // tip's callback.
            TipDlg.ShowTip( "你确定要退出游戏吗？", () => {
                UnityEngine.Debug.Log( "Quit" );
                UnityEngine.Application.Quit();
            } );
        }

        public void OnDisconnectButton( NormalButton button ) {
            TNetSystem.Disconnect();
        }

        public MiscSystem() {
            Instance = this;
        }

        public static MiscSystem Instance {
            get { return _Instance; }
            set { _Instance = value; }
        }
    }
}
