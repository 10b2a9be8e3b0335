/*
 * Runs the introduction page, where only one bomb selector is chosen at a time. Choosing one
 * enlarges it, shows its info and loads its bomb into a test field alone. The mix button shows two
 * random bombs and loads both into a test field. Each test field's bomb coroutine starts and stops
 * by name as the field is enabled and disabled. When the menu scene loads, a coroutine waits for
 * levels, starts one on the field assistant, resets the camera and stops the session's background
 * routines.
 */
using uFrame.ECS;

namespace GAME {
    [uFrame.Attributes.uFrameIdentifier( "aef9cda7-e074-470a-a052-ed3bde83bcc4" )]
    public class IntroductionDlg : IntroductionDlgBase {
        private static IntroductionDlg _Instance;

        public void OnIntroductionButton( NormalButton button ) {
            DlgSystem.Instance.defaultIndex = 0;
            UIAssistant.main.ShowPage( "IntroductionDlg" );
        }
        protected override void IntroductionDlgBombSelectorPointerClickHandler( PointerClickDispatcher data, BombSelector source ) {
            foreach ( var b in BombSelectorManager.Components ) {
                // Every selector's flag is rewritten, true only for the clicked one, so at most
                // one selector stays selected after a click.
                b.selected = b == source; 
            }
        }
        protected override void IntroductionDlgTestFieldOnEnableHandler( EnableDispatcher data, TestField source ) {
            // Starting by string name lets the matching StopCoroutine by name in the disable
            // handler stop it, which Unity only allows for coroutines started by name.
            source.StartCoroutine( "ShowBombCoroutine" );
        }
        protected override void IntroductionDlgTestFieldOnDisableHandler( DisableDispatcher data, TestField source ) {
            source.StopCoroutine( "ShowBombCoroutine" );
        }
        protected override void IntroductionDlgBombSelectorSelectedChanged( BombSelector data, BombSelector group, PropertyChangedEvent<bool> value ) {
            // A selected entry is drawn at 1.3 times scale and loads only its own bomb, clearing
            // the second slot to an empty string. Deselecting restores scale and hides info but
            // leaves the field's bombs as they were.
            if( group.selected ) {
                group.transform.localScale = UnityEngine.Vector3.one * 1.3f;
                group.info.SetActive( true );
                group.field.bomb1 = group.bomb;
                group.field.bomb2 = "";
            } else {
                group.transform.localScale = UnityEngine.Vector3.one;
                group.info.SetActive( false );
            }
        }
        protected override void IntroductionDlgTestMixButtonPointerClickHandler( PointerClickDispatcher data, TestMixButton source ) {
            // Random.Range with integers excludes the upper bound, so each index is 0 to 5 for the
            // six names, and both picks may be the same bomb.
            int i1 = UnityEngine.Random.Range( 0, BOMBS.Length );
            int i2 = UnityEngine.Random.Range( 0, BOMBS.Length );
            // Only the child object at the picked index stays active in each list, so the visuals
            // match the names loaded into the field.
            for ( int i = 0; i < source.bomb1.Count; ++i ) source.bomb1[i].SetActive( i == i1 );
            for ( int i = 0; i < source.bomb2.Count; ++i ) source.bomb2[i].SetActive( i == i2 );
            source.field.bomb1 = BOMBS[i1];
            source.field.bomb2 = BOMBS[i2];
        }
        protected override void IntroductionDlgSceneLoadedEventHandler( SceneLoadedEvent data ) {
            if( data.sceneName == "MenuScene" ) {
                StartCoroutine( StartIntroduction() );
            }
        }
        
        private string[] BOMBS = { "SimpleBomb", "Ladybird", "ColorBomb", "CrossBomb", "UltraColorBomb", "RainbowHeart" };

        public static Berry.Utils.int2 pos1 = new Berry.Utils.int2( 3, 2 );
        public static Berry.Utils.int2 pos2 = new Berry.Utils.int2( 4, 2 );
        
        private System.Collections.IEnumerator StartIntroduction() {
            // Polls until the level list has entries, then uses the one at index 1.
            yield return new UnityEngine.WaitUntil( () => Level.all.Count > 0 );
            LevelProfile.main = Level.all[1];
            // Yielding the coroutine started on the field assistant resumes here only after
            // StartLevelRoutine finishes, so the camera reset and routine stops happen once the
            // board exists.
            yield return FieldAssistant.main.StartCoroutine( "StartLevelRoutine" );
            GameCamera.main.transform.position = UnityEngine.Vector3.zero;
            GameCamera.cam.orthographicSize = 1.78f;

            // Stopping these by name ends hint, shuffle, solution search and illness routines for
            // the demo board.
            SessionAssistant.main.StopCoroutine( "ShowingHintRoutine" );
            SessionAssistant.main.StopCoroutine( "ShuffleRoutine" );
            SessionAssistant.main.StopCoroutine( "FindingSolutionsRoutine" );
            SessionAssistant.main.StopCoroutine( "IllnessRoutine" );
        }

        public IntroductionDlg() {
            // Each new instance overwrites the static reference, so the most recently constructed
            // dialog is the one returned.
            Instance = this;
        }

        public static IntroductionDlg Instance {
            get { return _Instance; }
            set { _Instance = value; }
        }
    }
}
