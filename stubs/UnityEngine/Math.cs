// Stand-in for the Unity engine (UnityEngine): vectors, Rect, Color and Mathf.
using System;
using System.Globalization;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float pX, float pY) => (x, y) = (pX, pY);

        public static Vector2 zero => new Vector2(0, 0);
        public static Vector2 one => new Vector2(1, 1);
        public float sqrMagnitude => x * x + y * y;

        public static Vector2 Lerp(Vector2 pA, Vector2 pB, float pT) => pA + (pB - pA) * Mathf.Clamp01(pT);
        public static Vector2 operator +(Vector2 pA, Vector2 pB) => new Vector2(pA.x + pB.x, pA.y + pB.y);
        public static Vector2 operator -(Vector2 pA, Vector2 pB) => new Vector2(pA.x - pB.x, pA.y - pB.y);
        public static Vector2 operator -(Vector2 pA) => new Vector2(-pA.x, -pA.y);
        public static Vector2 operator *(Vector2 pA, float pF) => new Vector2(pA.x * pF, pA.y * pF);
        public static Vector2 operator *(float pF, Vector2 pA) => pA * pF;
        public static implicit operator Vector3(Vector2 pV) => new Vector3(pV.x, pV.y, 0);
        public static implicit operator Vector2(Vector3 pV) => new Vector2(pV.x, pV.y);
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2})", x, y);
    }

    /// <summary>
    /// There is no ToString override, so a Vector3 prints as its type name, unlike Unity, which
    /// prints its components in parentheses; Vector4 and Rect print the same way.
    /// </summary>
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float pX, float pY, float pZ) => (x, y, z) = (pX, pY, pZ);

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);

        public static Vector3 Lerp(Vector3 pA, Vector3 pB, float pT) => pA + (pB - pA) * Mathf.Clamp01(pT);
        public static Vector3 operator +(Vector3 pA, Vector3 pB) => new Vector3(pA.x + pB.x, pA.y + pB.y, pA.z + pB.z);
        public static Vector3 operator -(Vector3 pA, Vector3 pB) => new Vector3(pA.x - pB.x, pA.y - pB.y, pA.z - pB.z);
        public static Vector3 operator -(Vector3 pA) => new Vector3(-pA.x, -pA.y, -pA.z);
        public static Vector3 operator *(Vector3 pA, float pF) => new Vector3(pA.x * pF, pA.y * pF, pA.z * pF);
        public static Vector3 operator *(float pF, Vector3 pA) => pA * pF;
    }

    public struct Vector4
    {
        public float x, y, z, w;

        public Vector4(float pX, float pY, float pZ, float pW) => (x, y, z, w) = (pX, pY, pZ, pW);
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float pX, float pY, float pWidth, float pHeight) => (x, y, width, height) = (pX, pY, pWidth, pHeight);
        public Rect(Vector2 pPosition, Vector2 pSize) : this(pPosition.x, pPosition.y, pSize.x, pSize.y)
        {
        }

        public Vector2 size => new Vector2(width, height);
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float pR, float pG, float pB, float pA) => (r, g, b, a) = (pR, pG, pB, pA);
        public Color(float pR, float pG, float pB) : this(pR, pG, pB, 1)
        {
        }

        public static Color white => new Color(1, 1, 1);
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
    }

    public static class Mathf
    {
        public const float PI = (float)Math.PI;

        public static int CeilToInt(float pF) => (int)Math.Ceiling(pF);
        public static float Clamp01(float pF) => Math.Clamp(pF, 0f, 1f);
        public static float Lerp(float pA, float pB, float pT) => pA + (pB - pA) * Clamp01(pT);
        public static float Sin(float pF) => MathF.Sin(pF);
        public static float Pow(float pF, float pP) => MathF.Pow(pF, pP);
        public static float Max(float pA, float pB) => Math.Max(pA, pB);
    }
}
