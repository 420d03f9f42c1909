// Stand-in for the GpsToolsNET library (not available): a point held either as latitude/longitude
// (decimal degrees) or as Easting/Northing in a Grid and Zone, converted on read when the other
// form is asked for. UTM grids and spherical Mercator are projected by ProjNET; every datum is
// treated as WGS 84. Distance, Bearing and Move use Vincenty's formulae on the WGS 84 ellipsoid.
using System;
using System.Collections.Generic;
using ProjNet.CoordinateSystems;
using ProjNet.CoordinateSystems.Transformations;

namespace GpsToolsNET
{
    /// <summary>
    /// Converts between the two forms only on demand, through Transform, which builds each pair of
    /// ProjNET transformations once per grid key and caches them in a static dictionary shared by
    /// every Position and guarded by a lock. A UTM point without a Zone gets one from its longitude
    /// only when projecting (longitude 151 gives floor(331 / 6) % 60 + 1 = 56), and reading
    /// latitude from such a grid-held point throws InvalidOperationException. Move always leaves
    /// the point held as latitude/longitude, and Inverse stops after 200 iterations even if not
    /// converged.
    /// </summary>
    public class Position
    {
        private const double A = 6378137.0;             // WGS 84 semi-major axis (m)
        private const double F = 1 / 298.257223563;     // WGS 84 flattening
        private const double B = A * (1 - F);

        private static readonly Dictionary<string, ICoordinateTransformation> _Transforms =
            new Dictionary<string, ICoordinateTransformation>();

        private double _Latitude;
        private double _Longitude;
        private double _Easting;
        private double _Northing;
        private bool _IsGrid;           // true when Easting/Northing hold the point
        private Datum _Datum = Datum.WGS_84;
        private Grid _Grid;
        private string _Zone;

        internal double AltitudeMetres;

        public double Latitude
        {
            get { return _IsGrid ? Geographic()[1] : _Latitude; }
            set { ToGeographicForm(); _Latitude = value; }
        }

        public double Longitude
        {
            get { return _IsGrid ? Geographic()[0] : _Longitude; }
            set { ToGeographicForm(); _Longitude = value; }
        }

        public double Easting
        {
            get { return _IsGrid ? _Easting : Projected()[0]; }
            set { ToGridForm(); _Easting = value; }
        }

        public double Northing
        {
            get { return _IsGrid ? _Northing : Projected()[1]; }
            set { ToGridForm(); _Northing = value; }
        }

        /// <summary>Datum of the latitude/longitude; all datums are handled as WGS 84.</summary>
        public Datum Datum
        {
            set { _Datum = value; }
        }

        /// <summary>Grid for Easting/Northing. A point held in another grid keeps its place.</summary>
        public Grid Grid
        {
            set
            {
                if (_IsGrid && _Grid != 0 && value != _Grid) KeepAsGeographic();
                _Grid = value;
            }
        }

        /// <summary>Grid zone, e.g. the UTM zone number "56". Unset: taken from the longitude.</summary>
        public string Zone
        {
            set
            {
                if (_IsGrid && _Grid != 0 && _Zone != null && value != _Zone) KeepAsGeographic();
                _Zone = value;
            }
        }

        /// <summary>
        /// Whether the point is held in, or can be given in, a supported grid: how the other
        /// stand-ins in this assembly tell a grid position from a latitude/longitude one.
        /// </summary>
        internal bool IsGrid
        {
            get
            {
                if (_IsGrid) return true;
                try
                {
                    Projected();
                    return true;
                }
                catch (NotSupportedException)
                {
                    return false;
                }
            }
        }

        /// <summary>Altitude; unit 0 = metres.</summary>
        public double Altitude(short unit)
        {
            if (unit != 0) throw new ArgumentOutOfRangeException(nameof(unit));
            return AltitudeMetres;
        }

        public Position Copy()
        {
            return (Position)MemberwiseClone();
        }

        /// <summary>Geodesic distance in metres.</summary>
        public double Distance(Position to, DistanceMethod method)
        {
            return Inverse(to)[0];
        }

        /// <summary>Initial bearing in degrees clockwise from north (0..360).</summary>
        public double Bearing(Position to, DistanceMethod method)
        {
            return Inverse(to)[1];
        }

        /// <summary>Moves this position distance metres along the initial bearing (degrees).</summary>
        public void Move(double distance, double bearing, DistanceMethod method)
        {
            double alpha1 = ToRad(bearing);
            double sinAlpha1 = Math.Sin(alpha1), cosAlpha1 = Math.Cos(alpha1);
            double tanU1 = (1 - F) * Math.Tan(ToRad(Latitude));
            double cosU1 = 1 / Math.Sqrt(1 + tanU1 * tanU1), sinU1 = tanU1 * cosU1;
            double sigma1 = Math.Atan2(tanU1, cosAlpha1);
            double sinAlpha = cosU1 * sinAlpha1;
            double cosSqAlpha = 1 - sinAlpha * sinAlpha;
            double uSq = cosSqAlpha * (A * A - B * B) / (B * B);
            double bigA = 1 + uSq / 16384 * (4096 + uSq * (-768 + uSq * (320 - 175 * uSq)));
            double bigB = uSq / 1024 * (256 + uSq * (-128 + uSq * (74 - 47 * uSq)));

            double sigma = distance / (B * bigA), sigmaP, cos2SigmaM, sinSigma, cosSigma;
            do
            {
                cos2SigmaM = Math.Cos(2 * sigma1 + sigma);
                sinSigma = Math.Sin(sigma);
                cosSigma = Math.Cos(sigma);
                double deltaSigma = bigB * sinSigma * (cos2SigmaM + bigB / 4 * (cosSigma * (-1 + 2 * cos2SigmaM * cos2SigmaM)
                    - bigB / 6 * cos2SigmaM * (-3 + 4 * sinSigma * sinSigma) * (-3 + 4 * cos2SigmaM * cos2SigmaM)));
                sigmaP = sigma;
                sigma = distance / (B * bigA) + deltaSigma;
            } while (Math.Abs(sigma - sigmaP) > 1e-12);

            cos2SigmaM = Math.Cos(2 * sigma1 + sigma);
            sinSigma = Math.Sin(sigma);
            cosSigma = Math.Cos(sigma);
            double tmp = sinU1 * sinSigma - cosU1 * cosSigma * cosAlpha1;
            double lat2 = Math.Atan2(sinU1 * cosSigma + cosU1 * sinSigma * cosAlpha1,
                (1 - F) * Math.Sqrt(sinAlpha * sinAlpha + tmp * tmp));
            double lambda = Math.Atan2(sinSigma * sinAlpha1, cosU1 * cosSigma - sinU1 * sinSigma * cosAlpha1);
            double c = F / 16 * cosSqAlpha * (4 + F * (4 - 3 * cosSqAlpha));
            double l = lambda - (1 - c) * F * sinAlpha
                * (sigma + c * sinSigma * (cos2SigmaM + c * cosSigma * (-1 + 2 * cos2SigmaM * cos2SigmaM)));

            double lon2 = Longitude + ToDeg(l);
            lon2 = (lon2 + 540) % 360 - 180;
            _IsGrid = false;
            _Latitude = ToDeg(lat2);
            _Longitude = lon2;
        }

        // Vincenty inverse: { distance in metres, initial bearing in degrees }.
        private double[] Inverse(Position to)
        {
            double l = ToRad(to.Longitude - Longitude);
            double u1 = Math.Atan((1 - F) * Math.Tan(ToRad(Latitude)));
            double u2 = Math.Atan((1 - F) * Math.Tan(ToRad(to.Latitude)));
            double sinU1 = Math.Sin(u1), cosU1 = Math.Cos(u1);
            double sinU2 = Math.Sin(u2), cosU2 = Math.Cos(u2);

            double lambda = l, lambdaP;
            double sinLambda, cosLambda, sinSigma, cosSigma, sigma, cosSqAlpha, cos2SigmaM;
            int iterations = 0;
            do
            {
                sinLambda = Math.Sin(lambda);
                cosLambda = Math.Cos(lambda);
                double t1 = cosU2 * sinLambda, t2 = cosU1 * sinU2 - sinU1 * cosU2 * cosLambda;
                sinSigma = Math.Sqrt(t1 * t1 + t2 * t2);
                if (sinSigma == 0) return new double[] { 0, 0 };   // same point
                cosSigma = sinU1 * sinU2 + cosU1 * cosU2 * cosLambda;
                sigma = Math.Atan2(sinSigma, cosSigma);
                double sinAlpha = cosU1 * cosU2 * sinLambda / sinSigma;
                cosSqAlpha = 1 - sinAlpha * sinAlpha;
                cos2SigmaM = cosSqAlpha != 0 ? cosSigma - 2 * sinU1 * sinU2 / cosSqAlpha : 0;   // 0 on the equator
                double c = F / 16 * cosSqAlpha * (4 + F * (4 - 3 * cosSqAlpha));
                lambdaP = lambda;
                lambda = l + (1 - c) * F * sinAlpha
                    * (sigma + c * sinSigma * (cos2SigmaM + c * cosSigma * (-1 + 2 * cos2SigmaM * cos2SigmaM)));
            } while (Math.Abs(lambda - lambdaP) > 1e-12 && ++iterations < 200);

            double uSq = cosSqAlpha * (A * A - B * B) / (B * B);
            double bigA = 1 + uSq / 16384 * (4096 + uSq * (-768 + uSq * (320 - 175 * uSq)));
            double bigB = uSq / 1024 * (256 + uSq * (-128 + uSq * (74 - 47 * uSq)));
            double deltaSigma = bigB * sinSigma * (cos2SigmaM + bigB / 4 * (cosSigma * (-1 + 2 * cos2SigmaM * cos2SigmaM)
                - bigB / 6 * cos2SigmaM * (-3 + 4 * sinSigma * sinSigma) * (-3 + 4 * cos2SigmaM * cos2SigmaM)));
            double distance = B * bigA * (sigma - deltaSigma);
            double bearing = ToDeg(Math.Atan2(cosU2 * sinLambda, cosU1 * sinU2 - sinU1 * cosU2 * cosLambda));
            return new double[] { distance, (bearing + 360) % 360 };
        }

        // Switching form starts the partner coordinate at 0: callers always set both of a pair.
        private void ToGeographicForm()
        {
            if (!_IsGrid) return;
            _IsGrid = false;
            _Latitude = _Longitude = 0;
        }

        private void ToGridForm()
        {
            if (_IsGrid) return;
            _IsGrid = true;
            _Easting = _Northing = 0;
        }

        // Re-holds a grid point as latitude/longitude (before its grid or zone is changed).
        private void KeepAsGeographic()
        {
            double[] lonLat = Geographic();
            _IsGrid = false;
            _Longitude = lonLat[0];
            _Latitude = lonLat[1];
        }

        // { longitude, latitude } of a grid-held point.
        private double[] Geographic()
        {
            return Transform(false, new double[] { _Easting, _Northing });
        }

        // { easting, northing } of a geographic-held point in the current grid and zone.
        private double[] Projected()
        {
            return Transform(true, new double[] { _Longitude, _Latitude });
        }

        private double[] Transform(bool toGrid, double[] point)
        {
            string key;
            Func<ProjectedCoordinateSystem> create;
            switch (_Grid)
            {
                case Grid.Mercator_Spherical_Meters:
                    key = "WebMercator";
                    create = () => ProjectedCoordinateSystem.WebMercator;
                    break;
                case Grid.UTM_NORTH:
                case Grid.UTM_SOUTH:
                case Grid.UTM_ETRS_89:
                case Grid.UTM_AMG_84:
                case Grid.UTM_MGA_94:
                case Grid.UTM_ED_50:
                case Grid.UTM_NAD_27:
                case Grid.UTM_NAD_83:
                case Grid.UTM_ED_50_DENMARK:
                    int zone;
                    if (_Zone != null) zone = ParseZone(_Zone);
                    else if (toGrid) zone = (int)Math.Floor((point[0] + 180) / 6) % 60 + 1;
                    else throw new InvalidOperationException("Zone must be set on a grid position.");
                    bool north = _Grid != Grid.UTM_SOUTH && _Grid != Grid.UTM_AMG_84 && _Grid != Grid.UTM_MGA_94;
                    key = "UTM" + zone + (north ? "N" : "S");
                    create = () => ProjectedCoordinateSystem.WGS84_UTM(zone, north);
                    break;
                default:
                    throw new NotSupportedException("Grid " + _Grid + " is not supported; only the UTM grids and Mercator_Spherical_Meters are.");
            }

            lock (_Transforms)
            {
                ICoordinateTransformation transform;
                if (!_Transforms.TryGetValue(key + toGrid, out transform))
                {
                    ProjectedCoordinateSystem projected = create();
                    CoordinateTransformationFactory factory = new CoordinateTransformationFactory();
                    _Transforms[key + true] = factory.CreateFromCoordinateSystems(GeographicCoordinateSystem.WGS84, projected);
                    _Transforms[key + false] = factory.CreateFromCoordinateSystems(projected, GeographicCoordinateSystem.WGS84);
                    transform = _Transforms[key + toGrid];
                }
                return transform.MathTransform.Transform(point);
            }
        }

        // Leading digits of the zone text ("56" or "56H" -> 56).
        private static int ParseZone(string zone)
        {
            int digits = 0;
            while (digits < zone.Length && char.IsDigit(zone[digits])) digits++;
            return int.Parse(zone.Substring(0, digits));
        }

        private static double ToRad(double degrees) { return degrees * Math.PI / 180; }

        private static double ToDeg(double radians) { return radians * 180 / Math.PI; }
    }
}
