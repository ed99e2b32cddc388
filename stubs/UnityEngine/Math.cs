// Stand-in for the Unity engine (not Unity's code): vectors, rotations about z, Mathf, Random and Color,
// with the members that the game's scripts call.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Quaternion here holds only an angle about z, so Euler drops x and y, where Unity keeps a
    /// full 3D rotation. Random starts from a fixed seed of 0, so each run draws the same numbers,
    /// where Unity's sequence differs from run to run.
    /// </summary>
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public float magnitude => (float)Math.Sqrt(x * x + y * y);

        public void Normalize() => this = magnitude > 1e-5f ? this * (1 / magnitude) : new Vector2(0, 0);

        public static Vector2 ClampMagnitude(Vector2 vector, float maxLength) =>
            vector.magnitude > maxLength ? vector * (maxLength / vector.magnitude) : vector;

        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z = 0)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 one => new Vector3(1, 1, 1);
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

        public void Normalize() => this = magnitude > 1e-5f ? this / magnitude : new Vector3(0, 0, 0);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    // A 2D game: a rotation is about the z axis only, kept as its angle in degrees.
    public struct Quaternion
    {
        float _z;

        public static Quaternion identity => new Quaternion();
        public Vector3 eulerAngles => new Vector3(0, 0, (_z % 360 + 360) % 360);

        public static Quaternion Euler(float x, float y, float z) => new Quaternion { _z = z };

        public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta)
        {
            float delta = ((to._z - from._z) % 360 + 540) % 360 - 180;
            return Euler(0, 0, from._z + Mathf.Clamp(delta, -maxDegreesDelta, maxDegreesDelta));
        }

        public static Vector3 operator *(Quaternion rotation, Vector3 point)
        {
            float cos = Mathf.Cos(rotation._z * Mathf.Deg2Rad), sin = Mathf.Sin(rotation._z * Mathf.Deg2Rad);
            return new Vector3(point.x * cos - point.y * sin, point.x * sin + point.y * cos, point.z);
        }
    }

    public static class Mathf
    {
        public const float PI = (float)Math.PI;
        public const float Deg2Rad = PI / 180;
        public const float Rad2Deg = 180 / PI;

        public static float Abs(float f) => Math.Abs(f);
        public static float Sin(float f) => (float)Math.Sin(f);
        public static float Cos(float f) => (float)Math.Cos(f);
        public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
        public static float Pow(float f, float p) => (float)Math.Pow(f, p);
        public static float Clamp(float value, float min, float max) => Math.Max(min, Math.Min(max, value));
        public static float Clamp01(float value) => Clamp(value, 0, 1);
    }

    public static class Random
    {
        internal static System.Random _random = new System.Random(0);

        public static float Range(float min, float max) => min + (float)_random.NextDouble() * (max - min);
        public static int Range(int min, int max) => max > min ? _random.Next(min, max) : min;
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white => new Color(1, 1, 1);
        public static Color black => new Color(0, 0, 0);
        public static Color gray => new Color(0.5f, 0.5f, 0.5f);
        public static Color yellow => new Color(1, 0.92f, 0.016f);

        public static Color Lerp(Color a, Color b, float t)
        {
            t = Mathf.Clamp01(t);
            return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
        }
    }
}
