// Stands in for the Unity engine: its value types, time, keyboard and application.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z = 0)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 down => new Vector3(0, -1);
        public static Vector3 left => new Vector3(-1, 0);
        public static Vector3 right => new Vector3(1, 0);

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => new Vector3(Mathf.Lerp(a.x, b.x, t), Mathf.Lerp(a.y, b.y, t), Mathf.Lerp(a.z, b.z, t));

        public static Vector3 operator *(Vector3 v, float k) => new Vector3(v.x * k, v.y * k, v.z * k);

        internal Vector3 Plus(Vector3 v, float k) => new Vector3(x + v.x * k, y + v.y * k, z + v.z * k);
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);

        public static float Abs(float f) => Math.Abs(f);
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at 0.02 for every frame; Unity's measures the last frame's real duration.
        /// </summary>
        public static float deltaTime => 0.02f;
        internal static float time;
    }

    public enum KeyCode
    {
        None, W, A, D, E, Alpha1, Alpha2, Alpha3
    }

    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();

        // The host's side: these keys are held from the next frame on, all others are let go.
        public static void Hold(params KeyCode[] keys)
        {
            down = new HashSet<KeyCode>(keys.Except(held));
            held = new HashSet<KeyCode>(keys);
        }

        public static bool GetKey(KeyCode key) => held.Contains(key);

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        internal static void EndFrame() => down.Clear();
    }

    public static class Application
    {
        public static bool quitRequested;

        /// <summary>
        /// Only sets the flag that Host's loop checks; Unity's closes the player.
        /// </summary>
        public static void Quit() => quitRequested = true;
    }
}
