/*
 * ECS component that repeatedly shows power-ups on the field at IntroductionDlg.pos1 and pos2. On
 * each pass bomb1 is placed at pos1. If bomb2 is empty, the chip at pos1 is then destroyed
 * directly. Otherwise bomb2 is placed at pos2 and a hand animation plays the move from pos1 to
 * pos2. Each step waits on SessionAssistant.main.CanIWait, and bomb1 and bomb2 follow the same
 * field, observable and SetProperty pattern as FeedPetButton.
 */
namespace GAME {
    using UnityEngine;
    using UI = UnityEngine.UI;
    using uFrame.ECS;
    using uFrame.Attributes;
    using uFrame.Kernel;
    using UniRx;
    using Berry.Utils;
    using DG.Tweening;
    using System.Collections;
    using uFrame.IOC;
    using uFrame.Serialization;

    [uFrameIdentifier("65505ea7-1403-4844-acec-786a2f4cc174")]
    
        [ComponentId(64)]
    public class TestField : uFrame.ECS.EcsComponent {
        [SerializeField]
        private string _bomb2;
        
        [SerializeField]
        private string _bomb1;

        /// <summary>
        /// The loop has no exit, so it runs until the coroutine is stopped, and each pass starts
        /// again with bomb1 at pos1.
        /// </summary>
        private IEnumerator ShowBombCoroutine() {
            while (true)
            {
                yield return StartCoroutine(Berry.Utils.Utils.WaitFor(SessionAssistant.main.CanIWait, 0.5f));
                FieldAssistant.main.AddPowerup(IntroductionDlg.pos1, bomb1, new System.Random());
                if(string.IsNullOrEmpty(bomb2))
                {
                    yield return StartCoroutine(Berry.Utils.Utils.WaitFor(SessionAssistant.main.CanIWait, 0.5f));
                    // EventCounter is called first, and the chip's jamType is set from its slot
                    // before DestroyChip is called.
                    SessionAssistant.main.EventCounter();
                    var chip = Slot.GetSlot(IntroductionDlg.pos1).chip;
                    chip.jamType = Jam.GetType(chip.slot);
                    chip.DestroyChip();
                }
                else
                {
                    FieldAssistant.main.AddPowerup(IntroductionDlg.pos2, bomb2, new System.Random());
                    yield return StartCoroutine(Berry.Utils.Utils.WaitFor(SessionAssistant.main.CanIWait, 0.5f));
                    var mv = new SessionAssistant.Move();
                    mv.from = IntroductionDlg.pos1;
                    mv.to = IntroductionDlg.pos2;
                    var hand = ContentAssistant.main.GetItem<TedsHand>("TedsHand");
                    // The hand is parented to Slot.folder before it plays, and the next pass waits
                    // for the hand's PlayRoutine to finish.
                    hand.transform.SetParent(Slot.folder);
                    yield return hand.StartCoroutine(hand.PlayRoutine(mv));
                }
            }
        }

        public override int ComponentId {
            get { return 64;}
                
        }
        
        /// <summary>
        /// The subjects are created on first read of their observable property, and the setters
        /// pass these fields as they are.
        /// </summary>
        private Subject<PropertyChangedEvent<string>> _bomb2Observable;
    
        private PropertyChangedEvent<string> _bomb2Event;
    
        private Subject<PropertyChangedEvent<string>> _bomb1Observable;
    
        private PropertyChangedEvent<string> _bomb1Event;
    
    #region Public Properties
                
            public System.IObservable<PropertyChangedEvent<string>> bomb2Observable {
                get
                {
                    return _bomb2Observable ?? (_bomb2Observable = new Subject<PropertyChangedEvent<string>>());
                }
            }
            
            public System.IObservable<PropertyChangedEvent<string>> bomb1Observable {
                get
                {
                    return _bomb1Observable ?? (_bomb1Observable = new Subject<PropertyChangedEvent<string>>());
                }
            }
            
        
            public string bomb2 {
                get
                {
                    return _bomb2;
                }
                set
                {
                    Setbomb2(value);
                }
            }
        
            public string bomb1 {
                get
                {
                    return _bomb1;
                }
                set
                {
                    Setbomb1(value);
                }
            }
        
    #endregion
    
    #region Property Setters
    
        
             public virtual void Setbomb2(string value)
             {
             SetProperty(ref _bomb2, value, ref _bomb2Event, _bomb2Observable);
             }   
        
             public virtual void Setbomb1(string value)
             {
             SetProperty(ref _bomb1, value, ref _bomb1Event, _bomb1Observable);
             }   
        
    #endregion
    
    #region ECAS
    #endregion

    #region State Machine


    #endregion

    
    }
}
