// ZenlaTo's main window as Program starts it: demo mode, the splash that times out, the blank world
// map; and the registration check that keeps it in demo mode.
using System;
using System.IO;
using System.Windows.Forms;
using GpsViewNET;
using NORSALIO.Utils.WindowsCE.PocketPC;
using Xunit;
using ZenlaTo;
using ZenlaTo.Lib;
using static Tests.WinForms;

namespace Tests
{
    [Collection("WinForms")]
    public class ZenlaToStartTests
    {
        [Fact]
        public void Start_OpensMainWindowInDemoModeWithBlankWorldMap()
        {
            Run(() =>
            {
                using (frmMain main = ZenlaToApp.Start())
                {
                    Assert.True(main._IsDemo);
                    Assert.False(Field<MenuItem>(main, "miSave").Enabled);
                    // The splash closes itself after 3 s through frmMain.CloseSplash.
                    var end = DateTime.Now.AddSeconds(8);
                    while (Field<Form>(main, "_RegoSplash") != null && DateTime.Now < end) ZenlaToApp.Pump(100);
                    Assert.Null(Field<Form>(main, "_RegoSplash"));
                    Map map = Field<Map>(main, "CurrentMap");
                    Assert.Equal("ZenlaTo_Blank", Field<MapData>(map, "_ActiveMapData").Name);
                    // Calibrated as the world: the control's centre is on the map.
                    Assert.NotNull(map.Point2Position(new GpsViewNET.Point(map.Width / 2, map.Height / 2)));
                    Assert.True(Field<Panel>(main, "pnlDraw").Visible);
                    main.Close();
                }
            });
        }

        // coredll's CreateProcess reaches the coredll stand-in, which starts iexplore.exe from PATH:
        // the browser stand-in in stubs/browser, which logs the address it was given.
        [Fact]
        public void HelpContents_OpensHelpPageInBrowserStandIn()
        {
            string browser = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/browser");
            string log = Path.Combine(Path.GetTempPath(), "IExplore.log");
            long before = File.Exists(log) ? new FileInfo(log).Length : 0;
            string path = Environment.GetEnvironmentVariable("PATH");
            Environment.SetEnvironmentVariable("PATH", Path.GetFullPath(browser) + ":" + path);
            try
            {
                Run(() =>
                {
                    using (frmMain main = ZenlaToApp.Start())
                    {
                        ZenlaToApp.DismissSplash(main);
                        ZenlaToApp.Click(main, "miHelpContents");
                        var end = DateTime.Now.AddSeconds(5);
                        while ((!File.Exists(log) || new FileInfo(log).Length == before) && DateTime.Now < end) ZenlaToApp.Pump(100);
                        Assert.True(main.Visible);
                        main.Close();
                    }
                });
            }
            finally { Environment.SetEnvironmentVariable("PATH", path); }
            using (var reader = new StreamReader(log))
            {
                reader.BaseStream.Seek(before, SeekOrigin.Begin);
                Assert.EndsWith(@" \Program Files\ZenlaTo\Help\Help.htm", reader.ReadToEnd().TrimEnd());
            }
        }

        [Fact]
        public void Registration_RefusesEmptyAndWrongPassKey()
        {
            string id = Device.GetDeviceID();
            Assert.False(Safety.IsValidP(id, ""));
            Assert.False(Safety.IsValidP(id, "   "));
            Assert.False(Safety.IsValidP(id, "0123456789"));
        }
    }
}
