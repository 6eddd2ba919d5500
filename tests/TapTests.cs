/*
 * Taps the form through its protected OnClick and answers the question box it raises. It checks
 * that No rebuilds the scene in the same window, and that Yes closes the window and terminates
 * EGL.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using OpenGLES;
using Xunit;

namespace SnowStormOGL.Tests
{
    public class TapTests
    {
        /// <summary>Taps the form and answers its question with the button labelled answer; returns the question's caption.</summary>
        static string TapAndAnswer(MainForm form, string answer)
        {
            string caption = null;
            // The timer ticks on the UI thread. The box must be modal, so that its own message
            // loop keeps those ticks coming while Invoke waits.
            Timer answering = new Timer { Interval = 100 };
            answering.Tick += delegate
            {
                // The question box is taken to be any open form other than the main one; ticks
                // that come before its button exists do nothing.
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != form);
                Button button = box == null ? null : box.Controls.OfType<Button>().FirstOrDefault(b => b.Text == answer);
                if (button != null)
                {
                    answering.Stop();
                    caption = box.Text;
                    button.PerformClick();
                }
            };
            answering.Start();
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { EventArgs.Empty });
            // By the time Invoke returns the box has been answered; if the click showed no box,
            // caption is left null.
            answering.Dispose();
            return caption;
        }

        [Fact]
        public void NoStartsANewScene()
        {
            Window.With(form =>
            {
                object trees = Window.Get<Vector3f[]>(form, "treePositions");
                object flakes = Window.Get<SnowFlake[]>(Window.Get<SnowEngine>(form, "engine"), "snowFlakes");
                Assert.Equal("Snow Storm", TapAndAnswer(form, "No"));
                Assert.False(form.IsDisposed);
                // New arrays, rather than the same ones, show that the trees and flakes were made
                // again.
                Assert.NotSame(trees, Window.Get<Vector3f[]>(form, "treePositions"));
                Assert.NotSame(flakes, Window.Get<SnowFlake[]>(Window.Get<SnowEngine>(form, "engine"), "snowFlakes"));
            });
        }

        [Fact]
        public void YesClosesTheWindowAndTearsDownEgl()
        {
            MainForm form = Window.Open();
            EGLDisplay display = Window.Get<EGLDisplay>(form, "myDisplay");
            EGLSurface surface = Window.Get<EGLSurface>(form, "mySurface");
            Assert.Equal("Snow Storm", TapAndAnswer(form, "Yes"));
            Assert.True(form.IsDisposed);
            // The display is terminated, so the surface can no longer be destroyed.
            Assert.False(egl.DestroySurface(display, surface));
        }
    }
}
