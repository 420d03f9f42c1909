using System;
using System.Diagnostics;
using System.IO;

namespace ZenlaTo.CropScout
{
    /// <summary>
    /// Starts Fairport Crop Scout, which reads the sample command file written by
    /// Sample.WriteToXML and answers with its "complete" file.
    /// </summary>
    public static class FairportInterface
    {
        public const string GPSScoutPath = @"\Program Files\Fairport\CropScout\CropScout.exe";

        public static bool GPSScoutExists()
        {
            return File.Exists(GPSScoutPath);
        }

        public static void CallGPSScout()
        {
            Process.Start(GPSScoutPath);
        }
    }
}
