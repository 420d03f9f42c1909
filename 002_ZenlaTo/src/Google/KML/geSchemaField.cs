 using System.Xml;

namespace Google.KML
{
	///<summary>The simpleType element defines a simple type and specifies the constraints and information
	/// about the values of attributes or text-only elements.</summary>
	/// http://earth.google.com/kml/kml_tags_21.html#schemafield
	public abstract class geSchemaField : geObject
	{
		public string Name;
		public FieldTypes FieldType;
		/// <summary>
		/// Names matter: a member's name without "ge", in lower case, is the type text written out.
		/// </summary>
		public enum FieldTypes
		{
			geString,
			geInt,
			geUint,
			geShort,
			geUshort,
			geFloat,
			geDouble,
			geBool
		}
		public abstract override void ToKML(XmlTextWriter kml);
	}


	/// <summary>SimpleType with optional validation.</summary>
	public class geSimpleField : geSchemaField
	{
		public override void ToKML(XmlTextWriter kml)
		{
			kml.WriteStartElement("SimpleField");
				kml.WriteAttributeString("name",Name);
				// Writes the KML type name, e.g. "string" for geString.
				kml.WriteAttributeString("type",FieldType.ToString().Substring(2).ToLowerInvariant());
			kml.WriteEndElement();
		}
	}


	/// <summary>A simple array.</summary>
	public class geSimpleArrayField : geSchemaField
	{
		public override void ToKML(XmlTextWriter kml)
		{
			kml.WriteStartElement("SimpleArrayField");
				kml.WriteAttributeString("name",Name);
				// Same attributes as SimpleField; only the element name differs.
				kml.WriteAttributeString("type",FieldType.ToString().Substring(2).ToLowerInvariant());
			kml.WriteEndElement();
		}
	}
}
