/*
 * Holds a single scene name on an ECS component. The name can be set in the inspector or through a
 * property that calls SetsceneName, which forwards the field, a cached event and a lazily made
 * subject to SetProperty.
 */
using System;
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
    [ComponentId(1)]
    [uFrameIdentifier("3F84116F-F429-4B27-BE3F-370F585A9933")]
    public class SceneLoader : EcsComponent
    {
        /// <summary>
        /// This is a plain string that the inspector fills. It is null or empty until it is
        /// configured.
        /// </summary>
        [SerializeField]
        private string _sceneName;
        
        public override int ComponentId
        {
        	get { return 1; }
        }
        
        #region Properties
        private Subject<PropertyChangedEvent<string>> _sceneNameObservable;
        private PropertyChangedEvent<string> _sceneNameEvent;
        public IObservable<PropertyChangedEvent<string>> sceneNameObservable
        {
            get { return _sceneNameObservable ?? (_sceneNameObservable = new Subject<PropertyChangedEvent<string>>()); }
        }
        public string sceneName
        {
            get { return _sceneName; }
            set { SetsceneName(value); }
        }
        #endregion
        
        public virtual void SetsceneName(string value)
        {
        	    // Passes the subject field, not sceneNameObservable, so the subject exists only
        	    // after that property has been read.
        	    SetProperty(ref _sceneName, value, ref _sceneNameEvent, _sceneNameObservable);
        }
    }
    
}
