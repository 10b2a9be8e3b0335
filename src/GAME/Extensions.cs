using System;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace GAME
{
    /// <summary>
    /// Helpers the game calls on its systems, components and values.
    /// </summary>
    public static class GameExtensions
    {
        /// <summary>
        /// Unloads closeScene, then loads openScene additively, through the kernel's scene service. ""
        /// names no scene.
        /// </summary>
        public static void SwitchScene(this uFrame.ECS.EcsSystem system, string closeScene, string openScene)
        {
            var service = system.GetComponentInParent<uFrame.Kernel.SceneManagementService>();
            if (!string.IsNullOrEmpty(closeScene)) service.UnloadScene(closeScene);
            if (!string.IsNullOrEmpty(openScene)) service.LoadScene(openScene);
        }

        /// <summary>
        /// Delivers the events the event bus held back because they were published off the main thread.
        /// </summary>
        public static void ExecPublish(this uFrame.Kernel.uFrameComponent component)
        {
            uFrame.Kernel.uFrameKernel.EventAggregator.ExecPublish();
        }

        public static TNet.TNObject GetTNO(this UnityEngine.Component component)
        {
            return component.GetComponent<TNet.TNObject>();
        }

        /// <summary>
        /// Enables or disables the entity's T, adding it when missing, and returns it.
        /// </summary>
        public static T SwitchComponent<T>(this UnityEngine.Component component, bool enable) where T : UnityEngine.Behaviour
        {
            var c = component.GetComponent<T>() ?? component.gameObject.AddComponent<T>();
            c.enabled = enable;
            return c;
        }

        public static void MulVolume(this UnityEngine.AudioClip clip, float volume)
        {
            var samples = new float[clip.samples * clip.channels];
            clip.GetData(samples, 0);
            for (int i = 0; i < samples.Length; i++) samples[i] *= volume;
            clip.SetData(samples, 0);
        }

        /// <summary>
        /// Reads the int as unix seconds.
        /// </summary>
        public static DateTime ToDateTime(this int unixSeconds)
        {
            return DateTimeOffset.FromUnixTimeSeconds(unixSeconds).LocalDateTime;
        }
    }

    public static class gf
    {
        /// <summary>
        /// The MD5 of the string's UTF-8 bytes, as 32 lower-case hex digits.
        /// </summary>
        public static string GetMD5(string s)
        {
            return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(s))).ToLowerInvariant();
        }

        public static object GetFieldValue(object obj, string field)
        {
            return Field(obj, field).GetValue(obj);
        }

        public static void SetFieldValue(object obj, string field, object value)
        {
            Field(obj, field).SetValue(obj, value);
        }

        private static FieldInfo Field(object obj, string field)
        {
            return obj.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        }
    }

    /// <summary>
    /// gzip; strings travel as the base64 of the gzip of their UTF-8 bytes.
    /// </summary>
    public static class Compression
    {
        public static byte[] Compress(byte[] data)
        {
            var output = new System.IO.MemoryStream();
            using (var gzip = new System.IO.Compression.GZipStream(output, System.IO.Compression.CompressionLevel.Optimal))
            {
                gzip.Write(data, 0, data.Length);
            }
            return output.ToArray();
        }

        public static byte[] Decompress(byte[] data)
        {
            var output = new System.IO.MemoryStream();
            using (var gzip = new System.IO.Compression.GZipStream(new System.IO.MemoryStream(data), System.IO.Compression.CompressionMode.Decompress))
            {
                gzip.CopyTo(output);
            }
            return output.ToArray();
        }

        public static string CompressString(string s)
        {
            return Convert.ToBase64String(Compress(Encoding.UTF8.GetBytes(s ?? "")));
        }

        public static string DecompressString(string s)
        {
            return Encoding.UTF8.GetString(Decompress(Convert.FromBase64String(s)));
        }
    }
}
