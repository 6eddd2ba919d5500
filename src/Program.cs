using System;
using System.Windows.Forms;

namespace SnowStormOGL
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [MTAThread]
        static void Main()
        {
            // Blocks running the message loop until MainForm is closed.
            Application.Run(new MainForm());
        }
    }
}
