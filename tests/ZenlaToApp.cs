// Starts ZenlaTo's main window the way Program does, for tests that run on WinForms.Run's UI thread.
using System;
using System.IO;
using System.Windows.Forms;
using ZenlaTo;
using ZenlaTo.Lib;

namespace Tests
{
    public static class ZenlaToApp
    {
        /// <summary>Creates and shows frmMain (its Load runs), then lets pending messages run.</summary>
        public static frmMain Start()
        {
            var main = new frmMain();
            main.Show();
            Pump(200);
            return main;
        }

        /// <summary>Runs the message loop for about ms milliseconds (timers, BeginInvoke, paints).</summary>
        public static void Pump(int ms)
        {
            var end = DateTime.Now.AddMilliseconds(ms);
            do { Application.DoEvents(); System.Threading.Thread.Sleep(10); } while (DateTime.Now < end);
        }

        /// <summary>The maps folder as a real path (MONO_IOMAP maps the code's backslash paths).</summary>
        public static string MapsDir => Path.GetFullPath(XMLSettings.GetInstance().MapsPath.Replace('\\', Path.DirectorySeparatorChar));

        /// <summary>Clicks a menu item of frmMain by its field name, e.g. "miLayerLoad".</summary>
        public static void Click(frmMain main, string menuField) => WinForms.Field<MenuItem>(main, menuField).PerformClick();
    }
}
