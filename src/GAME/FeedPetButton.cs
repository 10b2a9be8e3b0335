/*
 * ECS component for one food option. index selects an entry in CONST.FEED_VALUE and
 * CONST.FEED_COST, and ShowPrice writes that entry into the value text and the ImageNumber price.
 * Each of the three fields has a lazily created observable and a setter that routes through
 * SetProperty with the field's event and subject, so changes made through the properties can be
 * watched. The price shown here is the number FeedDlg compares with the coin balance before
 * feeding.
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
    using uFrame.IOC;
    using uFrame.Serialization;

    [uFrameIdentifier("46b9b195-4eb4-4760-b407-dd09612032f0")]
    
        [ComponentId(39)]
    public class FeedPetButton : EcsComponent {
        [SerializeField]
        private int _index;
        
        [SerializeField]
        private UI.Text _foodValue;

        [SerializeField]
        private ImageNumber _foodPrice;

        /// <summary>
        /// index must be a valid position in both FEED_VALUE and FEED_COST. For example, index 1
        /// shows "+" followed by FEED_VALUE[1] and a price of FEED_COST[1]. DoLayout runs after
        /// number is set so the digits are laid out for the new value. The ContextMenu attribute
        /// also lets this run from the inspector.
        /// </summary>
        [ContextMenu("show_price")]
        public void ShowPrice()
        {
               foodValue.text = "+" + CONST.FEED_VALUE[index];
               foodPrice.number = CONST.FEED_COST[index];
               foodPrice.DoLayout();
        }

    #region Statics
    #endregion    
    #region Enum Members
    #endregion
        /// <summary>
        /// These subjects stay null until the matching observable property is first read, and the
        /// setters pass the fields as they are.
        /// </summary>
        private Subject<PropertyChangedEvent<int>> _indexObservable;
    
        private PropertyChangedEvent<int> _indexEvent;
    
        private Subject<PropertyChangedEvent<UI.Text>> _foodValueObservable;
    
        private PropertyChangedEvent<UI.Text> _foodValueEvent;
    
        private Subject<PropertyChangedEvent<ImageNumber>> _foodPriceObservable;
    
        private PropertyChangedEvent<ImageNumber> _foodPriceEvent;
    
    #region Public Properties
        
             /// <summary>
             /// Matches the ComponentId attribute on the class.
             /// </summary>
             public override int ComponentId {
                get { return 39;}
                
             }
             
        
            public System.IObservable<PropertyChangedEvent<int>> indexObservable {
                get
                {
                    return _indexObservable ?? (_indexObservable = new Subject<PropertyChangedEvent<int>>());
                }
            }
            
        
            public System.IObservable<PropertyChangedEvent<UI.Text>> foodValueObservable {
                get
                {
                    return _foodValueObservable ?? (_foodValueObservable = new Subject<PropertyChangedEvent<UI.Text>>());
                }
            }
            
        
            public System.IObservable<PropertyChangedEvent<ImageNumber>> foodPriceObservable {
                get
                {
                    return _foodPriceObservable ?? (_foodPriceObservable = new Subject<PropertyChangedEvent<ImageNumber>>());
                }
            }
            
        
            /// <summary>
            /// Unity serialization writes _index directly and skips Setindex, so only assignments
            /// through this property go through SetProperty.
            /// </summary>
            public int index {
                get
                {
                    return _index;
                }
                set
                {
                    Setindex(value);
                }
            }
        
            public UI.Text foodValue {
                get
                {
                    return _foodValue;
                }
                set
                {
                    SetfoodValue(value);
                }
            }
        
            public ImageNumber foodPrice {
                get
                {
                    return _foodPrice;
                }
                set
                {
                    SetfoodPrice(value);
                }
            }
        
    #endregion
    
    #region Property Setters
    
        
             public virtual void Setindex(int value)
             {
             SetProperty(ref _index, value, ref _indexEvent, _indexObservable);
             }   
        
             public virtual void SetfoodValue(UI.Text value)
             {
             SetProperty(ref _foodValue, value, ref _foodValueEvent, _foodValueObservable);
             }   
        
             public virtual void SetfoodPrice(ImageNumber value)
             {
             SetProperty(ref _foodPrice, value, ref _foodPriceEvent, _foodPriceObservable);
             }   
        
    #endregion
    
    #region ECAS
    #endregion

    #region State Machine


    #endregion

    
    }
}
