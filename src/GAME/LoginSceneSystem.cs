/*
 * Signs players in through WeChat, a guest account or stored credentials, and handles logout and
 * version checks. WeChat login is started through the Android activity, whose JSON result arrives
 * at OnWXLoginOK. Every login path builds a LoginCmd inside the factory given to CmdSystem.SendCmd
 * and also publishes it. The LoginCmd handler writes the unionid, nickname, headimgurl and sex
 * keys to PlayerPrefs. A later successful connection replays those keys as an automatic login. A
 * LoginMsg with a user name moves to the menu scene, while an empty one or a logout deletes the
 * keys. A rejoin_times counter tracks failed connections and drops the pending rejoin after
 * repeated failures.
 */
namespace GAME
{
    [uFrame.Attributes.uFrameIdentifier( "ad8b4bd0-86bc-4247-a1df-91899bbac200" )]
    public class LoginSceneSystem : LoginSceneSystemBase
    {
        private static LoginSceneSystem _Instance;

        private void ClearLoginData() {
            // Only the four keys used for automatic login are removed; guest_id, join_id and
            // rejoin_times stay.
            UnityEngine.PlayerPrefs.DeleteKey( "unionid" );
            UnityEngine.PlayerPrefs.DeleteKey( "nickname" );
            UnityEngine.PlayerPrefs.DeleteKey( "headimgurl" );
            UnityEngine.PlayerPrefs.DeleteKey( "sex" );
        }

        public void OnLoginButton( NormalButton button ) {
            // The first object in the button's objs list must carry a UI Button; while it is not
            // interactable the click is ignored.
            var b = button.objs[0].GetComponent<UnityEngine.UI.Button>();
            if ( !b.interactable ) return;
            if ( !TNetSystem.isConnected ) {
                TipDlg.ShowTip( "未连接服务器", null );
                return;
            }
            // No command is sent here; the request goes to the activity's wxLogin, and OnWXLoginOK
            // sends the login once it receives the JSON result.
            var jc = new UnityEngine.AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
            var jo = jc.GetStatic<UnityEngine.AndroidJavaObject>( "currentActivity" );
            jo.Call( "wxLogin" );
        }

        public void OnGuestLoginButton( NormalButton button ) {
            if ( !TNetSystem.isConnected ) {
                TipDlg.ShowTip( "未连接服务器", null );
                return;
            }
            // The login itself runs only inside the tip's callback, so closing the tip without
            // confirming sends nothing.
            TipDlg.ShowTip( "清除数据、更换手机后，游客账号可能会丢失哦，建议您使用微信登录。\n点击“确定”继续登录，点击“关闭”返回。", () => {
                // The guest id is created once, from an MD5 of the graphics device id plus the MAC
                // address, then stored so later guest logins on this device reuse it.
                var username = UnityEngine.PlayerPrefs.GetString( "guest_id" );
                if( string.IsNullOrEmpty( username ) ) {
                    username = gf.GetMD5( UnityEngine.SystemInfo.graphicsDeviceID + GetMacAddress() );
                    UnityEngine.PlayerPrefs.SetString( "guest_id", username );
                }
                CmdSystem.SendCmd( CustomPacketEnum.LoginCmd, 
                    () => {
                        // The nickname suffix is 10000 to 99999 because the integer Random.Range
                        // excludes 100000. isNew is true when this guest id differs from the last
                        // saved unionid.
                        var cmd = new LoginCmd {
                            unionid = username,
                            nickname = "游客" + UnityEngine.Random.Range( 10000, 100000 ),
                            headimgurl = "",
                            sex = 0,
                            isNew = username != UnityEngine.PlayerPrefs.GetString( "unionid" )
                        };
                        // Publishing lets the LoginCmd handler in this class save the fields to
                        // PlayerPrefs before the command is returned for sending.
                        Publish( cmd );
                        return cmd;
                    } );
            } );
        }
        /// <summary>
        /// Returns the address of an adapter described as "en0" at once. Otherwise it returns the
        /// first adapter with a non-empty address, or an empty string. For example, an empty
        /// loopback followed by a wlan0 adapter yields wlan0's address, and the loop stops there.
        /// </summary>
        private static string GetMacAddress() {
            var macAddress = "";
            var adapters = System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces();
            foreach( var adapter in adapters ) {
                if( adapter.Description == "en0" ) {
                    return macAddress = adapter.GetPhysicalAddress().ToString();
                } else {
                    macAddress = adapter.GetPhysicalAddress().ToString();
                    if( macAddress != "" ) break;
                }
            }
            return macAddress;
        }


        public void OnWXLoginOK( string jsonInfo ) {
            // The JSON must contain unionid, nickname, headimgurl and sex, and sex must parse as a
            // short.
            var map = Core.MiniJsonExtensions.hashtableFromJson( jsonInfo );
            CmdSystem.SendCmd( CustomPacketEnum.LoginCmd,
                () => {
                    var cmd = new LoginCmd {
                        unionid = map["unionid"].ToString(),
                        nickname = map["nickname"].ToString(),
                        headimgurl = map["headimgurl"].ToString(),
                        sex = short.Parse( map["sex"].ToString() )
                    };
                    cmd.isNew = cmd.unionid != UnityEngine.PlayerPrefs.GetString( "unionid" );
                    Publish( cmd );
                    return cmd;
                } );
        }

        public void OnLogoutButton( NormalButton button ) {
            // The logout command is queued first, then the stored credentials are cleared so the
            // next connection does not log in automatically.
            CmdSystem.SendCmd( CustomPacketEnum.LogoutCmd, () => new LogoutCmd() );
            ClearLoginData();
        }

        protected override void LoginSceneSystemNetworkConnectEventHandler( NetworkConnectEvent data ) {
            // On a successful connection, saved credentials trigger an automatic login with isNew
            // false. The failure counter is reset whether or not a unionid was stored.
            if( data.result ) {
                var unionid = UnityEngine.PlayerPrefs.GetString( "unionid" );
                var nickname = UnityEngine.PlayerPrefs.GetString( "nickname" );
                var headimgurl = UnityEngine.PlayerPrefs.GetString( "headimgurl" );
                var sex = UnityEngine.PlayerPrefs.GetInt( "sex" );
                if( !string.IsNullOrEmpty( unionid ) ) {
                    CmdSystem.SendCmd( CustomPacketEnum.LoginCmd, 
                        () => {
                            var cmd = new LoginCmd {
                                unionid = unionid,
                                nickname = nickname,
                                headimgurl = headimgurl,
                                sex = ( short )sex,
                                isNew = false
                            };
                            Publish( cmd );
                            return cmd;
                        } );
                }
                UnityEngine.PlayerPrefs.SetInt( "rejoin_times", 0 );
            } else {
                // Consecutive failures raise the counter 0, 1, 2, 3. A failure with the counter
                // already at 3, which is the fourth in a row, clears rejoinID so no room rejoin is
                // attempted.
                var rejoinTimes = UnityEngine.PlayerPrefs.GetInt( "rejoin_times" );
                if( rejoinTimes < 3 ) {
                    UnityEngine.PlayerPrefs.SetInt( "rejoin_times", rejoinTimes + 1 );
                } else {
                    GameSystem.rejoinID = 0;
                }
            }
        }

        protected override void LoginSceneSystemCheckVersionMsgHandler( CheckVersionMsg data ) {
            // The download URL passed on is apkURL with verName appended.
            UnityEngine.Debug.LogFormat( "Check version : {0} {1} {2} {3}", data.verCode, data.verName, data.apkURL + data.verName, data.updateMsg );
            var jc = new UnityEngine.AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
            var jo = jc.GetStatic<UnityEngine.AndroidJavaObject>( "currentActivity" );
            jo.Call( "checkVersion", data.verCode, data.verName, data.apkURL + data.verName, data.updateMsg );
        }
        protected override void LoginSceneSystemLoginButtonCreated( LoginButton data, LoginButton group ) {
            var jc = new UnityEngine.AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
            var jo = jc.GetStatic<UnityEngine.AndroidJavaObject>( "currentActivity" );
            // Creating the login button runs a version check with no arguments on the Android
            // side.
            jo.Call( "checkVersion" );
        }
        protected override void LoginSceneSystemLoginButtonLoginMsgHandler( LoginMsg data, LoginButton group ) {
            // An empty user name means the server refused the login, so the saved credentials are
            // dropped to stop them being replayed on the next connection.
            if( !string.IsNullOrEmpty( data.userName ) ) {
                this.SwitchScene( "LoginScene", "MenuScene" );
            } else {
                ClearLoginData();
            }
        }

        protected override void LoginSceneSystemLoginCmdHandler( LoginCmd data ) {
            UnityEngine.PlayerPrefs.SetString( "unionid", data.unionid );
            UnityEngine.PlayerPrefs.SetString( "nickname", data.nickname );
            UnityEngine.PlayerPrefs.SetString( "headimgurl", data.headimgurl );
            UnityEngine.PlayerPrefs.SetInt( "sex", data.sex );
            // A stored join_id above 0 selects the Friend level and queues that room for
            // rejoining; the key is not cleared here.
            var joinId = UnityEngine.PlayerPrefs.GetInt( "join_id" );
            if( joinId > 0 ) {
                MenuSceneSystem.Instance.selectedLevel = RoomLevel.Friend;
                GameSystem.rejoinID = joinId;
            }
        }

        public LoginSceneSystem() {
            Instance = this;
        }

        public static LoginSceneSystem Instance {
            get { return _Instance; }
            set { _Instance = value; }
        }
    }
}
