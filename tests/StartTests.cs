/*
 * Opens the window and checks its caption, size, tree and flake counts, and the sky colours of a
 * drawn frame. It then runs the program as its own process on a surfaceless EGL platform and waits
 * for the warning box that a failing InitGl shows.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Threading;
using Xunit;

namespace SnowStormOGL.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartOpensTheWindowAndDrawsTheSky()
        {
            Window.With(form =>
            {
                Assert.Equal("SnowStorm", form.Text);
                Assert.Equal(new Size(240, 320), form.ClientSize);
                Assert.InRange(Window.Get<int>(form, "treeCount"), 5, 10);
                Assert.Equal(200, Window.Get<SnowFlake[]>(Window.Get<SnowEngine>(form, "engine"), "snowFlakes").Length);

                byte[] frame = Window.DrawFrame(form);
                // These are the byte offsets of pixels (5, 5) and (5, 315), counted in rows of 240
                // from the bottom at four bytes each.
                int bottomLeft = (5 * 240 + 5) * 4, topLeft = (315 * 240 + 5) * 4;
                Assert.True(frame[bottomLeft] > 240 && frame[bottomLeft + 2] > 240, "white below");
                Assert.True(frame[topLeft] < 160 && frame[topLeft + 2] > 240, "blue above");
            });
        }

        [Fact]
        public void FailingInitGlShowsAWarningCaptionedWithTheStep()
        {
            // Without a window system EGL has no config for a window surface, so InitGl fails.
            ProcessStartInfo start = new ProcessStartInfo("mono", new Uri(typeof(MainForm).Assembly.CodeBase).LocalPath) { UseShellExecute = false };
            start.EnvironmentVariables["EGL_PLATFORM"] = "surfaceless";
            using (Process program = Process.Start(start))
            {
                try
                {
                    bool shown = false;
                    // Polls up to 100 times, every 200 ms, which is about 20 s, for a top window
                    // whose name, quoted by xwininfo, is InitGL.
                    for (int i = 0; i < 100 && !shown; i++)
                    {
                        Thread.Sleep(200);
                        shown = TopWindows().Contains("\"InitGL\"");
                    }
                    Assert.True(shown, "a warning box captioned InitGL");
                }
                finally
                {
                    // The box waits for a click, so the program is killed if it is still running.
                    if (!program.HasExited)
                        program.Kill();
                }
            }
        }

        static string TopWindows()
        {
            // Lists the children of the root window on the X display, with their names.
            ProcessStartInfo start = new ProcessStartInfo("xwininfo", "-root -children") { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process xwininfo = Process.Start(start))
                return xwininfo.StandardOutput.ReadToEnd();
        }
    }
}
