/*
 * Holds the application's settings as public fields on one shared instance and persists them as
 * XML at a fixed path. GetInstance creates that instance on first use and fills it from the file.
 * Declared defaults stay for any field the file lacks, or for all fields when no file exists.
 * SaveToXML writes each public field as an element under Settings. LoadFromXML finds that root and
 * hands the rest of the document to LoadRecs, which matches element names to fields by reflection.
 */
using System;
using System.Xml;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using System.Globalization;

namespace ZenlaTo.Lib
{
	public class XMLSettings 
	{
        private static XMLSettings _Settings = null;
        private static XmlTextReader _XMLReader;
        private static XmlTextWriter _XMLWriter;
        private static string _SettingsFilePath = @"\My Documents\ZenlaTo\Settings.xml";

        //  Default Settings
		public string MapsPath = @"\My Documents\ZenlaTo\Maps\";
		public string GPSBaud = "Auto";
		public string GPSPort = "Auto";
        public bool LiveRotateMapForDirection = false;
        public bool LiveCenterOnPosition = false;
        public string PassKey = "";
        public bool LiveShowNorth = false;
        public bool LiveShowSpeed = false;
        public double LiveOffset = 0;
        public string LiveOffsetOrientation = "Left";
        public bool LiveLogGPS = false;
        public bool LiveZoomToObject = false;
        public string LiveAddPointMode = "Auto";
        public bool LiveShowPosition = false;
        public decimal LiveShowPositionSize = 5;
        public bool LiveShowOffsetPosition = false;
        public decimal LiveShowOffsetPositionSize = 3;
        public string MeasurementSystem = "Metric";
        public bool PromptImportCoordSystem = false;
        public bool KeepExistingAppLog = false;
        public int DefaultGrid = 15;
        public int DefaultDatum = 1;
        public int DefaultZone = 56;
        public bool WayPointLabelPrompt = false;
        public bool ShowScale = false;
        public bool LiveContinueObject = false;
        public int ZoomSteps = 2;
        public string WaypointPrefix = "WPT -";
        public bool WayPointCreateLabels = true;
        public double TextFontSize = 9;
        public string WaypointLayer = "";
        public bool WaypointAutoSelectLayer = false;
        public bool WaypointAutoAddIncrement = false;
        public bool GPSShowActivityIndicator = false;
        public bool LiveAutoSave = true;
        public decimal LiveAutoSaveInterval = 1;
        public string LiveAutoPointMode = "Direction";
        public decimal LiveAutoPointDirectionValue = 10;
        public decimal LiveAutoPointDistanceValue = 5;
        public string PolygonFillStyle = "Filled";
        public bool DisableDeviceSuspendMode = false;
        public bool PromptForLabelAttributeField = false;
        public bool LiveAutoPointTime = false;
        public decimal LiveAutoPointTimeValue = 1;
        public string PositionDisplay = "Datum";

        public static XMLSettings GetInstance()
        {
            if (_Settings == null)
            {
                // The instance is stored before loading, so the GetInstance call inside
                // LoadFromXML returns it rather than creating another. If loading throws, the
                // partly filled instance stays, and later calls return it without retrying.
                _Settings = new XMLSettings();
                _Settings.LoadFromXML();
            }
            return (_Settings);
        }

        public void SaveToXML()
        {
            // The writer is created outside the try, so a failure to open the file reaches the
            // caller instead of the log.
            _XMLWriter = new XmlTextWriter(_SettingsFilePath, null);
            try
            {
                FieldInfo[] PropArray = GetInstance().GetType().GetFields();
                _XMLWriter.Formatting = Formatting.Indented;
                _XMLWriter.WriteStartDocument();
                _XMLWriter.WriteStartElement("Settings");
                for (int i = 0; i < PropArray.Length; i++)
                {
                    // Values are written with ToString, which formats numbers in the current
                    // culture that AssignValueToClass parses with. A null field throws here, which
                    // ends the write, and the exception is logged.
                    _XMLWriter.WriteElementString(PropArray[i].Name, PropArray[i].GetValue(GetInstance()).ToString());
                }
                _XMLWriter.WriteEndElement();
            }
            catch (Exception ex)
            {
                AppLog.WriteLine("Error writing settings to file: " + ex.Message);
            }
            finally
            {
                if (_XMLWriter != null) _XMLWriter.Close();
                _XMLWriter = null;
            }
        }

        public void LoadFromXML()
        {
            // Without a file the declared defaults stay in place.
            if (!File.Exists(_SettingsFilePath))
            {
                return;
            }

            _XMLReader = new XmlTextReader(_SettingsFilePath);
            // With no resolver, external DTDs and entities that the file refers to are not
            // fetched.
            _XMLReader.XmlResolver = null;
            try
            {
                while (_XMLReader.Read())
                {
                    if (_XMLReader.NodeType == XmlNodeType.Element
                    && _XMLReader.Name.Equals("Settings"))
                    {
                        // LoadRecs reads on to the end of the document, so this loop ends once it
                        // returns.
                        LoadRecs(GetInstance());
                    }
                }
            }
            finally
            {
                if (_XMLReader != null) _XMLReader.Close();
                _XMLReader = null;
            }
        }

        private static void LoadRecs(object o)
        {
            while (_XMLReader.Read())
            {
                if (_XMLReader.NodeType == XmlNodeType.Element)
                {
                    string field = _XMLReader.Name;
                    // ReadInnerXml returns the element's content and moves the reader past its end
                    // tag.
                    string val = _XMLReader.ReadInnerXml();
                    AssignValueToClass(o, field, val);
                }
            }
        }

        private static void AssignValueToClass(object o, string Field, string Value)
        {
            FieldInfo[] PropArray = o.GetType().GetFields();
            for (int i = 0; i < PropArray.Length; i++)
            {
                // Names are compared case-sensitively, and an element with no matching field is
                // ignored.
                if (PropArray[i].Name == Field)
                {
                    // Convert.ChangeType parses the text into the field's type, so "True" fills a
                    // bool and "5" fills a decimal. Text that does not parse throws, and the
                    // exception leaves LoadFromXML after the reader is closed.
                    PropArray[i].SetValue(o,Convert.ChangeType(Value, PropArray[i].FieldType, CultureInfo.CurrentCulture));
                    return;
                }
            }
        }
	}
}
