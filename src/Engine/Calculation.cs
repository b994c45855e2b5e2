/*
 * Computes a chart in Calculate. It turns the local birth time into a Julian day and centuries
 * since J2000, then builds the Sun and Moon from series, five planets from Keplerian elements seen
 * from the Earth-Moon row, and Rahu from the mean node. A linear ayanamsha is subtracted from
 * every value to fill Positions. From sidereal time it also derives the MC, the ascendant and
 * Placidus intermediate cusps into Cusps, and the sunrise and sunset of the chart's date. Nothing
 * is computed until Calculate runs; before that, Positions and the cusps hold zeros.
 */
using HoroCalc202x;
using System;

namespace Calculator202x.Calculator
{
	public enum Gender { Male, Female }
	public enum LongitudeEastWest { East, West }
	public enum LatitudeNorthSouth { North, South }
	public enum RahuMeanTrue { Mean }
	public enum AyanamshName { Lahiri }

	/// <summary>
	/// Works out a chart's sidereal positions, Placidus (KP) cusps, sunrise and sunset from the
	/// birth details. Coordinates and GMTDiff are written degrees.minutes (5.3 is +5 h 30 min).
	/// </summary>
	public class Calculation
	{
		public struct BirthDetailsStru
		{
			public int Day;
			public int Month;
			public int Year;
			public int Hours;
			public int Minutes;
			public int Seconds;
			public int LatDeg;
			public int LatMT;
			public int LongDeg;
			public int LongMT;
			public double GMTDiff;
			public LatitudeNorthSouth LatNS;
			public LongitudeEastWest LongEW;
			public Gender Gender;
		}

		/// <summary>
		/// Keplerian elements (a, e, I, L, perihelion, node), each value then its rate per century,
		/// J2000 ecliptic, for Mercury, Venus, Earth-Moon, Mars, Jupiter and Saturn.
		/// </summary>
		private static readonly double[][] Elements =
		{
			new double[] { 0.38709927, 0.00000037, 0.20563593, 0.00001906, 7.00497902, -0.00594749, 252.25032350, 149472.67411175, 77.45779628, 0.16047689, 48.33076593, -0.12534081 },
			new double[] { 0.72333566, 0.00000390, 0.00677672, -0.00004107, 3.39467605, -0.00078890, 181.97909950, 58517.81538729, 131.60246718, 0.00268329, 76.67984255, -0.27769418 },
			new double[] { 1.00000261, 0.00000562, 0.01671123, -0.00004392, -0.00001531, -0.01294668, 100.46457166, 35999.37244981, 102.93768193, 0.32327364, 0, 0 },
			new double[] { 1.52371034, 0.00001847, 0.09339410, 0.00007882, 1.84969142, -0.00813131, -4.55343205, 19140.30268499, -23.94362959, 0.44441088, 49.55953891, -0.29257343 },
			new double[] { 5.20288700, -0.00011607, 0.04838624, -0.00013253, 1.30439695, -0.00183714, 34.39644051, 3034.74612775, 14.72847983, 0.21252668, 100.47390909, 0.20469106 },
			new double[] { 9.53667594, -0.00125060, 0.05386179, -0.00050991, 2.48599187, 0.00193609, 49.95424423, 1222.49362201, 92.59887831, -0.41897216, 113.66242448, -0.28867794 },
		};

		/// <summary>
		/// Moon's longitude terms: coefficient, then the multiples of D, M, M' and F.
		/// </summary>
		private static readonly double[] MoonTerms =
		{
			6.288774, 0, 0, 1, 0, 1.274027, 2, 0, -1, 0, 0.658314, 2, 0, 0, 0, 0.213618, 0, 0, 2, 0,
			-0.185116, 0, 1, 0, 0, -0.114332, 0, 0, 0, 2, 0.058793, 2, 0, -2, 0, 0.057066, 2, -1, -1, 0,
			0.053322, 2, 0, 1, 0, 0.045758, 2, -1, 0, 0, -0.040923, 0, 1, -1, 0, -0.034720, 1, 0, 0, 0,
			-0.030383, 0, 1, 1, 0, 0.015327, 2, 0, 0, -2,
		};

		private BirthDetailsStru Details;
		private double[] Cusps = new double[13];
		/// <summary>
		/// Sidereal longitudes, indexed by PlanetEnu.
		/// </summary>
		public double[] Positions = new double[9];
		public DateTime Sunrise;
		public DateTime Sunset;

		public Calculation(BirthDetailsStru bd, RahuMeanTrue rahu, AyanamshName ayan)
		{
			Details = bd;
		}

		public void Calculate()
		{
			BirthDetailsStru bd = Details;
			double zone = DegMin(bd.GMTDiff);
			double lat = (bd.LatDeg + bd.LatMT / 60.0) * (bd.LatNS == LatitudeNorthSouth.North ? 1 : -1);
			double lng = (bd.LongDeg + bd.LongMT / 60.0) * (bd.LongEW == LongitudeEastWest.East ? 1 : -1);
			DateTime date = new DateTime(bd.Year, bd.Month, bd.Day);
			// Local clock time minus the decimal zone gives UT: 10:30 at 5.3 (5.5 h) becomes
			// 05:00.
			double jd = JulianDay(date.AddHours(bd.Hours + bd.Minutes / 60.0 + bd.Seconds / 3600.0 - zone));
			// Julian centuries from J2000; for that 05:00 UT instant t is about 0.24037.
			double t = (jd - 2451545) / 36525;
			// A linear ayanamsha, about 24.189° at t = 0.24037, which is later taken from every
			// position and cusp.
			double ayanamsha = 23.85306 + 1.396971 * t;
			double l0;
			double[] pos = new double[9];
			pos[(int)PlanetEnu.Sun] = SunLongitude(t, out l0);
			pos[(int)PlanetEnu.Moon] = MoonLongitude(t);
			// Row 2 is the Earth-Moon body; subtracting its vector from a planet's turns a
			// heliocentric position into a geocentric direction.
			double[] earth = Heliocentric(2, t);
			// Pairs of a PlanetEnu index and an Elements row; row 2 is left out because it is the
			// observer.
			int[] planets = { (int)PlanetEnu.Mercury, 0, (int)PlanetEnu.Venus, 1, (int)PlanetEnu.Mars, 3, (int)PlanetEnu.Jupiter, 4, (int)PlanetEnu.Saturn, 5 };
			for (int i = 0; i < planets.Length; i += 2)
			{
				double[] p = Heliocentric(planets[i + 1], t);
				// Atan2 gives -180 to 180 degrees, and the Expunger pass below wraps it. The
				// 1.396971 per century added here is the same rate at which the ayanamsha grows.
				pos[planets[i]] = Deg(Math.Atan2(p[1] - earth[1], p[0] - earth[0])) + 1.396971 * t;
			}
			// The mean node runs backwards: at t = 0.24037 it is about -339.87°; less 24.19° and
			// wrapped, that gives 355.94.
			pos[(int)PlanetEnu.Rahu] = 125.0445479 - 1934.1362891 * t;
			pos[(int)PlanetEnu.Ketu] = pos[(int)PlanetEnu.Rahu] + 180;
			for (int i = 0; i < 9; i++)
				Positions[i] = Functions.Expunger(pos[i] - ayanamsha, 360);

			double eps = Rad(23.4392911 - 0.0130042 * t);
			double phi = Rad(lat);
			// Greenwich sidereal time in degrees plus east longitude (west counts negative) gives
			// RAMC.
			double ramc = Rad(280.46061837 + 360.98564736629 * (jd - 2451545) + 0.000387933 * t * t + lng);
			double mc = Deg(Math.Atan2(Math.Sin(ramc), Math.Cos(ramc) * Math.Cos(eps)));
			double asc = Deg(Math.Atan2(Math.Cos(ramc), -(Math.Sin(ramc) * Math.Cos(eps) + Math.Tan(phi) * Math.Sin(eps))));
			double[] c = new double[13];
			c[1] = asc;
			c[10] = mc;
			c[11] = Placidus(ramc, eps, phi, 1 / 3.0, true);
			c[12] = Placidus(ramc, eps, phi, 2 / 3.0, true);
			c[2] = Placidus(ramc, eps, phi, 2 / 3.0, false);
			c[3] = Placidus(ramc, eps, phi, 1 / 3.0, false);
			// Cusps 4 to 9 mirror 10, 11, 12, 1, 2 and 3 by 180°, so those six must be set first;
			// h = 7 maps to (7 + 6) % 12 = 1.
			for (int h = 4; h <= 9; h++)
				c[h] = c[(h + 6) % 12 == 0 ? 12 : (h + 6) % 12] + 180;
			// Index 0 is never written, so only houses 1 to 12 are meaningful in GetKPHouse.
			for (int h = 1; h <= 12; h++)
				Cusps[h] = Functions.Expunger(c[h] - ayanamsha, 360);

			// Sunrise and sunset from the Sun at local noon of the chart's date.
			double tn = (JulianDay(date.AddHours(12 - zone)) - 2451545) / 36525;
			double lam = Rad(SunLongitude(tn, out l0));
			double alpha = Deg(Math.Atan2(Math.Cos(eps) * Math.Sin(lam), Math.Cos(lam)));
			double decl = Math.Asin(Math.Sin(eps) * Math.Sin(lam));
			// Equation of time in minutes, four per degree of difference between mean longitude
			// and right ascension, after that difference is wrapped into -180 to 180.
			double eqTime = 4 * (Functions.Expunger(l0 - 0.0057183 - alpha + 180, 360) - 180);
			// Local apparent noon on the zone clock: for 77.2° E and zone 5.5 it is 12 - 5.147 +
			// 5.5 = 12.353 h, before the equation of time is applied.
			double noon = 12 - lng / 15 - eqTime / 60 + zone;
			// Hour angle of the Sun's centre at -0.8333° altitude, which allows for refraction and
			// the solar radius; dividing by 15 turns it into hours either side of noon.
			double h0 = Deg(Math.Acos((Math.Sin(Rad(-0.8333)) - Math.Sin(phi) * Math.Sin(decl)) / (Math.Cos(phi) * Math.Cos(decl))));
			Sunrise = date.AddHours(noon - h0 / 15);
			Sunset = date.AddHours(noon + h0 / 15);
		}

		/// <summary>
		/// The sidereal Placidus cusp of house h, 1 to 12.
		/// </summary>
		public double GetKPHouse(int h)
		{
			return Cusps[h];
		}

		/// <summary>
		/// Tropical Placidus cusp 11 or 12 (above, f of the semi-diurnal arc from RAMC) or 2 or 3
		/// (below, f of the semi-nocturnal arc short of RAMC + 180).
		/// </summary>
		private static double Placidus(double ramc, double eps, double phi, double f, bool above)
		{
			// The first guess ignores the ascensional difference; each of the ten passes
			// recomputes it from the declination of the current longitude and moves the right
			// ascension.
			double ra = above ? ramc + f * Math.PI / 2 : ramc + Math.PI - f * Math.PI / 2;
			double lam = Math.Atan2(Math.Sin(ra), Math.Cos(ra) * Math.Cos(eps));
			for (int i = 0; i < 10; i++)
			{
				double ad = Math.Asin(Math.Tan(phi) * Math.Tan(Math.Asin(Math.Sin(eps) * Math.Sin(lam))));
				ra = above ? ramc + f * (Math.PI / 2 + ad) : ramc + Math.PI - f * (Math.PI / 2 - ad);
				lam = Math.Atan2(Math.Sin(ra), Math.Cos(ra) * Math.Cos(eps));
			}
			return Deg(lam);
		}

		/// <summary>
		/// Apparent tropical longitude of the Sun; l0 gets its mean longitude.
		/// </summary>
		private static double SunLongitude(double t, out double l0)
		{
			l0 = 280.46646 + 36000.76983 * t;
			double m = Rad(357.52911 + 35999.05029 * t);
			double c = (1.914602 - 0.004817 * t) * Math.Sin(m) + (0.019993 - 0.000101 * t) * Math.Sin(2 * m) + 0.000289 * Math.Sin(3 * m);
			// Subtracting 0.00569° and the node-driven term turns the true longitude into the
			// apparent one.
			return l0 + c - 0.00569 - 0.00478 * Math.Sin(Rad(125.04 - 1934.136 * t));
		}

		private static double MoonLongitude(double t)
		{
			double[] args =
			{
				Rad(297.8501921 + 445267.1114034 * t), Rad(357.5291092 + 35999.0502909 * t),
				Rad(134.9633964 + 477198.8675055 * t), Rad(93.2720950 + 483202.0175233 * t),
			};
			double lam = 218.3164477 + 481267.88123421 * t - 0.00478 * Math.Sin(Rad(125.04 - 1934.136 * t));
			// Each term takes five entries, so the loop steps by five.
			for (int i = 0; i < MoonTerms.Length; i += 5)
				lam += MoonTerms[i] * Math.Sin(MoonTerms[i + 1] * args[0] + MoonTerms[i + 2] * args[1] + MoonTerms[i + 3] * args[2] + MoonTerms[i + 4] * args[3]);
			return lam;
		}

		/// <summary>
		/// Heliocentric ecliptic x and y (J2000) of the body at row p of Elements.
		/// </summary>
		private static double[] Heliocentric(int p, double t)
		{
			double[] v = new double[6];
			for (int i = 0; i < 6; i++)
				v[i] = Elements[p][2 * i] + Elements[p][2 * i + 1] * t;
			double a = v[0], e = v[1], inc = Rad(v[2]), node = Rad(v[5]);
			double w = Rad(v[4]) - node;
			// Mean anomaly is the mean longitude minus the longitude of perihelion.
			double m = Rad(Functions.Expunger(v[3] - v[4], 360));
			double ecc = m;
			// Newton steps on Kepler's equation E - e sin E = M, starting from E = M.
			for (int i = 0; i < 6; i++)
				ecc -= (ecc - e * Math.Sin(ecc) - m) / (1 - e * Math.Cos(ecc));
			double x = a * (Math.Cos(ecc) - e);
			double y = a * Math.Sqrt(1 - e * e) * Math.Sin(ecc);
			double xw = x * Math.Cos(w) - y * Math.Sin(w);
			double yw = (x * Math.Sin(w) + y * Math.Cos(w)) * Math.Cos(inc);
			// Rotating by the node puts the orbit-plane point into the ecliptic; only x and y are
			// returned.
			return new double[] { xw * Math.Cos(node) - yw * Math.Sin(node), xw * Math.Sin(node) + yw * Math.Cos(node) };
		}

		private static double JulianDay(DateTime ut)
		{
			// The DateTime is taken as UT whatever its Kind, and J2000 noon is JD 2451545.
			return (ut - new DateTime(2000, 1, 1, 12, 0, 0)).TotalDays + 2451545;
		}

		/// <summary>
		/// Reads degrees.minutes (or hours.minutes) as decimal: 5.3 gives 5.5.
		/// </summary>
		private static double DegMin(double x)
		{
			// Negative values keep their sign in both parts: -5.3 gives -5 - 0.5 = -5.5.
			return Math.Truncate(x) + Functions.Fract(x) / 60;
		}

		private static double Rad(double d)
		{
			return d * Math.PI / 180;
		}

		private static double Deg(double r)
		{
			return r * 180 / Math.PI;
		}
	}
}
