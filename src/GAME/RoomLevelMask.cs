/*
 * Stores a room level and a comparer value on an ECS component. Each value has a serialized field,
 * a property that writes through a virtual Set method, and a subject for its change events that is
 * created on first read.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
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
    /// <summary>
    /// The number 51 here matches the ComponentId override below.
    /// </summary>
    [ComponentId(51)]
    [uFrameIdentifier("EA546830-6ECE-42CB-B37C-2C24F829A1CE")]
    public class RoomLevelMask : EcsComponent
    {
        [SerializeField]
        private RoomLevel _level;
        /// <summary>
        /// This Comparer field is serialized and edited in the inspector like level. Inspector
        /// edits bypass Setcomparer.
        /// </summary>
        [SerializeField]
        private Comparer _comparer;
        
        public override int ComponentId
        {
        	get { return 51; }
        }
        
        #region Properties
        private Subject<PropertyChangedEvent<RoomLevel>> _levelObservable;
        private PropertyChangedEvent<RoomLevel> _levelEvent;
        private Subject<PropertyChangedEvent<Comparer>> _comparerObservable;
        private PropertyChangedEvent<Comparer> _comparerEvent;
        public IObservable<PropertyChangedEvent<RoomLevel>> levelObservable
        {
            get { return _levelObservable ?? (_levelObservable = new Subject<PropertyChangedEvent<RoomLevel>>()); }
        }
        
        public IObservable<PropertyChangedEvent<Comparer>> comparerObservable
        {
            get { return _comparerObservable ?? (_comparerObservable = new Subject<PropertyChangedEvent<Comparer>>()); }
        }
        /// <summary>
        /// Assignments call the virtual Setlevel, so overrides affect this setter too.
        /// </summary>
        public RoomLevel level
        {
            get { return _level; }
            set { Setlevel(value); }
        }
        
        public Comparer comparer
        {
            get { return _comparer; }
            set { Setcomparer(value); }
        }
        #endregion
        
        public virtual void Setlevel(RoomLevel value)
        {
        	    SetProperty(ref _level, value, ref _levelEvent, _levelObservable);
        }
        
        public virtual void Setcomparer(Comparer value)
        {
        	    // Passes _comparerObservable as it stands. That field is null until
        	    // comparerObservable is first read.
        	    SetProperty(ref _comparer, value, ref _comparerEvent, _comparerObservable);
        }
    }
    
}
