// Stands in for the Unity engine, which is not rebuilt: its value types (vectors, quaternions,
// colours, bounds, matrices), Mathf and Random.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Record equality is exact here for vectors, while Unity's == treats vectors within a tiny
    /// distance as equal.
    /// </summary>
    public record struct Vector2(float x, float y)
    {
        /// <summary>
        /// Any index other than 0 gives y in this stub, whereas Unity throws.
        /// </summary>
        public float this[int index] => index == 0 ? x : y;
        public float magnitude => Mathf.Sqrt(x * x + y * y);
        public Vector2 normalized => magnitude > 1e-5f ? this / magnitude : zero;

        public static Vector2 zero => new Vector2(0, 0);
        public static Vector2 one => new Vector2(1, 1);
        public static Vector2 up => new Vector2(0, 1);
        public static Vector2 right => new Vector2(1, 0);

        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static Vector2 operator -(Vector2 a) => new Vector2(-a.x, -a.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static Vector2 operator *(float d, Vector2 a) => a * d;
        public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);

        public override string ToString() => $"({x:F2}, {y:F2})";
    }

    public record struct Vector3(float x, float y, float z)
    {
        public Vector3(float x, float y) : this(x, y, 0)
        {
        }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 up => new Vector3(0, 1, 0);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public record struct Vector3Int(int x, int y, int z)
    {
        public static Vector3Int up => new Vector3Int(0, 1, 0);

        public static Vector3Int operator +(Vector3Int a, Vector3Int b) => new Vector3Int(a.x + b.x, a.y + b.y, a.z + b.z);
    }

    /// <summary>
    /// Keeps Euler angles in 0..360, which is all the turning a 2D game does.
    /// </summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles { get; private set; }

        /// <summary>
        /// The default stands for identity here, while in Unity a default quaternion is all zeros,
        /// not identity.
        /// </summary>
        public static Quaternion identity => default;

        public static Quaternion Euler(Vector3 euler) =>
            new Quaternion { eulerAngles = new Vector3(Wrap(euler.x), Wrap(euler.y), Wrap(euler.z)) };

        static float Wrap(float degrees) => (degrees % 360 + 360) % 360;
    }

    public record struct Color(float r, float g, float b, float a = 1)
    {
        public static Color Lerp(Color a, Color b, float t)
        {
            t = Mathf.Clamp01(t);
            return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
        }

        public override string ToString() => $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})";
    }

    public record struct Bounds(Vector3 center, Vector3 size);

    /// <summary>
    /// Carries a tile's transform; nothing is drawn with it.
    /// </summary>
    public struct Matrix4x4
    {
        public static Matrix4x4 identity => default;
    }

    public static class Mathf
    {
        public const float PI = MathF.PI;
        public const float Infinity = float.PositiveInfinity;
        public const float Rad2Deg = 180f / PI;
        public const float Deg2Rad = PI / 180f;

        public static float Min(float a, float b) => Math.Min(a, b);
        public static int Min(int a, int b) => Math.Min(a, b);
        public static float Max(float a, float b) => Math.Max(a, b);
        public static float Abs(float f) => Math.Abs(f);
        public static float Sqrt(float f) => MathF.Sqrt(f);
        public static float Atan2(float y, float x) => MathF.Atan2(y, x);
        public static float Pow(float f, float p) => MathF.Pow(f, p);
        public static float Clamp01(float f) => Math.Clamp(f, 0, 1);
    }

    /// <summary>
    /// Repeatable for a seed.
    /// </summary>
    public static class Random
    {
        static System.Random _generator = new System.Random();

        /// <summary>
        /// The same seed gives a different sequence from Unity's, because System.Random is used
        /// here.
        /// </summary>
        public static void InitState(int seed) => _generator = new System.Random(seed);

        public static int Range(int minInclusive, int maxExclusive) => _generator.Next(minInclusive, maxExclusive);
    }
}
