// Stand-in for the GpsShapeNET library (not available): a geometry made of parts of nodes, with a
// current part and node. Each node holds raw x, y, z, m values, read through DatumGridTemplate:
// x/y are easting/northing when the template has a grid, otherwise longitude/latitude.
using System;
using System.Collections.Generic;
using System.Linq;
using GpsToolsNET;
using NetTopologySuite.Algorithm;
using NetTopologySuite.Geometries;
using Position = GpsToolsNET.Position;

namespace GpsShapeNET
{
    public class Shape
    {
        private static readonly GeometryFactory Factory = new GeometryFactory();

        private readonly List<List<double[]>> _Parts = new List<List<double[]>>();   // nodes { x, y, z, m }
        private int _PartIndex = -1;
        private int _NodeIndex = -1;
        private Position _Template = new Position();
        private bool _GridTemplate;

        /// <summary>
        /// Coordinate system of the raw node values. A template with a Grid (and Zone) makes them
        /// easting/northing in that grid, even when a Datum is set too; otherwise they are
        /// longitude/latitude. The stored numbers are re-interpreted, not converted.
        /// </summary>
        public Position DatumGridTemplate
        {
            set
            {
                _Template = value.Copy();
                _GridTemplate = value.IsGrid;
            }
        }

        /// <summary>Record number in a shapefile.</summary>
        public int ShapeID { get; set; }

        public int PartCount
        {
            get { return _Parts.Count; }
        }

        /// <summary>Nodes in the current part.</summary>
        public int NodeCount
        {
            get { return _PartIndex < 0 ? 0 : _Parts[_PartIndex].Count; }
        }

        public int TotalNodeCount
        {
            get { return _Parts.Sum(part => part.Count); }
        }

        /// <summary>Selects the current part (0-based); its first node becomes the current node.</summary>
        public int PartIndex
        {
            set
            {
                if (value < 0 || value >= _Parts.Count) throw new ArgumentOutOfRangeException(nameof(PartIndex));
                _PartIndex = value;
                _NodeIndex = _Parts[value].Count > 0 ? 0 : -1;
            }
        }

        /// <summary>Selects the current node (0-based) in the current part.</summary>
        public int NodeIndex
        {
            set
            {
                if (value < 0 || value >= NodeCount) throw new ArgumentOutOfRangeException(nameof(NodeIndex));
                _NodeIndex = value;
            }
        }

        /// <summary>The current node as a position in the template's system; set converts into it.</summary>
        public Position Position
        {
            get { return ToPosition(CurrentNode()); }
            set { SetNode(value); }
        }

        /// <summary>Starts a new, empty part and makes it current.</summary>
        public void NewPart()
        {
            _Parts.Add(new List<double[]>());
            _PartIndex = _Parts.Count - 1;
            _NodeIndex = -1;
        }

        /// <summary>Appends a node to the current part (the first part if there is none) and makes it current.</summary>
        public void NewNode()
        {
            NewNode(-1);
        }

        /// <summary>Inserts a node before index in the current part, -1 appending it; it becomes current.</summary>
        public void NewNode(int index)
        {
            if (_PartIndex < 0) NewPart();
            List<double[]> part = _Parts[_PartIndex];
            if (index == -1) index = part.Count;
            if (index < 0 || index > part.Count) throw new ArgumentOutOfRangeException(nameof(index));
            part.Insert(index, new double[4]);
            _NodeIndex = index;
        }

        /// <summary>Sets the current node from a position (its altitude becomes z).</summary>
        public void SetNode(Position position)
        {
            double[] node = CurrentNode();
            if (_GridTemplate)
            {
                Position grid = _Template.Copy();
                grid.Longitude = position.Longitude;
                grid.Latitude = position.Latitude;
                node[0] = grid.Easting;
                node[1] = grid.Northing;
            }
            else
            {
                node[0] = position.Longitude;
                node[1] = position.Latitude;
            }
            node[2] = position.Altitude(0);
        }

        /// <summary>Sets the raw values of the current node.</summary>
        public void SetNode(double x, double y, double z, double m)
        {
            double[] node = CurrentNode();
            node[0] = x;
            node[1] = y;
            node[2] = z;
            node[3] = m;
        }

        /// <summary>Geodesic length in metres along the current part from node fromNode to toNode (-1 = last).</summary>
        public double Distance(int fromNode, int toNode)
        {
            if (toNode == -1) toNode = NodeCount - 1;
            if (fromNode > toNode)
            {
                int swap = fromNode;
                fromNode = toNode;
                toNode = swap;
            }
            if (fromNode < 0 || toNode >= NodeCount) throw new ArgumentOutOfRangeException(nameof(fromNode));

            List<double[]> part = _Parts[_PartIndex];
            double distance = 0;
            Position previous = ToPosition(part[fromNode]);
            for (int i = fromNode + 1; i <= toNode; i++)
            {
                Position next = ToPosition(part[i]);
                distance += previous.Distance(next, DistanceMethod.Vincenty);
                previous = next;
            }
            return distance;
        }

        /// <summary>
        /// Area enclosed by the current part in template units (m² in a metre grid), positive when
        /// the nodes run clockwise (an ESRI outer ring) and negative when counter-clockwise.
        /// </summary>
        public double PartArea()
        {
            return _PartIndex < 0 ? 0 : SignedArea(_Parts[_PartIndex]);
        }

        /// <summary>
        /// True when every part is a ring of at least three nodes that does not cross itself, with
        /// outer rings clockwise and holes (rings inside an outer ring) counter-clockwise.
        /// </summary>
        public bool IsCleanPolygon
        {
            get
            {
                if (_Parts.Count == 0) return false;
                for (int i = 0; i < _Parts.Count; i++)
                {
                    double area = SignedArea(_Parts[i]);
                    if (area == 0 || !Factory.CreateLinearRing(Ring(_Parts[i])).IsSimple) return false;
                    if ((area < 0) != IsHole(i, out _)) return false;
                }
                return true;
            }
        }

        /// <summary>Reverses the node order of the current part.</summary>
        public void InvertPart()
        {
            if (_PartIndex < 0) return;
            _Parts[_PartIndex].Reverse();
            if (_NodeIndex >= 0) _NodeIndex = _Parts[_PartIndex].Count - 1 - _NodeIndex;
        }

        /// <summary>Extent of all nodes in raw template units; all 0 for a shape without nodes.</summary>
        public void GetBoundingBox(out double xMin, out double xMax, out double yMin, out double yMax,
            out double zMin, out double zMax, out double mMin, out double mMax)
        {
            double[] min = { 0, 0, 0, 0 }, max = { 0, 0, 0, 0 };
            bool first = true;
            foreach (double[] node in _Parts.SelectMany(part => part))
            {
                for (int i = 0; i < 4; i++)
                {
                    if (first || node[i] < min[i]) min[i] = node[i];
                    if (first || node[i] > max[i]) max[i] = node[i];
                }
                first = false;
            }
            xMin = min[0]; xMax = max[0];
            yMin = min[1]; yMax = max[1];
            zMin = min[2]; zMax = max[2];
            mMin = min[3]; mMax = max[3];
        }

        // The raw nodes, for ShapeFile.Write.
        internal List<List<double[]>> Parts
        {
            get { return _Parts; }
        }

        internal static Coordinate ToCoordinate(double[] node)
        {
            return new CoordinateZM(node[0], node[1], node[2], node[3]);
        }

        // The part as a closed ring of at least four coordinates (short parts repeat their nodes).
        internal static Coordinate[] Ring(List<double[]> part)
        {
            List<Coordinate> ring = part.Select(ToCoordinate).ToList();
            if (ring.Count == 1 || !ring[0].Equals2D(ring[ring.Count - 1])) ring.Add(ring[0].Copy());
            while (ring.Count < 4) ring.Add(ring[0].Copy());
            return ring.ToArray();
        }

        // A part is a hole when its first node lies inside another part that is not a hole itself.
        internal bool IsHole(int part, out int shell)
        {
            shell = Container(part);
            return shell >= 0 && Container(shell) < 0;
        }

        private int Container(int part)
        {
            if (_Parts[part].Count == 0) return -1;
            double[] node = _Parts[part][0];
            Coordinate point = new Coordinate(node[0], node[1]);
            for (int i = 0; i < _Parts.Count; i++)
            {
                if (i != part && _Parts[i].Count > 0 && PointLocation.IsInRing(point, Ring(_Parts[i]))) return i;
            }
            return -1;
        }

        // Shoelace area over the ring closed from the last node back to the first; clockwise positive.
        private static double SignedArea(List<double[]> part)
        {
            double twice = 0;
            for (int i = 0; i < part.Count; i++)
            {
                double[] a = part[i], b = part[(i + 1) % part.Count];
                twice += b[0] * a[1] - a[0] * b[1];
            }
            return twice / 2;
        }

        private double[] CurrentNode()
        {
            if (_NodeIndex < 0) throw new InvalidOperationException("The shape has no current node; call NewNode first.");
            return _Parts[_PartIndex][_NodeIndex];
        }

        private Position ToPosition(double[] node)
        {
            Position position = _Template.Copy();
            if (_GridTemplate)
            {
                position.Easting = node[0];
                position.Northing = node[1];
            }
            else
            {
                position.Longitude = node[0];
                position.Latitude = node[1];
            }
            return position;
        }
    }
}
