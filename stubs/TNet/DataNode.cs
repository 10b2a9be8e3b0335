// Stand-in for TNet's data tree and serialization (small working replacement): a DataNode tree
// written in a binary form of this replacement's own, and the tagged values RFC arguments are sent
// with.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;

namespace TNet
{
    public class DataNode
    {
        public string name;
        public object value;
        public List<DataNode> children = new List<DataNode>();

        public DataNode AddChild(string name, object value)
        {
            var child = new DataNode { name = name, value = value };
            children.Add(child);
            return child;
        }

        public DataNode GetChild(string name, bool createIfMissing = false)
        {
            var child = children.FirstOrDefault(c => c.name == name);
            return child ?? (createIfMissing ? AddChild(name, null) : null);
        }

        public T GetChild<T>(string name)
        {
            var child = GetChild(name);
            return child != null && child.value is T t ? t : default(T);
        }

        public void Write(BinaryWriter writer, bool binary)
        {
            writer.Write(name ?? "");
            Serialization.WriteObject(writer, value);
            writer.Write(children.Count);
            foreach (var child in children) child.Write(writer, binary);
        }

        public static DataNode Read(byte[] data)
        {
            return new BinaryReader(new MemoryStream(data)).ReadDataNode();
        }
    }

    public static class Serialization
    {
        public static void Write(this BinaryWriter writer, DataNode node) { node.Write(writer, true); }

        public static DataNode ReadDataNode(this BinaryReader reader)
        {
            var node = new DataNode { name = reader.ReadString(), value = ReadObject(reader) };
            int count = reader.ReadInt32();
            for (int i = 0; i < count; i++) node.children.Add(reader.ReadDataNode());
            return node;
        }

        public static void WriteObject(BinaryWriter w, object o)
        {
            switch (o)
            {
                case null: w.Write((byte)0); break;
                case int v: w.Write((byte)1); w.Write(v); break;
                case float v: w.Write((byte)2); w.Write(v); break;
                case bool v: w.Write((byte)3); w.Write(v); break;
                case string v: w.Write((byte)4); w.Write(v); break;
                case int[] v: w.Write((byte)5); w.Write(v.Length); foreach (var x in v) w.Write(x); break;
                case byte[] v: w.Write((byte)6); w.Write(v.Length); w.Write(v); break;
                case UnityEngine.Vector2 v: w.Write((byte)7); w.Write(v.x); w.Write(v.y); break;
                case long v: w.Write((byte)8); w.Write(v); break;
                case double v: w.Write((byte)9); w.Write(v); break;
                // Values of any type other than the ten above throw here, whereas TNet's own
                // serializer also writes further types, Vector3 and Color among them.
                default: throw new NotSupportedException("Can't serialize " + o.GetType());
            }
        }

        public static object ReadObject(BinaryReader r)
        {
            switch (r.ReadByte())
            {
                case 0: return null;
                case 1: return r.ReadInt32();
                case 2: return r.ReadSingle();
                case 3: return r.ReadBoolean();
                case 4: return r.ReadString();
                case 5: return Enumerable.Range(0, r.ReadInt32()).Select(_ => r.ReadInt32()).ToArray();
                case 6: return r.ReadBytes(r.ReadInt32());
                case 7: return new UnityEngine.Vector2(r.ReadSingle(), r.ReadSingle());
                case 8: return r.ReadInt64();
                case 9: return r.ReadDouble();
                default: throw new InvalidDataException("Unknown value tag");
            }
        }
    }

    public static class Tools
    {
        /// <summary>"host:port"; the host may be a name or an address.</summary>
        public static IPEndPoint ResolveEndPoint(string address)
        {
            int colon = address.LastIndexOf(':');
            var host = address.Substring(0, colon);
            var ip = IPAddress.TryParse(host, out var parsed) ? parsed : Dns.GetHostAddresses(host).First();
            return new IPEndPoint(ip, int.Parse(address.Substring(colon + 1)));
        }
    }

    public static class TypeExtensions
    {
        /// <summary>Calls the instance method of that name and parameter count; null when there is none.</summary>
        public static object Invoke(this object obj, string methodName, params object[] parameters)
        {
            var m = obj.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(x => x.Name == methodName && x.GetParameters().Length == parameters.Length);
            return m?.Invoke(obj, parameters);
        }
    }
}
