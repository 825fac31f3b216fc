/*
 * Stand-in for the XNA Framework 3.1 math types: vectors, matrices, colours, rectangles and
 * bounding spheres, with the members the game calls. The arithmetic is real and is handed on to
 * System.Numerics, whose matrices use the same row-vector layout (M11..M44).
 */
using System;
using Num = System.Numerics;

namespace Microsoft.Xna.Framework
{
    /// <summary>
    /// Only One is defined here, where XNA's PlayerIndex also has Two, Three and Four.
    /// </summary>
    public enum PlayerIndex { One }

    public static class MathHelper
    {
        public const float Pi = (float)Math.PI;
        public const float PiOver4 = (float)(Math.PI / 4);
    }

    public struct Vector2
    {
        public float X, Y;

        public Vector2(float x, float y) { X = x; Y = y; }

        public static Vector2 Zero { get { return new Vector2(); } }

        public static implicit operator Num.Vector2(Vector2 v) { return new Num.Vector2(v.X, v.Y); }
        public static implicit operator Vector2(Num.Vector2 v) { return new Vector2(v.X, v.Y); }

        /// <summary>
        /// Only these four operators exist here, where XNA's Vector2 also has negation,
        /// component-wise multiply and divide, and == with !=.
        /// </summary>
        public static Vector2 operator +(Vector2 a, Vector2 b) { return (Num.Vector2)a + (Num.Vector2)b; }
        public static Vector2 operator -(Vector2 a, Vector2 b) { return (Num.Vector2)a - (Num.Vector2)b; }
        public static Vector2 operator *(Vector2 v, float f) { return (Num.Vector2)v * f; }
        public static Vector2 operator /(Vector2 v, float f) { return (Num.Vector2)v / f; }
    }

    public struct Vector3
    {
        public float X, Y, Z;

        public Vector3(float x, float y, float z) { X = x; Y = y; Z = z; }

        public static Vector3 Zero { get { return new Vector3(); } }
        public static Vector3 Up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 UnitY { get { return new Vector3(0, 1, 0); } }

        public static implicit operator Num.Vector3(Vector3 v) { return new Num.Vector3(v.X, v.Y, v.Z); }
        public static implicit operator Vector3(Num.Vector3 v) { return new Vector3(v.X, v.Y, v.Z); }

        public static Vector3 Normalize(Vector3 v) { return Num.Vector3.Normalize(v); }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return (Num.Vector3)a + (Num.Vector3)b; }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return (Num.Vector3)a - (Num.Vector3)b; }
        public static Vector3 operator *(Vector3 v, float f) { return (Num.Vector3)v * f; }
    }

    public struct Vector4
    {
        public float X, Y, Z, W;

        public Vector4(float x, float y, float z, float w) { X = x; Y = y; Z = z; W = w; }

        public static Vector4 One { get { return new Vector4(1, 1, 1, 1); } }

        public static implicit operator Num.Vector4(Vector4 v) { return new Num.Vector4(v.X, v.Y, v.Z, v.W); }
        public static implicit operator Vector4(Num.Vector4 v) { return new Vector4(v.X, v.Y, v.Z, v.W); }

        public static Vector4 operator *(Vector4 v, float f) { return (Num.Vector4)v * f; }
    }

    public struct Matrix
    {
        public float M11, M12, M13, M14, M21, M22, M23, M24, M31, M32, M33, M34, M41, M42, M43, M44;

        public static Matrix Identity { get { return Num.Matrix4x4.Identity; } }

        public static implicit operator Num.Matrix4x4(Matrix m)
        {
            return new Num.Matrix4x4(m.M11, m.M12, m.M13, m.M14, m.M21, m.M22, m.M23, m.M24,
                                     m.M31, m.M32, m.M33, m.M34, m.M41, m.M42, m.M43, m.M44);
        }

        public static implicit operator Matrix(Num.Matrix4x4 m)
        {
            return new Matrix
            {
                M11 = m.M11, M12 = m.M12, M13 = m.M13, M14 = m.M14,
                M21 = m.M21, M22 = m.M22, M23 = m.M23, M24 = m.M24,
                M31 = m.M31, M32 = m.M32, M33 = m.M33, M34 = m.M34,
                M41 = m.M41, M42 = m.M42, M43 = m.M43, M44 = m.M44
            };
        }

        public static Matrix operator *(Matrix a, Matrix b) { return (Num.Matrix4x4)a * (Num.Matrix4x4)b; }

        public static Matrix CreateTranslation(Vector3 position) { return Num.Matrix4x4.CreateTranslation(position); }
        public static Matrix CreateRotationY(float radians) { return Num.Matrix4x4.CreateRotationY(radians); }
        public static Matrix CreateFromAxisAngle(Vector3 axis, float angle) { return Num.Matrix4x4.CreateFromAxisAngle(axis, angle); }

        public static Matrix CreateLookAt(Vector3 cameraPosition, Vector3 cameraTarget, Vector3 cameraUpVector)
        {
            return Num.Matrix4x4.CreateLookAt(cameraPosition, cameraTarget, cameraUpVector);
        }

        public static Matrix CreatePerspectiveFieldOfView(float fieldOfView, float aspectRatio, float nearPlane, float farPlane)
        {
            return Num.Matrix4x4.CreatePerspectiveFieldOfView(fieldOfView, aspectRatio, nearPlane, farPlane);
        }

        public static Matrix CreateBillboard(Vector3 objectPosition, Vector3 cameraPosition, Vector3 cameraUpVector, Vector3 cameraForwardVector)
        {
            return Num.Matrix4x4.CreateBillboard(objectPosition, cameraPosition, cameraUpVector, cameraForwardVector);
        }

        public static void Lerp(ref Matrix matrix1, ref Matrix matrix2, float amount, out Matrix result)
        {
            result = Num.Matrix4x4.Lerp(matrix1, matrix2, amount);
        }
    }

    public struct Color
    {
        public byte R, G, B, A;

        public Color(byte r, byte g, byte b) : this(r, g, b, 255) { }

        public Color(byte r, byte g, byte b, byte a) { R = r; G = g; B = b; A = a; }

        public Color(Vector4 v)
            : this(ToByte(v.X), ToByte(v.Y), ToByte(v.Z), ToByte(v.W)) { }

        private static byte ToByte(float f) { return (byte)Math.Round(Math.Max(0f, Math.Min(1f, f)) * 255); }

        public static Color Black { get { return new Color(0, 0, 0); } }
        public static Color White { get { return new Color(255, 255, 255); } }
        public static Color Yellow { get { return new Color(255, 255, 0); } }
        public static Color Coral { get { return new Color(255, 127, 80); } }
    }

    /// <summary>
    /// Rectangle here holds only its four fields, where XNA's also offers Contains, Intersects and
    /// edge properties such as Left and Right.
    /// </summary>
    public struct Rectangle
    {
        public int X, Y, Width, Height;

        public Rectangle(int x, int y, int width, int height) { X = x; Y = y; Width = width; Height = height; }
    }

    public struct BoundingSphere
    {
        public Vector3 Center;
        public float Radius;

        /// <summary>
        /// Here the sphere only stores its centre and radius, where XNA's also has Intersects,
        /// Contains and Transform.
        /// </summary>
        public BoundingSphere(Vector3 center, float radius) { Center = center; Radius = radius; }
    }
}
