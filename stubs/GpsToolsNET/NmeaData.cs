// Stand-in for the GpsToolsNET library (not available): the payloads NmeaParser raises its events
// with, and the event delegates.
using System;
using System.Collections.Generic;

namespace GpsToolsNET
{
    public delegate void OnComStatus(ComStatus objComStatus);
    public delegate void OnGpsFix(GpsFix objFix);
    public delegate void OnMovement(Movement objMove);
    public delegate void OnSatellites(Satellites objSats);
    public delegate void OnQuality(Quality quality);
    public delegate void Generic(NmeaSentence sentence);

    /// <summary>Receiver position; FixType 1 = none, 2 = 2-D, 3 = 3-D.</summary>
    public class GpsFix
    {
        internal GpsFix(Position position, int fixType)
        {
            Position = position;
            FixType = fixType;
        }

        public Position Position { get; }

        public int FixType { get; }
    }

    /// <summary>Course (degrees from true north) and speed over ground.</summary>
    public class Movement
    {
        private readonly double _Knots;

        internal Movement(double heading, double knots)
        {
            Heading = heading;
            _Knots = knots;
        }

        public double Heading { get; }

        /// <summary>Speed; unit 2 = km/h, 3 = mi/h.</summary>
        public double Speed(short unit)
        {
            switch (unit)
            {
                case 2: return _Knots * 1.852;
                case 3: return _Knots * 1.852 / 1.609344;
                default: throw new ArgumentOutOfRangeException(nameof(unit));
            }
        }
    }

    /// <summary>Port status snapshot.</summary>
    public class ComStatus
    {
        internal ComStatus(bool validNmea, bool validFix, short comPort, int baudRate)
        {
            ValidNmea = validNmea;
            ValidFix = validFix;
            ComPort = comPort;
            BaudRate = baudRate;
        }

        public bool ValidNmea { get; }

        public bool ValidFix { get; }

        public short ComPort { get; }

        public int BaudRate { get; }
    }

    /// <summary>Dilution of precision from GSA; 0 when the field is empty.</summary>
    public class Quality
    {
        internal Quality(double pdop)
        {
            PDOP = pdop;
        }

        public double PDOP { get; }
    }

    /// <summary>Satellites in view (one complete GSV set).</summary>
    public class Satellites
    {
        private readonly List<Satellite> _Items;

        internal Satellites(List<Satellite> items)
        {
            _Items = items;
        }

        public short Count
        {
            get { return (short)_Items.Count; }
        }

        /// <summary>Satellite by 1-based index.</summary>
        public Satellite Item(short index)
        {
            return _Items[index - 1];
        }
    }

    public class Satellite
    {
        internal Satellite(double snr)
        {
            SNR = snr;
        }

        /// <summary>Signal to noise ratio in dB-Hz (0 when not tracked).</summary>
        public double SNR { get; }
    }

    /// <summary>One checked NMEA sentence (raised through Generic).</summary>
    public class NmeaSentence
    {
    }
}
