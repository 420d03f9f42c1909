/*
 * Starts the application by running the main form's message loop.
 */
using System;
using System.Windows.Forms;

namespace ZenlaTo
{
	static class Program
	{
		[MTAThread]
		static void Main()
		{
			Application.Run(new frmMain());
		}
	}
}
