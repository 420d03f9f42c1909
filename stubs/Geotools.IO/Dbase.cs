// Stand-in for the Geotools.IO dBase classes (not available): dBase III (.dbf) attribute tables to
// and from a DataTable. Field types C, N, F, L and D map to string, double, bool and DateTime. The
// file work is handed to NetTopologySuite.IO.Esri's DbfReader and DbfWriter.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using NetTopologySuite.IO.Esri.Dbf;
using NetTopologySuite.IO.Esri.Dbf.Fields;

namespace Geotools.IO
{
    public class DbaseFileReader
    {
        private readonly string _Path;

        public DbaseFileReader(string dbfPath)
        {
            _Path = dbfPath;
        }

        /// <summary>
        /// Adds one column per field (with "Length" and "DecimalCount" extended properties) and one
        /// row per record, in file order; empty values become DBNull.
        /// </summary>
        public void ReadToDataTable(DataTable table)
        {
            using (DbfReader dbf = new DbfReader(_Path, null))
            {
                List<DataColumn> columns = new List<DataColumn>();
                foreach (DbfField field in dbf.Fields)
                {
                    DataColumn column = table.Columns.Add(field.Name, DbaseFieldDescriptor.GetSystemType((char)field.FieldType));
                    column.ExtendedProperties["Length"] = field.Length;
                    column.ExtendedProperties["DecimalCount"] = field.NumericScale;
                    columns.Add(column);
                }
                while (dbf.Read())
                {
                    DataRow row = table.NewRow();
                    for (int i = 0; i < columns.Count; i++)
                    {
                        object value = dbf.Fields[i].Value;
                        row[columns[i]] = value == null ? DBNull.Value : Convert.ChangeType(value, columns[i].DataType, CultureInfo.InvariantCulture);
                    }
                    table.Rows.Add(row);
                }
            }
        }

        /// <summary>Names (strings) of the fields of one dBase type, e.g. 'C', in field order.</summary>
        public ArrayList GetHeadersOfType(char dbaseType)
        {
            ArrayList names = new ArrayList();
            using (DbfReader dbf = new DbfReader(_Path, null))
            {
                foreach (DbfField field in dbf.Fields)
                {
                    if ((char)field.FieldType == dbaseType) names.Add(field.Name);
                }
            }
            return names;
        }
    }

    public class DbaseFileWriter
    {
        private readonly string _Path;

        public DbaseFileWriter(string dbfPath)
        {
            _Path = dbfPath;
        }

        /// <summary>
        /// Creates (or overwrites) the file with one field per column and one record per row, and
        /// closes it. Width and decimals come from the column's "Length" and "DecimalCount" extended
        /// properties; without them a character field fits the longest value and a numeric field
        /// takes NTS's default. Names are cut to dBase's 10 characters (and kept unique).
        /// </summary>
        public void WriteDBFFileFromDataTable(DataTable table)
        {
            List<DbfField> fields = new List<DbfField>();
            foreach (DataColumn column in table.Columns) AddField(fields, column, table);

            using (DbfWriter dbf = new DbfWriter(_Path, fields, null))
            {
                foreach (DataRow row in table.Rows)
                {
                    if (row.RowState == DataRowState.Deleted) continue;
                    for (int i = 0; i < fields.Count; i++) fields[i].Value = FieldValue(row[i], fields[i].FieldType);
                    dbf.Write();
                }
            }
        }

        private static void AddField(List<DbfField> fields, DataColumn column, DataTable table)
        {
            string name = column.ColumnName.Length > 10 ? column.ColumnName.Substring(0, 10) : column.ColumnName;
            for (int n = 1; fields.Any(f => string.Equals(f.Name, name, StringComparison.OrdinalIgnoreCase)); n++)
            {
                string suffix = "_" + n;
                name = column.ColumnName.Substring(0, Math.Min(column.ColumnName.Length, 10 - suffix.Length)) + suffix;
            }

            object length = column.ExtendedProperties["Length"];
            object decimals = column.ExtendedProperties["DecimalCount"];
            switch (DbaseFieldDescriptor.GetDbaseType(column.DataType))
            {
                case 'C':
                    int width = length != null
                        ? Convert.ToInt32(length)
                        : table.Rows.Cast<DataRow>().Where(r => r.RowState != DataRowState.Deleted).Select(r => Convert.ToString(r[column]).Length).DefaultIfEmpty(1).Max();
                    fields.AddCharacterField(name, Math.Max(1, Math.Min(254, width)));
                    break;
                case 'N':
                    fields.Add(length != null
                        ? new DbfNumericDoubleField(name, Convert.ToInt32(length), decimals != null ? Convert.ToInt32(decimals) : 0)
                        : new DbfNumericDoubleField(name));
                    break;
                case 'L':
                    fields.AddLogicalField(name);
                    break;
                default:
                    fields.AddDateField(name);
                    break;
            }
        }

        private static object FieldValue(object value, DbfType type)
        {
            if (value == null || value == DBNull.Value) return null;
            switch (type)
            {
                case DbfType.Character: return Convert.ToString(value, CultureInfo.InvariantCulture);
                case DbfType.Numeric: return Convert.ToDouble(value, CultureInfo.InvariantCulture);
                case DbfType.Logical: return Convert.ToBoolean(value, CultureInfo.InvariantCulture);
                default: return Convert.ToDateTime(value, CultureInfo.InvariantCulture);
            }
        }
    }

    public static class DbaseFieldDescriptor
    {
        /// <summary>CLR type of a dBase field type: C string, N/F double, L bool, D DateTime.</summary>
        public static Type GetSystemType(char dbaseType)
        {
            switch (dbaseType)
            {
                case 'C': return typeof(string);
                case 'N':
                case 'F': return typeof(double);
                case 'L': return typeof(bool);
                case 'D': return typeof(DateTime);
                default: throw new NotSupportedException("dBase field type '" + dbaseType + "' is not supported.");
            }
        }

        /// <summary>dBase field type of a CLR type: text 'C', numbers 'N', bool 'L', DateTime 'D'.</summary>
        public static char GetDbaseType(Type type)
        {
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.String:
                case TypeCode.Char:
                    return 'C';
                case TypeCode.Boolean:
                    return 'L';
                case TypeCode.DateTime:
                    return 'D';
                case TypeCode.SByte:
                case TypeCode.Byte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                case TypeCode.UInt32:
                case TypeCode.Int64:
                case TypeCode.UInt64:
                case TypeCode.Single:
                case TypeCode.Double:
                case TypeCode.Decimal:
                    return 'N';
                default:
                    throw new NotSupportedException("Type " + type + " has no dBase field type.");
            }
        }
    }
}
