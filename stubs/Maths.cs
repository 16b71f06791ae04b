// A stand-in for the Unity engine: vectors, rotations, rectangles and the maths helpers that the scripts call.
using System;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

        public static float Dot(Vector3 a, Vector3 b)
        {
            return a.x * b.x + a.y * b.y + a.z * b.z;
        }

        public static float Distance(Vector3 a, Vector3 b)
        {
            return (float)Math.Sqrt(Dot(a - b, a - b));
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        // Degrees; turns about z, then x, then y.
        public static Quaternion Euler(float x, float y, float z)
        {
            return Turn(y, new Vector3(0, 1, 0)) * Turn(x, new Vector3(1, 0, 0)) * Turn(z, new Vector3(0, 0, 1));
        }

        static Quaternion Turn(float degrees, Vector3 axis)
        {
            double half = degrees * Math.PI / 360;
            float s = (float)Math.Sin(half);
            return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(half));
        }

        public static Quaternion Inverse(Quaternion q)
        {
            return new Quaternion(-q.x, -q.y, -q.z, q.w);
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var turned = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
            return new Vector3(turned.x, turned.y, turned.z);
        }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public bool Contains(Vector3 point)
        {
            return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
        }
    }

    // Keeps translation and scale only: the scripts pass no rotation.
    public struct Matrix4x4
    {
        internal Vector3 translation, scale;

        public static Matrix4x4 TRS(Vector3 position, Quaternion rotation, Vector3 scale)
        {
            return new Matrix4x4 { translation = position, scale = scale };
        }

        internal Rect Map(Rect r)
        {
            return new Rect(r.x * scale.x + translation.x, r.y * scale.y + translation.y, r.width * scale.x, r.height * scale.y);
        }
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max)
        {
            return value < min ? min : value > max ? max : value;
        }

        // A critically damped spring towards target over about smoothTime seconds, stepped by Time.deltaTime.
        public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime)
        {
            // Unlike Unity's SmoothDamp, there is no maxSpeed and no step that stops the value
            // overshooting target within one frame.
            float omega = 2f / smoothTime;
            float step = omega * Time.deltaTime;
            float decay = 1f / (1f + step + 0.48f * step * step + 0.235f * step * step * step);
            float change = current - target;
            float pull = (currentVelocity + omega * change) * Time.deltaTime;
            currentVelocity = (currentVelocity - omega * pull) * decay;
            return target + (change + pull) * decay;
        }
    }

    public static class Random
    {
        static readonly System.Random source = new System.Random();

        // The upper bound is excluded.
        public static int Range(int min, int max)
        {
            return min < max ? source.Next(min, max) : min;
        }

        public static float Range(float min, float max)
        {
            // The result stays below max because NextDouble is under 1, while Unity's float Range
            // can return max itself.
            return min + (float)source.NextDouble() * (max - min);
        }
    }
}
