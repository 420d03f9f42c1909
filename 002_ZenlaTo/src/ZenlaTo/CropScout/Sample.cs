using System;
using System.IO;
using System.Xml;

namespace ZenlaTo.CropScout
{
    public class Sample
    {
        public static string CommandFilePath = @"\My Documents\ZenlaTo\CropScout\";

        #region Variables

        //Business Unit = top level folder
        public string BusinessUnit = "";

        //Layer Group = 2nd level folder
        public string LayerGroup = "";

        //Layer
        public string Layer = "";

        //SampleID should not contain any spaces or slashes
        public string SampleID = "";

        //Command XML file coordinate
        public Coord Coord = new Coord();

        //Shapefile to show when calling this sample
        public string LoadLayer = "";

        //the command file used to create this sample; used later to rename
        public string CommandFileNameNoExtension = "";

        #endregion Variables

        #region Properties

        /// <summary>
        /// Example: CommandFileNameNoExtension "s12" gives \My
        /// Documents\ZenlaTo\CropScout\s12.xml.
        /// </summary>
        public string CommandFileFullPath
        {
            get
            {
                return CommandFilePath + CommandFileNameNoExtension + ".xml";
            }
        }

        /// <summary>
        /// Expects a path below the base folder. For example, \My
        /// Documents\ZenlaTo\CropScout\Farm1\Soy\Field.shp gives "Farm1". If no backslash is left,
        /// IndexOf returns -1 and Substring throws.
        /// </summary>
        public string GetBusinessUnitFromFullPath(string fullPath)
        {
            string path = fullPath;
            //remove the base dir
            path = path.Replace(@"\My Documents\ZenlaTo\CropScout\", "");

            return path.Substring(0, path.IndexOf(@"\"));
        }

        /// <summary>
        /// The same example gives "Soy". The path needs at least two folder levels below the base
        /// folder.
        /// </summary>
        public string GetLayerGroupFromFullPath(string fullPath)
        {
            string path = fullPath;
            //remove the base dir
            path = path.Replace(@"\My Documents\ZenlaTo\CropScout\", "");
            //remove business unit folder
            path = path.Remove(0, path.IndexOf(@"\") + 1);

            return path.Substring(0, path.IndexOf(@"\"));
        }

        public string GetLayerNameFromFullPath(string fullPath)
        {
            return Path.GetFileNameWithoutExtension(fullPath);
        }

        /// <summary>
        /// Same base name with " complete.xml" added, for example "s12 complete.xml". The *.xml
        /// cleanup also matches these files.
        /// </summary>
        public string CommandFileCompleteFullPath
        {
            get
            {
                return CommandFilePath + CommandFileNameNoExtension + " complete.xml";
            }
        }

        #endregion Properties

        #region Constructors

        public Sample()
        {
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Overwrites any file with the same name. A failure is rethrown wrapped with the method
        /// name, so the result is only ever true.
        /// </summary>
        public bool WriteToXML()
        {
            try
            {
                // Created first so Save does not fail on a device where the folder is not there
                // yet.
                if (!Directory.Exists(CommandFilePath))
                {
                    Directory.CreateDirectory(CommandFilePath);
                }

                //set up the xml doc
                XmlDocument sampleXMLDoc = new XmlDocument();
                sampleXMLDoc.CreateXmlDeclaration("1.0", "utf-8", null);

                //create the root element and add it to the doc
                XmlElement root = sampleXMLDoc.CreateElement("ZenlaToScout");
                sampleXMLDoc.AppendChild(root);

                //create the sample element
                XmlElement sample = sampleXMLDoc.CreateElement("Sample");
                sample.AppendChild(sampleXMLDoc.CreateElement("BusinessUnit")).InnerText = BusinessUnit;
                sample.AppendChild(sampleXMLDoc.CreateElement("SampleID")).InnerText = SampleID;
                sample.AppendChild(sampleXMLDoc.CreateElement("LoadLayer")).InnerText = LoadLayer;

                //coordinates
                XmlElement coordinate = sampleXMLDoc.CreateElement("Coord");
                coordinate.SetAttribute("datum", "WGS84");
                // ToString uses the current culture, and ReadFromXML parses with it too, so both
                // ends need matching number formats.
                coordinate.AppendChild(sampleXMLDoc.CreateElement("Lat")).InnerText = Coord.Lat.ToString();
                coordinate.AppendChild(sampleXMLDoc.CreateElement("Long")).InnerText = Coord.Long.ToString();

                //add the coordnate element to the sample element
                sample.AppendChild(coordinate);

                //add the sam;ple element to the root element
                root.AppendChild(sample);

                //write the file to disk
                sampleXMLDoc.Save(CommandFileFullPath);
                return true;
            }
            catch (Exception ex)
            {
                throw new Exception("ZenlaTo.CropScout.Sample.WriteToXML", ex);
            }
        }

        /// <summary>
        /// Only BusinessUnit, SampleID, LoadLayer and Coord are filled; LayerGroup and Layer keep
        /// their values. A missing element gives a null node and the exception is wrapped.
        /// </summary>
        public bool ReadFromXML(string filePath)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                // With no resolver, Load does not fetch external DTDs or entities.
                doc.XmlResolver = null;
                doc.Load(filePath);

                // Takes the first Sample element anywhere in the document.
                XmlNode node = doc.SelectSingleNode(@"//Sample");

                BusinessUnit = node.SelectSingleNode("BusinessUnit").InnerText;
                SampleID = node.SelectSingleNode("SampleID").InnerText;
                LoadLayer = node.SelectSingleNode("LoadLayer").InnerText;
                XmlNode coordNode = node.SelectSingleNode("Coord");
                Coord.Lat = Double.Parse(coordNode.SelectSingleNode("Lat").InnerText);
                Coord.Long = Double.Parse(coordNode.SelectSingleNode("Long").InnerText);


                return true;
            }
            catch (Exception ex)
            {
                throw new Exception("ZenlaTo.CropScout.Sample.ReadFromXML", ex);
            }
        }

        /// <summary>
        /// Deletes every .xml in the folder, including the "complete" files. Files that cannot be
        /// deleted stay without an error. The folder must exist, or GetFiles throws.
        /// </summary>
        public void CleanUpOldSampleFiles()
        {
            string[] files = Directory.GetFiles(CommandFilePath, "*.xml");
            foreach (string file in files)
            {
                try
                {
                    File.Delete(file);
                }
                catch { }
            }
        }

        #endregion Methods
    }
}
