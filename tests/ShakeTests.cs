/*
 * Drives one sensor update through a temporary file named by GSENSOR. It checks that a jump of the
 * reading away from rest starts a shake that throws every flake upward, while a small change does
 * not.
 */
using System;
using System.IO;
using Xunit;

namespace SnowStormOGL.Tests
{
    public class ShakeTests
    {
        /// <summary>Starts with the sensor at rest, then takes one update with the given reading.</summary>
        static SnowEngine UpdateWithReading(string reading)
        {
            string sensor = Path.GetTempFileName();
            Environment.SetEnvironmentVariable("GSENSOR", sensor);
            // The rest reading is written before the window opens, so the reading written later is
            // measured against 0 9.8 0.
            File.WriteAllText(sensor, "0 9.8 0");
            SnowEngine engine = null;
            try
            {
                Window.With(form =>
                {
                    File.WriteAllText(sensor, reading);
                    Window.Call(form, "UpdateElements");
                    engine = Window.Get<SnowEngine>(form, "engine");
                });
                return engine;
            }
            finally
            {
                // These run even when an assertion inside fails, so later tests start with no
                // sensor.
                Environment.SetEnvironmentVariable("GSENSOR", null);
                File.Delete(sensor);
            }
        }

        [Fact]
        public void AChangeOfMoreThanFiveThrowsEveryFlakeUp()
        {
            // From 9.8 to 20 is a change of 10.2.
            SnowEngine engine = UpdateWithReading("0 20 0");
            Assert.InRange(engine.CountDown, 7f, 8f);
            Assert.All(Window.Get<SnowFlake[]>(engine, "snowFlakes"), flake => Assert.True(flake.speed.Y > 50));
        }

        [Fact]
        public void AChangeOfFiveOrLessIsNoShake()
        {
            // From 9.8 to 12 is a change of 2.2.
            SnowEngine engine = UpdateWithReading("0 12 0");
            // Init leaves a countdown of 5, which only runs down.
            Assert.True(engine.CountDown < 5);
            Assert.Contains(Window.Get<SnowFlake[]>(engine, "snowFlakes"), flake => flake.speed.Y < 50);
        }
    }
}
