/*
 * Static helpers that turn a date, time and place into a computed chart and read daily timings and
 * chart details from it. Each time-based method rebuilds the chart from scratch through
 * CalculatePlanets, which runs a Calculation with the mean Rahu node and wraps it in
 * BasicAstroFactors. Daily is then built on that result for chogadia, hora and Rahu Kaal spans.
 * The other methods are fixed lookups from sign, planet or bird names to lords, gems, numbers,
 * elements and match order. No state is shared between calls.
 */
using Calculator202x.Calculator;
using HoroCalc202x;
using HoroCalc202x.CalcManager;
using System;
using System.Collections.Generic;

namespace AlsaVo
{
	public class AstroManager
	{

		/// <summary>
		/// Calculate runs before the Calculation is wrapped, so the factors are read from a
		/// finished calculation; the node is always fixed to the mean Rahu.
		/// </summary>
		public static BasicAstroFactors CalculatePlanets(Calculation.BirthDetailsStru bd, AyanamshName ayan)
		{
			Calculation cc = new Calculation(bd,RahuMeanTrue.Mean,ayan);
			cc.Calculate();
			return new BasicAstroFactors(cc);
		}

		/// <summary>
		/// Splits decimal coordinates into whole degrees plus the int cast of Functions.Fract, then
		/// delegates to the birth-details overload. Gender is always Male here.
		/// </summary>
		public static BasicAstroFactors CalculatePlanets(DateTime date,double GMTDiff,double longi,LongitudeEastWest longDir,double lat,LatitudeNorthSouth latDir,AyanamshName ayan)
		{
			Calculation.BirthDetailsStru bd = new Calculation.BirthDetailsStru();
			bd.Day = date.Day;
			bd.Hours = date.Hour;
			bd.Minutes = date.Minute;
			bd.LatDeg = (int)lat;
			bd.LatMT = (int)Functions.Fract(lat);
			bd.LatNS = latDir;
			bd.LongDeg = (int)longi;
			bd.LongEW = longDir;
			bd.LongMT = (int)Functions.Fract(longi);
			bd.Month = date.Month;
			bd.Seconds = date.Second;
			bd.Gender = Gender.Male;
			bd.Year = date.Year;
			bd.GMTDiff = GMTDiff;
			return CalculatePlanets(bd,ayan);
		}

		/// <summary>
		/// Panchang values for one date and place. Filled by CalculatePanchang; Place is set only
		/// through GetPanchang.
		/// </summary>
		public class Panchang
		{
			public Karan Karan;
			public YogaSS Yoga;
			public int Tithi;
			/// <summary>
			/// Sunrise and sunset hold hours plus minutes divided by 100 (hh.mm), not decimal
			/// hours; see CalculatePanchang.
			/// </summary>
			public double SunriseTime;
			public double SunsetTime;
			public Nakshatras Nakshatra;
			/// <summary>
			/// Moon's sign on the given date.
			/// </summary>
			public Sign Rashi;
			public DayOfWeek Weekday;
			public DateTime Date;
			public string Place;
		}

		private struct Sadesati{
			public DateTime Start;
			public DateTime End;
			public int Rashi;
		}

		/// <summary>
		/// Planet position already formatted as text for display.
		/// </summary>
		public struct PlanetData
		{
			public string Degrees;
			public string SignDeg;
			public string Nakshatra;
			public string SignName;
		}

		/// <summary>
		/// Counts houses inclusively from pl1 forward to pl2, wrapping past 12. Example: pl1 10,
		/// pl2 3 gives 12 - 7 + 1 = 6 (10, 11, 12, 1, 2, 3). Equal values give 1. Inputs are
		/// expected to be 1 to 12.
		/// </summary>
		public static int GetHouseCount(int pl1,int pl2)
		{
			if (pl1 > pl2)
				return (12 - (pl1 - pl2)) + 1;
			else
				return (pl2 - pl1) + 1;
		}

		/// <summary>
		/// Maps a sign name, in any case, to its ruling planet. An unrecognised name returns an
		/// empty string, and a null name throws on ToUpper.
		/// </summary>
		public static string GetGemstonePlanet(string lagna)
		{
			switch (lagna.ToUpper())
			{
				case "ARIES":
					return "Mars";
				case "TAURUS":
					return "Venus";
				case "GEMINI":
					return "Mercury";
				case "CANCER":
					return "Moon";
				case "LEO":
					return "Sun";
				case "VIRGO":
					return "Mercury";
				case "LIBRA":
					return "Venus";
				case "SCORPIO":
					return "Mars";
				case "SAGITTARIUS":
					return "Jupiter";
				case "CAPRICORN":
					return "Saturn";
				case "AQUARIUS":
					return "Saturn";
				case "PISCES":
					return "Jupiter";
			}
			return "";
		}

		/// <summary>
		/// Case-insensitive planet-to-gem lookup; unknown names return an empty string.
		/// </summary>
		public static string GetGemName(string planet)
		{
			planet = planet.ToUpper();
			switch (planet)
			{
				case "MARS":
					return "Red Coral";
				case "SUN":
					return "Ruby";
				case "MOON":
					return "White Pearl";
				case "MERCURY":
					return "Green Emerald";
				case "JUPITER":
					return "Yellow Sapphire";
				case "VENUS":
					return "Diamond";
				case "SATURN":
					return "Blue Sapphire";
				case "RAHU":
					return "Hessonite";
				case "KETU":
					return "Cat's Eye";
			}
			return "";
		}

		/// <summary>
		/// Returns the sign's zodiac order as a string from "1" to "12", or "0" for an unknown
		/// name.
		/// </summary>
		public static string GetRashiNum(string rashi)
		{
			switch (rashi.ToLower())
			{
				case "aries":
					return "1";
				case "taurus":
					return "2";
				case "gemini":
					return "3";
				case "cancer":
					return "4";
				case "leo":
					return "5";
				case "virgo":
					return "6";
				case "libra":
					return "7";
				case "scorpio":
					return "8";
				case "sagittarius":
					return "9";
				case "capricorn":
					return "10";
				case "aquarius":
					return "11";
				case "pisces":
					return "12";
			}
			return "0";
		}

		/// <summary>
		/// Names the Kal Sarp type by Rahu's house; any value outside H1 to H12 gives an empty
		/// string.
		/// </summary>
		public static string GetKalSarpType(BasicAstroFactors basics)
		{
			switch (basics.GetPlanetHouse(PlanetEnu.Rahu))
			{
				case House.H1:
					return "Anant";
				case House.H2:
					return "Kulika";
				case House.H3:
					return "Vasuki";
				case House.H4:
					return "Shankapal";
				case House.H5:
					return "Padma";
				case House.H6:
					return "Mahapadma";
				case House.H7:
					return "Takshak";
				case House.H8:
					return "Karkotik";
				case House.H9:
					return "Shankhnaad";
				case House.H10:
					return "Paatak";
				case House.H11:
					return "Vishakt";
				case House.H12:
					return "Sheshnag";
				default:
					return "";
			}
		}
		/// <summary>
		/// Degrees is the full longitude. SignDeg is the sign name followed by the position after
		/// ExpungeCustom with 30, which gives the degree inside that sign.
		/// </summary>
		public static PlanetData GetPlanetData(PlanetEnu pl, BasicAstroFactors basic)
		{
			PlanetData pd = new PlanetData();
			pd.Degrees = Functions.DecToDeg(basic.GetPlanetPos(pl));
			pd.Nakshatra = basic.GetPlanetNakshatra(pl).ToString();
			pd.SignDeg = basic.GetPlanetSign(pl).ToString() + " " + Functions.DecToDeg(Functions.ExpungeCustom(basic.GetPlanetPos(pl),30));
			pd.SignName = basic.GetPlanetSign(pl).ToString();
			return pd;
		}

		/// <summary>
		/// Groups the twelve signs into four elements, three signs each; unknown names return an
		/// empty string.
		/// </summary>
		public static string GetSignElem(string rash)
		{
			switch (rash.ToUpper())
			{
				case "AQUARIUS":
				case "GEMINI":
				case "LIBRA":
					return "AIR";
				case "ARIES":
				case "LEO":
				case "SAGITTARIUS":
					return "FIRE";
				case "CANCER":
				case "SCORPIO":
				case "PISCES":
					return "WATER";
				case "CAPRICORN":
				case "TAURUS":
				case "VIRGO":
					return "EARTH";
				default:
					return "";
			}
		}

		public struct ChogInfo
		{
			public Chogadia ChogadiaName;
			public string StartTime;
			public string EndTime;
			public string Effect;
		}

		/// <summary>
		/// Builds 16 entries: indexes 1 to 8 are day chogadias and 9 to 16 are night ones. Only the
		/// first span is asked of Daily; the night span divides the remaining hours of the 24-hour
		/// day by 8. Example: a 1.75-hour day chogadia (14-hour day) gives (24 - 14) / 8 = 1.25
		/// hours at night.
		/// </summary>
		public static ChogInfo[] GetChogadiaForDay(DateTime date, double GMTDiff, double longi, LongitudeEastWest longDir, double lat, LatitudeNorthSouth latDir, string place, AyanamshName ayan)
		{
			ChogInfo[] chg = new ChogInfo[16];
			Daily dly = new Daily(CalculatePlanets(date, GMTDiff, longi, longDir, lat, latDir,ayan));
			double dayCh = dly.GetChogadiaSpan(1);
			double nightCh = (24 - (dayCh * 8)) / 8;
			for (int i = 1; i <= 16; i++)
			{
				ChogInfo c = new ChogInfo();
				c.ChogadiaName = Daily.GetChogadiaName(i, date.DayOfWeek);
				double dStart = dly.GetChogadiaStart(i);
				// Expunger with 24 keeps an end time that runs past midnight inside the 24-hour
				// range.
				double dEnd = Functions.Expunger(dStart + (i <= 8 ? dayCh : nightCh), 24);
				c.Effect = GetChogEffectText(c.ChogadiaName);
				// Only the suffix depends on the value; the hour text is whatever DecToDeg
				// produces for the 24-hour value.
				c.StartTime = Functions.DecToDeg(dStart) + (dStart >= 12 ? " PM" : " AM");
				c.EndTime = Functions.DecToDeg(dEnd) + (dEnd >= 12 ? " PM" : " AM");
				chg[i - 1] = c;
			}
			return chg;
		}

		/// <summary>
		/// Coordinates arrive as text with a trailing direction letter, such as a number followed
		/// by E or N. Any letter other than E is treated as West and any other than N as South. An
		/// empty string throws on Substring, and a non-numeric body throws in double.Parse, which
		/// follows the current culture.
		/// </summary>
		public static ChogInfo[] GetChogadiaForDay(DateTime date,double GMTDiff,string longitude,string latitude, string place, AyanamshName ayan)
		{
			double lng = double.Parse(longitude.Substring(0, longitude.Length - 1));
			double lat = double.Parse(latitude.Substring(0, latitude.Length - 1));
			LongitudeEastWest longDir = longitude.Substring(longitude.Length - 1) == "E" ? LongitudeEastWest.East : LongitudeEastWest.West;
			LatitudeNorthSouth latDir = latitude.Substring(latitude.Length - 1) == "N" ? LatitudeNorthSouth.North : LatitudeNorthSouth.South;
			return GetChogadiaForDay(date, GMTDiff, lng, longDir, lat, latDir, place, ayan);
		}

		/// <summary>
		/// Sorts chogadias into two groups by name; any other value gets an empty effect text.
		/// </summary>
		private static string GetChogEffectText(Chogadia chog)
		{
			switch (chog)
			{
				case Chogadia.Amrit:
				case Chogadia.Labh:
				case Chogadia.Shubh:
				case Chogadia.Uveg:
					return "Auspicious Chogadia";
				case Chogadia.Kalka:
				case Chogadia.Rog:
				case Chogadia.Udveg:
					return "Inauspicious Chogadia";
				default:
					return "";
			}
		}

		public struct HoraInfo
		{
			public Hora HoraName;
			public string StartTime;
			public string EndTime;
			public string Effect;
		}

		/// <summary>
		/// Same pattern as the chogadia table, but with 24 horas: 1 to 12 by day, 13 to 24 by
		/// night. The night length is (24 - 12 × dayHr) / 12. For example, a 1.1-hour day hora
		/// gives (24 - 13.2) / 12 = 0.9 hours.
		/// </summary>
		public static HoraInfo[] GetHoraForDay(DateTime date, double GMTDiff, double longi, LongitudeEastWest longDir, double lat, LatitudeNorthSouth latDir, string place, AyanamshName ayan)
		{
			HoraInfo[] hor = new HoraInfo[24];
			Daily dly = new Daily(CalculatePlanets(date, GMTDiff, longi, longDir, lat, latDir, ayan));
			double dayHr = dly.GetHoraSpan(1);
			double nightHr = (24 - (dayHr * 12)) / 12;
			for (int i = 1; i <= 24; i++)
			{
				HoraInfo h = new HoraInfo();
				h.HoraName = Daily.GetHoraName(i, date.DayOfWeek);
				double dStart = dly.GetHoraStart(i);
				double dEnd = Functions.Expunger(dStart + (i <= 12 ? dayHr : nightHr), 24);
				h.Effect = GetHoraEffectText(h.HoraName);
				h.StartTime = Functions.DecToDeg(dStart) + (dStart >= 12 ? " PM" : " AM");
				h.EndTime = Functions.DecToDeg(dEnd) + (dEnd >= 12 ? " PM" : " AM");
				hor[i - 1] = h;
			}
			return hor;
		}

		/// <summary>
		/// Fixed description per hora name; unmatched values return an empty string.
		/// </summary>
		private static string GetHoraEffectText(Hora hora)
		{
			switch (hora)
			{
				case Hora.Budh:
					return "Auspicious work, jobs, business, learning.";
				case Hora.Mangal:
					return "Agriculture, martial, engineering, adventure.";
				case Hora.Surya:
					return "Trade, medicine, learning, astrology, technology.";
				case Hora.Shani:
					return "Labor, Iron, Oil.";
				case Hora.Shukra:
					return "Property, romance, ornaments, art.";
				case Hora.Chandra:
					return "Politics, court, buying-selling, adventure.";
				case Hora.Guru:
					return "Love, marriage, ornaments, entertainment, dance.";
				default:
					return "";
			}
		}

		/// <summary>
		/// Start comes from Daily. The span is taken from sunrise and sunset converted with
		/// TimeToDec, and the end is start plus span with no 24-hour wrap. Output reads start,
		/// "To", end, each with an AM or PM suffix chosen at 12.
		/// </summary>
		public static string GetRahuKaalForDay(DateTime date,double GMTDiff,double longi,LongitudeEastWest longDir,double lat,LatitudeNorthSouth latDir, string place, AyanamshName ayan)
		{
			BasicAstroFactors bf = CalculatePlanets(date, GMTDiff, longi, longDir, lat, latDir, ayan);
			Daily dly = new Daily(bf);
			double hr = dly.GetRahuKaalStart();
			double dEnd = hr + dly.GetRahuKaalSpan(Functions.TimeToDec(bf.SunriseTime), Functions.TimeToDec(bf.SunsetTime));
			return Functions.DecToDeg(hr) + (hr >= 12 ? " PM" : " AM") + " To " + Functions.DecToDeg(dEnd) + (dEnd >= 12 ? " PM" : " AM");
		}

		/// <summary>
		/// Same coordinate-text parsing and failure cases as the chogadia string overload.
		/// </summary>
		public static string GetRahuKaalForDay(DateTime date, double GMTDiff, string longitude, string latitude, string place, AyanamshName ayan)
		{
			double lng = double.Parse(longitude.Substring(0, longitude.Length - 1));
			double lat = double.Parse(latitude.Substring(0, latitude.Length - 1));
			LongitudeEastWest longDir = longitude.Substring(longitude.Length - 1) == "E" ? LongitudeEastWest.East : LongitudeEastWest.West;
			LatitudeNorthSouth latDir = latitude.Substring(latitude.Length - 1) == "N" ? LatitudeNorthSouth.North : LatitudeNorthSouth.South;
			return GetRahuKaalForDay(date, GMTDiff, lng, longDir, lat, latDir, place, ayan);
		}

		/// <summary>
		/// Both charts use the mean node and the same ayanamsha, so the Marriage comparison works
		/// on like-for-like positions.
		/// </summary>
		public static Marriage GetMarriage(Calculation.BirthDetailsStru boyDet,Calculation.BirthDetailsStru girlDet,AyanamshName ayan)
		{
			Calculation boyCalc = new Calculation(boyDet, RahuMeanTrue.Mean, ayan);
			Calculation girlCalc = new Calculation(girlDet, RahuMeanTrue.Mean, ayan);
			boyCalc.Calculate();
			girlCalc.Calculate();
			return new Marriage(new BasicAstroFactors(boyCalc), new BasicAstroFactors(girlCalc));
		}

		/// <summary>
		/// Ranks the five birds from 1 to 5; any other name returns 0.
		/// </summary>
		public static int GetBirdMatchOrder(string bird)
		{
			switch (bird.ToLower())
			{
				case "vulture":
					return 1;
				case "owl":
					return 2;
				case "crow":
					return 3;
				case "rooster":
					return 4;
				case "peacock":
					return 5;
			}
			return 0;
		}

		public struct NumLuck
		{
			public List<int> LuckyNums;
			public List<int> UnluckyNums;
		}

		/// <summary>
		/// Builds a new table on each call, keyed 1 to 9, so callers may change the lists without
		/// affecting later calls. For key 5 every digit is lucky, and the unlucky list holds the
		/// single value 0 rather than being empty.
		/// </summary>
		public static Dictionary<int,NumLuck> GetLuck()
		{
			Dictionary<int, NumLuck> ret = new Dictionary<int, NumLuck>();
			ret.Add(1, new NumLuck() { LuckyNums = new List<int>() { 1, 3, 4, 5, 7, 9 }, UnluckyNums = new List<int>() { 2, 6, 8 } });
			ret.Add(2, new NumLuck() { LuckyNums = new List<int>() { 2, 4, 6, 9 }, UnluckyNums = new List<int>() { 1, 3, 5, 7, 8 } });
			ret.Add(3, new NumLuck() { LuckyNums = new List<int>() { 1, 3, 5, 6, 7, 8, 9 }, UnluckyNums = new List<int>() { 2, 4 } });
			ret.Add(4, new NumLuck() { LuckyNums = new List<int>() { 1, 2, 4, 5, 7, 8, 9 }, UnluckyNums = new List<int>() { 3, 6 } });
			ret.Add(5, new NumLuck() { LuckyNums = new List<int>() { 1, 2, 3, 4, 5, 6, 7, 8, 9 }, UnluckyNums = new List<int>() { 0 } });
			ret.Add(6, new NumLuck() { LuckyNums = new List<int>() { 1, 3, 4, 5, 7, 8 }, UnluckyNums = new List<int>() { 2, 6, 9 } });
			ret.Add(7, new NumLuck() { LuckyNums = new List<int>() { 2, 3, 6, 9 }, UnluckyNums = new List<int>() { 1, 4, 5, 7, 8 } });
			ret.Add(8, new NumLuck() { LuckyNums = new List<int>() { 1, 3, 4, 5, 7, 8, 9 }, UnluckyNums = new List<int>() { 2, 6 } });
			ret.Add(9, new NumLuck() { LuckyNums = new List<int>() { 1, 2, 3, 4, 6, 7 }, UnluckyNums = new List<int>() { 5, 8 } });
			return ret;
		}

		public struct hData
		{
			public string Serial;
			public string Cusp;
			public string SNSS;
		}

		/// <summary>
		/// Reads the KP cusp of house hNum. Expunger with 30 gives its degree inside the sign, and
		/// GetDegreesText must yield at least three colon-separated parts (degrees, minutes,
		/// seconds), or the indexing throws. SNSS joins the first two letters of four lords with
		/// hyphens: the sign lord, the nakshatra lord, then the KP sub lord and sub-sub lord. Each
		/// name must be at least two characters long for Substring.
		/// </summary>
		public static hData GetHouseData(int hNum,BasicAstroFactors Basics)
		{
			hData h = new hData();
			h.Serial = hNum.ToString();
			string[] hSplit = BasicAstroFactors.GetDegreesText(Functions.Expunger(Basics.CalcBase.GetKPHouse(hNum), 30)).Split(':');
			string cuspDegrees = hSplit[0] + "° " + hSplit[1] + "\' " + hSplit[2] + "\"";
			h.Cusp = BasicAstroFactors.GetDegreeSign(Basics.CalcBase.GetKPHouse(hNum)).ToString() + " " + cuspDegrees;
			string SNSS = Basics.GetSignLord(Basics.GetSign(Basics.CalcBase.GetKPHouse(hNum))).ToString().Substring(0, 2);
			SNSS += "-" + Basics.GetNakshatraLord(BasicAstroFactors.GetNakshatra(Basics.CalcBase.GetKPHouse(hNum))).ToString().Substring(0, 2);
			Krishnamurthy kp = new Krishnamurthy(Basics);
			SNSS += "-" + kp.GetSubLord(Basics.CalcBase.GetKPHouse(hNum)).ToString().Substring(0, 2);
			SNSS += "-" + kp.GetSubSubLord(Basics.CalcBase.GetKPHouse(hNum)).ToString().Substring(0, 2);
			h.SNSS = SNSS;
			return h;
		}

		/// <summary>
		/// Moon sign for today at 05:30, computed with fixed coordinates, GMT offset and Lahiri
		/// ayanamsha passed in as "New Delhi"; only the date part of DateTime.Now is used.
		/// </summary>
		public static Sign GetTodayRashi()
		{
			return GetPanchang(new DateTime(DateTime.Now.Year,DateTime.Now.Month,DateTime.Now.Day,5,30,0), 5.3, 77.12, LongitudeEastWest.East, 28.36, LatitudeNorthSouth.North, "New Delhi", AyanamshName.Lahiri).Rashi;
		}

		/// <summary>
		/// Text-only panchang fields, one string per value.
		/// </summary>
		public struct PanchInfo
		{
			public string Weekday;
			public string Nakshatra;
			public string Yoga;
			public string Tithi;
			public string Karan;
			public string MoonSign;
			public string Sunrise;
			public string Sunset;
			public string PanDate;
		}

		public struct Prediction
        {
			public string Sign;
			public string Pred;
        }

		/// <summary>
		/// Adds the place label to the computed panchang; the place does not enter the calculation.
		/// </summary>
		public static Panchang GetPanchang(DateTime date, double GMTDiff, double longi, LongitudeEastWest longDir, double lat, LatitudeNorthSouth latDir, string place, AyanamshName ayan)
		{
			Panchang p = CalculatePanchang(date, GMTDiff, longi, longDir, lat, latDir, ayan);
			p.Place = place;
			return p;
		}

		/// <summary>
		/// Sunrise and sunset are stored as hour + minute / 100, so 6:45 becomes 6.45, not 6.75.
		/// Seconds are dropped. Rashi is the Moon's sign, and the weekday comes from the input date
		/// rather than from the chart.
		/// </summary>
		public static Panchang CalculatePanchang(DateTime date, double GMTDiff, double longi, LongitudeEastWest longDir, double lat, LatitudeNorthSouth latDir, AyanamshName ayan)
		{
			BasicAstroFactors bf = CalculatePlanets(date, GMTDiff, longi, longDir, lat, latDir, ayan);
			Panchang p = new Panchang();
			p.Karan = bf.Karan;
			p.Nakshatra = bf.Nakshatra;
			p.Rashi = bf.GetPlanetSign(PlanetEnu.Moon);
			p.SunriseTime = bf.SunriseTime.Hour + (bf.SunriseTime.Minute / 100.0);
			p.SunsetTime = bf.SunsetTime.Hour + (bf.SunsetTime.Minute / 100.0);
			p.Tithi = bf.TithiNum;
			p.Weekday = date.DayOfWeek;
			p.Yoga = bf.Yoga;
			p.Date = date;
			return p;
		}
	}
}
