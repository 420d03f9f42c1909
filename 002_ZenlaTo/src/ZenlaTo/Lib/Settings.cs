/*
 * Holds the user settings as public fields with built-in defaults, shared through one lazily
 * created instance. GetInstance creates that instance and fills it from the settings XML file.
 * SaveToXML writes every public instance field back as a child element named after the field,
 * using the field's ToString text. Loading matches each element after the Settings root to a field
 * by name and converts its text to that field's type, so element names and field names must stay
 * in step.
 */
using System;
using System.Reflection;

using System.Xml;
using System.IO;

using ZenlaTo.Lib;
using GpsToolsNET;
using GpsViewNET;

namespace ZenlaTo.Lib
{
  /// <summary>
  /// Stores the user setable settings for ZenlaTo
  /// </summary>
  public class Settings
  {
    /// <summary>
    /// Both saving and loading use this fixed path; when no file exists there, every default below
    /// stays as it is.
    /// </summary>
    private static String _SettingsFilePath = @"\My Documents\ZenlaTo\Settings.xml";
    /// <summary>
    /// LoadFromXML opens this reader and LoadRecs keeps reading from wherever LoadFromXML left it,
    /// so it is only valid during a load.
    /// </summary>
    private static XmlTextReader _XMLReader;
    private static XmlTextWriter _XMLWriter;
    private static Settings _Settings = null;

    public string MapsPath = @"\My Documents\ZenlaTo\Maps\";
    public string GPSBaud = @"Auto";
    public string GPSPort = @"Auto";
    public string ID = @"";
    public string PassKey = @"";
    public string MeasurementSystem = @"Metric";

    public string LiveOffsetOrientation = @"Left";
    public string LiveAddPointMode = @"Automatic";

    public bool LiveRotateForDirection = false;
    public bool LiveCenterOnPosition = false;
    public bool LiveShowNorth = false;
    public bool LiveShowSpeed = false;
    public decimal LiveOffset = 0;

    public bool LiveLogGPS = false;
    public bool LiveZoomToObject = true;
    public bool LiveShowPosition = false;
    public decimal LiveShowPositionSize = 5;
    public bool LiveShowOffsetPosition = false;
    public decimal LiveShowOffsetPositionSize = 3;

    /// <summary>
    /// MapBoundingBox.Reset copies these three defaults into its Datum, Grid and Zone, the zone as
    /// text.
    /// </summary>
    public int DefaultGrid = 15;
    public int DefaultDatum = 1;
    public int DefaultZone = 56;

    public bool PromptImportCoordSystem = true;
    public bool KeepExistingAppLog = false;

    public int ZoomSteps = 2;
    public bool ShowScale = false;

    public string WaypointPrefix = @"WPT -";

    public Settings() { }
    /// <summary>
    /// Returns a reference to the singleton Settings instance also loads the Settings from XML file.
    /// </summary>
    /// <returns></returns>
    public static Settings GetInstance()
    {
      if(_Settings == null)
      {
        // The instance must be stored before loading, because LoadFromXML reaches it again through
        // GetInstance; loading first would recurse without end.
        _Settings = new Settings();
        _Settings.LoadFromXML();
      }
      return _Settings;
    }

#region XML
    public void SaveToXML()
    {
      _XMLWriter = new XmlTextWriter(_SettingsFilePath, null);
      try
      {
        // GetFields with no flags returns only public fields, and the static fields here are
        // private, so only the settings are written; values come from the shared instance, not
        // from this.
        FieldInfo[] fi = Settings.GetInstance().GetType().GetFields();
        _XMLWriter.Formatting = Formatting.Indented;
        _XMLWriter.WriteStartDocument();
        _XMLWriter.WriteStartElement("Settings");
        for(int i = 0; i < fi.Length; i++ )
        {
          _XMLWriter.WriteElementString(fi[i].Name, fi[i].GetValue(Settings.GetInstance()).ToString());
        }
        _XMLWriter.WriteEndElement();
      }
      catch(Exception e)
      {
        AppLog.WriteLine("Error writing settings to file: " + e.Message);
      }
      finally
      {
        if (_XMLWriter != null){_XMLWriter.Close();}
        _XMLWriter = null;
      }
    }

    /// <summary>
    /// Loads the settings from the settings XML file
    /// </summary>
    public void LoadFromXML()
    {
      // Nothing is caught here, so a malformed file or an unconvertible value propagates out of
      // GetInstance.
      if (!File.Exists(_SettingsFilePath)) { return; } //No settings file
      try
      {
        _XMLReader = new XmlTextReader(_SettingsFilePath);
        _XMLReader.XmlResolver = null;
        while(_XMLReader.Read())
        {
          if ((_XMLReader.NodeType == XmlNodeType.Element) && (_XMLReader.Name.Equals("Settings")))
          {
            // LoadRecs reads on to the end of the document, so this outer loop ends right after it
            // returns.
            LoadRecs(Settings.GetInstance());
          }
        }
      }
      finally
      {
        if (_XMLReader != null) { _XMLReader.Close(); }
        _XMLReader = null;
      }
    }

    /// <summary>
    /// Loads the setting values into the given object
    /// </summary>
    private static void LoadRecs(object o)
    {
      while (_XMLReader.Read())
      {
        if (_XMLReader.NodeType == XmlNodeType.Element)
        {
          string field = _XMLReader.Name;
          string value = _XMLReader.ReadInnerXml();
          AssignValueToClass(o, field , value);
        }
      }
    }

    private static void AssignValueToClass(object o, string Field, string Value)
    {
      
      FieldInfo[] fi = o.GetType().GetFields();
      int z = 0;
      for (z = 0; z < fi.Length; z++)
      {
        if (fi[z].Name == Field)
        {
          // Conversion uses the current culture, as ToString does when saving. An element naming
          // no field is ignored, and text that cannot be converted to the field's type throws. For
          // example, "True" becomes the bool true and "5" the decimal 5.
          fi[z].SetValue(o, Convert.ChangeType(Value, fi[z].FieldType, System.Globalization.CultureInfo.CurrentCulture));
          break;
        }
      }
    }
#endregion

  }
}
