/*
 * Appends comma-separated records to a timestamped CSV file in a "GPS Log" folder under the
 * configured maps path, through one shared, lazily created instance. The file is opened by the
 * first WriteLine and stays open with auto-flush until CloseFile; the next WriteLine after that
 * opens a new file named with the current time.
 */
using System;
using System.Text;
using System.IO;
using System.Windows.Forms;

namespace ZenlaTo.Lib
{
    class GPSLog
    {
        private static GPSLog _GPSLog = null;
        private StreamWriter _GPSLogFile = null;

        private GPSLog()
        {
        }

        public static GPSLog GetInstance()
        {
            if (_GPSLog == null)
                _GPSLog = new GPSLog();
            return _GPSLog;
        }

        public void WriteLine(params string[] info)
        {
            if (!Directory.Exists(XMLSettings.GetInstance().MapsPath + @"GPS Log\"))
                Directory.CreateDirectory(XMLSettings.GetInstance().MapsPath + @"GPS Log\");
            if (_GPSLogFile == null)
            {
                _GPSLogFile = new StreamWriter(XMLSettings.GetInstance().MapsPath + @"GPS Log\" + NewFileName(), true);
                _GPSLogFile.AutoFlush = true;
            }
            StringBuilder buf = new StringBuilder();
            for (int i = 0; i < info.Length; i++)
                buf.Append(info[i] + ",");
            // Drops the trailing comma: for fields "a" and "b" the buffer holds "a,b," and the
            // line written is "a,b".
            _GPSLogFile.WriteLine(buf.ToString().Substring(0, buf.Length - 1));
        }

        public void CloseFile()
        {
            if (_GPSLogFile != null)
            {
                _GPSLogFile.Close();
                _GPSLogFile = null;
            }
        }

        private string NewFileName()
        {
            return "GPS Log " + DateTime.Now.ToString("yyyy-MM-dd HHmmss") + ".csv";
        }
    }
}
