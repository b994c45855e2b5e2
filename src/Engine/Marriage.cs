namespace HoroCalc202x.CalcManager
{
	/// <summary>
	/// Keeps the boy's and the girl's charts together for matching.
	/// </summary>
	public class Marriage
	{
		public BasicAstroFactors Boy;
		public BasicAstroFactors Girl;

		public Marriage(BasicAstroFactors boy, BasicAstroFactors girl)
		{
			Boy = boy;
			Girl = girl;
		}
	}
}
