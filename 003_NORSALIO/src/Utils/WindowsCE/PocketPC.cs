// Desktop stand-ins for the Pocket PC helpers. Keeping the device awake is the device's own
// business (on Windows CE a timer resetting the system idle timer); here Power only keeps the
// requested state and makes no system call. Device derives its ID from the machine name.
using System;
using System.Text;

namespace NORSALIO.Utils.WindowsCE.PocketPC
{
    /// <summary>
    /// Single instance that records whether the device may suspend. Stand-in: no system call.
    /// </summary>
    public class Power
    {
        private static Power _Instance;
        private static readonly object _Lock = new object();
        private bool _SuspendDisabled = false;

        private Power()
        {
        }

        public static Power GetInstance()
        {
            lock (_Lock)
            {
                if (_Instance == null) _Instance = new Power();
                return _Instance;
            }
        }

        /// <summary>
        /// Asks that the device stay awake.
        /// </summary>
        public void DisableSuspend()
        {
            _SuspendDisabled = true;
        }

        /// <summary>
        /// Lets the device suspend again.
        /// </summary>
        public void EnableSuspend()
        {
            _SuspendDisabled = false;
        }
    }

    public class Device
    {
        private Device()
        {
        }

        /// <summary>
        /// Stable, non-empty ID of this machine: the upper-case machine name, a dash and eight hex
        /// digits of a 32-bit FNV-1a hash of that name, e.g. "FIELDPC-1A2B3C4D". Pass keys are
        /// bound to this string, so its format must never change.
        /// </summary>
        public static string GetDeviceID()
        {
            string name = "";
            try
            {
                name = Environment.MachineName;
            }
            catch (InvalidOperationException)
            {
            }
            name = (name == null ? "" : name.Trim().ToUpperInvariant());
            if (name.Length == 0) name = "POCKETPC";

            // FNV-1a over the UTF-8 bytes: unlike String.GetHashCode it is the same on every
            // runtime and platform.
            uint hash = 2166136261;
            foreach (byte b in Encoding.UTF8.GetBytes(name))
            {
                hash ^= b;
                hash = unchecked(hash * 16777619);
            }
            return name + "-" + hash.ToString("X8");
        }
    }
}
