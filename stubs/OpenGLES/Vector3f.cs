// Stand-in for the OpenGL ES binding library the program was written against, which can't be had:
// a 3D vector of floats with the operations the program uses.
using System;

namespace OpenGLES
{
    public struct Vector3f
    {
        public float X, Y, Z;

        public static readonly Vector3f Zero = new Vector3f(0, 0, 0);

        public Vector3f(float x, float y, float z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        /// <summary>Returns a scaled copy; this vector stays as it was.</summary>
        public Vector3f Scale(float factor)
        {
            return new Vector3f(X * factor, Y * factor, Z * factor);
        }

        public Vector3f CrossProduct(Vector3f v)
        {
            return new Vector3f(Y * v.Z - Z * v.Y, Z * v.X - X * v.Z, X * v.Y - Y * v.X);
        }

        /// <summary>Returns the vector of unit length in this one's direction.</summary>
        public Vector3f Normalize()
        {
            return Scale(1 / (float)Math.Sqrt(X * X + Y * Y + Z * Z));
        }

        public static Vector3f operator +(Vector3f a, Vector3f b)
        {
            return new Vector3f(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        }

        public static Vector3f operator *(Vector3f v, float factor)
        {
            return v.Scale(factor);
        }
    }
}
