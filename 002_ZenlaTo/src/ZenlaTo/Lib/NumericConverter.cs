/*
 * Converts metre distances to yards or feet, optionally rounded, and formats them as strings that
 * switch to a larger unit above a threshold.
 */
using System;

namespace ZenlaTo.Lib
{
	/// <summary>
	/// Converts distances between metric and imperial units
	/// </summary>
	public class NumericConverter
	{
		public static double MetresToYards(double metres, int precision)
		{
			return Math.Round(ZenlaTo.Lib.NumericConverter.MetresToYards(metres),precision);
		}
		public static double MetresToYards(double metres)
		{
			return metres * 1.0936132;
		}
		public static double MetresToFeet(double metres, int precision)
		{
			return Math.Round(ZenlaTo.Lib.NumericConverter.MetresToFeet(metres),precision);
		}
		public static double MetresToFeet(double metres)
		{
			return metres * 3.2808399;
		}
		public static string MetresToMetricDistanceString(double metres, int precision)
		{
			try
			{
				// For example, 999 gives "999 m" and 1500 with precision 1 gives "1.5 km".
				// Convert.ToString uses the current culture. A precision outside 0–15 makes
				// Math.Round throw, which is caught below.
				if (metres < 1000)
					return Convert.ToString(Math.Round(metres,precision)) + " m";
				else
					return Convert.ToString(Math.Round((metres/1000),precision)) + " km";
			}
			catch
			{
				return "? m";
			}
		}
		public static string MetresToImperialDistanceString(double metres, int precision)
		{
			try
			{
				// For example, 100 m with precision 0 gives "328 ft", and 3218.6 m gives "2 mi".
				if (metres < 1609.3)
					return Convert.ToString(Math.Round(metres * 3.2808398,precision)) + " ft";
				else
					return Convert.ToString(Math.Round((metres/1609.3),precision)) + " mi";

			}
			catch
			{
				return "? ft";
			}
		}
	}
}
