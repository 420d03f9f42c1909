/*
 * Loads the Views singleton from an XML file at a fixed path and writes it back. The format is a
 * Views root holding View elements, each with one Name and any number of Layer elements that carry
 * layer paths. Load appends what it reads to the singleton without clearing it, and does nothing
 * if the file is missing. Save rewrites the whole file from the singleton. WriteXMLViews writes
 * through the static tw, so it only works while Save has that writer open.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace ZenlaTo.Lib
{
    static class XMLViews
    {
        /// <summary>
        /// The path begins with a backslash, so it resolves from the root of the current drive.
        /// </summary>
        private static string RecordsFileName = "\\My Documents\\ZenlaTo\\Views.xml";

        static XmlTextReader tr;
        static XmlTextWriter tw;

        static public void Load()
        {
            Views agMapViews = Views.GetInstance();
            View tempView = new View();
            
            if (File.Exists(RecordsFileName))
            {
                tr = new XmlTextReader(RecordsFileName);
                // With no resolver, external DTDs or entities named in the file are not fetched.
                tr.XmlResolver = null;
                try
                {
                    while (tr.Read())
                    {
                        if (tr.NodeType.Equals(XmlNodeType.Element) && tr.Name.Equals("Views"))
                        {
                            while (tr.Read())
                            {
                                if (tr.NodeType.Equals(XmlNodeType.Element) && tr.Name.Equals("View"))
                                {
                                    // Reset the temporary view carrier
                                    tempView = new View();

                                    // Reads the children of one View until the first end tag.
                                    // ReadInnerXml leaves the reader past each Name or Layer end
                                    // tag, so the end tag reached is the View's own.
                                    while (tr.Read())
                                    {
                                        if (tr.NodeType.Equals(XmlNodeType.EndElement))
                                            break;

                                        if (tr.NodeType.Equals(XmlNodeType.Element) && tr.Name.Equals("Name"))
                                            tempView.Name = tr.ReadInnerXml();

                                        if (tr.NodeType.Equals(XmlNodeType.Element) && tr.Name.Equals("Layer"))
                                            tempView.Add(new Layer(tr.ReadInnerXml()));

                                    }

                                    // Goes through Views.Add, so the list is re-sorted by name
                                    // after each view is read.
                                    agMapViews.Add(tempView);

                                }

                            }

                        }

                    }

                }
                finally
                {
                    // Closes the file even if parsing throws; the exception still reaches the
                    // caller.
                    tr.Close();
                }
            }

            return;

        }

        static public void Save()
        {
            // Creates or overwrites the file, and a null encoding means UTF-8. If the folder is
            // missing, the constructor throws before the try, so no message box appears.
            tw = new XmlTextWriter(RecordsFileName, null);
            tw.Formatting = Formatting.Indented;
            tw.WriteStartDocument();

            try
            {
                tw.WriteStartElement("Views");
                WriteXMLViews();
                // Writes a full </Views> end tag even when there are no views, rather than a
                // self-closing tag.
                tw.WriteFullEndElement();

            }
            catch (Exception e)
            {
                // Errors are shown to the user and not rethrown, and the finally block still
                // flushes and closes whatever was written.
                MessageBox.Show(e.Message);
            }
            finally
            {
                tw.Flush();
                tw.Close();
            }
        }

        /// <summary>
        /// Writes one View element per view in list order, each with its Name followed by its Layer
        /// paths.
        /// </summary>
        static void WriteXMLViews()
        {
            Views views = Views.GetInstance();

            for (int i = 0; i < views.Count; i++)
            {
                try
                {
                    tw.WriteStartElement("View");
                    tw.WriteElementString("Name", views[i].Name);
                    for (int j = 0; j < views[i].Count; j++)
                    {
                        tw.WriteElementString("Layer", views[i][j].Path);
                    }
                    
                    tw.WriteEndElement();
                }
                catch (Exception e)
                {
                    // A view that fails is reported, and the loop carries on with the next one.
                    MessageBox.Show("Unable to save view: "+ views[i].Name + "\n"+e.Message, "Write XML Views");
                }
            }

        }


    }

}
