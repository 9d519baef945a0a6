// Stand-in for Unity, not the engine: vectors, colours, maths, randomness, time, logging and curves.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public Vector2 normalized
        {
            get { Vector3 v = this; v.Normalize(); return v; }
        }

        public static Vector2 Lerp(Vector2 a, Vector2 b, float t)
        {
            return Vector3.Lerp(a, b, t);
        }

        public static Vector2 operator +(Vector2 a, Vector2 b)
        {
            return new Vector2(a.x + b.x, a.y + b.y);
        }

        public static Vector2 operator *(Vector2 a, float d)
        {
            return new Vector2(a.x * d, a.y * d);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public float sqrMagnitude
        {
            get { return x * x + y * y + z * z; }
        }

        // A zero vector stays zero.
        public void Normalize()
        {
            float length = (float)Math.Sqrt(sqrMagnitude);
            this = length > 0.00001f ? new Vector3(x / length, y / length, z / length) : new Vector3(0, 0, 0);
        }

        public void Scale(Vector3 scale)
        {
            x *= scale.x;
            y *= scale.y;
            z *= scale.z;
        }

        // t is clamped to 0..1.
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Math.Clamp(t, 0.0f, 1.0f);
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y, 0.0f);
        }

        public static implicit operator Vector2(Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }
    }

    /// <summary>
    /// This stub has no fields, so identity carries no components, whereas Unity's identity is (0,
    /// 0, 0, 1).
    /// </summary>
    public struct Quaternion
    {
        public static Quaternion identity
        {
            get { return new Quaternion(); }
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public static class Mathf
    {
        public static float Min(float a, float b)
        {
            return Math.Min(a, b);
        }

        public static float Max(float a, float b)
        {
            return Math.Max(a, b);
        }

        // Where value lies between a and b, clamped to 0..1.
        public static float InverseLerp(float a, float b, float value)
        {
            return a == b ? 0.0f : Math.Clamp((value - a) / (b - a), 0.0f, 1.0f);
        }
    }

    public static class Random
    {
        private static System.Random generator = new System.Random();

        /// <summary>
        /// Reseeds System.Random, so a given seed yields a different sequence here than the same
        /// seed gives in Unity.
        /// </summary>
        public static void InitState(int seed)
        {
            generator = new System.Random(seed);
        }

        // max is excluded.
        public static int Range(int min, int max)
        {
            return max > min ? generator.Next(min, max) : min;
        }

        // max is included.
        public static float Range(float min, float max)
        {
            return min + (max - min) * generator.Next(0x1000001) / 0x1000000;
        }

        public static Vector2 insideUnitCircle
        {
            get
            {
                Vector3 point;
                do
                {
                    point = new Vector3(Range(-1.0f, 1.0f), Range(-1.0f, 1.0f), 0.0f);
                }
                while (point.sqrMagnitude > 1.0f);
                return point;
            }
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Debug
    {
        /// <summary>
        /// Writes to standard output here, whereas Unity sends the message to its own log and
        /// Console window.
        /// </summary>
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    // Linear between its two keys, clamped to them.
    public class AnimationCurve
    {
        private float timeStart;
        private float valueStart;
        private float timeEnd;
        private float valueEnd;

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            return new AnimationCurve { timeStart = timeStart, valueStart = valueStart, timeEnd = timeEnd, valueEnd = valueEnd };
        }

        public float Evaluate(float time)
        {
            return valueStart + (valueEnd - valueStart) * Mathf.InverseLerp(timeStart, timeEnd, time);
        }
    }
}
