/*
 * Keeps two inspector lists of scene names, one to close and one to open, on an ECS component with
 * id 111. Each list is exposed as a cached reactive collection.
 */
using UnityEngine;
using UniRx;
using GAME;
using uFrame.Attributes;
using uFrame.Kernel;
using uFrame.MVVM;
using uFrame.MVVM.Services;
using uFrame.ECS;
using uFrame.IOC;
using uFrame.Serialization;

namespace GAME
{
    [ComponentId(111)]
    [uFrameIdentifier("5B174B72-6179-4A99-90AC-31D584DCF12E")]
    public class SwitchSceneButton : EcsComponent
    {
        /// <summary>
        /// Scene names are kept as plain strings. Nothing here checks that they name real scenes.
        /// </summary>
        [SerializeField]
        private string[] _closeScenes;
        private ReactiveCollection<string> _closeScenesReactive;
        [SerializeField]
        private string[] _openScenes;
        private ReactiveCollection<string> _openScenesReactive;
        
        public override int ComponentId
        {
        	get { return 111; }
        }
        
        #region Properties
        public ReactiveCollection<string> closeScenes
        {
            get
            {
                // A null array becomes an empty one. The collection built on the first read is
                // cached and returned after that.
                return _closeScenesReactive ?? (_closeScenesReactive = new ReactiveCollection<string>(_closeScenes ?? new string[0]));
            }
        }
        
        public ReactiveCollection<string> openScenes
        {
            get
            {
                return _openScenesReactive ?? (_openScenesReactive = new ReactiveCollection<string>(_openScenes ?? new string[0]));
            }
        }
        #endregion
    }
    
}
