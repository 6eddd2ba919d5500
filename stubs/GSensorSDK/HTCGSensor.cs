// Stand-in for the phone's G-sensor, a device: each reading is the three numbers "X Y Z" in the
// text file named by the environment variable GSENSOR, or a phone held upright and still when
// there is no such file.
using System;
using System.Globalization;
using System.IO;

namespace GSensorSDK
{
    public struct GVector
    {
        public double X, Y, Z;

        public double Length
        {
            get { return Math.Sqrt(X * X + Y * Y + Z * Z); }
        }
    }

    public class HTCGSensor
    {
        public GVector GetGVector()
        {
            string path = Environment.GetEnvironmentVariable("GSENSOR");
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
                return new GVector { X = 0, Y = 9.8, Z = 0 };
            string[] parts = File.ReadAllText(path).Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            return new GVector
            {
                X = double.Parse(parts[0], CultureInfo.InvariantCulture),
                Y = double.Parse(parts[1], CultureInfo.InvariantCulture),
                Z = double.Parse(parts[2], CultureInfo.InvariantCulture)
            };
        }
    }
}
