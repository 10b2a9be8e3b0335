// Stand-in for the WavUtility helper (small working replacement): an AudioClip's samples to and
// from the bytes of a 16-bit PCM WAV file.
using System;
using System.IO;
using System.Text;
using UnityEngine;

public static class WavUtility
{
    public static byte[] FromAudioClip(AudioClip clip)
    {
        var samples = new float[clip.samples * clip.channels];
        clip.GetData(samples, 0);
        var stream = new MemoryStream();
        var w = new BinaryWriter(stream);
        w.Write(Encoding.ASCII.GetBytes("RIFF"));
        w.Write(36 + samples.Length * 2);
        w.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
        w.Write(16);
        w.Write((short)1);
        w.Write((short)clip.channels);
        w.Write(clip.frequency);
        w.Write(clip.frequency * clip.channels * 2);
        w.Write((short)(clip.channels * 2));
        w.Write((short)16);
        w.Write(Encoding.ASCII.GetBytes("data"));
        w.Write(samples.Length * 2);
        foreach (var s in samples) w.Write((short)(Math.Max(-1f, Math.Min(1f, s)) * short.MaxValue));
        return stream.ToArray();
    }

    public static AudioClip ToAudioClip(byte[] data)
    {
        var r = new BinaryReader(new MemoryStream(data));
        r.ReadBytes(22);
        int channels = r.ReadInt16();
        int frequency = r.ReadInt32();
        r.ReadBytes(12);
        int count = r.ReadInt32() / 2;
        var samples = new float[count];
        for (int i = 0; i < count; i++) samples[i] = r.ReadInt16() / (float)short.MaxValue;
        var clip = AudioClip.Create("wav", count / channels, channels, frequency, false);
        clip.SetData(samples, 0);
        return clip;
    }
}
