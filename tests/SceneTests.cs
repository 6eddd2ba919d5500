/*
 * Draws one frame, counts pixels of exact colours in the RGBA bytes read back, and checks that
 * trees, flakes, the snowman and the title appear and that the snowman and the title lie wholly
 * inside fixed boxes. A frame drawn after five seconds must then hold no title pixel.
 */
using System.Threading;
using Xunit;

namespace SnowStormOGL.Tests
{
    public class SceneTests
    {
        static readonly byte[] tree = { 0, 255, 0 }, snowman = { 255, 0, 0 }, snowflake = { 255, 0, 255 }, title = { 255, 255, 0 };

        /// <summary>Counts the pixels of the colour; with inBox, only those inside columns x0..x1 and rows y0..y1 from the bottom.</summary>
        static int Count(byte[] frame, byte[] colour, bool inBox = false, int x0 = 0, int x1 = 0, int y0 = 0, int y1 = 0)
        {
            int count = 0;
            // The frame holds 4 bytes per pixel (RGBA, with alpha ignored) in rows of 240 that
            // start from the bottom; byte 964 is pixel 241, so x 1, y 1.
            for (int i = 0; i < frame.Length; i += 4)
            {
                int x = i / 4 % 240, y = i / 4 / 240;
                if (frame[i] == colour[0] && frame[i + 1] == colour[1] && frame[i + 2] == colour[2]
                    && (!inBox || (x >= x0 && x <= x1 && y >= y0 && y <= y1)))
                    count++;
            }
            return count;
        }

        [Fact]
        public void SceneShowsTreesSnowmanFlakesAndTheTitleForFiveSeconds()
        {
            Window.With(form =>
            {
                byte[] frame = Window.DrawFrame(form);
                Assert.True(Count(frame, tree) > 0, "trees");
                Assert.True(Count(frame, snowflake) > 0, "flakes");
                // The snowman stands right of centre, the title low in the middle.
                Assert.True(Count(frame, snowman) > 0, "snowman");
                // The total equals the boxed count only when no snowman pixel falls outside the
                // box.
                Assert.Equal(Count(frame, snowman), Count(frame, snowman, true, 180, 239, 130, 190));
                Assert.True(Count(frame, title) > 0, "title");
                Assert.Equal(Count(frame, title), Count(frame, title, true, 60, 180, 25, 90));

                // 100 ms past the five seconds the title is shown.
                Thread.Sleep(5100);
                Assert.Equal(0, Count(Window.DrawFrame(form), title));
            });
        }
    }
}
