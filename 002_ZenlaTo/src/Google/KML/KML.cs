/*
 * Models KML elements as classes that write themselves to an XmlTextWriter, and range-checked
 * angle structs for coordinates. Writing is recursive: geDocument opens its element, geContainer
 * writes the inherited feature content and then each child feature, and geDocument adds its
 * folders and schemas before closing. Reading is shown only for geDocument, which walks an
 * XmlReader and fills its name and folder list. Each angle struct checks its range on construction
 * and on every Value assignment, and prints its number in invariant culture.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Globalization;

namespace Google.KML
{
    #region KMLObjects
    /// <summary>
    /// Root of the KML model; geDocument writes ID as the id attribute only when it is non-null.
    /// </summary>
    public abstract class geObject
    {
        public string ID;
        public string TargetID;

        /// <summary>
        /// Each subclass writes its whole element, start and end tags included, to the shared
        /// writer.
        /// </summary>
        public abstract void ToKML(XmlTextWriter kml);
    }    
    #endregion


    #region Containers
    public class geDocument : geContainer
    {
        /// <summary>
        /// Written after the folders, so schema elements follow all feature content.
        /// </summary>
        public List<geSchema> Schemas = new List<geSchema>();
        /// <summary>
        /// Filled by FromKML and written after the inherited features.
        /// </summary>
        public List<geFolder> Folders = new List<geFolder>();

        /// <summary>
        /// Writes the optional id attribute, then the inherited feature content, the folders, then
        /// the schemas. The id attribute must come right after WriteStartElement, before any child
        /// element is written.
        /// </summary>
        public override void ToKML(XmlTextWriter kml)
        {
            kml.WriteStartElement("Document");

            if (ID != null) 
                kml.WriteAttributeString("id", ID);

            base.ToKML(kml);
            foreach (geFolder folder in Folders)
                folder.ToKML(kml);
            foreach (geSchema schema in Schemas)
                schema.ToKML(kml);

            kml.WriteEndElement();
        }
        public geDocument FromKML(XmlReader reader)
        {
            // Walks every remaining node. A name element matched at this level replaces Name each
            // time it is met, so the last one wins.
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    if (reader.Name == "name")
                        Name = reader.ReadInnerXml();
                    if (reader.Name == "Folder")
                        Folders.Add(new geFolder().FromKML(this, reader.ReadSubtree()));
                    // A Placemark found outside any folder is wrapped in its own new folder, so
                    // three loose placemarks become three one-item folders.
                    if (reader.Name == "Placemark")
                    {
                        geFolder f = new geFolder();
                        f.Placemarks.Add(new gePlacemark().FromKML(f, reader.ReadSubtree()));
                        Folders.Add(f);
                    }
                }
            } 

            // Returns itself so it can be chained after new geDocument().
            return this;
        }        
    }
    public abstract class geContainer : geFeature
    {
        public List<geFeature> Features = new List<geFeature>();

        public override void ToKML(XmlTextWriter kml)
        {
            // Feature content comes before the child features, which matters because KML readers
            // expect the element order.
            base.ToKML(kml);
            foreach (geFeature feature in Features)
                feature.ToKML(kml);
        }
    }
    #endregion

    #region Globals
    public struct geAngle90
    {
        private double _value;
        public double Value
        {
            get { return _value; }
            set { setValue(value); }
        }
        public geAngle90(double value)
        {
            // A struct constructor must assign every field before it calls an instance method, so
            // _value is set first and then checked.
            _value = value;
            setValue(value);
        }
        private void setValue(double newValue)
        {
            // Both ends are allowed: 90 and -90 pass, 90.5 throws and leaves the old value. NaN
            // fails both comparisons and throws too.
            if (newValue >= -90 && newValue <= 90)
                _value = newValue;
            else
                throw new Exception("Value must be >= -90 and <= 90.");
        }
        public override string ToString()
        {
            // Invariant culture keeps the decimal point, so 45.5 prints as "45.5" even on a
            // comma-decimal system.
            return Value.ToString(CultureInfo.InvariantCulture);
        }
    }
    /// <summary>
    /// Longitude-style angle limited to -180..180, inclusive at both ends. Out-of-range values
    /// throw, just as in geAngle90.
    /// </summary>
    public struct geAngle180
    {
        private double _value;
        public double Value
        {
            get { return _value; }
            set { setValue(value); }
        }
        public geAngle180(double value)
        {
            _value = value;
            setValue(value);
        }
        private void setValue(double newValue)
        {
            // The bounds are inclusive, so -180 and 180 pass and 180.1 throws.
            if (newValue >= -180 && newValue <= 180)
                _value = newValue;
            else
                throw new Exception("Value must be >= -180 and <= 180.");
        }
        public override string ToString()
        {
            return Value.ToString(CultureInfo.InvariantCulture);
        }
    }
    public struct geAngle360
    {
        private double _value;
        public double Value
        {
            get { return _value; }
            set { setValue(value); }
        }
        public geAngle360(double value)
        {
            _value = value;
            setValue(value);
        }
        private void setValue(double newValue)
        {
            // Allows a full turn either way, from -360 to 360 inclusive; 361 throws.
            if (newValue >= -360 && newValue <= 360)
                _value = newValue;
            else
                throw new Exception("Value must be >= -360 and <= 360.");
        }
        public override string ToString()
        {
            return Value.ToString(CultureInfo.InvariantCulture);
        }
    }  
    #endregion
}
