using System;

namespace HoroCalc202x
{
	public static class Functions
	{
		/// <summary>
		/// The digits after the point read as minutes: Fract(28.36) is 36, Fract(5.3) is 30. Binary
		/// noise is rounded away so that (int) keeps 36.
		/// </summary>
		public static double Fract(double x)
		{
			return Math.Round((x - Math.Truncate(x)) * 100, 6);
		}

		/// <summary>
		/// Degrees or hours as "D:MM:SS", rounded to whole seconds first.
		/// </summary>
		public static string DecToDeg(double x)
		{
			long s = (long)Math.Round(x * 3600);
			return (s / 3600) + ":" + (s / 60 % 60).ToString("00") + ":" + (s % 60).ToString("00");
		}

		/// <summary>
		/// Reduces x into 0 to m.
		/// </summary>
		public static double Expunger(double x, double m)
		{
			double r = x % m;
			return r < 0 ? r + m : r;
		}

		public static double ExpungeCustom(double x, double m)
		{
			return Expunger(x, m);
		}

		public static double TimeToDec(DateTime t)
		{
			return t.Hour + t.Minute / 60.0 + t.Second / 3600.0;
		}
	}
}
