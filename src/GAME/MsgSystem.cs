using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using Invert.Core;
using Invert.Common;
using uFrame.Attributes;
using uFrame.MVVM;
using uFrame.MVVM.Bindings;
using uFrame.MVVM.Services;
using uFrame.MVVM.ViewModels;
using UnityEngine;

namespace GAME {
    /// <summary>
    /// Serivce:
    ///             MsgSystem
    /// Intent: 
    ///             Services are responsible for performing a specific task or workflow. They should remain as isolated as possible.  
    ///             
    /// Constraints:
    ///             1. Extends from ISignalHandler
    ///             2. Constructor is only called once, when the ApplicationController.LoadServices.
    ///             3. Signal event handlers *should* return an IEnumerable, to enable timesplicing and avoiding lock contention.
    ///             4. Can create subscriptions which are any existing signal
    ///             
    /// Knows About:
    ///             1. Signals, use the ISignalBus interface
    ///             3. Controllers are automatically subscribed to their corresponding event.
    /// 
    /// Created On: 2/3/2017 10:00:11 PM
    /// </summary>
    [uFrameIdentifier("3ee9a9dd-e218-44bc-80fd-c174bcf5768d")]
    public class MsgSystem : MsgSystemBase {
        private static MsgSystem _Instance;

        public override void Loaded ()
        {
            base.Loaded ();
            // Routes every packet enum value from CheckVersionMsg up to, but not including, 158
            // through OnPacket.
            for (CustomPacketEnum i = CustomPacketEnum.CheckVersionMsg; (int)i < 158; ++i)
                TNetSystem.SetPacketHandler (i, OnPacket);
        }
        /// <summary>
        /// The packet's enum name is used as a class name. The class GAME.&lt;name&gt; is created,
        /// filled through its Read(BinaryReader) method, and published. It needs a public
        /// parameterless constructor, and Type.GetType without an assembly name only finds it in
        /// this assembly or mscorlib. Packets with no such class are dropped after logging.
        /// </summary>
        public void OnPacket(TNet.Packet response, System.IO.BinaryReader reader, System.Net.IPEndPoint source)
        {
            Debug.LogFormat("[Recv] {0}", (CustomPacketEnum)response);
            var packetType = System.Type.GetType("GAME." + (CustomPacketEnum)response);
            if (packetType == null) return;
            var packet = Activator.CreateInstance(packetType);
            if (packet == null) return;
            TNet.TypeExtensions.Invoke(packet, "Read", new object[]{reader});
            Publish(packet);
        }
        public static MsgSystem Instance
        {
            get { return _Instance; }
            set { _Instance = value; }
        }
        public MsgSystem() {
            Instance = this;
        }
    }
}
