using System;
using System.Windows.Forms;

namespace CyneRex
{
    static class Program
    {
        /// <summary>
        /// Starts the program with the Soduko square window.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.Run(new SodukoForm());
        }
    }
}
