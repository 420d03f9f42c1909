/*
 * Records one loaded shape file's path, type and label-layer flag, and derives the paths of its
 * companion files from that path.
 */
using System;
using GpsShapeNET;
using GpsViewNET;
using GpsToolsNET;

namespace ZenlaTo.Lib
{
  public class ShapeFileInfo
  {
    public string ShapeFilePath;
    public ShapeFileType ShapeFileType;
    public bool IsLabelLayer;

    /// <summary>
    /// For "maps\roads.shp" these give "maps\roads.dbf", "maps\roads~.dbf", "maps\roads.shx" and
    /// "maps\roads~.shp"; a path with no dot, including the empty default, makes them throw.
    /// </summary>
    public string ShapeFileDBFPath { get { return ShapeFilePath.Substring(0, ShapeFilePath.LastIndexOf('.')) + ".dbf"; } }
    public string ShapeFileDBFTempPath { get { return ShapeFileDBFPath.Insert(ShapeFilePath.LastIndexOf('.'), "~"); } }
    public string ShapeFileSHXPath { get { return ShapeFilePath.Substring(0, ShapeFilePath.LastIndexOf('.')) + ".shx"; } }
    public string ShapeFileTempPath { get { return ShapeFilePath.Insert(ShapeFilePath.LastIndexOf('.'), "~"); } }


    public ShapeFileInfo() { ShapeFilePath = ""; ShapeFileType = ShapeFileType.NullShape; }
    public ShapeFileInfo(string shapeFilePath, ShapeFileType shapeFileType) { ShapeFilePath = shapeFilePath; ShapeFileType = shapeFileType; }
  }
}
