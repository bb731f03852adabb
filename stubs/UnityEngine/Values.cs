// Stand-in for the Unity engine (not the real one): the value types and maths that the game's
// scripts use.
using System;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
        /// <summary>
        /// Only an exact zero length gives zero here, whereas Unity's normalized also gives zero
        /// for any length up to a small epsilon.
        /// </summary>
        public Vector3 normalized { get { float m = magnitude; return m > 0 ? this * (1 / m) : zero; } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
    }

    // A turn about z only, the one axis the game turns about.
    public struct Quaternion
    {
        public float eulerZ;
        public static Quaternion Euler(float x, float y, float z) { return new Quaternion { eulerZ = z }; }
    }

    public struct Color
    {
        public float r, g, b;
        /// <summary>
        /// There is no alpha channel here, unlike Unity's Color, which also carries a.
        /// </summary>
        public Color(float r, float g, float b) { this.r = r; this.g = g; this.b = b; }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public static class Mathf
    {
        public const float Deg2Rad = (float)(Math.PI / 180);
        public static float Lerp(float a, float b, float t) { return a + (b - a) * Math.Clamp(t, 0, 1); }
        public static float Cos(float f) { return (float)Math.Cos(f); }
        public static float Sin(float f) { return (float)Math.Sin(f); }
    }

    public static class Random
    {
        static readonly System.Random source = new System.Random();
        // The maximum is excluded.
        public static int Range(int min, int max) { return source.Next(min, max); }
    }

    // Frames run at a fixed step of 1/60 s.
    public static class Time
    {
        public const float deltaTime = 1f / 60;
        public static float time;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspectorAttribute : Attribute { }
}
