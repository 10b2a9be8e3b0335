/*
 * Keeps the current room state and runs a match from start to end. It stores the latest
 * JoinRoomMsg, loads the level named by the server, and starts the field through FieldAssistant.
 * On EndGameMsg it tears the field down and shows the win or lose pages. rejoinID is kept in
 * PlayerPrefs under a key built from the stored unionid and is set while a match runs, so a later
 * load of the room's scene can restart the match with syncData set. Unloading a game or menu scene
 * clears Level.all and stops coroutines across several systems.
 */
namespace GAME {
    using UnityEngine;
    using UI = UnityEngine.UI;
    using uFrame.ECS;
    using uFrame.Attributes;
    using uFrame.Kernel;
    using UniRx;
    using Berry.Utils;
    using Berry.Utils.Extensions;
    using DG.Tweening;
    using System.Collections;
    using uFrame.IOC;
    using uFrame.Serialization;
    using Cysharp.Threading.Tasks;

    [uFrameIdentifier("fdecfabf-769a-4926-852f-857a43c2f0d7")]
    
    public class GameSystem : GameSystemBase {
        public bool syncData;
        public JoinRoomMsg JoinRoomMsg;
        public int rewardValue;
        public EndGameMsg endGameMsg;

        /// <summary>
        /// For example, a unionid of abc gives the key abc_rejion_id, so each stored unionid has
        /// its own rejoin id.
        /// </summary>
        public static string rejoinKey { get { return string.Format("{0}_rejion_id", PlayerPrefs.GetString("unionid")); }}       
        public static int rejoinID 
        { 
            get => PlayerPrefs.GetInt(rejoinKey, 0); 
            set
            { 
                // A non-zero id also records the selected room level under room_level. Zero
                // deletes the rejoin key and join_id but leaves room_level in place.
                if(value != 0)
                {
                    PlayerPrefs.SetInt(rejoinKey, value);
                    PlayerPrefs.SetInt("room_level", (int)MenuSceneSystem.Instance.selectedLevel);
                }
                else
                {
                    PlayerPrefs.DeleteKey(GameSystem.rejoinKey);
                    PlayerPrefs.DeleteKey("join_id");
                }
                UnityEngine.Debug.LogFormat("{0} = {1}", rejoinKey, value);
            }
        }

        public GameSystem() {
            Instance = this;
        }

        /// <summary>
        /// Singleton instance of the system
        /// </summary>
        private static GameSystem _Instance;

        public static GameSystem Instance {
            get {
                return _Instance;
            }
            set {
                _Instance = value;
            }
        }

        public void OnReadyButton(NormalButton button)
        {
            CmdSystem.SendCmd(CustomPacketEnum.ReadyCmd, () =>
            {
                return new ReadyCmd
                {
                };
            });
            // The ready page is shown straight after sending, without waiting for a server reply.
            UIAssistant.main.ShowPage("ReadyDlg");
        }

        protected override void GameSystemJoinRoomMsgHandler(JoinRoomMsg data)
        {
            // Messages with a room id of zero or less are ignored here, so JoinRoomMsg keeps the
            // last room with a positive id.
            if(data.roomID <= 0) return;

            this.JoinRoomMsg = data;

            MenuSceneSystem.Instance.selectedLevel = data.roomLevel;
            if(data.roomLevel == RoomLevel.Friend)
            {
                // Only friend rooms get a rejoin id on join. Other levels get theirs when the game
                // starts.
                rejoinID = data.roomID;
            }
        }

        /// <summary>
        /// JoinRoomMsg must already be set. Face-to-face rooms get a time limit of CONST.F2F_LIMIT
        /// with no AI, whatever the level defines.
        /// </summary>
        private bool LoadLevel(int level)
        {
            // Returns false and logs when the level is missing, for example after a scene unload
            // has cleared Level.all.
            if(Level.all.ContainsKey(level))
            {
                LevelProfile.main = Level.all[level];
                if(JoinRoomMsg.roomType == RoomType.FaceToFace)
                {
                    LevelProfile.main.limitation = Limitation.Time;
                    LevelProfile.main.limit = CONST.F2F_LIMIT;
                    LevelProfile.main.use_ai = false;
                }
                return true;
            }
            Debug.LogErrorFormat("No level {0}.", level);
            return false;
        }
        
        protected override void GameSystemSceneLoadedEventHandler(SceneLoadedEvent data)
        {
            if(JoinRoomMsg == null) return;

            if(data.sceneName == "BackToBackScene" || data.sceneName == "FaceToFaceScene")
            {
                // The channel is named by the room id, and the isInChannel check prevents a second
                // join on a repeated scene load.
                if(!TNetSystem.isInChannel)
                    TNetSystem.JoinChannel(JoinRoomMsg.roomID, "", true, CONST.PLAYER_COUNT, "<channel-password>", true);
            }
            
            // The checks run left to right with LoadLevel last, so LevelProfile.main is replaced
            // only when three things hold. The loaded scene must match roomType plus "Scene"
            // (FaceToFace gives FaceToFaceScene), a rejoin id must be stored, and the room must
            // still be playing.
            if(data.sceneName == JoinRoomMsg.roomType.ToString() + "Scene" && GameSystem.rejoinID > 0 && JoinRoomMsg.playing && LoadLevel(JoinRoomMsg.level))
            {
                StartCoroutine(StartLevelRoutine(true));
            }
        }

        protected override void GameSystemStartGameMsgHandler(StartGameMsg data)
        {
            // The random source is seeded from the message before the level routine starts.
            // rejoinID is set even when the level fails to load.
            Slot.InitRandom(data.seed);
            if(LoadLevel(data.level))
            {
                StartCoroutine(StartLevelRoutine(false));
            }
            GameSystem.rejoinID = JoinRoomMsg.roomID;
        }

        protected override void GameSystemApplicationPauseEventHandler(ApplicationPauseEvent data)
        {
            if(data.paused)
            {
                // Pausing mid-match while in the channel saves the room id so the match can be
                // picked up again.
                if(TNetSystem.isInChannel && SessionAssistant.main.isPlaying)
                {
                    GameSystem.rejoinID = JoinRoomMsg.roomID;
                }
            }
        }

        private IEnumerator StartLevelRoutine(bool restart)
        {
            // restart is kept in syncData. On a fresh start, game time is frozen while the target
            // panel shows, for as many seconds as the first BeginningCountdown's countdown field.
            syncData = restart;
            SessionAssistant.main.isPlaying = false;
            yield return FieldAssistant.main.StartCoroutine("StartLevelRoutine");
            if(!restart)
            {
                Time.timeScale = 0f;
                UIAssistant.main.SetPanelVisible("TargetModeDescription", true, false);
                // Waits until a countdown component exists before Components[0] is read.
                yield return StartCoroutine(Berry.Utils.Utils.WaitFor(() => BeginningCountdownManager.Components.Count > 0));
                yield return StartCoroutine(Berry.Utils.Utils.WaitForSeconds(BeginningCountdownManager.Components[0].countdown));
                UIAssistant.main.SetPanelVisible("TargetModeDescription", false, false);
                Time.timeScale = 1f;
            }
        }

        protected override void GameSystemEndGameMsgHandler(EndGameMsg data)
        {
            endGameMsg = data;
            // Friend rooms keep their rejoin id after a game ends, and every other level clears
            // it.
            if(JoinRoomMsg.roomLevel != RoomLevel.Friend)
            {
                GameSystem.rejoinID = 0;
            }
            // Coroutines are stopped and the end sequence started only when both assistants exist.
            if(FieldAssistant.main != null && SessionAssistant.main != null)
            {
                FieldAssistant.main.StopAllCoroutines();
                SessionAssistant.main.StopAllCoroutines();
                StartCoroutine(EndGameCoroutine(data.reward)); 
            }
        }

        private IEnumerator EndGameCoroutine(int reward)
        {
            while(CPanel.uiAnimation > 0) yield return 0;
            SessionAssistant.main.isPlaying = false;

            UIAssistant.main.ShowPage(reward > 0 ? "TargetIsReached" : "TargetNotReached");
            if (reward > 0) AudioAssistant.Shot("TargetIsReached");
            yield return StartCoroutine(Berry.Utils.Utils.WaitFor(() => CPanel.uiAnimation == 0, 0.4f));
            if(GameCamera.main.playing)
            {
                UIAssistant.main.ShowPage("Field");
                yield return StartCoroutine(GameCamera.main.HideFieldRoutine());
                FieldAssistant.main.RemoveField();
                while(CPanel.uiAnimation > 0) yield return 0;
            }
            else
            {
                FieldAssistant.main.RemoveField();
            }

            // rewardValue holds the size of the reward, so a reward of -50 stores 50. A reward of
            // 0 takes the losing path.
            rewardValue = System.Math.Abs(reward);
            if(reward > 0)
            {
                AudioAssistant.Shot("YouWin");
                UIAssistant.main.ShowPage("YouWin"); 
            }
            else
            {
                AudioAssistant.Shot("YouLose");
                UIAssistant.main.ShowPage("YouLose");
            }
        }

        protected override void GameSystemBeginningCountdownOnEnableHandler(EnableDispatcher data, BeginningCountdown source)
        {
            StartCoroutine(CountdownCoroutine(source));
        }
        
        private IEnumerator CountdownCoroutine(BeginningCountdown source)
        {
            // Shows the numbers from countdown down to 1, one per second (for example 3, 2, 1).
            // The last number stays on screen.
            for(int i = source.countdown; i > 0; --i)
            {
                source.countdownText.text = i.ToString();
                yield return StartCoroutine(Berry.Utils.Utils.WaitForSeconds(1f));
            }
        }

        protected override void GameSystemNewColorMaskEventHandler(NewColorMaskEvent data)
        {
            if(LevelProfile.main.target == FieldTarget.Jam || LevelProfile.main.target == FieldTarget.Duel)
            {
                // If no chip type is named Yellow, the index ends at chipTypes.Length.
                var yellowTypeIndex = 0;
                for(; yellowTypeIndex < Chip.chipTypes.Length; yellowTypeIndex++)
                {
                    if(Chip.chipTypes[yellowTypeIndex] == "Yellow")
                    {
                        break;
                    }
                }
                var max = SessionAssistant.main.colorMask.Length;
                // Swaps the first yellow entry with the last entry so yellow sits at the end of
                // colorMask. For example, with yellow at 0, [2,0,3,1] becomes [2,1,3,0].
                for(int i = 0; i < max; i++)
                {
                    if(SessionAssistant.main.colorMask[i] == yellowTypeIndex)
                    {
                        SessionAssistant.main.colorMask[i] = SessionAssistant.main.colorMask[max - 1];
                        SessionAssistant.main.colorMask[max - 1] = yellowTypeIndex;
                        break;
                    }
                }
            }
        }
        
        protected override void GameSystemSceneUnloadedEventHandler(SceneUnloadedEvent data)
        {
            switch(data.sceneName)
            {
                case "BackToBackScene":
                case "FaceToFaceScene":
                case "LevelScene":
                case "MenuScene":
                    // Clearing Level.all makes LoadLevel fail until levels are loaded again.
                    Level.all.Clear();
                    StopAllCoroutines();
                    BackToBackSystem.Instance.StopAllCoroutines();
                    FaceToFaceSystem.Instance.StopAllCoroutines();
                    IntroductionDlg.Instance.StopAllCoroutines();
                    break;
                default: return;
            }
        }
    }
}
