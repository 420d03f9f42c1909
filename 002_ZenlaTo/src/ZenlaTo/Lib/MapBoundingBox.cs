/*
 * Accumulates a rectangle around shapes, extents and single positions, then fits a map's scale and
 * centre to it. The KeepExtremes overloads widen the four edges, treating an all-zero box as
 * empty. Reset returns the box to that empty state with the datum, grid and zone defaults from
 * XMLSettings. ScaleMap reads the edges and chooses lat/long or grid coordinates by their ranges.
 * It then pins three corners of the box to pixel points so the rectangle fills the map without
 * distortion.
 */
using System;
using GpsViewNET;
using GpsToolsNET;
using GpsShapeNET;

namespace ZenlaTo.Lib
{
    public class MapBoundingBox
    {
        public bool IsDatum = false;
        /// <summary>
        /// Each new instance reads the shared settings, so creating the first one may load the
        /// settings file.
        /// </summary>
        public int Datum = XMLSettings.GetInstance().DefaultDatum;
        public int Grid = XMLSettings.GetInstance().DefaultGrid;
        public string Zone = XMLSettings.GetInstance().DefaultZone.ToString();
        public double Xmin = 0;
        public double Xmax = 0;
        public double Ymin = 0;
        public double Ymax = 0;
        
        public void Reset()
        {
            Xmin = 0;
            Xmax = 0;
            Ymin = 0;
            Ymax = 0;
            Datum = XMLSettings.GetInstance().DefaultDatum;
            Grid = XMLSettings.GetInstance().DefaultGrid;
            Zone = XMLSettings.GetInstance().DefaultZone.ToString();
        }

        /// <summary>
        /// Only the X and Y ranges of the shape's box are used; its Z and M ranges are discarded.
        /// </summary>
        public void KeepExtremes(Shape shape)
        {
            double xMin, xMax,yMin,yMax;
            double zMin, zMax;
            double mMin, mMax;
            shape.GetBoundingBox(out xMin, out xMax, out yMin, out yMax, out zMin, out zMax, out mMin, out mMax);
            KeepExtremes(xMin, xMax, yMin, yMax);
        }

        /// <summary>
        /// Each edge is widened on its own, so a box spanning X 1 to 3 that takes an extent of X 0
        /// to 2 becomes X 0 to 3.
        /// </summary>
        public void KeepExtremes(double dXmin, double dXmax, double dYmin, double dYmax)
        {
            // Zero on every edge, as Reset leaves it, is taken to mean the box is still empty, so
            // the first extent replaces it outright.
            if (this.Xmin == 0 && Xmax == 0 && Ymin == 0 && Ymax == 0)
            {
                this.Xmax = dXmax;
                this.Xmin = dXmin;
                this.Ymax = dYmax;
                this.Ymin = dYmin;
                return;
            }
            if (dXmin < this.Xmin) this.Xmin = dXmin;
            if (dXmax > this.Xmax) this.Xmax = dXmax;
            if (dYmin < this.Ymin) this.Ymin = dYmin;
            if (dYmax > this.Ymax) this.Ymax = dYmax;
        }

        /// <summary>
        /// Latitude comes first and feeds the Y edges, while longitude feeds the X edges; a first
        /// point gives a box of zero size at that spot.
        /// </summary>
        public void KeepExtremes(double latitude, double longitude)
        {
            if (this.Xmin == 0 && Xmax == 0 && Ymin == 0 && Ymax == 0)
            {
                this.Xmax = longitude;
                this.Xmin = longitude;
                this.Ymax = latitude;
                this.Ymin = latitude;
                return;
            }
            this.Xmax = (longitude > this.Xmax ? longitude : this.Xmax);
            this.Xmin = (longitude < this.Xmin ? longitude : this.Xmin);
            this.Ymax = (latitude > this.Ymax ? latitude : this.Ymax);
            this.Ymin = (latitude < this.Ymin ? latitude : this.Ymin);
        }

        public void ScaleMap(Map map)
        {
            try
            {
                bool isDatum = false;
                // Edges inside ±180 longitude and ±90 latitude are read as lat/long on the datum,
                // and anything outside is read as easting and northing on the grid and zone. The
                // test looks only at these ranges.
                if (Ymax <= 90 && Ymin >= -90 && Xmax <= 180  && Xmin >= -180) isDatum = true;

                Point Loc1_Location, Loc2_Location, Loc3_Location;
                Position Loc1Pos = new Position();
                Position Loc2Pos = new Position();
                Position Loc3Pos = new Position();
                Position HalvePos = new Position();

                if(isDatum)
                {
                    // Three corners are set: top-left, top-right and bottom-right. HalvePos is the
                    // centre of the box.
                    Loc1Pos.Datum = (Datum)this.Datum;
                    Loc1Pos.Longitude = Xmin;
                    Loc1Pos.Latitude = Ymax;

                    Loc2Pos.Datum = (Datum)this.Datum;
                    Loc2Pos.Longitude = Xmax;
                    Loc2Pos.Latitude = Ymax;

                    Loc3Pos.Datum = (Datum)this.Datum;
                    Loc3Pos.Longitude = Xmax;
                    Loc3Pos.Latitude = Ymin;

                    HalvePos.Datum = (Datum)this.Datum;
                    HalvePos.Longitude = this.Xmin + ((this.Xmax - this.Xmin) / 2);
                    HalvePos.Latitude = this.Ymin + ((this.Ymax - this.Ymin) / 2);
                }
                else
                {
                    Loc1Pos.Grid = (Grid)this.Grid;
                    Loc1Pos.Zone = this.Zone;
                    Loc1Pos.Easting = this.Xmin;
                    Loc1Pos.Northing = this.Ymax;

                    Loc2Pos.Grid = (Grid)this.Grid;
                    Loc2Pos.Zone = this.Zone;
                    Loc2Pos.Easting = this.Xmax;
                    Loc2Pos.Northing = this.Ymax;

                    Loc3Pos.Grid = (Grid)this.Grid;
                    Loc3Pos.Zone = this.Zone;
                    Loc3Pos.Easting = this.Xmax;
                    Loc3Pos.Northing = this.Ymin;

                    HalvePos.Grid = (Grid)this.Grid;
                    HalvePos.Zone = this.Zone;
                    HalvePos.Easting = this.Xmin + ((this.Xmax - this.Xmin) / 2);
                    HalvePos.Northing = this.Ymin + ((this.Ymax - this.Ymin) / 2);
                }

                // A 20-pixel margin is taken off each dimension.
                int mapWidth = map.Width - 20;
                int mapHeight = map.Height - 20;

                double unitsPerPixelX = (this.Xmax - this.Xmin) / mapWidth;
                double unitsPerPixelY = (this.Ymax - this.Ymin) / mapHeight;
                // The axis that needs more units per pixel keeps its full pixel span, and the
                // other axis shrinks to keep the box's proportions. For a box 4 units wide and 1
                // high on a 220 by 120 map, X needs 0.02 and Y needs 0.01 units per pixel, so
                // mapHeight becomes 0.5 × 100 = 50 and the box maps to 200 by 50 pixels.
                if (unitsPerPixelX > unitsPerPixelY)
                {
                    mapHeight = checked((int)((unitsPerPixelY / unitsPerPixelX) * mapHeight));
                }
                else
                {
                    // A box with zero height and width gives a NaN ratio here. Its checked
                    // conversion throws, and the exception is caught and logged below, so the map
                    // keeps its scale.
                    mapWidth = checked((int)((unitsPerPixelX / unitsPerPixelY) * mapWidth));
                }

                // Screen Y grows downward, so the two Ymax corners sit at Y 0 and the Ymin corner
                // sits at mapHeight.
                Loc1_Location = new Point();
                Loc1_Location.X = 0;
                Loc1_Location.Y = 0;
                Loc2_Location = new Point();
                Loc2_Location.X = mapWidth;
                Loc2_Location.Y = 0;
                Loc3_Location = new Point();
                Loc3_Location.X = mapWidth;
                Loc3_Location.Y = mapHeight;

                map.Zoom = .8;
                // The scale is set on the layer named "ZenlaTo_Blank", so that layer must already
                // be loaded.
                map.ActiveMapData("ZenlaTo_Blank").SetScale(Loc1Pos, Loc1_Location, Loc2Pos, Loc2_Location, Loc3Pos, Loc3_Location);
                // Centring on the middle of the box places the scaled rectangle in the view.
                map.Position = HalvePos;
            }
            catch (Exception ex)
            {
                // Every failure is logged and swallowed, so callers get no signal that scaling did
                // not happen.
                AppLog.WriteLine("Scale Map Error: " + ex.Message);
            }
        }
    }
}
