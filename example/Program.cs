/*
 * Takes a local date and time, a GMTDiff in hours.minutes and two suffixed coordinates from the
 * command line, builds one chart with AstroManager.CalculatePlanets and prints planet, house, Kal
 * Sarp, gemstone, panchang, Chogadia, Hora and Rahu Kaal results. The coordinates are kept in two
 * forms: the raw suffixed strings go to the Chogadia and Rahu Kaal string overloads, and number
 * plus enum pairs go to the other calls. The planet, house, Kal Sarp and gemstone lines reuse the
 * chart returned first, while the panchang and daily calls take the birth details again.
 */
using AlsaVo;
using Calculator202x.Calculator;
using HoroCalc202x;
using System;

// Prints the library's jobs for a local date and time, GMTDiff and coordinates, for example:
// dotnet run --project example -- 2024-01-15T10:30 5.3 77.12E 28.36N
DateTime date = DateTime.Parse(args[0]);
double gmt = double.Parse(args[1]);
string lng = args[2], lat = args[3];
// Drops the one-letter hemisphere suffix, so "77.12E" becomes 77.12, which is still
// degrees.minutes (77°12') and not decimal degrees.
double longi = double.Parse(lng.Substring(0, lng.Length - 1));
double lati = double.Parse(lat.Substring(0, lat.Length - 1));
// Any suffix other than an upper-case E counts as West, and the same holds for N and South below.
LongitudeEastWest ew = lng.EndsWith("E") ? LongitudeEastWest.East : LongitudeEastWest.West;
LatitudeNorthSouth ns = lat.EndsWith("N") ? LatitudeNorthSouth.North : LatitudeNorthSouth.South;
AyanamshName ayan = AyanamshName.Lahiri;

BasicAstroFactors bf = AstroManager.CalculatePlanets(date, gmt, longi, ew, lati, ns, ayan);
foreach (PlanetEnu pl in Enum.GetValues<PlanetEnu>())
{
	AstroManager.PlanetData pd = AstroManager.GetPlanetData(pl, bf);
	Console.WriteLine(pl + ": " + pd.Degrees + ", " + pd.SignDeg + ", " + pd.Nakshatra);
}
for (int h = 1; h <= 12; h++)
{
	AstroManager.hData hd = AstroManager.GetHouseData(h, bf);
	Console.WriteLine("House " + hd.Serial + ": " + hd.Cusp + ", " + hd.SNSS);
}
Console.WriteLine("Kal Sarp: " + AstroManager.GetKalSarpType(bf));
// The first house's cusp text begins with its sign name, as "Sagittarius 2° 2…" does in the tests,
// so the first word is the lagna sign.
string lagna = AstroManager.GetHouseData(1, bf).Cusp.Split(' ')[0];
Console.WriteLine("Gemstone for " + lagna + ": " + AstroManager.GetGemName(AstroManager.GetGemstonePlanet(lagna)));
AstroManager.Panchang p = AstroManager.GetPanchang(date, gmt, longi, ew, lati, ns, "", ayan);
Console.WriteLine("Panchang: " + p.Weekday + ", tithi " + p.Tithi + ", " + p.Nakshatra + ", yoga " + p.Yoga + ", karan " + p.Karan
	+ ", Moon in " + p.Rashi + ", sunrise " + p.SunriseTime.ToString("0.00") + ", sunset " + p.SunsetTime.ToString("0.00"));
foreach (AstroManager.ChogInfo c in AstroManager.GetChogadiaForDay(date, gmt, lng, lat, "", ayan))
	Console.WriteLine("Chogadia " + c.ChogadiaName + ": " + c.StartTime + " To " + c.EndTime + ", " + c.Effect);
foreach (AstroManager.HoraInfo h in AstroManager.GetHoraForDay(date, gmt, longi, ew, lati, ns, "", ayan))
	Console.WriteLine("Hora " + h.HoraName + ": " + h.StartTime + " To " + h.EndTime + ", " + h.Effect);
Console.WriteLine("Rahu Kaal: " + AstroManager.GetRahuKaalForDay(date, gmt, lng, lat, "", ayan));
