// Stand-in for the OpenGL ES binding library the program was written against, which can't be had:
// the OpenGL ES 1.1 calls the program makes, each handed on to Mesa's libGLESv1_CM.so.1.
using System;
using System.Runtime.InteropServices;

namespace OpenGLES
{
    public static unsafe class gl
    {
        const string Lib = "libGLESv1_CM.so.1";

        [DllImport(Lib, EntryPoint = "glClearColor")] public static extern void ClearColor(float red, float green, float blue, float alpha);
        [DllImport(Lib, EntryPoint = "glShadeModel")] public static extern void ShadeModel(int mode);
        [DllImport(Lib, EntryPoint = "glClearDepthf")] public static extern void ClearDepthf(float depth);
        [DllImport(Lib, EntryPoint = "glDepthFunc")] public static extern void DepthFunc(int func);
        [DllImport(Lib, EntryPoint = "glBlendFunc")] public static extern void BlendFunc(int sfactor, int dfactor);
        [DllImport(Lib, EntryPoint = "glHint")] public static extern void Hint(uint target, uint mode);
        [DllImport(Lib, EntryPoint = "glAlphaFunc")] public static extern void AlphaFunc(int func, float reference);
        [DllImport(Lib, EntryPoint = "glEnable")] public static extern void Enable(int cap);
        [DllImport(Lib, EntryPoint = "glDisable")] public static extern void Disable(int cap);
        [DllImport(Lib, EntryPoint = "glMatrixMode")] public static extern void MatrixMode(int mode);
        [DllImport(Lib, EntryPoint = "glLoadIdentity")] public static extern void LoadIdentity();
        [DllImport(Lib, EntryPoint = "glLightfv")] public static extern void Lightfv(int light, int pname, float* parameters);
        [DllImport(Lib, EntryPoint = "glViewport")] public static extern void Viewport(int x, int y, int width, int height);
        [DllImport(Lib, EntryPoint = "glFrustumf")] public static extern void Frustumf(float left, float right, float bottom, float top, float zNear, float zFar);
        [DllImport(Lib, EntryPoint = "glClear")] public static extern void Clear(int mask);
        [DllImport(Lib, EntryPoint = "glPushMatrix")] public static extern void PushMatrix();
        [DllImport(Lib, EntryPoint = "glPopMatrix")] public static extern void PopMatrix();
        [DllImport(Lib, EntryPoint = "glTranslatef")] public static extern void Translatef(float x, float y, float z);
        [DllImport(Lib, EntryPoint = "glRotatef")] public static extern void Rotatef(float angle, float x, float y, float z);
        [DllImport(Lib, EntryPoint = "glColor4f")] public static extern void Color4f(float red, float green, float blue, float alpha);
        [DllImport(Lib, EntryPoint = "glEnableClientState")] public static extern void EnableClientState(uint array);
        [DllImport(Lib, EntryPoint = "glDisableClientState")] public static extern void DisableClientState(uint array);
        [DllImport(Lib, EntryPoint = "glVertexPointer")] public static extern void VertexPointer(int size, uint type, int stride, IntPtr pointer);
        [DllImport(Lib, EntryPoint = "glColorPointer")] public static extern void ColorPointer(int size, uint type, int stride, IntPtr pointer);
        [DllImport(Lib, EntryPoint = "glTexCoordPointer")] public static extern void TexCoordPointer(int size, uint type, int stride, IntPtr pointer);
        [DllImport(Lib, EntryPoint = "glDrawArrays")] public static extern void DrawArrays(uint mode, int first, int count);
        [DllImport(Lib, EntryPoint = "glFlush")] public static extern void Flush();
        [DllImport(Lib, EntryPoint = "glGenTextures")] public static extern void GenTextures(int n, uint* textures);
        [DllImport(Lib, EntryPoint = "glBindTexture")] public static extern void BindTexture(int target, uint texture);
        [DllImport(Lib, EntryPoint = "glTexParameteri")] public static extern void TexParameteri(int target, int pname, int param);
        [DllImport(Lib, EntryPoint = "glTexImage2D")] public static extern void TexImage2D(int target, int level, int internalFormat, int width, int height, int border, int format, int type, byte[] pixels);
        [DllImport(Lib, EntryPoint = "glReadPixels")] public static extern void ReadPixels(int x, int y, int width, int height, int format, int type, [Out] byte[] pixels);
    }
}
