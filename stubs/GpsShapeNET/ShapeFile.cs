// Stand-in for the GpsShapeNET library (not available): reads and writes ESRI shapefiles (.shp and
// .shx), one Shape per record. The record work is handed to NetTopologySuite.IO.Esri's Shp readers
// and writers; the .dbf is written separately (Geotools.IO).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NetTopologySuite.Geometries;
using NetTopologySuite.IO.Esri;
using NetTopologySuite.IO.Esri.Shapefiles.Readers;
using NetTopologySuite.IO.Esri.Shp;
using NetTopologySuite.IO.Esri.Shp.Readers;
using NetTopologySuite.IO.Esri.Shp.Writers;

namespace GpsShapeNET
{
    public class ShapeFile
    {
        private static readonly GeometryFactory Factory = new GeometryFactory();

        private FileStream _Shp;
        private FileStream _Shx;
        private ShpReader _Reader;
        private Shp _Writer;
        private Action<Shape> _Write;
        private int _RecordNumber;
        private double _ZMin, _ZMax, _MMin, _MMax;

        /// <summary>The file's shape type: read from the header on Open(Read), set before the first Write.</summary>
        public ShapeFileType ShapeFileType { get; set; } = ShapeFileType.Unknown;

        /// <summary>Read opens an existing .shp; Create creates (or empties) the .shp and its .shx.</summary>
        public void Open(string shpPath, FileMode mode)
        {
            Close();
            _RecordNumber = 0;
            if (mode == FileMode.Read)
            {
                _Shp = new FileStream(shpPath, System.IO.FileMode.Open, FileAccess.Read, FileShare.Read);
                ReadZMRange();
                _Reader = Shp.OpenRead(_Shp, new ShapefileReaderOptions { GeometryBuilderMode = GeometryBuilderMode.IgnoreInvalidShapes });
                ShapeFileType = (ShapeFileType)(int)_Reader.ShapeType;
            }
            else
            {
                _Shp = new FileStream(shpPath, System.IO.FileMode.Create);
                _Shx = new FileStream(Path.ChangeExtension(shpPath, ".shx"), System.IO.FileMode.Create);
            }
        }

        /// <summary>Extent from the header of the file open for reading, in raw file units.</summary>
        public void GetBoundingBox(out double xMin, out double xMax, out double yMin, out double yMax,
            out double zMin, out double zMax, out double mMin, out double mMax)
        {
            if (_Reader == null) throw new InvalidOperationException("The shape file is not open for reading.");
            Envelope box = _Reader.BoundingBox;
            xMin = box.MinX; xMax = box.MaxX;
            yMin = box.MinY; yMax = box.MaxY;
            zMin = _ZMin; zMax = _ZMax;
            mMin = _MMin; mMax = _MMax;
        }

        /// <summary>The next record as a new Shape (ShapeID = record number), or null at the end of the file.</summary>
        public Shape Read()
        {
            if (_Reader == null) throw new InvalidOperationException("The shape file is not open for reading.");
            if (!_Reader.Read()) return null;

            Shape shape = new Shape();
            shape.ShapeID = ++_RecordNumber;
            Geometry geometry = _Reader.Geometry;
            if (geometry is IPolygonal)
            {
                foreach (Polygon polygon in Enumerable.Range(0, geometry.NumGeometries).Select(geometry.GetGeometryN))
                {
                    AddPart(shape, polygon.Shell.Coordinates);
                    foreach (LinearRing hole in polygon.Holes) AddPart(shape, hole.Coordinates);
                }
            }
            else if (geometry is ILineal)
            {
                for (int i = 0; i < geometry.NumGeometries; i++) AddPart(shape, geometry.GetGeometryN(i).Coordinates);
            }
            else if (geometry != null)
            {
                AddPart(shape, geometry.Coordinates);
            }
            return shape;
        }

        /// <summary>Appends the shape as the next record, in the file's ShapeFileType.</summary>
        public void Write(Shape shape)
        {
            if (_Shx == null) throw new InvalidOperationException("The shape file is not open for creating.");
            if (_Writer == null && !OpenWriter()) throw new NotSupportedException("Shape file type " + ShapeFileType + " cannot be written.");
            _Write(shape);
        }

        /// <summary>Writes the headers and releases the files; calling it again does nothing.</summary>
        public void Close()
        {
            if (_Shx != null && _Writer == null) OpenWriter();   // an empty file still gets its headers
            _Writer?.Dispose();
            _Reader?.Dispose();
            _Shp?.Dispose();
            _Shx?.Dispose();
            _Writer = null;
            _Reader = null;
            _Shp = null;
            _Shx = null;
        }

        // The header's Z and M ranges (bytes 68-99, little-endian), which NTS does not expose.
        private void ReadZMRange()
        {
            byte[] header = new byte[100];
            int read = 0, count;
            while (read < header.Length && (count = _Shp.Read(header, read, header.Length - read)) > 0) read += count;
            _Shp.Position = 0;
            _ZMin = BitConverter.ToDouble(header, 68);
            _ZMax = BitConverter.ToDouble(header, 76);
            _MMin = BitConverter.ToDouble(header, 84);
            _MMax = BitConverter.ToDouble(header, 92);
        }

        private bool OpenWriter()
        {
            ShapeType type = (ShapeType)(int)ShapeFileType;
            switch (ShapeFileType)
            {
                case ShapeFileType.Point:
                case ShapeFileType.PointZ:
                case ShapeFileType.PointM:
                    ShpPointWriter points = new ShpPointWriter(_Shp, _Shx, type);
                    _Write = shape => points.Write(ToPoint(shape));
                    _Writer = points;
                    return true;
                case ShapeFileType.MultiPoint:
                case ShapeFileType.MultiPointZ:
                case ShapeFileType.MultiPointM:
                    ShpMultiPointWriter multiPoints = new ShpMultiPointWriter(_Shp, _Shx, type);
                    _Write = shape => multiPoints.Write(Factory.CreateMultiPointFromCoords(shape.Parts.SelectMany(part => part).Select(Shape.ToCoordinate).ToArray()));
                    _Writer = multiPoints;
                    return true;
                case ShapeFileType.PolyLine:
                case ShapeFileType.PolyLineZ:
                case ShapeFileType.PolyLineM:
                    ShpPolyLineWriter lines = new ShpPolyLineWriter(_Shp, _Shx, type);
                    _Write = shape => lines.Write(ToMultiLineString(shape));
                    _Writer = lines;
                    return true;
                case ShapeFileType.Polygon:
                case ShapeFileType.PolygonZ:
                case ShapeFileType.PolygonM:
                    ShpPolygonWriter polygons = new ShpPolygonWriter(_Shp, _Shx, type);
                    _Write = shape => polygons.Write(ToMultiPolygon(shape));
                    _Writer = polygons;
                    return true;
                default:
                    return false;
            }
        }

        // A Point record holds the shape's first node.
        private static Point ToPoint(Shape shape)
        {
            double[] node = shape.Parts.SelectMany(part => part).FirstOrDefault();
            return node == null ? Factory.CreatePoint() : Factory.CreatePoint(Shape.ToCoordinate(node));
        }

        // One line per part; a one-node part is written as a line of zero length.
        private static MultiLineString ToMultiLineString(Shape shape)
        {
            return Factory.CreateMultiLineString(shape.Parts.Where(part => part.Count > 0)
                .Select(part => part.Count == 1 ? new[] { part[0], part[0] } : part.ToArray())
                .Select(nodes => Factory.CreateLineString(nodes.Select(Shape.ToCoordinate).ToArray()))
                .ToArray());
        }

        // Each part is a ring; holes (parts inside another part) go with their outer ring. NTS
        // writes outer rings clockwise and holes counter-clockwise, as ESRI requires.
        private static MultiPolygon ToMultiPolygon(Shape shape)
        {
            List<List<double[]>> parts = shape.Parts;
            List<List<LinearRing>> holes = parts.Select(part => new List<LinearRing>()).ToList();
            List<int> shells = new List<int>();
            for (int i = 0; i < parts.Count; i++)
            {
                if (parts[i].Count == 0) continue;
                if (shape.IsHole(i, out int shell)) holes[shell].Add(Factory.CreateLinearRing(Shape.Ring(parts[i])));
                else shells.Add(i);
            }
            return Factory.CreateMultiPolygon(shells
                .Select(i => Factory.CreatePolygon(Factory.CreateLinearRing(Shape.Ring(parts[i])), holes[i].ToArray()))
                .ToArray());
        }

        private static void AddPart(Shape shape, Coordinate[] coordinates)
        {
            if (coordinates.Length == 0) return;
            shape.NewPart();
            foreach (Coordinate c in coordinates)
            {
                shape.NewNode();
                shape.SetNode(c.X, c.Y, double.IsNaN(c.Z) ? 0 : c.Z, double.IsNaN(c.M) ? 0 : c.M);
            }
        }
    }
}
