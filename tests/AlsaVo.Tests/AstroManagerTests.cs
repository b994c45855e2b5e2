/*
 * Runs xUnit checks of AstroManager, Daily, Krishnamurthy and Functions against stored values for
 * a New Delhi chart at Ref and for a second, night-time birth. Chart passes number plus enum
 * coordinates, while Birth fills a BirthDetailsStru directly, so both CalculatePlanets overloads
 * are exercised. Longitudes are compared through Near with tolerances that are tighter for the
 * Sun, Moon and node than for the Keplerian planets. Text results are matched by prefix or regex,
 * so the seconds can vary. One test reads DateTime.Today, so its chart changes from day to day.
 */
using Calculator202x.Calculator;
using HoroCalc202x;
using HoroCalc202x.CalcManager;
using System;
using System.Collections.Generic;
using Xunit;

namespace AlsaVo.Tests
{
	/// <summary>
	/// Reference values are ENGINE.md's, from a full ephemeris, for New Delhi (77°12'E 28°36'N, GMT+5:30).
	/// </summary>
	public class AstroManagerTests
	{
		private static readonly DateTime Ref = new DateTime(2024, 1, 15, 10, 30, 0);

		private static BasicAstroFactors Chart(DateTime date)
		{
			// 5.3, 77.12 and 28.36 are hours.minutes and degrees.minutes: +5:30, 77°12' and
			// 28°36'.
			return AstroManager.CalculatePlanets(date, 5.3, 77.12, LongitudeEastWest.East, 28.36, LatitudeNorthSouth.North, AyanamshName.Lahiri);
		}

		private static Calculation.BirthDetailsStru Birth(int year, int month, int day, int hours, int minutes)
		{
			// Unset fields keep their defaults: zero seconds, and North, East and Male, the first
			// member of each enum.
			return new Calculation.BirthDetailsStru { Year = year, Month = month, Day = day, Hours = hours, Minutes = minutes, LatDeg = 28, LatMT = 36, LongDeg = 77, LongMT = 12, GMTDiff = 5.3 };
		}

		private static void Near(double expected, double actual, double error)
		{
			Assert.InRange(actual, expected - error, expected + error);
		}

		[Fact]
		public void ChartMatchesEphemeris()
		{
			BasicAstroFactors bf = Chart(Ref);
			Near(270.333, bf.GetPlanetPos(PlanetEnu.Sun), 0.01);
			Near(321.455, bf.GetPlanetPos(PlanetEnu.Moon), 0.05);
			Near(247.015, bf.GetPlanetPos(PlanetEnu.Mercury), 0.15);
			Near(235.786, bf.GetPlanetPos(PlanetEnu.Venus), 0.15);
			Near(253.729, bf.GetPlanetPos(PlanetEnu.Mars), 0.15);
			Near(11.783, bf.GetPlanetPos(PlanetEnu.Jupiter), 0.15);
			Near(310.417, bf.GetPlanetPos(PlanetEnu.Saturn), 0.15);
			Near(355.937, bf.GetPlanetPos(PlanetEnu.Rahu), 0.01);
			Near(175.937, bf.GetPlanetPos(PlanetEnu.Ketu), 0.01);
			AstroManager.PlanetData pd = AstroManager.GetPlanetData(PlanetEnu.Moon, bf);
			Assert.StartsWith("321:", pd.Degrees);
			// Sign and degree within it: 321.455 - 300 = 21.455, so Aquarius 21.
			Assert.StartsWith("Aquarius 21:", pd.SignDeg);
			Assert.Equal("PurvaBhadrapada", pd.Nakshatra);
			Assert.Equal("Aquarius", pd.SignName);

			// 23:40 on the +5:30 clock is 18:10 UT on the same day.
			BasicAstroFactors night = AstroManager.CalculatePlanets(Birth(1992, 3, 14, 23, 40), AyanamshName.Lahiri);
			Near(330.677, night.GetPlanetPos(PlanetEnu.Sun), 0.01);
			Near(95.545, night.GetPlanetPos(PlanetEnu.Moon), 0.05);
			Near(134.053, night.GetPlanetPos(PlanetEnu.Jupiter), 0.15);
			Near(218.768, night.CalcBase.GetKPHouse(1), 0.05);
		}

		[Fact]
		public void HouseDataGivesKpCuspAndLords()
		{
			BasicAstroFactors bf = Chart(Ref);
			Near(330.614, bf.CalcBase.GetKPHouse(1), 0.05);
			Near(62.467, bf.CalcBase.GetKPHouse(4), 0.05);
			AstroManager.hData h = AstroManager.GetHouseData(10, bf);
			Assert.Equal("10", h.Serial);
			Assert.StartsWith("Sagittarius 2° 2", h.Cusp);
			// Matches Sagittarius's lord Jupiter, Mula's lord Ketu, then the Venus sub and the
			// Saturn sub-sub that Krishnamurthy's split gives for a cusp near 2°24' into Mula.
			Assert.Equal("Ju-Ke-Ve-Sa", h.SNSS);
		}

		[Fact]
		public void KalSarpTypeFollowsRahusWholeSignHouse()
		{
			BasicAstroFactors bf = Chart(Ref);
			// Rahu at 355.94° and the ascendant at 330.61° share Pisces, so Rahu sits in H1.
			Assert.Equal("Anant", AstroManager.GetKalSarpType(bf));
			Assert.Equal(House.H11, bf.GetPlanetHouse(PlanetEnu.Sun));
		}

		[Fact]
		public void PanchangMatchesEphemeris()
		{
			AstroManager.Panchang p = AstroManager.GetPanchang(Ref, 5.3, 77.12, LongitudeEastWest.East, 28.36, LatitudeNorthSouth.North, "New Delhi", AyanamshName.Lahiri);
			Assert.Equal(5, p.Tithi);
			Assert.Equal(Nakshatras.PurvaBhadrapada, p.Nakshatra);
			Assert.Equal(YogaSS.Variyan, p.Yoga);
			Assert.Equal(Karan.Bava, p.Karan);
			Assert.Equal(Sign.Aquarius, p.Rashi);
			Assert.Equal(DayOfWeek.Monday, p.Weekday);
			Assert.Equal("New Delhi", p.Place);
			// The times are compared as hours.minutes, 7:15 and 17:46, which agrees with the
			// Chogadia starts of 7:1x and 17:4x below; 0.011 allows about one minute.
			Near(7.15, p.SunriseTime, 0.011);
			Near(17.46, p.SunsetTime, 0.011);
		}

		[Fact]
		public void TodayRashiIsTheMoonSignAtDawnInNewDelhi()
		{
			Assert.Equal(Chart(DateTime.Today.AddHours(5.5)).GetPlanetSign(PlanetEnu.Moon), AstroManager.GetTodayRashi());
		}

		/// <summary>
		/// The cases walk up to and past conjunction: Vishti at k = 56, then Shakuni, Chatushpada
		/// and Naga for k of 57 to 59, then Kimstughna once the Moon passes the Sun and k returns
		/// to 0.
		/// </summary>
		[Theory]
		[InlineData(10, 6, Karan.Vishti)]
		[InlineData(10, 15, Karan.Shakuni)]
		[InlineData(11, 3, Karan.Chatushpada)]
		[InlineData(11, 12, Karan.Naga)]
		[InlineData(11, 21, Karan.Kimstughna)]
		public void KaranEndsAroundNewMoon(int day, int hour, Karan karan)
		{
			Assert.Equal(karan, AstroManager.CalculatePanchang(new DateTime(2024, 1, day, hour, 0, 0), 5.3, 77.12, LongitudeEastWest.East, 28.36, LatitudeNorthSouth.North, AyanamshName.Lahiri).Karan);
		}

		[Fact]
		public void ChogadiaForDayCoversDayAndNight()
		{
			AstroManager.ChogInfo[] c = AstroManager.GetChogadiaForDay(Ref, 5.3, "77.12E", "28.36N", "New Delhi", AyanamshName.Lahiri);
			Assert.Equal(16, c.Length);
			// Monday's first day segment is FirstOfDay(1) = 3, Amrit; the night starts from
			// Friday's FirstOfDay(5) = 1, Char.
			Assert.Equal(Chogadia.Amrit, c[0].ChogadiaName);
			Assert.Equal("Auspicious Chogadia", c[0].Effect);
			Assert.StartsWith("7:1", c[0].StartTime);
			Assert.Equal(Chogadia.Char, c[8].ChogadiaName);
			Assert.StartsWith("17:4", c[8].StartTime);
			// c[11], the fourth night segment, ends at about 17.77 + 4 × 1.685 = 24.51 h, which
			// wraps past midnight to 0:30.
			Assert.Matches(@"^0:30:\d\d AM$", c[11].EndTime);
		}

		[Fact]
		public void ChogadiaNamesRunByDayAndNight()
		{
			// Night names start from Thursday's first name, Shubh, and step five places each time;
			// Uveg never appears because the index is taken mod 7.
			string[] sunday = "Udveg Char Labh Amrit Kalka Shubh Rog Udveg Shubh Amrit Char Rog Kalka Labh Udveg Shubh".Split(' ');
			for (int i = 1; i <= 16; i++)
				Assert.Equal(sunday[i - 1], Daily.GetChogadiaName(i, DayOfWeek.Sunday).ToString());
		}

		[Fact]
		public void HoraForDayRunsOnFromTheWeekdayLord()
		{
			AstroManager.HoraInfo[] h = AstroManager.GetHoraForDay(Ref, 5.3, 77.12, LongitudeEastWest.East, 28.36, LatitudeNorthSouth.North, "New Delhi", AyanamshName.Lahiri);
			Assert.Equal(24, h.Length);
			Assert.Equal(Hora.Chandra, h[0].HoraName);
			// h[12] is hora 13: (3 + 12) % 7 = 1, Shukra.
			Assert.Equal(Hora.Shukra, h[12].HoraName);
			Assert.Equal("Property, romance, ornaments, art.", h[12].Effect);
			Assert.StartsWith("17:4", h[12].StartTime);
			// Six night horas of 13.48 / 12 h each after a 17.77 h sunset also end at about 24.51
			// h.
			Assert.Matches(@"^0:30:\d\d AM$", h[17].EndTime);
		}

		[Fact]
		public void RahuKaalIsMondaysSecondEighth()
		{
			// Monday's part is 2: sunrise at 7.25 h plus one eighth of a 10.52 h day (1.315 h)
			// gives 8.565 h (8:34) to 9.88 h (9:52).
			Assert.Matches(@"^8:3\d:\d\d AM To 9:5\d:\d\d AM$", AstroManager.GetRahuKaalForDay(Ref, 5.3, 77.12, LongitudeEastWest.East, 28.36, LatitudeNorthSouth.North, "New Delhi", AyanamshName.Lahiri));
		}

		[Fact]
		public void StringOverloadsParseSuffixesAndThrowOnEmpty()
		{
			// A W or S suffix must give the same result as the West or South enums, here with a
			// negative GMTDiff.
			Assert.Equal(AstroManager.GetRahuKaalForDay(Ref, -3, 43.12, LongitudeEastWest.West, 22.54, LatitudeNorthSouth.South, "", AyanamshName.Lahiri),
				AstroManager.GetRahuKaalForDay(Ref, -3, "43.12W", "22.54S", "", AyanamshName.Lahiri));
			Assert.Equal(AstroManager.GetChogadiaForDay(Ref, 5.3, 77.12, LongitudeEastWest.East, 28.36, LatitudeNorthSouth.North, "", AyanamshName.Lahiri),
				AstroManager.GetChogadiaForDay(Ref, 5.3, "77.12E", "28.36N", "", AyanamshName.Lahiri));
			// An empty coordinate string has no suffix to cut, and the overload throws
			// ArgumentOutOfRangeException.
			Assert.Throws<ArgumentOutOfRangeException>(() => AstroManager.GetRahuKaalForDay(Ref, 5.3, "", "28.36N", "", AyanamshName.Lahiri));
			Assert.Throws<ArgumentOutOfRangeException>(() => AstroManager.GetChogadiaForDay(Ref, 5.3, "77.12E", "", "", AyanamshName.Lahiri));
		}

		[Fact]
		public void MarriageCalculatesBothCharts()
		{
			Marriage m = AstroManager.GetMarriage(Birth(2024, 1, 15, 10, 30), Birth(1992, 3, 14, 23, 40), AyanamshName.Lahiri);
			Near(321.455, m.Boy.GetPlanetPos(PlanetEnu.Moon), 0.05);
			Near(95.545, m.Girl.GetPlanetPos(PlanetEnu.Moon), 0.05);
		}

		[Fact]
		public void KpSubLordsSplitTheNakshatraFromItsLord()
		{
			Krishnamurthy kp = new Krishnamurthy(Chart(Ref));
			Assert.Equal(PlanetEnu.Ketu, kp.GetSubLord(0));
			Assert.Equal(PlanetEnu.Ketu, kp.GetSubSubLord(0));
			Assert.Equal(PlanetEnu.Venus, kp.GetSubLord(1));
			// 1.2° is 0.42° past the 0.778° Ketu sub, so it falls inside Venus; within Venus's
			// 2.222° sub, the Venus part (0.370°) is passed and the Sun part (0.111°) holds it.
			Assert.Equal(PlanetEnu.Sun, kp.GetSubSubLord(1.2));
			Assert.Equal(PlanetEnu.Venus, kp.GetSubLord(13.4));
		}

		[Fact]
		public void FractReadsMinutesAndDecToDegRoundsToSeconds()
		{
			Assert.Equal(36, (int)Functions.Fract(28.36));
			Assert.Equal(30, (int)Functions.Fract(5.3));
			Assert.Equal("7:15:00", Functions.DecToDeg(7.25));
			// Just under one hour rounds to 3600 seconds, so the carry gives 1:00:00 and not
			// 0:59:60.
			Assert.Equal("1:00:00", Functions.DecToDeg(1 - 0.0005 / 3600));
		}

		[Fact]
		public void LookUps()
		{
			Assert.Equal("Yellow Sapphire", AstroManager.GetGemName(AstroManager.GetGemstonePlanet("pisces")));
			Assert.Equal("", AstroManager.GetGemstonePlanet("Ophiuchus"));
			foreach (Sign s in Enum.GetValues<Sign>())
				Assert.Equal(((int)s + 1).ToString(), AstroManager.GetRashiNum(s.ToString()));
			Assert.Equal("0", AstroManager.GetRashiNum("Ophiuchus"));
			Assert.Equal("FIRE", AstroManager.GetSignElem("leo"));
			Assert.Equal("EARTH", AstroManager.GetSignElem("Virgo"));
			// The count includes both houses: 10, 11, 12, 1, 2, 3 makes 6.
			Assert.Equal(6, AstroManager.GetHouseCount(10, 3));
			Assert.Equal(8, AstroManager.GetHouseCount(3, 10));
			Assert.Equal(1, AstroManager.GetHouseCount(4, 4));
			Assert.Equal(2, AstroManager.GetBirdMatchOrder("Owl"));
			Assert.Equal(0, AstroManager.GetBirdMatchOrder("eagle"));
			Assert.Equal(new List<int> { 0 }, AstroManager.GetLuck()[5].UnluckyNums);
		}
	}
}
