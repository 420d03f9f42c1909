using System;
using System.Collections;
using ZenlaTo.Lib;
using GpsShapeNET;
using GpsToolsNET;
using System.IO;

namespace ZenlaTo.Lib
{
  /// <summary>
  /// Singleton list of the shapefiles currently loaded; layers are matched by file name without
  /// folder or extension.
  /// </summary>
  public class LoadedShapeFileInfos : ArrayList
  {
    private static LoadedShapeFileInfos _LoadedShapeFileInfos;
    private LoadedShapeFileInfos() { }

    public static LoadedShapeFileInfos GetInstance()
    {
      if (_LoadedShapeFileInfos == null)
      {
        _LoadedShapeFileInfos = new LoadedShapeFileInfos();
      }
      return _LoadedShapeFileInfos;
    }

    /// <summary>
    /// Returns null when the item at the index is not a ShapeFileInfo.
    /// </summary>
    public new ShapeFileInfo this[int index]
    {
      get { return base[index] as ShapeFileInfo; }
    }

    /// <summary>
    /// Adds a ShapeFileInfo object to the collection using the shapeFilePath and shapeFileType
    /// </summary>
    /// <param name="shapeFilePath"></param>
    /// <param name="shapeFileType"></param>
    /// <returns></returns>
    public int Add(string shapeFilePath, ShapeFileType shapeFileType)
    {
      ShapeFileInfo sfi = new ShapeFileInfo(shapeFilePath, shapeFileType);
      return base.Add(sfi);
    }

    public int Add(ShapeFileInfo shapeFileInfo)
    {
      return base.Add(shapeFileInfo);
    }

    /// <summary>
    /// Returns a ShapeFileInfo object given the name of the layer if found, otherwise returns one with the path "No Path"
    /// </summary>
    /// <param name="layerName"></param>
    /// <returns></returns>
    public ShapeFileInfo GetShapeFileInfo(string layerName)
    {
      foreach (ShapeFileInfo sfi in this)
      {
        // The comparison is case-sensitive, and the first match wins when two paths share a file
        // name.
        if (layerName == Path.GetFileNameWithoutExtension(sfi.ShapeFilePath)) { return sfi; }
      }
      // Callers get an object with the path "No Path" and type 0 instead of null when no layer
      // matches.
      return new ShapeFileInfo("No Path", ShapeFileType.NullShape);
    }

    /// <summary>
    /// Returns a the full path name of the layer if it exists
    /// </summary>
    /// <param name="layerName"></param>
    /// <returns></returns>
    public string GetShapeFileFullPath(string layerName)
    {
      foreach (ShapeFileInfo sfi in this)
      {
        if (layerName == Path.GetFileNameWithoutExtension(sfi.ShapeFilePath)) { return sfi.ShapeFilePath; }
      }
      // An empty string means no loaded layer has this name.
      return "";
    }

    /// <summary>
    /// Returns true if a layer with the given name is loaded
    /// </summary>
    /// <param name="layerName"></param>
    /// <returns></returns>
    public bool UserLayerExists(string layerName)
    {
      foreach (ShapeFileInfo sfi in this)
      {
        if (layerName == Path.GetFileNameWithoutExtension(sfi.ShapeFilePath)) { return true; }
      }
      return false;
    }

    /// <summary>
    /// Retuns the index in the LoadedFileInfos of the ShapeFileInfo object with the given layer name
    /// </summary>
    /// <param name="layerName"></param>
    /// <returns></returns>
    public int GetShapeFileInfoIndex(string layerName)
    {
      int index = 0;
      // The index counts every item, so it matches the position used by the indexer.
      foreach (ShapeFileInfo sfi in this)
      {
        if (layerName == Path.GetFileNameWithoutExtension(sfi.ShapeFilePath)) { return index; }
        index++;
      }
      return -1;
    }

    /// <summary>
    /// Returns a ShapeFileInfo object that represents waypoints
    /// </summary>
    /// <returns></returns>
    public ShapeFileInfo GetWayPointsShapeFileInfo()
    {
      foreach (ShapeFileInfo sfi in this)
      {
        // The index must be greater than zero, so a path that starts with "Way Points" is not
        // matched.
        if(sfi.ShapeFilePath.IndexOf("Way Points") > 0){ return sfi; }
      }
      // With no waypoint layer, an instance with an empty path is returned instead of null.
      return new ShapeFileInfo();
    }
  }
}
