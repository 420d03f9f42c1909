/*
 * Keeps the application's settings as a single shared DataSet that is loaded from a fixed XML file
 * and saved back to it. The first GetInstance call reads the file if one exists, then makes sure a
 * Settings table with Field and Value columns holds a row for each known setting, adding defaults
 * only for the missing ones. Callers then read and change values by field name, and WriteToXML
 * saves every table back to the same path.
 */
using System;
using System.IO;
using System.Data;
using System.Windows.Forms;

namespace ZenlaTo.Lib
{
    public class ZenlaToData : DataSet
    {
        private AppLog _AppLog;
        /// <summary>
        /// Lazily created by GetInstance, so every caller shares one object and sees the others'
        /// unsaved edits.
        /// </summary>
        private static ZenlaToData _ZenlaToData;
        
        /// <summary>
        /// Reading comes before seeding so that values already saved in the file are kept and
        /// defaults only fill the gaps.
        /// </summary>
        private ZenlaToData()
        {
            ReadFromXML();
            CreateSettingsTable();
        }
        
        public static ZenlaToData GetInstance()
        {
            // Only the first call touches the file; later calls return the cached object without
            // reloading.
            if (_ZenlaToData == null) { _ZenlaToData = new ZenlaToData();  }
            return _ZenlaToData;
        }

        public void UpdateSettings(string field, string value)
        {
            // Matches rows whose Field equals the name exactly; if no row matches, rows is empty
            // and the next line throws IndexOutOfRangeException instead of adding the setting.
            DataRow[] rows = this.Tables["Settings"].Select("Field = '" + field + "'");
            rows[0]["Value"] = value;
        }
        public string SettingsValue(string field)
        {
            DataRow[] rows = this.Tables["Settings"].Select("Field = '" + field + "'");
            // An unknown field gives an empty string, the same result as a known field whose
            // stored value is empty.
            if (rows.Length == 0){ return ""; }
            // If several rows share a name, only the first match is read.
            return rows[0]["Value"].ToString();
        }
        private bool RowExists(string table, string field)
        {
            DataRow[] rows = this.Tables[table].Select("Field = '" + field + "'");
            // True for one or more matches, so duplicate rows count as present.
            if (rows.Length > 0) { return true; } else { return false; }
        }

        private void CreateSettingsTable()
        {
            // When the XML file had no Settings data, or there was no file, the table and both
            // columns are built here; DataColumn created by name alone holds strings.
            if (!this.Tables.Contains("Settings"))
            {
                AppLog.WriteLine("Creating Settings table");
                Tables.Add("Settings");
            }
            if (!this.Tables["Settings"].Columns.Contains("Field"))
            {
                AppLog.WriteLine("Creating Column: 'Field'");
                this.Tables["Settings"].Columns.Add(new DataColumn("Field"));
            }
            if (!this.Tables["Settings"].Columns.Contains("Value"))
            {
                AppLog.WriteLine("Creating Column: 'Value'");
                this.Tables["Settings"].Columns.Add(new DataColumn("Value"));
            }
            // This row is only added if MapsPath is missing; every later setting creates its own
            // row, so none is added twice.
            DataRow r = this.Tables["Settings"].NewRow();
            if (!RowExists("Settings", "MapsPath"))
            {
                r["Field"] = "MapsPath";
                // Each default is stored as text, so flags such as "False" and numbers such as "0"
                // come back as strings from SettingsValue.
                r["Value"] = @"\My Documents\ZenlaTo\Maps\";
                this.Tables["Settings"].Rows.Add(r);
            }
            if (!RowExists("Settings", "GPSBaud"))
            {
                r = this.Tables["Settings"].NewRow();
                r["Field"] = "GPSBaud";
                r["Value"] = "Auto";
                this.Tables["Settings"].Rows.Add(r);
            }
            if (!RowExists("Settings", "GPSPort"))
            {
                r = this.Tables["Settings"].NewRow();
                r["Field"] = "GPSPort";
                r["Value"] = "Auto";
                this.Tables["Settings"].Rows.Add(r);
            }
            if (!RowExists("Settings", "LiveRotateForDirection"))
            {
                r = this.Tables["Settings"].NewRow();
                r["Field"] = "LiveRotateForDirection";
                r["Value"] = "False";
                this.Tables["Settings"].Rows.Add(r);
            }
            if (!RowExists("Settings", "LiveCenterOnPosition"))
            {
                r = this.Tables["Settings"].NewRow();
                r["Field"] = "LiveCenterOnPosition";
                r["Value"] = "False";
                this.Tables["Settings"].Rows.Add(r);
            }
            if (!RowExists("Settings", "Email"))
            {
                r = this.Tables["Settings"].NewRow();
                r["Field"] = "Email";
                r["Value"] = "";
                this.Tables["Settings"].Rows.Add(r);
            }
            if (!RowExists("Settings", "PassKey"))
            {
                r = this.Tables["Settings"].NewRow();
                r["Field"] = "PassKey";
                r["Value"] = "";
                this.Tables["Settings"].Rows.Add(r);
            }
            if (!RowExists("Settings", "MeasurementSystem"))
            {
                r = this.Tables["Settings"].NewRow();
                r["Field"] = "MeasurementSystem";
                r["Value"] = "Metric";
                this.Tables["Settings"].Rows.Add(r);
            }
            if (!RowExists("Settings", "LiveShowNorth"))
            {
                r = this.Tables["Settings"].NewRow();
                r["Field"] = "LiveShowNorth";
                r["Value"] = "False";
                this.Tables["Settings"].Rows.Add(r);
            }
            if (!RowExists("Settings", "LiveShowSpeed"))
            {
                r = this.Tables["Settings"].NewRow();
                r["Field"] = "LiveShowSpeed";
                r["Value"] = "False";
                this.Tables["Settings"].Rows.Add(r);
            }
            if (!RowExists("Settings", "LiveOffset"))
            {
                r = this.Tables["Settings"].NewRow();
                r["Field"] = "LiveOffset";
                r["Value"] = "0";
                this.Tables["Settings"].Rows.Add(r);
            }
            if (!RowExists("Settings", "LiveOffsetOrientation"))
            {
                r = this.Tables["Settings"].NewRow();
                r["Field"] = "LiveOffsetOrientation";
                r["Value"] = "Left";
                this.Tables["Settings"].Rows.Add(r);
            }
            if (!RowExists("Settings", "LiveAddPointMode"))
            {
                r = this.Tables["Settings"].NewRow();
                r["Field"] = "LiveAddPointMode";
                r["Value"] = "Automatic";
                this.Tables["Settings"].Rows.Add(r);
            }
        }

        public void ReadFromXML()
        {
            // With no file present nothing is loaded and CreateSettingsTable supplies every
            // default.
            if (File.Exists(@"\My Documents\ZenlaTo\Settings.xml"))
            {
                AppLog.WriteLine("-------------------------------------------");
                AppLog.WriteLine(@"Reading: \My Documents\ZenlaTo\Settings.xml");
                using FileStream _ReadStream = new FileStream(@"\My Documents\ZenlaTo\Settings.xml", FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                // ReadXml infers tables and columns from the XML, so a file saved by WriteToXML
                // rebuilds the Settings table with its stored rows.
                this.ReadXml(_ReadStream);
                _ReadStream.Close();
            }
        }
        /// <summary>
        /// Saves every table as it stands, including any edits made through UpdateSettings.
        /// Creating the FileStream throws if the ZenlaTo folder does not exist.
        /// </summary>
        public void WriteToXML()
        {
            // The old file is removed and a new one created, so the saved copy holds only what is
            // in memory now.
            if (File.Exists(@"\My Documents\ZenlaTo\Settings.xml"))
            {
                File.Delete(@"\My Documents\ZenlaTo\Settings.xml");
            }
            using FileStream _WriteStream = new FileStream(@"\My Documents\ZenlaTo\Settings.xml", FileMode.Create, FileAccess.Write, FileShare.None);
            // WriteXml with only a stream writes data without an inline schema, which is why
            // reading relies on inferring the columns again.
            this.WriteXml(_WriteStream);
            _WriteStream.Close();
        }


    }
}
