/*
 * Keeps two inspector lists of GameObjects, one to show and one to hide, on an ECS component with
 * id 22. Each list is exposed as a cached reactive collection.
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
    [ComponentId(22)]
    [uFrameIdentifier("5B1ED84E-3775-4F10-9DC9-2C5827475188")]
    public class SwitchObjectButton : EcsComponent
    {
        /// <summary>
        /// This is the serialized source for showObjects. It has no Set method or change subject.
        /// </summary>
        [SerializeField]
        private GameObject[] _showObjects;
        private ReactiveCollection<GameObject> _showObjectsReactive;
        [SerializeField]
        private GameObject[] _hideObjects;
        private ReactiveCollection<GameObject> _hideObjectsReactive;
        
        public override int ComponentId
        {
        	get { return 22; }
        }
        
        #region Properties
        public ReactiveCollection<GameObject> showObjects
        {
            get
            {
                // The collection is built on the first read. A null array becomes an empty array,
                // and the result is cached for later reads.
                return _showObjectsReactive ?? (_showObjectsReactive = new ReactiveCollection<GameObject>(_showObjects ?? new GameObject[0]));
            }
        }
        
        public ReactiveCollection<GameObject> hideObjects
        {
            get
            {
                return _hideObjectsReactive ?? (_hideObjectsReactive = new ReactiveCollection<GameObject>(_hideObjects ?? new GameObject[0]));
            }
        }
        #endregion
        
    }
    
}
