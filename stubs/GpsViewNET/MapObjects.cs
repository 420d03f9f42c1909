// Stand-in for the GpsViewNET map control (a renderer, not rebuilt): the draw objects (labels and
// map shapes bound to a live GpsShapeNET.Shape), their pens, brushes and fonts, the node-marker
// ellipse template, and the layers that group the objects. The Map draws them.
using System;
using System.Collections.Generic;
using GpsShapeNET;
using GpsToolsNET;

namespace GpsViewNET
{
    public enum ObjectType
    {
        MapShape = 1,
        Label = 2,
        otLabel = Label
    }

    public enum BrushStyle
    {
        SolidStyle
    }

    /// <summary>A map object: a Label or a MapShape.</summary>
    public interface IDrawObject
    {
        ObjectType ObjectType { get; }
    }

    /// <summary>Pixel point on the control; y grows downwards.</summary>
    public class Point
    {
        public int X { get; set; }
        public int Y { get; set; }

        public Point()
        {
        }

        public Point(int x, int y)
        {
            X = x;
            Y = y;
        }
    }

    /// <summary>An RGB colour, 0..255 each (black by default).</summary>
    public class MapColour
    {
        public int Red { get; set; }
        public int Green { get; set; }
        public int Blue { get; set; }

        internal System.Drawing.Color ToColor()
        {
            return System.Drawing.Color.FromArgb(Clamp(Red), Clamp(Green), Clamp(Blue));
        }

        private static int Clamp(int value) => Math.Max(0, Math.Min(255, value));
    }

    /// <summary>Outline pen; Width 0 (the default) draws no outline.</summary>
    public class MapPen : MapColour
    {
        public int Width { get; set; }
    }

    /// <summary>Fill; transparent (no fill) by default.</summary>
    public class Brush : MapColour
    {
        private bool? _Transparent;

        public bool Transparent
        {
            get { return _Transparent ?? true; }
            set { _Transparent = value; }
        }

        /// <summary>Only solid fills are drawn.</summary>
        public BrushStyle Style { get; set; }

        // A shape whose Background was given a Transparent setting is a polygon: drawn closed.
        internal bool IsSet => _Transparent.HasValue;
    }

    public class MapFont
    {
        public double Size { get; set; } = 9;
        public MapColour Color { get; } = new MapColour();
    }

    /// <summary>Node-marker template for MapShape.NodeTemplate; not a map object.</summary>
    public class Ellipse
    {
        internal Ellipse()
        {
        }

        public int Width { get; set; }
        public int Height { get; set; }
        public MapPen Pen { get; } = new MapPen();
        public Brush Brush { get; } = new Brush();
    }

    public class Label : IDrawObject
    {
        internal readonly Layer Layer;

        internal Label(int id, Layer layer)
        {
            ID = id;
            Layer = layer;
        }

        public int ID { get; }
        public string Text { get; set; } = "";

        /// <summary>Anchor; the object given is kept, not copied.</summary>
        public Position Position { get; set; }

        public MapFont TextFont { get; } = new MapFont();
        public ObjectType ObjectType => ObjectType.Label;
    }

    /// <summary>
    /// Draws a Shape held by reference: nodes added to it later show on the next Update. A shape
    /// whose Background was set is a polygon (filled unless transparent), otherwise a line.
    /// </summary>
    public class MapShape : IDrawObject
    {
        internal readonly Layer Layer;

        internal MapShape(Shape shape, int id, Layer layer)
        {
            Shape = shape;
            ID = id;
            Layer = layer;
        }

        public int ID { get; }
        public Shape Shape { get; }

        /// <summary>Drawn at every node when set.</summary>
        public Ellipse NodeTemplate { get; set; }

        public MapPen Border { get; } = new MapPen();
        public Brush Background { get; } = new Brush();
        public ObjectType ObjectType => ObjectType.MapShape;
    }

    public class Layer
    {
        private readonly Map _Map;

        internal Layer(Map map, string name)
        {
            _Map = map;
            Name = name;
        }

        public string Name { get; }

        public bool IsObjectOnLayer(IDrawObject obj)
        {
            return obj != null && Map.LayerOf(obj) == this;
        }

        /// <summary>Deletes every object on the layer.</summary>
        public void Clear()
        {
            _Map.DeleteObjects(this);
        }
    }

    /// <summary>The layers in drawing order: index 1 is drawn first (bottom), Count last (top).</summary>
    public class Layers
    {
        private readonly Map _Map;
        internal readonly List<Layer> List = new List<Layer>();

        internal Layers(Map map)
        {
            _Map = map;
        }

        public int Count => List.Count;

        /// <summary>Adds a layer on top; an existing layer of that name is returned instead.</summary>
        public Layer NewLayer(string name)
        {
            Layer layer = GetByName(name);
            if (layer == null) List.Add(layer = new Layer(_Map, name));
            return layer;
        }

        public Layer GetByName(string name)
        {
            return name == null ? null : List.Find(l => l.Name == name);
        }

        /// <summary>1-based; null past the end.</summary>
        public Layer GetByIndex(int index)
        {
            return index >= 1 && index <= List.Count ? List[index - 1] : null;
        }

        /// <summary>Removes the layer and its objects.</summary>
        public void Delete(Layer layer)
        {
            if (List.Remove(layer)) _Map.DeleteObjects(layer);
        }

        /// <summary>Moves the layer to a 1-based drawing position; -1 or past the end puts it on top.</summary>
        public void SetIndex(Layer layer, int index)
        {
            if (layer == null || !List.Remove(layer)) return;
            List.Insert(index < 1 || index > List.Count ? List.Count : index - 1, layer);
        }
    }
}
