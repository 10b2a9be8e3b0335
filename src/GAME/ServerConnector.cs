/*
 * Holds two server endpoints, a main address and port and a separate test address and port, as ECS
 * component data. All four values are serialized for the inspector. Each one is exposed through a
 * property whose setter calls a virtual Set method. That method passes the backing field, a cached
 * event object and a subject to SetProperty. Each subject is created only when its observable
 * property is first read.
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
using DG.Tweening;
using UnityEngine.UI;

namespace GAME
{
    /// <summary>
    /// The id 15 in this attribute is the same value that ComponentId returns.
    /// </summary>
    [ComponentId(15)]
    [uFrameIdentifier("0BD28512-45FB-43BC-81F4-0AB9C7A078DA")]
    public class ServerConnector : EcsComponent
    {
        /// <summary>
        /// The address is a string and the port is a separate int, so the two are stored and set
        /// independently. Setting one does not touch the other.
        /// </summary>
        [SerializeField]
        private string _address;
        [SerializeField]
        private int _port;
        /// <summary>
        /// The test pair sits beside the main pair with its own fields and subjects. Nothing in
        /// this class chooses between the two pairs.
        /// </summary>
        [SerializeField]
        private string _testAddress;
        [SerializeField]
        private int _testPort;
        
        public override int ComponentId
        {
        	get { return 15; }
        }
        
        #region Properties
        /// <summary>
        /// There are four subject and event pairs, one for each endpoint value. Each subject stays
        /// null until its observable property is read.
        /// </summary>
        private Subject<PropertyChangedEvent<string>> _addressObservable;
        private PropertyChangedEvent<string> _addressEvent;
        private Subject<PropertyChangedEvent<int>> _portObservable;
        private PropertyChangedEvent<int> _portEvent;
        private Subject<PropertyChangedEvent<string>> _testAddressObservable;
        private PropertyChangedEvent<string> _testAddressEvent;
        private Subject<PropertyChangedEvent<int>> _testPortObservable;
        private PropertyChangedEvent<int> _testPortEvent;
        public IObservable<PropertyChangedEvent<string>> addressObservable
        {
            get { return _addressObservable ?? (_addressObservable = new Subject<PropertyChangedEvent<string>>()); }
        }
        
        public IObservable<PropertyChangedEvent<int>> portObservable
        {
            get { return _portObservable ?? (_portObservable = new Subject<PropertyChangedEvent<int>>()); }
        }
        
        public IObservable<PropertyChangedEvent<string>> testAddressObservable
        {
            get { return _testAddressObservable ?? (_testAddressObservable = new Subject<PropertyChangedEvent<string>>()); }
        }
        
        public IObservable<PropertyChangedEvent<int>> testPortObservable
        {
            get { return _testPortObservable ?? (_testPortObservable = new Subject<PropertyChangedEvent<int>>()); }
        }
        public string address
        {
            get { return _address; }
            set { Setaddress(value); }
        }
        
        public int port
        {
            get { return _port; }
            // Port writes go through the virtual Setport. No range check is made here, so any int
            // is accepted.
            set { Setport(value); }
        }
        
        public string testAddress
        {
            get { return _testAddress; }
            set { SettestAddress(value); }
        }
        
        public int testPort
        {
            get { return _testPort; }
            set { SettestPort(value); }
        }
        #endregion
        
        public virtual void Setaddress(string value)
        {
        	    // Passes the raw subject field, so this call never creates the address subject.
        	    SetProperty(ref _address, value, ref _addressEvent, _addressObservable);
        }
        
        public virtual void Setport(int value)
        {
        	    SetProperty(ref _port, value, ref _portEvent, _portObservable);
        }
        
        public virtual void SettestAddress(string value)
        {
        	    SetProperty(ref _testAddress, value, ref _testAddressEvent, _testAddressObservable);
        }
        
        /// <summary>
        /// The test port follows the same pattern. Its subject is null until testPortObservable has
        /// been read.
        /// </summary>
        public virtual void SettestPort(int value)
        {
        	    SetProperty(ref _testPort, value, ref _testPortEvent, _testPortObservable);
        }
    }
    
}
