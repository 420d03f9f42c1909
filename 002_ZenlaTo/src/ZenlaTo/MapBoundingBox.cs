/*
 * Collects the overall extent of loaded data and fits a map to it. Reset zeroes the box and takes
 * datum, grid and zone from the settings defaults. KeepExtremes widens the box with each data
 * set's limits. ScaleMap then ties three corners of the box to pixel points and centres the map on
 * the box's middle. Extents within ±180 by ±90 are read as longitude and latitude, all others as
 * grid easting and northing.
 */
using System;

using GpsViewNET;
using GpsToolsNET;
using Datum = GpsToolsNET.Datum;
using Grid = GpsToolsNET.Grid;
using Point = GpsViewNET.Point;
using ZenlaTo.Lib;
using System.Windows.Forms;

namespace ZenlaTo
{
  public class MapBoundingBox
  {
    /// <summary>
    /// KeepExtremes sets this when an incoming extent fits longitude and latitude ranges; nothing
    /// here clears it, Reset included.
    /// </summary>
    public bool IsDatum;
    public double Xmin, Xmax, Ymin, Ymax;
    public int Datum = 1;
    public int Grid = 15;
    public string Zone = "56";
    public MapBoundingBox(){}

    #region "Public methods"
    public void Reset()
    {
      Xmin = 0;
      Xmax = 0;
      Ymin = 0;
      Ymax = 0;
      Datum = Lib.Settings.GetInstance().DefaultDatum;
      Grid = Lib.Settings.GetInstance().DefaultGrid;
      Zone = Lib.Settings.GetInstance().DefaultZone.ToString();
    }

    /// <summary>
    /// Keeps max and min values for the extreme limits of data set
    /// </summary>
    /// <param name="dXmin"></param>
    /// <param name="dXmax"></param>
    /// <param name="dYmin"></param>
    /// <param name="dYmax"></param>
    public void KeepExtremes(double dXmin, double dXmax, double dYmin, double dYmax)
    {
      
      if (dYmax <= 90 && dYmin >= -90 && dXmax <= 180 && dXmin >= -180) { IsDatum = true; }

      // Zero on every side, as Reset leaves it, counts as not set yet.
      if (Xmin == 0 && Xmax == 0 && Ymin == 0 && Ymax == 0)
      {
        Xmax = dXmax;
        Xmin = dXmin;
        Ymax = dYmax;
        Ymin = dYmin;
      }
      else
      {
        // Example: with a box of X 150 to 151 and Y -34 to -33, extremes (149, 150.5, -35, -33.5)
        // move Xmin to 149 and Ymin to -35 and leave the other two sides.
        if (dXmin < Xmin) { Xmin = dXmin; }
        if (dXmax > Xmax) { Xmax = dXmax; }
        if (dYmin < Ymin) { Ymin = dYmin; }
        if (dYmax > Ymax) { Ymax = dYmax; }
      }
    }

    /// <summary>
    /// Scales the map given the extreme coordinate values
    /// </summary>
    /// <param name="map"></param>
    public void ScaleMap(Map map)
    {
      try
      {
        AppLog.WriteLine("Map Bounding Box Scale Map");
        bool bDatumCoordinateSystem = false;
        // Decided from the collected extent itself, not from IsDatum.
        if (Ymax <= 90 && Ymin >= -90 && Xmax <= 180 && Xmin >= -180) { bDatumCoordinateSystem = true; }
        Position p1 = new Position();
        Position p2 = new Position();
        Position p3 = new Position();
        Position p4 = new Position();
        if (bDatumCoordinateSystem)
        {
          // p1, p2 and p3 are the top-left, top-right and bottom-right corners, and p4 is the
          // centre.
          p1.Datum = (Datum)this.Datum; p1.Longitude = Xmin; p1.Latitude = Ymax;
          p2.Datum = (Datum)this.Datum; p2.Longitude = Xmax; p2.Latitude = Ymax;
          p3.Datum = (Datum)this.Datum; p3.Longitude = Xmax; p3.Latitude = Ymin;
          p4.Datum = (Datum)this.Datum; p4.Longitude = Xmin + (Xmax - Xmin) / 2; p4.Latitude = Ymin + (Ymax - Ymin) / 2;
        }
        else
        {
          p1.Grid = (Grid)this.Grid; p1.Zone = this.Zone; p1.Easting = Xmin; p1.Northing = Ymax;
          p2.Grid = (Grid)this.Grid; p2.Zone = this.Zone; p2.Easting = Xmax; p2.Northing = Ymax;
          p3.Grid = (Grid)this.Grid; p3.Zone = this.Zone; p3.Easting = Xmax; p3.Northing = Ymin;
          p4.Grid = (Grid)this.Grid; p4.Zone = this.Zone; p4.Easting = Xmin + (Xmax - Xmin) / 2; p4.Northing = Ymin + (Ymax - Ymin) / 2;
        }
        // A 20-pixel margin is taken from each dimension; the ratios below are data units per
        // pixel.
        int mapWidth = map.Width - 20;
        int mapHeight = map.Height - 20;
        double dWidthRatio = (Xmax - Xmin) / (double)mapWidth;
        double dHeightRatio = (Ymax - Ymin) / (double)mapHeight;

        // The shorter side is shrunk so the data keeps its aspect ratio.
        // Zero extents give a NaN ratio, whose checked conversion throws into the catch below.
        if (dWidthRatio > dHeightRatio) { mapHeight = checked((int)((dHeightRatio / dWidthRatio) * (double)mapHeight)); }
        else { mapWidth = checked((int)((dWidthRatio / dHeightRatio) * (double)mapWidth)); }
        // Example: an extent 4 wide and 1 tall on a 220 by 120 map gives 200 by 100 pixels and
        // ratios of 0.02 and 0.01. The height shrinks to 50, so the corners map to (0,0), (200,0)
        // and (200,50).
        Point pt1 = new GpsViewNET.Point(); pt1.X = 0; pt1.Y = 0;
        Point pt2 = new GpsViewNET.Point(); pt2.X = mapWidth; pt2.Y = 0;
        Point pt3 = new GpsViewNET.Point(); pt3.X = mapWidth; pt3.Y = mapHeight;

        map.Zoom = .8;
        // The three data corners are matched to the three pixel points on the map data named
        // "blank"; any failure here or above is only logged.
        map.ActiveMapData("blank").SetScale(p1, pt1, p2, pt2, p3, pt3);
        map.Position = p4;
        map.Update();
      }
      catch (Exception e)
      {
        AppLog.WriteLine("Scale Map Error: " + e.Message);
      }
    
    }
    #endregion
  }
}
