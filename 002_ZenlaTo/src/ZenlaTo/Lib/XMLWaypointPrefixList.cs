/*
 * Keeps a lazily created shared list of waypoint prefix strings, which is loaded from an XML file
 * and written back by SaveToXML. PrefixList re-sorts itself on each Add. The static reader and
 * writer fields are shared between the load and save steps.
 */
using System;
using System.IO;
using System.Collections;
using System.Xml;

namespace ZenlaTo.Lib
{
	/// <summary>
	/// Summary description for XMLWaypointPrefixList.
	/// </summary>
	public class XMLWaypointPrefixList
	{
		//////////////////
		// IO
		//////////////////
		private static XmlTextReader	_XMLReader;
		private static XmlTextWriter	_XMLWriter;

		private static string WaypointPrefixListFilePath = "\\My Documents\\ZenlaTo\\WaypointPrefixList.xml";

		private static XMLWaypointPrefixList	_WaypointPrefixList = null;
		public static XMLWaypointPrefixList GetInstance()
		{
			if (_WaypointPrefixList==null)
			{
				_WaypointPrefixList = new XMLWaypointPrefixList();
				// The instance is assigned before loading, so the GetInstance call inside
				// LoadFromXML returns this same object instead of recursing.
				_WaypointPrefixList.LoadFromXML();
			}
			return _WaypointPrefixList;
		}

		public XMLWaypointPrefixList()
		{
		}
		public void SaveToXML()
		{
			XMLSettings	settings;
			settings	= ZenlaTo.Lib.XMLSettings.GetInstance();
			string	waypointPrefix;

			// A null encoding makes XmlTextWriter write UTF-8.
			_XMLWriter = new XmlTextWriter(WaypointPrefixListFilePath, null);
			try
			{				
				System.Reflection.FieldInfo[] fi = settings.GetType().GetFields();
				_XMLWriter.Formatting = Formatting.Indented;
				_XMLWriter.WriteStartDocument();
				_XMLWriter.WriteStartElement("WaypointPrefixList");
				// Writes the shared instance's prefixes, not this object's list.
				for (int j=0;j<GetInstance().Prefix.Count;j++)
				{
					waypointPrefix	= GetInstance().Prefix[j].ToString();
					_XMLWriter.WriteElementString("Prefix", waypointPrefix);
				}
				_XMLWriter.WriteEndElement();
			}
			catch (Exception e)
			{
				// Failures are logged rather than thrown. The finally block closes the writer
				// either way.
				AppLog.WriteLine("Error writing way point prefix list to file: " + e.Message);
			}
			finally
			{
				if (_XMLWriter != null)
				{
					_XMLWriter.Close();
				}
				_XMLWriter = null;
			}
		}
		public void LoadFromXML()
		{
			// A missing file leaves the list empty.
			if (!File.Exists(WaypointPrefixListFilePath))
				return;

			_XMLReader = new XmlTextReader(WaypointPrefixListFilePath);
			_XMLReader.XmlResolver = null;
			try
			{
				while (_XMLReader.Read())
				{
					if ((_XMLReader.NodeType == XmlNodeType.Element) && (_XMLReader.Name.Equals("WaypointPrefixList")))
					{
						// LoadWaypointPrefix reads on to the end of the document, so the outer
						// loop ends after the first root element.
						LoadWaypointPrefix(GetInstance());
					}
				}
			}
			finally
			{
				if (_XMLReader != null)
				{
					_XMLReader.Close();
				}
				_XMLReader = null;
			}
		}
		private static void LoadWaypointPrefix(XMLWaypointPrefixList wpl)
		{
			string	waypointPrefix;

			while (_XMLReader.Read())
			{
				if ((_XMLReader.NodeType == XmlNodeType.Element) && (_XMLReader.Name == "Prefix"))
				{
					// ReadInnerXml returns the element's inner markup and advances the reader past
					// it.
					waypointPrefix = _XMLReader.ReadInnerXml();
					wpl.Prefix.Add(waypointPrefix);
				}
			}
		}

		public PrefixList	Prefix	= new PrefixList();
	}

	#region PrefixList
	public class PrefixList : ArrayList
	{
		/// <summary>
		/// Returns the index before sorting, so the item may move. For example, adding "a" to [b,
		/// c] returns 2 and leaves [a, b, c]. Duplicates are kept.
		/// </summary>
		public override int Add(object value)
		{
			int result = base.Add(value);
			base.Sort();
			return result;
		}
	}
	#endregion
}
