/*
 * An ECS component that holds a room level and a text label, and fills the label with the coin
 * range allowed for that level. The range comes from the CONST.MIN_WEIGHT and CONST.MAX_WEIGHT
 * tables, indexed by the level's integer value. Both properties route writes through SetProperty
 * with a cached event and a subject that is created the first time it is read, so listeners see
 * changes made through the setters.
 */
using UnityEngine;
using UnityEngine.UI;
using uFrame.Attributes;
using uFrame.ECS;
using uFrame.Kernel;
using uFrame.Kernel.Serialization;
using Bindings = uFrame.IOC.Bindings;


namespace GAME
{
    [ComponentId(46)]
    [uFrameIdentifier("f6c545be-9fbb-4d80-a464-fa550ec06a2c")]
    public class FightLevelButton : EcsComponent
    {
        [SerializeField]
        private RoomLevel _level;

        [SerializeField]
        private Text _weightText;

        private UniRx.Subject<PropertyChangedEvent<RoomLevel>> _levelObservable;
        private PropertyChangedEvent<RoomLevel> _levelEvent;
        private UniRx.Subject<PropertyChangedEvent<Text>> _weightTextObservable;
        private PropertyChangedEvent<Text> _weightTextEvent;

        [ContextMenu("show_weight")]
        public void ShowWeight() {
            // With no label assigned the call does nothing, so it is harmless on buttons that only
            // carry a level.
            if( weightText == null ) return;
            var min = CONST.MIN_WEIGHT[(int)level];
            var max = CONST.MAX_WEIGHT[( int )level];
            // An upper bound of int.MaxValue is shown as dashes, so min 500 with max int.MaxValue
            // reads "500 ~ -----", while min 500 with max 2000 reads "500 ~ 2000".
            weightText.text = min + " ~ " + ( max < int.MaxValue ? max.ToString() : "-----" );
        }

        public override int ComponentId {
            get { return 46; }
        }

        public System.IObservable<PropertyChangedEvent<RoomLevel>> levelObservable {
            // The subject is created on first read, and the setters pass the backing field, so it
            // stays null until this getter has run at least once.
            get { return _levelObservable ?? ( _levelObservable = new UniRx.Subject<PropertyChangedEvent<RoomLevel>>() ); }
        }

        public System.IObservable<PropertyChangedEvent<Text>> weightTextObservable {
            get { return _weightTextObservable ?? ( _weightTextObservable = new UniRx.Subject<PropertyChangedEvent<Text>>() ); }
        }

        public RoomLevel level {
            get { return _level; }
            set { Setlevel( value ); }
        }

        public Text weightText {
            get { return _weightText; }
            set { SetweightText( value ); }
        }

        public virtual void Setlevel( RoomLevel value ) {
            SetProperty( ref _level, value, ref _levelEvent, _levelObservable );
        }

        public virtual void SetweightText( Text value ) {
            SetProperty( ref _weightText, value, ref _weightTextEvent, _weightTextObservable );
        }
    }
}
