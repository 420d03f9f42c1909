// Stand-in for the GpsViewNET map control (a renderer, not rebuilt): a plain WinForms control that
// holds map data, layers and draw objects and draws them with GDI+. The view works in the active
// map data's calibration frame: geo -> map pixels by its SetScale transform, then Position centres,
// Zoom scales and Rotation (degrees) turns the picture about the centre of the control.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GpsShapeNET;
using GpsToolsNET;

namespace GpsViewNET
{
    public delegate void OnObjectDown(MouseButtons Button, short Shift, Position objPosition, Point objPoint, IDrawObject objDrawObject);

    public delegate void OnMouseDown(MouseButtons Button, short Shift, Position objPosition, Point objPoint);

    public delegate void OnMouseMove(MouseButtons Button, short Shift, Position objPosition, Point objPoint);

    public class Map : Control
    {
        private const float HitTolerance = 4;  // pixels

        private readonly List<IDrawObject> _Objects = new List<IDrawObject>();  // creation order
        private int _NextID = 1;
        private MapData _ActiveMapData;
        private Layer _ActiveLayer;
        private Position _Centre;

        public Map()
        {
            Layers = new Layers(this);
            BackColor = System.Drawing.Color.White;
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            MouseDown += Map_MouseDown;
            MouseMove += Map_MouseMove;
        }

        /// <summary>A press on a map object (instead of OnMouseDown).</summary>
        public event OnObjectDown OnObjectDown;

        /// <summary>A press that is not on a map object (or when OnObjectDown has no handler).</summary>
        public new event OnMouseDown OnMouseDown;

        public new event OnMouseMove OnMouseMove;

        public MapLib MapLib { get; } = new MapLib();
        public Layers Layers { get; }

        /// <summary>Magnification of the active map data's calibrated scale.</summary>
        public double Zoom { get; set; } = 1;

        /// <summary>Degrees; the heading drawn upwards (0 = north up).</summary>
        public double Rotation { get; set; }

        /// <summary>Centres the view on this position (a copy is kept).</summary>
        public Position Position
        {
            set { if (value != null) _Centre = value.Copy(); }
        }

        /// <summary>Makes the named map data active, creating an empty one when missing.</summary>
        public MapData ActiveMapData(string name)
        {
            _ActiveMapData = MapLib.GetByName(name);
            if (_ActiveMapData == null) MapLib.Add(_ActiveMapData = new MapData(name));
            return _ActiveMapData;
        }

        /// <summary>Makes the named layer active (it receives new objects), creating it when missing.</summary>
        public Layer ActiveLayer(string name)
        {
            return _ActiveLayer = Layers.NewLayer(name);
        }

        public MapShape NewMapShape(Shape shape)
        {
            MapShape mapShape = new MapShape(shape, _NextID++, CurrentLayer);
            _Objects.Add(mapShape);
            return mapShape;
        }

        public Label NewLabel()
        {
            Label label = new Label(_NextID++, CurrentLayer);
            _Objects.Add(label);
            return label;
        }

        public Ellipse NewEllipse()
        {
            return new Ellipse();
        }

        /// <summary>Labels and map shapes of all layers in creation order, 1-based; null past the end.</summary>
        public IDrawObject GetByIndex(int index)
        {
            return index >= 1 && index <= _Objects.Count ? _Objects[index - 1] : null;
        }

        public void Delete(IDrawObject obj)
        {
            _Objects.Remove(obj);
        }

        /// <summary>Redraws now.</summary>
        public new void Update()
        {
            Invalidate();
            base.Update();
        }

        /// <summary>Appends the map data of a .MapLib file (MapLibNET format) with their bitmaps.</summary>
        public void Merge(string mapLibPath)
        {
            foreach (MapLibNET.zMapData source in MapLibNET.zMapLib.Load(mapLibPath))
            {
                MapData data = new MapData(source.Name);
                if (File.Exists(source.BitmapPath))
                {
                    using (Image image = Image.FromFile(source.BitmapPath))
                        data.Bitmap = new Bitmap(image);
                }
                var pairs = source.Scale.Select(pair => new { Position = ToPosition(pair.Key), Point = new Point(pair.Value.X, pair.Value.Y) }).ToList();
                if (pairs.Count >= 2)
                {
                    data.SetScale(pairs[0].Position, pairs[0].Point, pairs[1].Position, pairs[1].Point,
                                  pairs.Count > 2 ? pairs[2].Position : null, pairs.Count > 2 ? pairs[2].Point : null);
                }
                MapLib.Add(data);
            }
        }

        /// <summary>The position under a control pixel; null while no map data is calibrated.</summary>
        public Position Point2Position(Point screenPx)
        {
            MapData data = DrawnMapData;
            if (data == null) return null;
            using (Matrix view = ViewMatrix(data))
            {
                view.Invert();
                PointF[] points = { new PointF(screenPx.X, screenPx.Y) };
                view.TransformPoints(points);
                return data.ToPosition(points[0]);
            }
        }

        internal static Layer LayerOf(IDrawObject obj)
        {
            return obj is Label label ? label.Layer : ((MapShape)obj).Layer;
        }

        internal void DeleteObjects(Layer layer)
        {
            _Objects.RemoveAll(o => LayerOf(o) == layer);
        }

        // The active layer while it still exists; objects made without one sit on no layer.
        private Layer CurrentLayer => Layers.List.Contains(_ActiveLayer) ? _ActiveLayer : null;

        private MapData DrawnMapData => _ActiveMapData != null && _ActiveMapData.IsCalibrated && MapLib.Contains(_ActiveMapData) ? _ActiveMapData : null;

        private static Position ToPosition(MapLibNET.zPosition z)
        {
            Position p = new Position();
            if (z.Grid > 0)
            {
                p.Grid = (Grid)z.Grid;
                p.Zone = z.Zone;
                p.Easting = z.Easting;
                p.Northing = z.Northing;
            }
            else
            {
                if (z.Datum > 0) p.Datum = (Datum)z.Datum;
                p.Latitude = z.Latitude;
                p.Longitude = z.Longitude;
            }
            return p;
        }

        // Map pixels -> control pixels.
        private Matrix ViewMatrix(MapData data)
        {
            PointF centre = data.PixelCentre;
            if (_Centre != null)
            {
                try
                {
                    centre = data.ToPixel(_Centre);
                }
                catch (NotSupportedException)
                {
                    // a centre that cannot be put in this frame: keep the map data's own centre
                }
            }
            Matrix view = new Matrix();
            view.Translate(Width / 2f, Height / 2f);
            view.Rotate((float)-Rotation);
            view.Scale((float)Zoom, (float)Zoom);
            view.Translate(-centre.X, -centre.Y);
            return view;
        }

        // Objects bottom to top: those on no layer, then layer by layer, each in creation order.
        private List<IDrawObject> DrawOrder()
        {
            return _Objects.OrderBy(o => LayerOf(o) == null ? 0 : Layers.List.IndexOf(LayerOf(o)) + 1).ToList();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            MapData data = DrawnMapData;
            if (data == null) return;
            Graphics g = e.Graphics;
            using (Matrix view = ViewMatrix(data))
            {
                if (data.Bitmap != null)
                {
                    g.Transform = view;
                    g.DrawImage(data.Bitmap, 0, 0, data.Bitmap.Width, data.Bitmap.Height);
                    g.ResetTransform();
                }
                g.SmoothingMode = SmoothingMode.AntiAlias;
                foreach (IDrawObject obj in DrawOrder())
                {
                    try
                    {
                        if (obj is Label label) DrawLabel(g, label, view, data);
                        else DrawShape(g, (MapShape)obj, ScreenParts(((MapShape)obj).Shape, view, data));
                    }
                    catch (Exception ex) when (ex is NotSupportedException || ex is OverflowException || ex is ArgumentException)
                    {
                        // an object this frame cannot show (unsupported grid, far off the control): skip it
                    }
                }
            }
        }

        private static void DrawShape(Graphics g, MapShape mapShape, List<PointF[]> parts)
        {
            bool closed = mapShape.Background.IsSet;
            if (closed && !mapShape.Background.Transparent)
            {
                using (GraphicsPath path = ClosedPath(parts))
                using (SolidBrush fill = new SolidBrush(mapShape.Background.ToColor()))
                    g.FillPath(fill, path);
            }
            if (mapShape.Border.Width > 0)
            {
                using (Pen pen = new Pen(mapShape.Border.ToColor(), mapShape.Border.Width))
                {
                    foreach (PointF[] part in parts)
                    {
                        if (closed && part.Length > 2) g.DrawPolygon(pen, part);
                        else if (part.Length > 1) g.DrawLines(pen, part);
                    }
                }
            }
            Ellipse node = mapShape.NodeTemplate;
            if (node == null) return;
            using (SolidBrush fill = new SolidBrush(node.Brush.ToColor()))
            using (Pen pen = new Pen(node.Pen.ToColor(), node.Pen.Width))
            {
                foreach (PointF point in parts.SelectMany(part => part))
                {
                    RectangleF box = new RectangleF(point.X - node.Width / 2f, point.Y - node.Height / 2f, node.Width, node.Height);
                    if (!node.Brush.Transparent) g.FillEllipse(fill, box);
                    if (node.Pen.Width > 0) g.DrawEllipse(pen, box);
                }
            }
        }

        private void DrawLabel(Graphics g, Label label, Matrix view, MapData data)
        {
            if (label.Position == null) return;
            using (Font font = LabelFont(label))
            using (SolidBrush text = new SolidBrush(label.TextFont.Color.ToColor()))
                g.DrawString(label.Text, font, text, LabelBox(label, font, view, data).Location);
        }

        private static Font LabelFont(Label label)
        {
            return new Font(FontFamily.GenericSansSerif, (float)Math.Max(1, label.TextFont.Size), GraphicsUnit.Point);
        }

        // The text starts just right of the anchor, centred on it vertically.
        private static RectangleF LabelBox(Label label, Font font, Matrix view, MapData data)
        {
            PointF anchor = ToScreen(label.Position, view, data);
            Size size = TextRenderer.MeasureText(label.Text ?? "", font);
            return new RectangleF(anchor.X + 2, anchor.Y - size.Height / 2f, size.Width, size.Height);
        }

        private static PointF ToScreen(Position position, Matrix view, MapData data)
        {
            PointF[] points = { data.ToPixel(position) };
            view.TransformPoints(points);
            return points[0];
        }

        // The shape's nodes in control pixels, one array per part. Reading a node moves the shape's
        // current part/node, so they are left on the last node (where NewNode leaves them).
        private static List<PointF[]> ScreenParts(Shape shape, Matrix view, MapData data)
        {
            List<PointF[]> parts = new List<PointF[]>();
            for (int part = 0; part < shape.PartCount; part++)
            {
                shape.PartIndex = part;
                PointF[] points = new PointF[shape.NodeCount];
                for (int node = 0; node < points.Length; node++)
                {
                    shape.NodeIndex = node;
                    points[node] = data.ToPixel(shape.Position);
                }
                if (points.Length > 0) view.TransformPoints(points);
                parts.Add(points);
            }
            if (shape.PartCount > 0)
            {
                shape.PartIndex = shape.PartCount - 1;
                if (shape.NodeCount > 0) shape.NodeIndex = shape.NodeCount - 1;
            }
            return parts;
        }

        private static GraphicsPath ClosedPath(List<PointF[]> parts)
        {
            GraphicsPath path = new GraphicsPath(FillMode.Alternate);
            foreach (PointF[] part in parts.Where(p => p.Length > 2)) path.AddPolygon(part);
            return path;
        }

        private static short ShiftState()
        {
            Keys keys = ModifierKeys;
            return (short)(((keys & Keys.Shift) != 0 ? 1 : 0) | ((keys & Keys.Control) != 0 ? 2 : 0) | ((keys & Keys.Alt) != 0 ? 4 : 0));
        }

        private void Map_MouseDown(object sender, MouseEventArgs e)
        {
            Point point = new Point(e.X, e.Y);
            Position position = Point2Position(point);
            if (position == null) return;
            IDrawObject hit = OnObjectDown != null ? HitTest(e.Location) : null;
            if (hit != null) OnObjectDown(e.Button, ShiftState(), position, point, hit);
            else OnMouseDown?.Invoke(e.Button, ShiftState(), position, point);
        }

        private void Map_MouseMove(object sender, MouseEventArgs e)
        {
            Point point = new Point(e.X, e.Y);
            Position position = Point2Position(point);
            if (position != null) OnMouseMove?.Invoke(e.Button, ShiftState(), position, point);
        }

        // The topmost object at a control pixel: a label's text or anchor, a node marker, a line
        // segment (or polygon edge) within a few pixels, or a point inside a filled polygon.
        private IDrawObject HitTest(System.Drawing.Point at)
        {
            MapData data = DrawnMapData;
            using (Matrix view = ViewMatrix(data))
            {
                List<IDrawObject> order = DrawOrder();
                for (int i = order.Count - 1; i >= 0; i--)
                {
                    try
                    {
                        if (order[i] is Label label ? HitsLabel(label, at, view, data) : HitsShape((MapShape)order[i], at, view, data))
                            return order[i];
                    }
                    catch (Exception ex) when (ex is NotSupportedException || ex is OverflowException || ex is ArgumentException)
                    {
                        // not drawn either: cannot be hit
                    }
                }
            }
            return null;
        }

        private static bool HitsLabel(Label label, System.Drawing.Point at, Matrix view, MapData data)
        {
            if (label.Position == null) return false;
            using (Font font = LabelFont(label))
            {
                RectangleF box = LabelBox(label, font, view, data);
                box.Inflate(HitTolerance, HitTolerance);
                return box.Contains(at) || Distance(at, ToScreen(label.Position, view, data)) <= HitTolerance;
            }
        }

        private static bool HitsShape(MapShape mapShape, System.Drawing.Point at, Matrix view, MapData data)
        {
            List<PointF[]> parts = ScreenParts(mapShape.Shape, view, data);
            Ellipse node = mapShape.NodeTemplate;
            if (node != null && parts.SelectMany(p => p).Any(p => Distance(at, p) <= Math.Max(node.Width, node.Height) / 2f + HitTolerance))
                return true;
            bool closed = mapShape.Background.IsSet;
            if (mapShape.Border.Width > 0)
            {
                float reach = mapShape.Border.Width / 2f + HitTolerance;
                foreach (PointF[] part in parts)
                {
                    for (int i = 1; i < part.Length; i++)
                        if (SegmentDistance(at, part[i - 1], part[i]) <= reach) return true;
                    if (closed && part.Length > 2 && SegmentDistance(at, part[part.Length - 1], part[0]) <= reach) return true;
                }
            }
            if (closed && !mapShape.Background.Transparent)
            {
                using (GraphicsPath path = ClosedPath(parts))
                    return path.IsVisible(at);
            }
            return false;
        }

        private static double Distance(System.Drawing.Point a, PointF b)
        {
            double dx = a.X - b.X, dy = a.Y - b.Y;
            return Math.Sqrt(dx * dx + dy * dy);
        }

        private static double SegmentDistance(System.Drawing.Point p, PointF a, PointF b)
        {
            double dx = b.X - a.X, dy = b.Y - a.Y, length2 = dx * dx + dy * dy;
            double t = length2 == 0 ? 0 : Math.Max(0, Math.Min(1, ((p.X - a.X) * dx + (p.Y - a.Y) * dy) / length2));
            double ex = a.X + t * dx - p.X, ey = a.Y + t * dy - p.Y;
            return Math.Sqrt(ex * ex + ey * ey);
        }
    }
}
