using System;
using System.IO;

namespace ZenlaTo
{
	/// <summary>
	/// Appends lines to the application log file
	/// </summary>
	public class AppLog
	{
		private AppLog(){}

		public static string FilePath = "\\My Documents\\ZenlaTo\\Log.txt";

		// mutex/monitor - protects TextWriter Write & Flush 
		private static object _WriteLock = new Object(); 

		public static void WriteLine(string line)
		{
			// Any failure, such as a missing folder or a failed write, is dropped so logging never
			// throws to the caller; the file is closed either way.
			try
			{
				// Opens, writes and closes on every call, so the file is never held open between
				// lines.
				lock (_WriteLock) // mutex/monitor - protects TextWriter Write & Flush 
				{
					using StreamWriter w = new StreamWriter(FilePath, true); // .Net default is UTF8
					w.WriteLine(line);    
					w.Flush();
					w.Close(); 
				}
			}
			catch {}
		}
	}
}
