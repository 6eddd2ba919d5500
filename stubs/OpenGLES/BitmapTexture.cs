// Stand-in for the OpenGL ES binding library the program was written against, which can't be had:
// a picture embedded in the calling program, uploaded as a GL texture and drawn as a sprite.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace OpenGLES
{
    public unsafe class BitmapTexture
    {
        uint name;
        float[] vertices;

        static readonly float[] texCoords = { 0, 1, 1, 1, 1, 0, 0, 0 };

        public int Width { get; private set; }
        public int Height { get; private set; }

        /// <summary>
        /// Loads the picture embedded under resourceName in the calling assembly into a texture of
        /// the current GL context.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static BitmapTexture LoadResource(string resourceName)
        {
            Stream stream = Assembly.GetCallingAssembly().GetManifestResourceStream(resourceName);
            if (stream == null)
                throw new FileNotFoundException("Resource not found: " + resourceName);
            using (stream)
            using (Bitmap bitmap = new Bitmap(stream))
                return new BitmapTexture(bitmap);
        }

        BitmapTexture(Bitmap bitmap)
        {
            Width = bitmap.Width;
            Height = bitmap.Height;
            float w = Width / 2f, h = Height / 2f;
            vertices = new float[] { -w, -h, w, -h, w, h, -w, h };

            // GDI+ gives rows top first in BGRA order; GL takes RGBA, its first row at t = 0.
            BitmapData data = bitmap.LockBits(new Rectangle(0, 0, Width, Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            byte[] pixels = new byte[Width * Height * 4];
            for (int row = 0; row < Height; row++)
                Marshal.Copy(data.Scan0 + row * data.Stride, pixels, row * Width * 4, Width * 4);
            bitmap.UnlockBits(data);
            for (int i = 0; i < pixels.Length; i += 4)
            {
                byte blue = pixels[i];
                pixels[i] = pixels[i + 2];
                pixels[i + 2] = blue;
            }

            fixed (uint* n = &name)
                gl.GenTextures(1, n);
            gl.BindTexture((int)All.GL_TEXTURE_2D, name);
            gl.TexParameteri((int)All.GL_TEXTURE_2D, (int)All.GL_TEXTURE_MIN_FILTER, (int)All.GL_LINEAR);
            gl.TexImage2D((int)All.GL_TEXTURE_2D, 0, (int)All.GL_RGBA, Width, Height, 0,
                (int)All.GL_RGBA, (int)All.GL_UNSIGNED_BYTE, pixels);
        }

        /// <summary>
        /// Draws the picture upright as a Width by Height quad centred on the current origin.
        /// </summary>
        public void DrawCenteredSprite()
        {
            gl.BindTexture((int)All.GL_TEXTURE_2D, name);
            fixed (float* v = vertices)
            fixed (float* t = texCoords)
            {
                gl.EnableClientState((uint)All.GL_VERTEX_ARRAY);
                gl.EnableClientState((uint)All.GL_TEXTURE_COORD_ARRAY);
                gl.VertexPointer(2, (uint)All.GL_FLOAT, 0, (IntPtr)v);
                gl.TexCoordPointer(2, (uint)All.GL_FLOAT, 0, (IntPtr)t);
                gl.DrawArrays((uint)All.GL_TRIANGLE_FAN, 0, 4);
                gl.DisableClientState((uint)All.GL_TEXTURE_COORD_ARRAY);
                gl.DisableClientState((uint)All.GL_VERTEX_ARRAY);
            }
        }
    }
}
