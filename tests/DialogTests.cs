// ZenlaTo's dialogs as their callers open them: Tools > Options, Layers > Load > New Layer...,
// frmAttributes' add/edit attribute buttons and the view manager's add view/layer buttons.
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using GpsShapeNET;
using Xunit;
using ZenlaTo;
using ZenlaTo.Lib;
using static Tests.WinForms;

namespace Tests
{
    /// <summary>
    /// Drives the program's dialogs as a user would. Each test runs a body that opens a window and
    /// calls its handlers, while a callback answers every modal as it appears: it fills the fields
    /// and presses OK, or cancels anything unexpected. The list of modals that Run returns is then
    /// checked, so a stray dialog fails the test. Tests that touch shared state (settings, preset
    /// attributes, views, files under My Documents\ZenlaTo or the maps folder) record it first and
    /// put it back in finally. The xUnit WinForms collection keeps these tests from running in
    /// parallel with the others in that collection.
    /// </summary>
    [Collection("WinForms")]
    public class DialogTests
    {
        /// <summary>
        /// Backslashes become the platform separator before GetFullPath roots the path, so
        /// "Settings.xml" resolves to /My Documents/ZenlaTo/Settings.xml on Unix and to the current
        /// drive's \My Documents\ZenlaTo\Settings.xml on Windows.
        /// </summary>
        static string FileInZenlaTo(string name) => Path.GetFullPath(@"\My Documents\ZenlaTo\".Replace('\\', Path.DirectorySeparatorChar) + name);

        /// <summary>
        /// A modal without a Form gives null here and never matches a form name.
        /// </summary>
        static bool Is(Modal m, string form) => m.Form?.GetType().Name == form;

        /// <summary>
        /// Runs the dialog's own OK handler, so whatever it checks and stores happens as on a real
        /// click, then gives OK as the callback's answer.
        /// </summary>
        static DialogResult PressOK(Form f)
        {
            Call(f, "btnOK_Click", null, EventArgs.Empty);
            return DialogResult.OK;
        }

        // A dialog the test does not expect (a message box) fails the test after its body.
        static void AssertOnly(System.Collections.Generic.List<Modal> seen, params string[] forms) =>
            Assert.Equal(forms, seen.Select(m => m.Form?.GetType().Name ?? m.ToString()));

        [Fact]
        public void Options_SavesChangedSettingToFileAndMainWindowUsesIt()
        {
            XMLSettings settings = XMLSettings.GetInstance();
            bool before = settings.ShowScale;
            string file = FileInZenlaTo("Settings.xml");
            // Null when the file is absent, so finally either restores the exact bytes or deletes
            // the file the dialog created.
            byte[] saved = File.Exists(file) ? File.ReadAllBytes(file) : null;
            try
            {
                var seen = Run(() =>
                {
                    using (frmMain main = ZenlaToApp.Start())
                    {
                        ZenlaToApp.DismissSplash(main);
                        // Options opens modally inside this call; the callback flips ShowScale, so
                        // the scale panel must already follow the new value when Click returns.
                        ZenlaToApp.Click(main, "miSetupOptions");
                        Assert.Equal(!before, Field<Panel>(main, "pnlScale").Visible);
                        main.Close();
                    }
                }, m =>
                {
                    // Any other window is cancelled, and it still appears in seen, where
                    // AssertOnly fails on it.
                    if (!Is(m, "frmOptions")) return DialogResult.Cancel;
                    // Finds the grid row whose name cell is ShowScale and writes the flipped value
                    // as text, e.g. "False" when it was true.
                    Field<DataGridView>(m.Form, "dgSettings").Rows.Cast<DataGridViewRow>()
                        .Single(r => (string)r.Cells[0].Value == "ShowScale").Cells[1].Value = (!before).ToString();
                    return PressOK(m.Form);
                });
                AssertOnly(seen, "frmOptions");
                Assert.Equal(!before, settings.ShowScale);
                // What a fresh load reads: the file's ShowScale element.
                Assert.Equal(!before, bool.Parse(XDocument.Load(file).Root.Element("ShowScale").Value));
            }
            finally
            {
                // The singleton is reset here because the dialog changed it in memory; the file is
                // restored separately because the dialog also wrote it.
                settings.ShowScale = before;
                if (saved != null) File.WriteAllBytes(file, saved); else File.Delete(file);
            }
        }

        [Fact]
        public void NewLayer_GetsTheChosenNameFolderAndType()
        {
            // A unique group means no earlier run left that folder behind, so the Directory.Exists
            // check below proves this run created it.
            string group = "group-" + Guid.NewGuid().ToString("N");
            try
            {
                var seen = Run(() =>
                {
                    using (frmMain main = ZenlaToApp.Start())
                    {
                        ZenlaToApp.DismissSplash(main);
                        ZenlaToApp.Click(main, "miLayerNew");
                        MapFileInfo info = LoadedMapFileInfos.GetInstance().GetMapFileInfo("Fences");
                        // The expected path is MapsPath followed directly by the group, a literal
                        // backslash and Fences.shp; a Line layer is expected as a PolyLine
                        // shapefile.
                        Assert.Equal(XMLSettings.GetInstance().MapsPath + group + "\\Fences.shp", info.MapFilePath);
                        Assert.Equal(ShapeFileType.PolyLine, info.MapFileType);
                        // The new layer is expected to become the selected item of the Layers
                        // menu, and the drawing label to name its type.
                        Assert.Equal("Fences", MenuItemUtils.GetSelectedMenuItemText(Field<MenuItem>(main, "miLayerMain")));
                        Assert.Equal("Line", Field<System.Windows.Forms.Label>(main, "lblDrawObject").Text);
                        main.Close();
                    }
                }, m =>
                {
                    if (!Is(m, "frmNewLayer")) return DialogResult.Cancel;
                    Field<TextBox>(m.Form, "txtName").Text = "Fences";
                    Field<ComboBox>(m.Form, "cboGroup").Text = group;
                    Field<ComboBox>(m.Form, "cboType").SelectedItem = "Line";
                    return PressOK(m.Form);
                });
                AssertOnly(seen, "frmNewLayer");
                Assert.True(Directory.Exists(Path.Combine(ZenlaToApp.MapsDir, group)));
            }
            finally
            {
                // Deletes the folder recursively, together with any shapefile the program wrote
                // into it.
                if (Directory.Exists(Path.Combine(ZenlaToApp.MapsDir, group))) Directory.Delete(Path.Combine(ZenlaToApp.MapsDir, group), true);
            }
        }

        [Fact]
        public void Attributes_AddsTypedColumnAndEditsItsValue()
        {
            // A layer's table as MapFileInfo keeps it: the hidden shape ID column and two rows.
            var info = new MapFileInfo();
            // IDs 7 then 3, so table.Rows[0] holds shape 7 and table.Rows[1] holds shape 3.
            info.AddMapShapeIDToAttributeTable(7);
            info.AddMapShapeIDToAttributeTable(3);
            DataTable table = info.AttributeTable;
            var seen = Run(() =>
            {
                // frmAttributes is created by reflection from frmMain's assembly using its full
                // type name.
                using (var f = (Form)Activator.CreateInstance(typeof(frmMain).Assembly.GetType("ZenlaTo.frmAttributes")))
                {
                    // The table is set before Show, so the asserts at the end read the same
                    // DataTable the form edits.
                    f.GetType().GetProperty("AttributesTable").SetValue(f, table);
                    f.Show();
                    // No attribute yet: Remove has nothing to remove and asks nothing.
                    Call(f, "btnRemoveAttribute_Click", null, EventArgs.Empty);
                    Call(f, "btnAddAttribute_Click", null, EventArgs.Empty);
                    Assert.Contains("Yield", Field<ComboBox>(f, "cboAttributes").Items.Cast<string>());
                    var grid = Field<DataGrid>(f, "dgAttributes");
                    // Sorted by shape ID, as a click on its header sorts: grid row 0 is ID 3.
                    table.DefaultView.Sort = MapFileInfo.MapShapeIDField;
                    // With the view sorted, grid row 0 is table.Rows[1]; the 12.5 typed for that
                    // cell therefore lands in the second table row, which is why the last assert
                    // expects 0.0 then 12.5.
                    grid.CurrentCell = new DataGridCell(0, table.Columns.IndexOf("Yield"));
                    Call(f, "dgAttributes_Click", null, EventArgs.Empty);
                    f.Close();
                }
            }, m =>
            {
                if (Is(m, "frmAddAttributes"))
                {
                    Field<TextBox>(m.Form, "txtName").Text = "Yield";
                    Field<ComboBox>(m.Form, "cboType").SelectedIndex = 1;   // N - Numeric
                    Field<NumericUpDown>(m.Form, "nudSize").Value = 10;
                    Field<NumericUpDown>(m.Form, "nudDecimals").Value = 2;
                    return PressOK(m.Form);
                }
                if (Is(m, "frmEditAttributes"))
                {
                    Field<TextBox>(m.Form, "txtValue").Text = "12.5";
                    return PressOK(m.Form);
                }
                return DialogResult.Cancel;
            });
            // Order matters: the add dialog first, then the edit dialog opened by the grid click.
            AssertOnly(seen, "frmAddAttributes", "frmEditAttributes");
            DataColumn yield = table.Columns["Yield"];
            // Type index 1 with size 10 and 2 decimals is expected to give a double column that
            // keeps 10 and 2 as its Length and DecimalCount extended properties.
            Assert.Equal(typeof(double), yield.DataType);
            Assert.Equal(new object[] { 10, 2 }, new[] { yield.ExtendedProperties["Length"], yield.ExtendedProperties["DecimalCount"] });
            // The untouched row keeps 0.0 as the new column's value.
            Assert.Equal(new object[] { 0.0, 12.5 }, new[] { table.Rows[0]["Yield"], table.Rows[1]["Yield"] });
        }

        [Fact]
        public void PresetAttributeManager_AddsWhileOneIsSelected_RemoveShowsWhatIsLeft()
        {
            PresetAttributes presets = PresetAttributes.GetInstance();
            // Snapshot taken before clearing, so finally can put back the user's presets in their
            // order.
            var before = presets.Cast<PresetAttribute>().ToList();
            string file = FileInZenlaTo("PresetAttributes.xml");
            byte[] saved = File.Exists(file) ? File.ReadAllBytes(file) : null;
            // Each text input dialog takes the next name, so the first add gets Crop and the
            // second gets Soil.
            var names = new System.Collections.Generic.Queue<string>(new[] { "Crop", "Soil" });
            // Starting empty makes the two adds and two removes leave nothing behind.
            presets.Clear();
            try
            {
                var seen = Run(() =>
                {
                    using (var f = new frmPresetAttributeManager())
                    {
                        f.Show();
                        Call(f, "btnAttributeAdd_Click", null, EventArgs.Empty);
                        Call(f, "btnAttributeAdd_Click", null, EventArgs.Empty);   // while Crop is selected
                        // The second add is expected to select the item it added.
                        Assert.Equal("Soil", Field<ListBox>(f, "lbAttributes").SelectedItem);
                        // Each remove opens a confirmation, which the callback's non-input branch
                        // answers with OK.
                        Call(f, "btnAttributeRemove_Click", null, EventArgs.Empty);
                        Call(f, "btnAttributeRemove_Click", null, EventArgs.Empty);
                        // With every attribute removed, the length label is expected to be blank.
                        Assert.Equal("", Field<System.Windows.Forms.Label>(f, "lblAtrributeLength").Text);
                        f.Close();
                    }
                }, m =>
                {
                    if (!Is(m, "frmTextInputDialog")) return DialogResult.OK;   // the delete confirmations
                    Field<TextBox>(m.Form, "txtName").Text = names.Dequeue();
                    return PressOK(m.Form);
                });
                // Two name prompts plus two delete confirmations.
                Assert.Equal(4, seen.Count);
                Assert.Empty(presets);
            }
            finally
            {
                presets.Clear();
                // The singleton's in-memory list is restored here; the file is restored from its
                // saved bytes on the next line.
                presets.AddRange(before);
                if (saved != null) File.WriteAllBytes(file, saved); else File.Delete(file);
            }
        }

        [Fact]
        public void ViewManager_StoresAddedLayerRelativeToMapsPath()
        {
            string group = "views-" + Guid.NewGuid().ToString("N");
            // The file only has to exist under the maps folder; "<kml/>" is enough content for the
            // picker to accept it.
            string kml = Path.Combine(Directory.CreateDirectory(Path.Combine(ZenlaToApp.MapsDir, group)).FullName, "tracks.kml");
            File.WriteAllText(kml, "<kml/>");
            string viewName = "View " + group;
            string file = FileInZenlaTo("Views.xml");
            byte[] saved = File.Exists(file) ? File.ReadAllBytes(file) : null;
            Views views = Views.GetInstance();
            try
            {
                var seen = Run(() =>
                {
                    using (var manager = new frmViewManager())
                    {
                        manager.Show();
                        Call(manager, "btnViewAdd_Click", null, EventArgs.Empty);
                        Call(manager, "btnLayerAdd_Click", null, EventArgs.Empty);
                        manager.Close();   // Closing saves the views
                    }
                }, m =>
                {
                    if (Is(m, "frmTextInputDialog"))
                    {
                        Field<TextBox>(m.Form, "txtName").Text = viewName;
                        return PressOK(m.Form);
                    }
                    // PickFiles answers a file picker with the kml path; when it gives null, the
                    // modal is cancelled.
                    return ZenlaToApp.PickFiles(m, kml) ?? DialogResult.Cancel;
                });
                AssertOnly(seen, "frmTextInputDialog", "frmSelectLayers");
                // Views.xml is read back as written when the manager closed, and Single requires
                // exactly one view with this unique name.
                XElement view = XDocument.Load(file).Root.Elements("View").Single(v => (string)v.Element("Name") == viewName);
                string layer = (string)view.Elements("Layer").Single();
                // Relative: the maps path is not in it, and the maps path put before it (as a view
                // is loaded) names the file.
                Assert.DoesNotContain("My Documents", layer);
                // MapsPath and the stored value are joined with no separator, so the value must
                // already be relative to MapsPath for this file to exist.
                Assert.True(File.Exists(XMLSettings.GetInstance().MapsPath + layer));
            }
            finally
            {
                // ToList copies the matches first, so removing from views does not disturb the
                // enumeration.
                foreach (var v in views.Cast<ZenlaTo.Lib.View>().Where(v => v.Name == viewName).ToList()) views.Remove(v);
                if (saved != null) File.WriteAllBytes(file, saved); else File.Delete(file);
                // Removes the group folder together with tracks.kml.
                Directory.Delete(Path.Combine(ZenlaToApp.MapsDir, group), true);
            }
        }
    }
}
