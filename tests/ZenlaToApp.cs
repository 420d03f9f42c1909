// Starts ZenlaTo's main window the way Program does, for tests that run on WinForms.Run's UI thread.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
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

        /// <summary>
        /// Answers a file picker (frmSelectLayers: Layers > Load, Image..., View Manager) as a user
        /// does: ticks these files in its tree (or selects the one file when single-select) and
        /// presses OK. Returns null for any other modal window, so a caller can answer that itself.
        /// </summary>
        public static DialogResult? PickFiles(Modal m, params string[] files)
        {
            if (m.Form == null || m.Form.GetType().Name != "frmSelectLayers") return null;
            string Norm(string p) => Path.GetFullPath(System.Text.RegularExpressions.Regex.Replace(p.Replace('\\', '/'), "/+", "/"));
            var wanted = new HashSet<string>(files.Select(Norm));
            TreeView tree = WinForms.AllControls(m.Form).OfType<TreeView>().Single();
            IEnumerable<TreeNode> All(TreeNodeCollection nodes) => nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(All(n.Nodes)));
            tree.ExpandAll();   // selecting a node inside a collapsed folder can hang Mono's TreeView
            foreach (TreeNode node in All(tree.Nodes).Where(n => wanted.Contains(Norm((string)n.Tag))).ToList())
            {
                if (tree.CheckBoxes) node.Checked = true;
                else tree.SelectedNode = node;
            }
            WinForms.Call(m.Form, "btnOK_Click", null, EventArgs.Empty);
            return DialogResult.OK;
        }

        /// <summary>
        /// Taps the demo splash (it runs on a UI thread of its own) so it closes now instead of
        /// after 3 s, and waits until frmMain has let it go. Call it after Start in tests that do
        /// not need the splash: a second UI thread still running (even one left by an earlier
        /// test) can deadlock Mono's X11 driver.
        /// </summary>
        public static void DismissSplash(frmMain main)
        {
            var end = DateTime.Now.AddSeconds(10);
            Form splash;
            while (((splash = WinForms.Field<Form>(main, "_RegoSplash")) == null || !splash.IsHandleCreated) && DateTime.Now < end) Pump(20);
            if (splash == null) return;
            splash.BeginInvoke(new MethodInvoker(() => WinForms.Call(splash, "Splash_Click", splash, EventArgs.Empty)));
            while (WinForms.Field<Form>(main, "_RegoSplash") != null && DateTime.Now < end) Pump(20);
        }
    }
}
