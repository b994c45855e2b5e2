using System;

namespace HoroCalc202x.CalcManager
{
	/// <summary>
	/// Names cycle in this order; Uveg stands apart from the cycle.
	/// </summary>
	public enum Chogadia { Udveg, Char, Labh, Amrit, Kalka, Shubh, Rog, Uveg }
	public enum Hora { Surya, Shukra, Budh, Chandra, Shani, Guru, Mangal }

	/// <summary>
	/// The day's Chogadia (8 by day, 8 by night), Hora (12 and 12) and Rahu Kaal, in decimal hours.
	/// </summary>
	public class Daily
	{
		/// <summary>
		/// Rahu Kaal's eighth of daytime, by DayOfWeek from Sunday.
		/// </summary>
		private static readonly int[] RahuKaalPart = { 8, 2, 7, 5, 6, 4, 3 };

		private double Sunrise;
		private double Sunset;
		private DayOfWeek Weekday;

		public Daily(BasicAstroFactors basics)
		{
			Sunrise = Functions.TimeToDec(basics.SunriseTime);
			Sunset = Functions.TimeToDec(basics.SunsetTime);
			Weekday = basics.SunriseTime.DayOfWeek;
		}

		public double GetChogadiaSpan(int i)
		{
			return Span(i, 8);
		}

		public double GetChogadiaStart(int i)
		{
			return Start(i, 8);
		}

		/// <summary>
		/// By day from the weekday's own name one forward a segment; by night from the name of the
		/// weekday four days on, five forward a segment.
		/// </summary>
		public static Chogadia GetChogadiaName(int i, DayOfWeek day)
		{
			if (i <= 8)
				return (Chogadia)((FirstOfDay(day) + i - 1) % 7);
			return (Chogadia)((FirstOfDay((DayOfWeek)(((int)day + 4) % 7)) + 5 * (i - 9)) % 7);
		}

		public double GetHoraSpan(int i)
		{
			return Span(i, 12);
		}

		public double GetHoraStart(int i)
		{
			return Start(i, 12);
		}

		/// <summary>
		/// From the weekday's lord, one forward each hora through day and night.
		/// </summary>
		public static Hora GetHoraName(int i, DayOfWeek day)
		{
			return (Hora)((FirstOfDay(day) + i - 1) % 7);
		}

		public double GetRahuKaalStart()
		{
			return Sunrise + (RahuKaalPart[(int)Weekday] - 1) * GetRahuKaalSpan(Sunrise, Sunset);
		}

		public double GetRahuKaalSpan(double sunrise, double sunset)
		{
			return (sunset - sunrise) / 8;
		}

		/// <summary>
		/// Both cycles put the weekday's own name (Sunday Udveg or Surya, Monday Amrit or Chandra,
		/// and so on) three places on from the day before's.
		/// </summary>
		private static int FirstOfDay(DayOfWeek day)
		{
			return 3 * (int)day % 7;
		}

		/// <summary>
		/// Span of part i when the day and the night are each split n ways.
		/// </summary>
		private double Span(int i, int n)
		{
			double day = Sunset - Sunrise;
			return (i <= n ? day : 24 - day) / n;
		}

		private double Start(int i, int n)
		{
			if (i <= n)
				return Sunrise + (i - 1) * Span(i, n);
			return Functions.Expunger(Sunset + (i - n - 1) * Span(i, n), 24);
		}
	}
}
