/*
 * Wraps a Calculation and derives the day's tithi, Moon nakshatra, yoga and karan in the
 * constructor, then answers sign, nakshatra, whole-sign house and lord questions on demand. Each
 * lookup divides a 0 to 360 degree longitude into equal parts (30° signs, 13°20' nakshatras) and
 * uses the part number as an enum value or a lord-table index. The constructor reads Positions,
 * Sunrise and Sunset at once, so Calculate must have run first for them to hold real values.
 */
using Calculator202x.Calculator;
using System;

namespace HoroCalc202x
{
	/// <summary>
	/// Reads a calculated chart: signs, nakshatras, whole-sign houses, tithi, yoga, karan and lords.
	/// </summary>
	public class BasicAstroFactors
	{
		private static readonly PlanetEnu[] SignLords =
		{
			PlanetEnu.Mars, PlanetEnu.Venus, PlanetEnu.Mercury, PlanetEnu.Moon, PlanetEnu.Sun, PlanetEnu.Mercury,
			PlanetEnu.Venus, PlanetEnu.Mars, PlanetEnu.Jupiter, PlanetEnu.Saturn, PlanetEnu.Saturn, PlanetEnu.Jupiter,
		};

		/// <summary>
		/// Nakshatra lords in Vimshottari order, repeating from Ashwini.
		/// </summary>
		internal static readonly PlanetEnu[] DashaLords =
		{
			PlanetEnu.Ketu, PlanetEnu.Venus, PlanetEnu.Sun, PlanetEnu.Moon, PlanetEnu.Mars,
			PlanetEnu.Rahu, PlanetEnu.Jupiter, PlanetEnu.Saturn, PlanetEnu.Mercury,
		};

		public Calculation CalcBase;
		public DateTime SunriseTime;
		public DateTime SunsetTime;
		public int TithiNum;
		public Nakshatras Nakshatra;
		public YogaSS Yoga;
		public Karan Karan;

		public BasicAstroFactors(Calculation calc)
		{
			CalcBase = calc;
			SunriseTime = calc.Sunrise;
			SunsetTime = calc.Sunset;
			double sun = GetPlanetPos(PlanetEnu.Sun);
			double moon = GetPlanetPos(PlanetEnu.Moon);
			double elong = Functions.Expunger(moon - sun, 360);
			// Each tithi covers 12 degrees of elongation, so TithiNum runs from 1 to 30: at 51.12°
			// it is 1 + 4 = 5.
			TithiNum = 1 + (int)(elong / 12);
			Nakshatra = GetNakshatra(moon);
			// Yoga uses the sum of both longitudes in 13°20' steps: 591.79 wraps to 231.79, which
			// is part 17, Variyan.
			Yoga = (YogaSS)(int)(Functions.Expunger(sun + moon, 360) / (360.0 / 27));
			// Karan 0 is Kimstughna, 1 to 56 cycle the seven movable ones, 57 to 59 are fixed.
			int k = (int)(elong / 6);
			if (k == 0)
				Karan = Karan.Kimstughna;
			else if (k <= 56)
				Karan = (Karan)((k - 1) % 7);
			else
				Karan = (Karan)(k - 50);
		}

		public double GetPlanetPos(PlanetEnu pl)
		{
			return CalcBase.Positions[(int)pl];
		}

		public Sign GetPlanetSign(PlanetEnu pl)
		{
			return GetSign(GetPlanetPos(pl));
		}

		public Nakshatras GetPlanetNakshatra(PlanetEnu pl)
		{
			return GetNakshatra(GetPlanetPos(pl));
		}

		/// <summary>
		/// Whole-sign houses counted from the ascendant's sign, which is H1.
		/// </summary>
		public House GetPlanetHouse(PlanetEnu pl)
		{
			// Adding 12 keeps the difference non-negative: the Sun in Capricorn (9) with the
			// ascendant in Pisces (11) gives (9 - 11 + 12) % 12 = 10, H11.
			return (House)(((int)GetPlanetSign(pl) - (int)GetSign(CalcBase.GetKPHouse(1)) + 12) % 12);
		}

		public static Nakshatras GetNakshatra(double deg)
		{
			return (Nakshatras)(int)(deg / (360.0 / 27));
		}

		public static Sign GetDegreeSign(double deg)
		{
			return (Sign)(int)(deg / 30);
		}

		public static string GetDegreesText(double deg)
		{
			return Functions.DecToDeg(deg);
		}

		public Sign GetSign(double deg)
		{
			return GetDegreeSign(deg);
		}

		public PlanetEnu GetSignLord(Sign s)
		{
			return SignLords[(int)s];
		}

		public PlanetEnu GetNakshatraLord(Nakshatras n)
		{
			// Lords repeat every nine nakshatras, so PurvaBhadrapada (24) takes index 6, Jupiter.
			return DashaLords[(int)n % 9];
		}
	}
}
