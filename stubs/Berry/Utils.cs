// Stand-in for Berry.Utils, the match-3 kit's helpers (small working replacement): board
// coordinates and waits that run on unscaled time, so they finish while the game is paused.
using System;
using System.Collections;
using UnityEngine;

namespace Berry.Utils.Extensions { }

namespace Berry.Utils
{
    public struct int2 : IEquatable<int2>
    {
        public int x;
        public int y;
        public int2(int x, int y) { this.x = x; this.y = y; }
        public bool Equals(int2 other) { return x == other.x && y == other.y; }
        public override bool Equals(object obj) { return obj is int2 o && Equals(o); }
        public override int GetHashCode() { return x * 1000 + y; }
        public static bool operator ==(int2 a, int2 b) { return a.Equals(b); }
        public static bool operator !=(int2 a, int2 b) { return !a.Equals(b); }
        public override string ToString() { return "(" + x + ", " + y + ")"; }
    }

    public static class Utils
    {
        /// <summary>Checks the condition every delay seconds of unscaled time until it holds.</summary>
        public static IEnumerator WaitFor(Func<bool> condition, float delay = 0f)
        {
            while (!condition())
            {
                float until = Time.unscaledTime + delay;
                do yield return null; while (Time.unscaledTime < until);
            }
        }

        public static IEnumerator WaitForSeconds(float seconds)
        {
            float until = Time.unscaledTime + seconds;
            while (Time.unscaledTime < until) yield return null;
        }
    }
}
