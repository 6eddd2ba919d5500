// Stand-in for the OpenGL ES binding library the program was written against, which can't be had:
// the EGL handles and calls, each handed on to the same-named function of Mesa's libEGL.so.1.
using System;
using System.Runtime.InteropServices;

namespace OpenGLES
{
    public struct EGLDisplay { public IntPtr Handle; }
    public struct EGLSurface { public IntPtr Handle; }
    public struct EGLConfig { public IntPtr Handle; }

    public struct EGLContext
    {
        public IntPtr Handle;
        /// <summary>EGL_NO_CONTEXT.</summary>
        public static readonly EGLContext None = new EGLContext();
    }

    public struct EGLNativeDisplayType
    {
        public IntPtr Handle;
        /// <summary>EGL_DEFAULT_DISPLAY.</summary>
        public static readonly EGLNativeDisplayType Default = new EGLNativeDisplayType();
    }

    public static class egl
    {
        const string Lib = "libEGL.so.1";

        [DllImport(Lib, EntryPoint = "eglGetDisplay")]
        public static extern EGLDisplay GetDisplay(EGLNativeDisplayType displayId);

        [DllImport(Lib, EntryPoint = "eglInitialize")]
        public static extern bool Initialize(EGLDisplay display, out int major, out int minor);

        [DllImport(Lib, EntryPoint = "eglChooseConfig")]
        public static extern bool ChooseConfig(EGLDisplay display, int[] attribList, [Out] EGLConfig[] configs, int configSize, out int numConfig);

        [DllImport(Lib, EntryPoint = "eglCreateWindowSurface")]
        public static extern EGLSurface CreateWindowSurface(EGLDisplay display, EGLConfig config, IntPtr window, int[] attribList);

        [DllImport(Lib, EntryPoint = "eglCreateContext")]
        public static extern EGLContext CreateContext(EGLDisplay display, EGLConfig config, EGLContext shareContext, int[] attribList);

        [DllImport(Lib, EntryPoint = "eglMakeCurrent")]
        public static extern bool MakeCurrent(EGLDisplay display, EGLSurface draw, EGLSurface read, EGLContext context);

        [DllImport(Lib, EntryPoint = "eglSwapBuffers")]
        public static extern bool SwapBuffers(EGLDisplay display, EGLSurface surface);

        [DllImport(Lib, EntryPoint = "eglDestroySurface")]
        public static extern bool DestroySurface(EGLDisplay display, EGLSurface surface);

        [DllImport(Lib, EntryPoint = "eglDestroyContext")]
        public static extern bool DestroyContext(EGLDisplay display, EGLContext context);

        [DllImport(Lib, EntryPoint = "eglTerminate")]
        public static extern bool Terminate(EGLDisplay display);
    }
}
