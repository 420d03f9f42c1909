/*
 * Keeps one shared list of loaded map layers. For each layer it also keeps a DataTable of
 * attributes, keyed by a system shape-ID column. LoadedMapFileInfos is a singleton created on
 * first use. Its lookups scan the list in order and match on an exact, case-sensitive layer name
 * or file path, so the first match wins. Each MapFileInfo derives sibling paths (.dbf, .shx and
 * '~' temp names) from its map file path. Shape IDs go in through AddMapShapeIDToAttributeTable or
 * InsertMapeShapeIDToAttributeTable, which create the ID column first; the label and removal
 * methods then find rows by that ID.
 */
using System;
using System.Collections.Generic;
using GpsShapeNET;
using ZenlaTo.CropScout;
using System.Data;
using System.Windows.Forms;
using System.IO;

namespace ZenlaTo.Lib
{
    /// <summary>
    /// Singleton list of loaded map files; get it through GetInstance because the constructor is
    /// private.
    /// </summary>
    public class LoadedMapFileInfos : List<MapFileInfo>
    {
        private static LoadedMapFileInfos _LoadedMapFileInfos;

        private LoadedMapFileInfos() { }

        /// <summary>
        /// The list is created on the first call, and every later caller gets that same instance.
        /// </summary>
        public static LoadedMapFileInfos GetInstance()
        {
            if (_LoadedMapFileInfos == null)
            {
                _LoadedMapFileInfos = new LoadedMapFileInfos();
            }
            return _LoadedMapFileInfos;
        }

        /// <summary>
        /// Hides List's indexer with a getter only, so code typed as LoadedMapFileInfos can read
        /// entries by index but not replace them.
        /// </summary>
        public new MapFileInfo this[int index]
        {
            get { return base[index]; }
        }

        public MapFileInfo GetMapFileInfo(string layerName)
        {
            foreach (MapFileInfo mapInfo in this )
            {
                if (layerName == mapInfo.LayerName)
                    return mapInfo;
            }
            // A miss returns a placeholder rather than null: both its path and its LayerName are
            // "No Path", its type is Unknown, and it is not added to the list.
            return new MapFileInfo("No Path", ShapeFileType.Unknown);

        }        
        
        public string GetMapFileFullPath(string layerName)
        {
            foreach (MapFileInfo mapInfo in this)
            {
                if (layerName == mapInfo.LayerName)
                    return mapInfo.MapFilePath;
            }
            // Returns an empty string, not null, when no layer has this name.
            return "";
        }
        
        public bool UserLayerExists(string layerName)
        {
            foreach (MapFileInfo mapInfo in this)
            {
                if (layerName == mapInfo.LayerName)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Gives the position of the first layer with this name in list order, or -1 if there is
        /// none.
        /// </summary>
        public int GetMapFileInfoIndex(string layerName)
        {
            int index = 0;
           
            foreach (MapFileInfo mapInfo in this)
            {
                if(layerName == mapInfo.LayerName)
                    return index;
                index++;
            }
            return -1;
        }

        public MapFileInfo GetWayPointsMapFileInfo()
        {
            foreach (MapFileInfo mapFileInfo in this)
            {
                // Only a label layer whose path contains "Way Points" (case-sensitive, anywhere in
                // the path) qualifies; a miss returns an empty MapFileInfo with path "" and type
                // Unknown.
                if (mapFileInfo.MapFilePath.IndexOf("Way Points") >= 0 && mapFileInfo.IsLabelLayer)
                    return mapFileInfo;
            }
            return new MapFileInfo();
        }

        /// <summary>
        /// Returns the name untouched if it is free; otherwise it appends a number in parentheses
        /// until UserLayerExists reports the result free. Example: with "Soil" and "Soil (0)"
        /// taken, the first pass proposes "Soil (0)" again because count++ yields 0 before
        /// incrementing. The second pass proposes "Soil (1)", which is returned if free.
        /// </summary>
        public string GetUniqueLayerName(string suggestedName)
        {
            bool checkAgainSuggestedName = true;
            string proposedName = suggestedName;
            int count = 0;

            if (!this.UserLayerExists(suggestedName))
                return suggestedName;

            proposedName = suggestedName + " (" + count.ToString() + ")";

            while (checkAgainSuggestedName)
            {
                checkAgainSuggestedName = this.UserLayerExists(proposedName);
                if (checkAgainSuggestedName)
                {
                     proposedName = suggestedName + " (" + Convert.ToString(count++) + ")";
                }
            }
            return proposedName;
        }


        /// <summary>
        /// Removes only the first layer with this name. Returning straight after RemoveAt matters,
        /// because continuing a foreach over a modified List throws InvalidOperationException.
        /// </summary>
        public bool RemoveMapFileInfo(string layerName)
        {
            int index = 0;
            foreach (MapFileInfo mapInfo in this)
            {
                if (layerName == mapInfo.LayerName)
                {
                    this.RemoveAt(index);
                    return true;
                }
                index++;
            }
            return false;
        }

        /// <summary>
        /// Uses an exact string comparison, so the same file reached through a differently written
        /// path counts as not loaded.
        /// </summary>
        public bool FileHasBeenLoaded(string filePath)
        {
            foreach (MapFileInfo mapFileInfo in this)
            {
                if (filePath == mapFileInfo.MapFilePath)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Only the first layer with this name is checked; the result is whether its path begins
        /// with Sample.CommandFilePath, and an unknown name gives false.
        /// </summary>
        public bool IsCropScoutLayer(string layerName)
        {
            foreach (MapFileInfo mapFileInfo in this)
            {
                if (layerName == mapFileInfo.LayerName)
                    return mapFileInfo.MapFilePath.StartsWith(Sample.CommandFilePath);
            }
            return false;
        }

    }


    /// <summary>
    /// Describes one loaded map file: its path, type, display name, label settings, and an
    /// in-memory attribute table whose rows carry a shape ID in MapShapeIDField.
    /// </summary>
    public class MapFileInfo
    {
        /// <summary>
        /// Names the Int32 column that links each attribute row to a map shape;
        /// GetAttributesColumCount and GetCleanAttributeTableCopy leave it out.
        /// </summary>
        public static string MapShapeIDField = "AgMap_MapShapeID";

        public string MapFilePath;
        /// <summary>
        /// Starts empty, which matches no column, so the first InsertLabelToMapShapeID switches it
        /// to AgMap_Label and creates that column.
        /// </summary>
        public string LabelField = "";
        public string LayerName = "";
        public ShapeFileType MapFileType;
        public bool IsLabelLayer;
        public DataTable AttributeTable;

       
        public string ShapeFileDBFPath
        {
            get { return Path.ChangeExtension(this.MapFilePath, ".dbf"); }
        }

        public string ShapeFileDBFTempPath
        {
            // Puts '~' before the extension: "C:\maps\field.shp" gives "C:\maps\field~.dbf". The
            // index is taken from MapFilePath, which lines up because ChangeExtension keeps
            // everything before the dot. A path without a '.' gives -1, and Insert throws.
            get { return ShapeFileDBFPath.Insert(MapFilePath.LastIndexOf('.'), "~"); }
        }

        public string ShapeFileSHXPath
        {
            get { return Path.ChangeExtension(this.MapFilePath, ".shx"); }
        }

        public string MapFileTempPath
        {
            // Applies the same '~' rule to the map file itself: "field.shp" becomes "field~.shp".
            get { return MapFilePath.Insert(MapFilePath.LastIndexOf('.'), "~"); }
        }



        public MapFileInfo()
        {
            MapFilePath = "";
            MapFileType = ShapeFileType.Unknown;
            AttributeTable = new DataTable();
        }

        /// <summary>
        /// LayerName defaults to the file name without folder or extension, so "C:\maps\North
        /// 40.shp" is named "North 40".
        /// </summary>
        public MapFileInfo(string mapFilePath, ShapeFileType shapeFileType)
        {
            this.MapFilePath = mapFilePath;
            this.MapFileType = shapeFileType;
            this.LayerName = Path.GetFileNameWithoutExtension(mapFilePath);
            this.AttributeTable = new DataTable();
        }


        /// <summary>
        /// Appends one new row holding only the ID; the other columns take their defaults.
        /// </summary>
        public void AddMapShapeIDToAttributeTable(int mapShapeID)
        {
            CheckForSystemAttributes();
            DataRow newAttributeRow = AttributeTable.NewRow();
            newAttributeRow[MapShapeIDField] = mapShapeID;
            AttributeTable.Rows.Add(newAttributeRow);
        }

        /// <summary>
        /// Sets the ID on the row at index, first appending blank rows until that row exists.
        /// Example: with 2 rows and index 4, rows 2, 3 and 4 are added and row 4 gets the ID,
        /// leaving rows 2 and 3 with an empty ID. Any exception, such as from a negative index, is
        /// logged and swallowed.
        /// </summary>
        public void InsertMapeShapeIDToAttributeTable(int mapShapeID, int index)
        {
            CheckForSystemAttributes();
            try
            {
                while (AttributeTable.Rows.Count - 1 < index)
                {
                    DataRow newAttributeRow = AttributeTable.NewRow();
                    AttributeTable.Rows.Add(newAttributeRow);
                }
                AttributeTable.Rows[index][MapShapeIDField] = mapShapeID;
            }
            catch (Exception ex)
            {
                AppLog.WriteLine("Error: Insert Map Shape ID; " + ex.Message);
            }
        }

        /// <summary>
        /// A row with an empty ID cell (a DBF row left over when a shape had no nodes) never
        /// matches.
        /// </summary>
        public void RemoveMapShapeIDRowFromAttributeTable(int mapShapeID)
        {
            
           for(int i=0; i < this.AttributeTable.Rows.Count;i++)
           {
                // Removes every matching row, not just the first. int.Equals(object) is true only
                // for a boxed Int32 of the same value, which is what the Int32 column stores. If
                // the ID column is missing while rows exist, the indexer throws and nothing here
                // catches it.
                if (mapShapeID.Equals(this.AttributeTable.Rows[i][ MapShapeIDField]))
                {
                    // The next row moves up into i, so i is looked at again.
                    this.AttributeTable.Rows.RemoveAt(i--);
                }
            }
        }

        /// <summary>
        /// Adds the Int32 ID column, with Length 19 and DecimalCount 0 extended properties, only
        /// when it is missing, so repeated calls change nothing.
        /// </summary>
        public void CheckForSystemAttributes()
        {
            if (!AttributeTable.Columns.Contains(MapShapeIDField))
            {
                DataColumn attribColumn = new DataColumn(MapShapeIDField);
                attribColumn.DataType = System.Type.GetType("System.Int32");
                attribColumn.ExtendedProperties.Add("Length", 19);
                attribColumn.ExtendedProperties.Add("DecimalCount", 0);
                AttributeTable.Columns.Add(attribColumn);
            }
        }

        public void InsertLabelToMapShapeID(string text, int mapShapeID)
        {
            try
            {
                // Runs when LabelField names no column, including its initial empty value.
                // LabelField is reset to AgMap_Label, and a string column is added whose default
                // of 50 spaces fills rows created afterwards.
                if (!AttributeTable.Columns.Contains(LabelField))
                {
                    LabelField = "AgMap_Label";
                    DataColumn attribColumn = new DataColumn(LabelField);
                    attribColumn.DataType = System.Type.GetType("System.String");
                    attribColumn.ExtendedProperties.Add("Length", 50);
                    attribColumn.ExtendedProperties.Add("DecimalCount", 0);
                    attribColumn.DefaultValue = new string(' ', 50);
                    AttributeTable.Columns.Add(attribColumn);
                }

                // Only the first row with this ID gets the label; if no row matches, nothing
                // changes. A row with an empty ID (padding) never matches.
                for (int i = 0; i < AttributeTable.Rows.Count; i++)
                {
                    if (mapShapeID.Equals(AttributeTable.Rows[i][MapShapeIDField]))
                    {
                        AttributeTable.Rows[i][LabelField] = text;
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                // Failures, such as a missing ID column, are logged together with the text and the
                // ID, and are not rethrown.
                AppLog.WriteLine("------------------------------------");
                AppLog.WriteLine("Error: Insert Text To Map Shape ID; " + e.Message);
                AppLog.WriteLine("Text: " + text);
                AppLog.WriteLine("Map Shape ID: " + mapShapeID);
                AppLog.WriteLine("------------------------------------");
            }
        }

        /// <summary>
        /// Returns the label of the first row with this ID, or "" when no row matches. It also
        /// returns "" after logging if the lookup throws, for example when LabelField names no
        /// column yet.
        /// </summary>
        public string GetLabelFromMapShapeID(int mapShapeID)
        {
            string labelText = "";
            try
            {
                for (int i = 0; i < AttributeTable.Rows.Count; i++)
                {
                    if (mapShapeID.Equals(AttributeTable.Rows[i][MapShapeIDField]))
                    {
                        labelText = AttributeTable.Rows[i][LabelField].ToString();
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                AppLog.WriteLine("------------------------------------");
                AppLog.WriteLine("Error: Get Label Text From Map Shape ID; " + ex.Message);
                AppLog.WriteLine("Map Shape ID: " + mapShapeID);
                AppLog.WriteLine("------------------------------------");
            }

            return labelText;
        }

        /// <summary>
        /// Counts user columns by skipping the ID column: a table with the ID column plus Name and
        /// Area gives 2.
        /// </summary>
        public int GetAttributesColumCount()
        {
            int attributeCount = 0;

            for (int i = 0; i < AttributeTable.Columns.Count; i++)
            {
                if (AttributeTable.Columns[i].ColumnName != MapShapeIDField)
                    attributeCount++;
            }

            return attributeCount;
        }

        /// <summary>
        /// Copies the schema and rows, then drops the ID column from the copy only, so
        /// AttributeTable keeps it. The ID column must exist, because Remove throws otherwise.
        /// </summary>
        public DataTable GetCleanAttributeTableCopy()
        {
            DataTable outTable = AttributeTable.Copy();
            outTable.Columns.Remove(MapShapeIDField);
            return outTable;
        }
    }
}
