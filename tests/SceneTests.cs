using System.Threading;
using Xunit;

namespace SnowStormOGL.Tests
{
    public class SceneTests
    {
        // The placeholders' colours: tree, snowman, snowflake, title.
        static readonly byte[][] colours = { new byte[] { 0, 255, 0 }, new byte[] { 255, 0, 0 }, new byte[] { 255, 0, 255 }, new byte[] { 255, 255, 0 } };

        static int Count(byte[] frame, byte[] colour)
        {
            int count = 0;
            for (int i = 0; i < frame.Length; i += 4)
                if (frame[i] == colour[0] && frame[i + 1] == colour[1] && frame[i + 2] == colour[2])
                    count++;
            return count;
        }

        [Fact]
        public void SceneShowsTreesSnowmanFlakesAndTheTitleForFiveSeconds()
        {
            MainForm form = Window.Open();
            try
            {
                byte[] frame = Window.DrawFrame(form);
                foreach (byte[] colour in colours)
                    Assert.True(Count(frame, colour) > 0, string.Join(",", colour) + " is drawn");
                // The snowman stands right of centre, the title low in the middle.
                Assert.Equal(255, frame[(160 * 240 + 230) * 4]);
                Assert.Equal(0, frame[(160 * 240 + 230) * 4 + 1]);
                Assert.Equal(new byte[] { 255, 255, 0 }, new[] { frame[(58 * 240 + 120) * 4], frame[(58 * 240 + 120) * 4 + 1], frame[(58 * 240 + 120) * 4 + 2] });

                Thread.Sleep(5100);
                Assert.Equal(0, Count(Window.DrawFrame(form), colours[3]));
            }
            finally
            {
                form.Close();
            }
        }
    }
}
