using System;
using System.Runtime.InteropServices;

namespace ZenlaTo.Lib
{
    /// <summary>
    /// Plain holder of four Int32 fields. Nothing here sets or checks their values.
    /// Sequential, so it can be passed to coredll's CreateProcess.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class ProcessInfo
    {
        public Int32 Process;
        public Int32 Thread;
        public Int32 ProcessID;
        public Int32 ThreadID;
    }
}
