using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using OpenGLES;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SnowStormOGL.Tests
{
    /// <summary>Opens MainForm as Program does and reaches into it the way its own events do.</summary>
    static class Window
    {
        const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        public static MainForm Open()
        {
            MainForm form = new MainForm();
            form.Show();
            for (int i = 0; i < 10; i++)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return form;
        }

        /// <summary>Opens MainForm, hands it to job and closes it again.</summary>
        public static void With(Action<MainForm> job)
        {
            MainForm form = Open();
            try
            {
                job(form);
            }
            finally
            {
                form.Close();
            }
        }

        public static T Get<T>(object target, string field)
        {
            return (T)target.GetType().GetField(field, Private).GetValue(target);
        }

        public static void Set(object target, string field, object value)
        {
            target.GetType().GetField(field, Private).SetValue(target, value);
        }

        public static void Call(object target, string method)
        {
            target.GetType().GetMethod(method, Private).Invoke(target, null);
        }

        /// <summary>Draws one frame with the form's own DrawGLScene and reads the 240x320 view back, RGBA rows from the bottom.</summary>
        public static byte[] DrawFrame(MainForm form)
        {
            Call(form, "DrawGLScene");
            byte[] pixels = new byte[240 * 320 * 4];
            gl.ReadPixels(0, 0, 240, 320, (int)All.GL_RGBA, (int)All.GL_UNSIGNED_BYTE, pixels);
            return pixels;
        }
    }
}
