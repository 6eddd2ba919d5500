// Stand-in for the OpenGL ES binding library the program was written against, which can't be had:
// the EGL and GL constants it names, with the values of EGL/egl.h and GLES/gl.h.
namespace OpenGLES
{
    public enum All
    {
        EGL_BLUE_SIZE = 0x3022,
        EGL_GREEN_SIZE = 0x3023,
        EGL_RED_SIZE = 0x3024,
        EGL_DEPTH_SIZE = 0x3025,
        EGL_STENCIL_SIZE = 0x3026,
        EGL_SURFACE_TYPE = 0x3033,
        EGL_NONE = 0x3038,

        GL_TRIANGLE_FAN = 0x0006,
        GL_DEPTH_BUFFER_BIT = 0x0100,
        GL_LEQUAL = 0x0203,
        GL_GREATER = 0x0204,
        GL_SRC_ALPHA = 0x0302,
        GL_ONE_MINUS_SRC_ALPHA = 0x0303,
        GL_LIGHTING = 0x0B50,
        GL_DEPTH_TEST = 0x0B71,
        GL_ALPHA_TEST = 0x0BC0,
        GL_BLEND = 0x0BE2,
        GL_PERSPECTIVE_CORRECTION_HINT = 0x0C50,
        GL_TEXTURE_2D = 0x0DE1,
        GL_NICEST = 0x1102,
        GL_AMBIENT = 0x1200,
        GL_DIFFUSE = 0x1201,
        GL_POSITION = 0x1203,
        GL_UNSIGNED_BYTE = 0x1401,
        GL_FLOAT = 0x1406,
        GL_MODELVIEW = 0x1700,
        GL_PROJECTION = 0x1701,
        GL_RGBA = 0x1908,
        GL_SMOOTH = 0x1D01,
        GL_LINEAR = 0x2601,
        GL_TEXTURE_MIN_FILTER = 0x2801,
        GL_COLOR_BUFFER_BIT = 0x4000,
        GL_LIGHT0 = 0x4000,
        GL_LIGHT1 = 0x4001,
        GL_VERTEX_ARRAY = 0x8074,
        GL_COLOR_ARRAY = 0x8076,
        GL_TEXTURE_COORD_ARRAY = 0x8078,
    }
}
