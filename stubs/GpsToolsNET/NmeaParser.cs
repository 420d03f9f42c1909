// Stand-in for the GpsToolsNET library (not available): the GPS receiver port. There is no serial
// port here: NMEA 0183 text is read in the background from the file, FIFO or pseudo-terminal named
// by ZENLATO_NMEA_SOURCE, with at least ZENLATO_NMEA_INTERVAL_MS (default 1000) between fixes.
// GGA, RMC, GSA and GSV are parsed into events raised on the Parent control's thread; a source
// silent for 3 s is reported as lost data.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace GpsToolsNET
{
    public class NmeaParser : IDisposable
    {
        private const int SilenceTimeoutMs = 3000;

        private readonly object _Sync = new object();
        private Control _Parent;
        private short _ComPort;
        private int _BaudRate;
        private bool _Enabled;
        private volatile int _Session;          // bumped on every enable/disable; stale work checks it
        private ManualResetEvent _Stop;
        private System.Threading.Timer _Watchdog;
        private DateTime _LastData;
        private bool _LostReported;
        private bool _ValidNmea;
        private bool _ValidFix;

        // Reader-thread state
        private int _FixMode;                   // GSA mode: 1 none, 2 2-D, 3 3-D; 0 = no GSA yet
        private bool _GgaSeen;
        private List<Satellite> _GsvSatellites = new List<Satellite>();
        private readonly HashSet<string> _GroupTypes = new HashSet<string>();
        private double? _GroupTime;
        private DateTime _GroupStart;

        public event OnComStatus OnComStatus;
        public event OnGpsFix OnGpsFix;
        public event OnMovement OnMovement;
        public event OnSatellites OnSatellites;
        public event OnQuality OnQuality;
        public event Generic Generic;

        /// <summary>Control whose thread the events are raised on.</summary>
        public Control Parent
        {
            set { _Parent = value; }
        }

        /// <summary>COM port (0 = auto); reported back in ComStatus.</summary>
        public short ComPort
        {
            set { _ComPort = value; }
        }

        /// <summary>Baud rate (0 = auto); reported back in ComStatus.</summary>
        public int BaudRate
        {
            set { _BaudRate = value; }
        }

        /// <summary>true starts reading in the background; false stops without waiting.</summary>
        public bool PortEnabled
        {
            set
            {
                lock (_Sync)
                {
                    if (value == _Enabled) return;
                    _Enabled = value;
                    int session = ++_Session;
                    _ValidNmea = _ValidFix = false;
                    if (_Stop != null) _Stop.Set();
                    if (_Watchdog != null) _Watchdog.Dispose();
                    _Stop = null;
                    _Watchdog = null;
                    if (!value) return;

                    _LastData = DateTime.UtcNow;
                    _LostReported = false;
                    ManualResetEvent stop = new ManualResetEvent(false);
                    _Stop = stop;
                    _Watchdog = new System.Threading.Timer(state => CheckSilence(session), null, 500, 500);
                    Thread reader = new Thread(() => Read(session, stop));
                    reader.IsBackground = true;
                    reader.Start();
                }
            }
        }

        public ComStatus GetComStatus()
        {
            lock (_Sync)
            {
                return new ComStatus(_ValidNmea, _ValidFix, _ComPort, _BaudRate);
            }
        }

        public void Dispose()
        {
            PortEnabled = false;
        }

        private void Read(int session, ManualResetEvent stop)
        {
            string source = Environment.GetEnvironmentVariable("ZENLATO_NMEA_SOURCE");
            if (string.IsNullOrEmpty(source) || !File.Exists(source)) return;   // no receiver: silence
            string intervalText = Environment.GetEnvironmentVariable("ZENLATO_NMEA_INTERVAL_MS");
            int interval = string.IsNullOrEmpty(intervalText) ? 1000 : int.Parse(intervalText, CultureInfo.InvariantCulture);

            _FixMode = 0;
            _GgaSeen = false;
            _GsvSatellites = new List<Satellite>();
            _GroupTypes.Clear();
            _GroupTime = null;
            _GroupStart = DateTime.MinValue;

            using (FileStream stream = new FileStream(source, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (StreamReader reader = new StreamReader(stream))
            {
                string line;
                while (session == _Session && (line = reader.ReadLine()) != null)
                {
                    string[] fields = Split(line.Trim());
                    if (fields == null) continue;
                    string type = fields[0].Length >= 3 ? fields[0].Substring(fields[0].Length - 3) : fields[0];

                    if ((type == "GGA" || type == "RMC") && StartsGroup(type, fields[1]))
                    {
                        TimeSpan wait = _GroupStart.AddMilliseconds(interval) - DateTime.UtcNow;
                        if (wait > TimeSpan.Zero && stop.WaitOne(wait)) return;
                        _GroupStart = DateTime.UtcNow;
                    }
                    if (session != _Session) return;

                    Handle(session, type, fields);
                }
            }
        }

        // A GGA/RMC starts a new fix group when its type was already seen in the group or its time differs.
        private bool StartsGroup(string type, string time)
        {
            bool starts = _GroupTime == null || _GroupTypes.Contains(type) || Number(time) != _GroupTime;
            if (starts)
            {
                _GroupTypes.Clear();
                _GroupTime = Number(time);
            }
            _GroupTypes.Add(type);
            return starts;
        }

        // Fields of a sentence without '$' and checksum; null when not NMEA or the checksum is wrong.
        private static string[] Split(string line)
        {
            if (line.Length < 2 || (line[0] != '$' && line[0] != '!')) return null;
            int star = line.IndexOf('*');
            string body = star < 0 ? line.Substring(1) : line.Substring(1, star - 1);
            if (star >= 0)
            {
                int sum = 0;
                foreach (char c in body) sum ^= c;
                int given;
                if (!int.TryParse(line.Substring(star + 1), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out given) || given != sum)
                    return null;
            }
            string[] fields = body.Split(',');
            return fields.Length > 1 ? fields : null;
        }

        private void Handle(int session, string type, string[] f)
        {
            lock (_Sync)
            {
                _LastData = DateTime.UtcNow;
                _LostReported = false;
            }
            SetStatus(session, true, null);
            Raise(session, () => Generic?.Invoke(new NmeaSentence()));

            switch (type)
            {
                case "GGA":             // time,lat,N/S,lon,E/W,quality,sats,hdop,alt,M,...
                    if (f.Length < 10) return;
                    _GgaSeen = true;
                    bool ggaFix = Number(f[6]) > 0 && f[2] != "" && f[4] != "";
                    SetStatus(session, true, ggaFix);
                    if (!ggaFix) return;
                    Position position = NewPosition(f[2], f[3], f[4], f[5]);
                    position.AltitudeMetres = Number(f[9]);
                    int fixType = _FixMode != 0 ? _FixMode : (f[9] != "" ? 3 : 2);
                    GpsFix fix = new GpsFix(position, fixType);
                    Raise(session, () => OnGpsFix?.Invoke(fix));
                    break;

                case "RMC":             // time,status,lat,N/S,lon,E/W,knots,course,date,...
                    if (f.Length < 9) return;
                    bool rmcFix = f[2] == "A";
                    if (!_GgaSeen) SetStatus(session, true, rmcFix);
                    if (!rmcFix) return;
                    Movement movement = new Movement(Number(f[8]), Number(f[7]));
                    Raise(session, () => OnMovement?.Invoke(movement));
                    if (!_GgaSeen)
                    {
                        GpsFix rmcOnlyFix = new GpsFix(NewPosition(f[3], f[4], f[5], f[6]), _FixMode != 0 ? _FixMode : 2);
                        Raise(session, () => OnGpsFix?.Invoke(rmcOnlyFix));
                    }
                    break;

                case "GSA":             // mode,fix type,12 PRNs,pdop,hdop,vdop
                    if (f.Length < 16) return;
                    _FixMode = (int)Number(f[2]);
                    Quality quality = new Quality(Number(f[15]));
                    Raise(session, () => OnQuality?.Invoke(quality));
                    break;

                case "GSV":             // messages,message number,in view,{prn,elevation,azimuth,snr}...
                    if (f.Length < 4) return;
                    int messages = (int)Number(f[1]), number = (int)Number(f[2]);
                    if (number == 1) _GsvSatellites = new List<Satellite>();
                    for (int i = 4; i + 3 < f.Length; i += 4)
                        if (f[i] != "") _GsvSatellites.Add(new Satellite(Number(f[i + 3])));
                    if (number == messages)
                    {
                        Satellites satellites = new Satellites(_GsvSatellites);
                        _GsvSatellites = new List<Satellite>();
                        Raise(session, () => OnSatellites?.Invoke(satellites));
                    }
                    break;
            }
        }

        private static Position NewPosition(string latitude, string northSouth, string longitude, string eastWest)
        {
            Position position = new Position();
            position.Latitude = Degrees(latitude) * (northSouth == "S" ? -1 : 1);
            position.Longitude = Degrees(longitude) * (eastWest == "W" ? -1 : 1);
            return position;
        }

        // NMEA (d)ddmm.mmmm to decimal degrees.
        private static double Degrees(string value)
        {
            double raw = Number(value);
            double degrees = Math.Floor(raw / 100);
            return degrees + (raw - degrees * 100) / 60;
        }

        private static double Number(string value)
        {
            double number;
            return double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number) ? number : 0;
        }

        // Reports lost data (ValidNmea and ValidFix false) once the source has been silent too long.
        private void CheckSilence(int session)
        {
            ComStatus status;
            lock (_Sync)
            {
                if (session != _Session || _LostReported || (DateTime.UtcNow - _LastData).TotalMilliseconds < SilenceTimeoutMs) return;
                _LostReported = true;
                _ValidNmea = _ValidFix = false;
                status = new ComStatus(_ValidNmea, _ValidFix, _ComPort, _BaudRate);
            }
            Raise(session, () => OnComStatus?.Invoke(status));
        }

        // Updates ValidNmea/ValidFix (null = unchanged) and raises OnComStatus when either changes.
        private void SetStatus(int session, bool validNmea, bool? validFix)
        {
            ComStatus status;
            lock (_Sync)
            {
                bool fix = validFix ?? _ValidFix;
                if (session != _Session || (validNmea == _ValidNmea && fix == _ValidFix)) return;
                _ValidNmea = validNmea;
                _ValidFix = fix;
                status = new ComStatus(_ValidNmea, _ValidFix, _ComPort, _BaudRate);
            }
            Raise(session, () => OnComStatus?.Invoke(status));
        }

        // Runs the raise on the Parent's thread when it has a handle, else directly; dropped once
        // the port was disabled (or re-enabled) since.
        private void Raise(int session, Action raise)
        {
            MethodInvoker invoker = () =>
            {
                if (session == _Session) raise();
            };
            Control parent = _Parent;
            if (parent != null && parent.IsHandleCreated)
                parent.BeginInvoke(invoker);
            else
                invoker();
        }
    }
}
