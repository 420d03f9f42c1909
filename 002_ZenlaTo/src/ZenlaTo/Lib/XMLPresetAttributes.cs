using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace ZenlaTo.Lib
{
    /// <summary>
    /// Reads and writes the preset attributes file: a PresetAttributes root holding one
    /// PresetAttribute element per preset, with Name, Type, Length, Precision and its Value
    /// elements in order.
    /// </summary>
    static class XMLPresetAttributes
    {
        private static string RecordsFileName = "\\My Documents\\ZenlaTo\\PresetAttributes.xml";

        /// <summary>
        /// Appends the presets in the file to the shared list. A missing file leaves the list
        /// unchanged; an unreadable one is logged.
        /// </summary>
        static public void Load()
        {
            if (!File.Exists(RecordsFileName))
                return;

            PresetAttributes presets = PresetAttributes.GetInstance();
            try
            {
                XmlDocument doc = new XmlDocument();
                // With no resolver, Load does not fetch external DTDs or entities.
                doc.XmlResolver = null;
                using (StreamReader reader = new StreamReader(RecordsFileName))
                {
                    doc.Load(reader);
                }
                foreach (XmlNode node in doc.SelectNodes("/PresetAttributes/PresetAttribute"))
                {
                    PresetAttribute attribute = new PresetAttribute(node["Name"].InnerText, node["Type"].InnerText[0],
                        int.Parse(node["Length"].InnerText), int.Parse(node["Precision"].InnerText));
                    foreach (XmlNode value in node.SelectNodes("Value"))
                    {
                        attribute.Add(new PresetAttributeValue(value.InnerText));
                    }
                    presets.Add(attribute);
                }
            }
            catch (Exception e)
            {
                AppLog.WriteLine("Error reading preset attributes: " + e.Message);
            }
        }

        /// <summary>
        /// Overwrites the whole file. Errors are shown to the user, not thrown.
        /// </summary>
        static public void Save()
        {
            PresetAttributes presets = PresetAttributes.GetInstance();
            XmlTextWriter tw = null;
            try
            {
                tw = new XmlTextWriter(RecordsFileName, null);
                tw.Formatting = Formatting.Indented;
                tw.WriteStartDocument();
                tw.WriteStartElement("PresetAttributes");
                for (int i = 0; i < presets.Count; i++)
                {
                    tw.WriteStartElement("PresetAttribute");
                    tw.WriteElementString("Name", presets[i].Name);
                    tw.WriteElementString("Type", presets[i].Type.ToString());
                    tw.WriteElementString("Length", presets[i].Length.ToString());
                    tw.WriteElementString("Precision", presets[i].Precision.ToString());
                    for (int j = 0; j < presets[i].Count; j++)
                    {
                        tw.WriteElementString("Value", presets[i][j].Value);
                    }
                    tw.WriteEndElement();
                }
                tw.WriteEndElement();
            }
            catch (Exception e)
            {
                MessageBox.Show("Unable to save preset attributes.\n" + e.Message, "ZenlaTo");
            }
            finally
            {
                if (tw != null) tw.Close();
            }
        }

    }

}
