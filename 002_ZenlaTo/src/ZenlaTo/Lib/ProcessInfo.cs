using System;

namespace ZenlaTo.Lib
{
    /// <summary>
    /// Plain holder of four Int32 fields. Nothing here sets or checks their values.
    /// </summary>
    public class ProcessInfo
    {
        public Int32 Process;
        public Int32 Thread;
        public Int32 ProcessID;
        public Int32 ThreadID;
    }
}
