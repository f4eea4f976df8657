// Stand-in for the Unity engine: vectors, rotations, colours and the small maths helpers the
// scripts call, with Unity's names and conventions. Not Unity's code.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
        public static Vector3 back { get { return new Vector3(0, 0, -1); } }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }

        public float sqrMagnitude { get { return x * x + y * y + z * z; } }
        public float magnitude { get { return (float)Math.Sqrt(sqrMagnitude); } }
        public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator *(float d, Vector3 a) { return a * d; }
        public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
        public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).sqrMagnitude < 1e-10f; }
        public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
        public override bool Equals(object o) { return o is Vector3 v && v == this; }
        public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode(); }
        public override string ToString() { return "(" + x.ToString("F2") + ", " + y.ToString("F2") + ", " + z.ToString("F2") + ")"; }

        public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
        public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
        public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * Mathf.Clamp01(t); }

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 d = target - current;
            return d.magnitude <= maxDistanceDelta ? target : current + d.normalized * maxDistanceDelta;
        }

        /// <summary>Turns current toward target by at most maxRadiansDelta, its length by at most maxMagnitudeDelta.</summary>
        public static Vector3 RotateTowards(Vector3 current, Vector3 target, float maxRadiansDelta, float maxMagnitudeDelta)
        {
            float a = current.magnitude, b = target.magnitude;
            float length = a + Mathf.Clamp(b - a, -maxMagnitudeDelta, maxMagnitudeDelta);
            if (a < 1e-5f || b < 1e-5f) return (b < 1e-5f ? current.normalized : target.normalized) * length;
            Vector3 from = current / a, to = target / b;
            float angle = (float)Math.Acos(Mathf.Clamp(Dot(from, to), -1, 1));
            if (angle <= maxRadiansDelta) return to * length;
            Vector3 ortho = (to - from * Dot(from, to)).normalized;
            if (ortho == zero) ortho = Math.Abs(from.x) < 0.9f ? new Vector3(0, -from.z, from.y).normalized : new Vector3(-from.z, 0, from.x).normalized;
            return (from * (float)Math.Cos(maxRadiansDelta) + ortho * (float)Math.Sin(maxRadiansDelta)) * length;
        }
    }

    /// <summary>A rotation that carries its Euler angles (degrees, Unity's Z, then X, then Y order).</summary>
    public struct Quaternion
    {
        Vector3 euler;

        /// <summary>
        /// A default Quaternion here is the identity because its Euler angles are zero, unlike
        /// Unity, where default(Quaternion) has all four components zero.
        /// </summary>
        public static Quaternion identity { get { return new Quaternion(); } }
        public Vector3 eulerAngles { get { return euler; } }
        public static Quaternion Euler(Vector3 euler) { return new Quaternion { euler = Normalize(euler) }; }
        public static Quaternion Euler(float x, float y, float z) { return Euler(new Vector3(x, y, z)); }

        internal static Vector3 Normalize(Vector3 e) { return new Vector3(Angle(e.x), Angle(e.y), Angle(e.z)); }

        static float Angle(float a)
        {
            a %= 360;
            if (a < 0) a += 360;
            return a >= 360 ? a - 360 : a;
        }

        /// <summary>Yaw and pitch that point the forward axis along the direction.</summary>
        public static Quaternion LookRotation(Vector3 forward)
        {
            Vector3 d = forward.normalized;
            if (d == Vector3.zero) return identity;
            return Euler(-(float)Math.Asin(Mathf.Clamp(d.y, -1, 1)) * Mathf.Rad2Deg, (float)Math.Atan2(d.x, d.z) * Mathf.Rad2Deg, 0);
        }

        static double[] Matrix(Vector3 e)
        {
            double r = Math.PI / 180, cx = Math.Cos(e.x * r), sx = Math.Sin(e.x * r), cy = Math.Cos(e.y * r), sy = Math.Sin(e.y * r), cz = Math.Cos(e.z * r), sz = Math.Sin(e.z * r);
            return new[] {
                cy * cz + sy * sx * sz, -cy * sz + sy * sx * cz, sy * cx,
                cx * sz, cx * cz, -sx,
                -sy * cz + cy * sx * sz, sy * sz + cy * sx * cz, cy * cx };
        }

        static Quaternion FromMatrix(double[] m)
        {
            double d = 180 / Math.PI, x = Math.Asin(Math.Max(-1, Math.Min(1, -m[5])));
            if (Math.Abs(m[5]) > 0.99999) return Euler((float)(x * d), (float)(Math.Atan2(-m[6], m[0]) * d), 0);
            return Euler((float)(x * d), (float)(Math.Atan2(m[2], m[8]) * d), (float)(Math.Atan2(m[3], m[4]) * d));
        }

        public static Quaternion Inverse(Quaternion q)
        {
            double[] m = Matrix(q.euler);
            return FromMatrix(new[] { m[0], m[3], m[6], m[1], m[4], m[7], m[2], m[5], m[8] });
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            double[] p = Matrix(a.euler), q = Matrix(b.euler), m = new double[9];
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 3; j++)
                    m[i * 3 + j] = p[i * 3] * q[j] + p[i * 3 + 1] * q[3 + j] + p[i * 3 + 2] * q[6 + j];
            return FromMatrix(m);
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            double[] m = Matrix(q.euler);
            return new Vector3((float)(m[0] * v.x + m[1] * v.y + m[2] * v.z), (float)(m[3] * v.x + m[4] * v.y + m[5] * v.z), (float)(m[6] * v.x + m[7] * v.y + m[8] * v.z));
        }
    }

    public static class Mathf
    {
        public const float Deg2Rad = (float)(Math.PI / 180);
        public const float Rad2Deg = (float)(180 / Math.PI);
        public static float Abs(float f) { return Math.Abs(f); }
        public static float Ceil(float f) { return (float)Math.Ceiling(f); }
        public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
        public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
        public static float Min(float a, float b) { return Math.Min(a, b); }
        public static float Max(float a, float b) { return Math.Max(a, b); }
        public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
        public static float Clamp01(float value) { return Clamp(value, 0, 1); }
        public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public Color(float r, float g, float b) : this(r, g, b, 1) { }
        public static Color white { get { return new Color(1, 1, 1, 1); } }
        public static Color black { get { return new Color(0, 0, 0, 1); } }
        public static Color yellow { get { return new Color(1, 0.92f, 0.016f, 1); } }
        /// <summary>
        /// Compares each component exactly, unlike Unity, which treats two colours as equal when
        /// they differ by a tiny amount.
        /// </summary>
        public static bool operator ==(Color x, Color y) { return x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a; }
        public static bool operator !=(Color x, Color y) { return !(x == y); }
        public override bool Equals(object o) { return o is Color c && c == this; }
        public override int GetHashCode() { return r.GetHashCode() ^ g.GetHashCode() ^ b.GetHashCode() ^ a.GetHashCode(); }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public static class Random
    {
        /// <summary>
        /// Seeded with 0, so every run gives the same sequence until seed is set, unlike Unity,
        /// which seeds from an arbitrary value at startup.
        /// </summary>
        static System.Random generator = new System.Random(0);
        public static int seed { set { generator = new System.Random(value); } }
        public static int Range(int min, int max) { return max <= min ? min : generator.Next(min, max); }
        /// <summary>
        /// NextDouble stays below 1, so max is never returned, unlike Unity, whose float Range
        /// includes max.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)generator.NextDouble() * (max - min); }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        /// <summary>
        /// Starts at Engine.FrameTime and only engine code can set it, unlike Unity, where it is
        /// the measured length of the last frame.
        /// </summary>
        public static float deltaTime { get; internal set; } = Engine.FrameTime;
    }
}
