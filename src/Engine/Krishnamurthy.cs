namespace HoroCalc202x.CalcManager
{
	/// <summary>
	/// KP sub and sub-sub lords: a nakshatra's 13°20' split in Vimshottari order and proportion.
	/// </summary>
	public class Krishnamurthy
	{
		/// <summary>
		/// Vimshottari years, in the order of BasicAstroFactors.DashaLords (120 in all).
		/// </summary>
		private static readonly double[] Years = { 7, 20, 6, 10, 7, 18, 16, 19, 17 };
		private const double NakshatraSpan = 40.0 / 3;

		private BasicAstroFactors Basics;

		public Krishnamurthy(BasicAstroFactors basics)
		{
			Basics = basics;
		}

		public PlanetEnu GetSubLord(double deg)
		{
			double pos = deg % NakshatraSpan;
			double span = NakshatraSpan;
			return BasicAstroFactors.DashaLords[Split((int)BasicAstroFactors.GetNakshatra(deg) % 9, ref pos, ref span)];
		}

		public PlanetEnu GetSubSubLord(double deg)
		{
			double pos = deg % NakshatraSpan;
			double span = NakshatraSpan;
			int sub = Split((int)BasicAstroFactors.GetNakshatra(deg) % 9, ref pos, ref span);
			return BasicAstroFactors.DashaLords[Split(sub, ref pos, ref span)];
		}

		/// <summary>
		/// Splits span into nine parts starting at lord k; returns the lord of the part that holds pos,
		/// leaving pos as the offset into that part and span as its length.
		/// </summary>
		private static int Split(int k, ref double pos, ref double span)
		{
			for (int i = 0; ; i++)
			{
				int j = (k + i) % 9;
				double part = span * Years[j] / 120;
				if (pos < part || i == 8)
				{
					span = part;
					return j;
				}
				pos -= part;
			}
		}
	}
}
