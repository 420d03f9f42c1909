// Stand-in for the GpsShapeNET library (not available): the file-open mode and the shape types.
// ShapeFileType uses the ESRI shape-type codes; the sf* names are second spellings of the same values.
namespace GpsShapeNET
{
    public enum FileMode
    {
        Read,
        Create
    }

    public enum ShapeFileType
    {
        Unknown = -1,
        NullShape = 0,
        sfNull = NullShape,
        Point = 1,
        sfPoint = Point,
        PolyLine = 3,
        sfPolyline = PolyLine,
        Polygon = 5,
        sfPolygon = Polygon,
        MultiPoint = 8,
        PointZ = 11,
        PolyLineZ = 13,
        PolygonZ = 15,
        MultiPointZ = 18,
        PointM = 21,
        PolyLineM = 23,
        PolygonM = 25,
        MultiPointM = 28,
        MultiPatch = 31
    }
}
