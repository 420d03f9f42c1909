/*
 * Persists the Views collection to a fixed XML file and reads it back. Load appends a View for
 * every View element, setting its Name and adding a Layer built from each Layer element's text.
 * Save writes a Views root with one View element per view, holding the view's name and each
 * layer's Path.
 */
using System;
using System.Windows.Forms;
using System.Xml;

namespace ZenlaTo.Lib
{
  static class ViewsXML
  {
    private static XmlTextReader tr;
    private static XmlTextWriter tw;

    /// <summary>
    /// Loads all views from the XML file
    /// </summary>
    public static void Load()
    {
      Views v = Views.GetInstance();
      View vw = new View();

      // With no file nothing is loaded; Load never clears the collection, so it keeps whatever
      // views it already holds.
      if (!System.IO.File.Exists(RecordsFileName)) return;

      tr = new XmlTextReader(RecordsFileName);
      tr.XmlResolver = null;
      // Read errors are not caught: the finally only closes the reader, and any views added before
      // the error stay in the collection.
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
                vw = new View();
                while (tr.Read())
                {
                  // ReadInnerXml consumes each Name and Layer element including its end tag, so
                  // the first end tag met here is the View's own.
                  if (tr.NodeType.Equals(XmlNodeType.EndElement)) break;
                  if (tr.NodeType.Equals(XmlNodeType.Element) && tr.Name.Equals("Name"))
                  {
                    vw.Name = tr.ReadInnerXml();
                  }
                  if (tr.NodeType.Equals(XmlNodeType.Element) && tr.Name.Equals("Layer"))
                  {
                    vw.Add(new Layer(tr.ReadInnerXml()));
                  }
                }
                v.Add(vw);
              }
            }
          }
        }
      }
      finally { tr.Close(); }
    }

    /// <summary>
    /// Saves all views to the XML file
    /// </summary>
    public static void Save()
    {
      tw = new XmlTextWriter(RecordsFileName, null);
      tw.Formatting = Formatting.Indented;
      tw.WriteStartDocument();
      try
      {
        tw.WriteStartElement("Views");
        WriteXMLViews();
        tw.WriteFullEndElement();
      }
      catch (Exception e)
      {
        MessageBox.Show(e.Message);
      }
      finally
      {
        tw.Flush();
        tw.Close();
      }
    }

    /// <summary>
    /// Writes XML of views for saving them
    /// </summary>
    private static void WriteXMLViews()
    {
      Views v = Views.GetInstance();
      for (int i = 0; i < v.Count; i++)
      {
        // A failure in one view is reported and the loop moves on, so the remaining views are
        // still written.
        try
        {
          tw.WriteStartElement("View");
          tw.WriteElementString("Name", v[i].Name);
          for (int x = 0; x < v[i].Count; x++)
          {
            tw.WriteElementString("Layer", v[i][x].Path);
          }
          tw.WriteEndElement();
        }
        catch (Exception ex)
        {
          MessageBox.Show("Unable to save view: " + v[i].Name + "\n" + ex.Message, "Write XML Views");
        }
      }
    }

    private static string RecordsFileName = @"\My Documents\ZenlaTo\Views.xml";
  }
}
