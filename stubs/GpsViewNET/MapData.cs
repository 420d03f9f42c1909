// Stand-in for the GpsViewNET map control (a renderer, not rebuilt): the georeferenced backgrounds.
// A MapData is an optional bitmap plus the affine transform from its calibration frame (latitude/
// longitude, or grid easting/northing) to map pixels, fitted from the pairs given to SetScale.
using System;
using System.Collections.Generic;
using System.Drawing;
using GpsToolsNET;

namespace GpsViewNET
{
    public class MapData
    {
        private Position _Frame;        // copy of the first calibration position: datum, or grid + zone
        private bool _IsGridFrame;
        private double[] _ToPixel;      // x = [0]u + [1]v + [2], y = [3]u + [4]v + [5]
        private double[] _ToFrame;      // the inverse
        internal Bitmap Bitmap;         // null for the blank world map
        internal PointF PixelCentre;    // centre of the calibration pixels: the view's default centre

        internal MapData(string name)
        {
            Name = name;
        }

        public string Name { get; }

        internal bool IsCalibrated => _ToPixel != null;

        /// <summary>
        /// Calibrates geo to pixel: two pairs give a north-up scale and offset, three an affine
        /// transform. Positions are lat/long or grid easting/northing; the first one sets the frame.
        /// </summary>
        public void SetScale(Position p1, Point px1, Position p2, Point px2, Position p3, Point px3)
        {
            Position frame = p1.Copy();
            bool isGrid = p1.IsGrid;
            double[] f1 = ToFrame(p1, frame, isGrid), f2 = ToFrame(p2, frame, isGrid);
            double[] m;
            if (p3 == null || px3 == null)
            {
                double sx = (px2.X - px1.X) / (f2[0] - f1[0]), sy = (px2.Y - px1.Y) / (f2[1] - f1[1]);
                m = new[] { sx, 0, px1.X - sx * f1[0], 0, sy, px1.Y - sy * f1[1] };
            }
            else
            {
                double[] f3 = ToFrame(p3, frame, isGrid);
                double du2 = f2[0] - f1[0], dv2 = f2[1] - f1[1], du3 = f3[0] - f1[0], dv3 = f3[1] - f1[1];
                double det = du2 * dv3 - du3 * dv2;
                double a = ((px2.X - px1.X) * dv3 - (px3.X - px1.X) * dv2) / det, b = (du2 * (px3.X - px1.X) - du3 * (px2.X - px1.X)) / det;
                double d = ((px2.Y - px1.Y) * dv3 - (px3.Y - px1.Y) * dv2) / det, e = (du2 * (px3.Y - px1.Y) - du3 * (px2.Y - px1.Y)) / det;
                m = new[] { a, b, px1.X - a * f1[0] - b * f1[1], d, e, px1.Y - d * f1[0] - e * f1[1] };
            }
            double mDet = m[0] * m[4] - m[1] * m[3];
            if (mDet == 0 || double.IsNaN(mDet) || double.IsInfinity(mDet))
                throw new ArgumentException("The calibration positions do not span an area.");

            _Frame = frame;
            _IsGridFrame = isGrid;
            _ToPixel = m;
            _ToFrame = new[] { m[4] / mDet, -m[1] / mDet, (m[1] * m[5] - m[4] * m[2]) / mDet,
                              -m[3] / mDet, m[0] / mDet, (m[3] * m[2] - m[0] * m[5]) / mDet };
            int minX = Math.Min(px1.X, px2.X), maxX = Math.Max(px1.X, px2.X), minY = Math.Min(px1.Y, px2.Y), maxY = Math.Max(px1.Y, px2.Y);
            if (px3 != null && p3 != null)
            {
                minX = Math.Min(minX, px3.X); maxX = Math.Max(maxX, px3.X); minY = Math.Min(minY, px3.Y); maxY = Math.Max(maxY, px3.Y);
            }
            PixelCentre = new PointF((minX + maxX) / 2f, (minY + maxY) / 2f);
        }

        internal PointF ToPixel(Position p)
        {
            double[] f = ToFrame(p, _Frame, _IsGridFrame);
            return new PointF((float)(_ToPixel[0] * f[0] + _ToPixel[1] * f[1] + _ToPixel[2]),
                              (float)(_ToPixel[3] * f[0] + _ToPixel[4] * f[1] + _ToPixel[5]));
        }

        internal Position ToPosition(PointF px)
        {
            double u = _ToFrame[0] * px.X + _ToFrame[1] * px.Y + _ToFrame[2];
            double v = _ToFrame[3] * px.X + _ToFrame[4] * px.Y + _ToFrame[5];
            Position p = _Frame.Copy();
            if (_IsGridFrame)
            {
                p.Easting = u;
                p.Northing = v;
            }
            else
            {
                p.Latitude = v;
                p.Longitude = u;
            }
            return p;
        }

        // { u, v } of p in the frame: { longitude, latitude }, or { easting, northing } in the
        // frame position's grid and zone (a copy of it is moved to p's latitude/longitude).
        private static double[] ToFrame(Position p, Position frame, bool isGrid)
        {
            if (!isGrid) return new[] { p.Longitude, p.Latitude };
            Position q = frame.Copy();
            q.Latitude = p.Latitude;
            q.Longitude = p.Longitude;
            return new[] { q.Easting, q.Northing };
        }
    }

    public class MapLib
    {
        private readonly List<MapData> _MapData = new List<MapData>();

        internal MapLib()
        {
        }

        public int MapDataCount => _MapData.Count;

        /// <summary>1-based; null past the end.</summary>
        public MapData GetMapDataByIndex(int index)
        {
            return index >= 1 && index <= _MapData.Count ? _MapData[index - 1] : null;
        }

        public void Delete(MapData mapData)
        {
            _MapData.Remove(mapData);
        }

        internal MapData GetByName(string name) => _MapData.Find(d => d.Name == name);

        internal bool Contains(MapData mapData) => _MapData.Contains(mapData);

        internal void Add(MapData mapData) => _MapData.Add(mapData);
    }
}
