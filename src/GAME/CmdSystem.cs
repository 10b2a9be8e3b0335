/*
 * Writes custom network commands. SendCmd opens a packet of the given type, builds the command
 * from the factory, passes the packet writer to Invoke with the method name "Write", and closes
 * the send.
 */
using uFrame.ECS;
using uFrame.Attributes;
using System;
using System.IO;
using TNet;

namespace GAME
{
    [uFrameIdentifier("76b7a8be-8779-47b9-96ae-b582059419a6"), uFrameForceRebuild(7)]
    public class CmdSystem : CmdSystemBase
    {
        private static CmdSystem _Instance;

        public static void SendCmd(CustomPacketEnum packet, Func<object> func)
        {
            BinaryWriter writer = TNetSystem.BeginSend(packet);
            // The factory runs only between BeginSend and EndSend, so command fields such as
            // scores are read at send time, not when the lambda was created.
            func().Invoke("Write", writer);
            TNetSystem.EndSend();
        }

        public CmdSystem()
        {
            CmdSystem.Instance = this;
        }

        public static CmdSystem Instance
        {
            get
            {
                return _Instance;
            }
            set
            {
                _Instance = value;
            }
        }
    }

}
