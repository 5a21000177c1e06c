// Stands in for the Unity engine: its vectors, its turns about z, Mathf and Debug.
using System;

namespace UnityEngine {
    public struct Vector2 {
        public float x, y;

        public Vector2(float x, float y) {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero {
            get { return new Vector2(0, 0); }
        }

        public float magnitude {
            get { return (float)Math.Sqrt(x * x + y * y); }
        }

        public Vector2 normalized {
            get { return magnitude > 1e-5f ? this * (1 / magnitude) : zero; }
        }

        public static Vector2 operator +(Vector2 a, Vector2 b) {
            return new Vector2(a.x + b.x, a.y + b.y);
        }

        public static Vector2 operator -(Vector2 a, Vector2 b) {
            return new Vector2(a.x - b.x, a.y - b.y);
        }

        public static Vector2 operator *(Vector2 a, float d) {
            return new Vector2(a.x * d, a.y * d);
        }

        public static bool operator ==(Vector2 a, Vector2 b) {
            return (a - b).magnitude < 1e-5f;
        }

        public static bool operator !=(Vector2 a, Vector2 b) {
            return !(a == b);
        }

        public override bool Equals(object other) {
            return other is Vector2 v && this == v;
        }

        public override int GetHashCode() {
            return x.GetHashCode() ^ y.GetHashCode() << 2;
        }

        public static implicit operator Vector2(Vector3 v) {
            return new Vector2(v.x, v.y);
        }

        public static implicit operator Vector3(Vector2 v) {
            return new Vector3(v.x, v.y);
        }
    }

    public struct Vector3 {
        public float x, y, z;

        public Vector3(float x, float y, float z = 0) {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 forward {
            get { return new Vector3(0, 0, 1); }
        }

        public float magnitude {
            get { return (float)Math.Sqrt(x * x + y * y + z * z); }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b) {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }
    }

    public struct Quaternion {
        float angle;

        Quaternion(float angle) {
            this.angle = angle;
        }

        public static Quaternion identity {
            get { return new Quaternion(0); }
        }

        public Vector3 eulerAngles {
            get { return new Vector3(0, 0, (angle % 360 + 360) % 360); }
        }

        internal Quaternion inverse {
            get { return new Quaternion(-angle); }
        }

        public static Quaternion AngleAxis(float angle, Vector3 axis) {
            return new Quaternion(axis.z < 0 ? -angle : angle);
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) {
            return new Quaternion(a.angle + b.angle);
        }

        public static Vector3 operator *(Quaternion q, Vector3 v) {
            float sin = Mathf.Sin(q.angle * Mathf.Deg2Rad), cos = Mathf.Cos(q.angle * Mathf.Deg2Rad);
            return new Vector3(cos * v.x - sin * v.y, sin * v.x + cos * v.y, v.z);
        }
    }

    public static class Mathf {
        public const float PI = (float)Math.PI, Deg2Rad = PI / 180, Rad2Deg = 180 / PI, Epsilon = float.Epsilon;

        public static float Sin(float f) {
            return (float)Math.Sin(f);
        }

        public static float Cos(float f) {
            return (float)Math.Cos(f);
        }

        public static float Acos(float f) {
            return (float)Math.Acos(f);
        }
    }

    public static class Debug {
        public static void Log(object message) {
            Console.WriteLine(message);
        }
    }
}
