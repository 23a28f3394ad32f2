/*
 * Turns on visual styles and runs the TEMPer main window until it closes.
 */
using System;
using System.Windows.Forms;
using TEMPerV21;

namespace TEMPerHUM
{
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new TEMPer());
        }
    }
}
