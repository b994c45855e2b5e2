/*
 * Declares the enums the engine's tables and arrays are indexed by. PlanetEnu orders
 * Calculation.Positions and the lord lookups. Sign and Nakshatras come from dividing longitudes
 * into 30° and 13°20' parts, and Karan and YogaSS are cast from computed integers. Reordering any
 * member therefore changes results.
 */
namespace HoroCalc202x
{
	public enum PlanetEnu { Sun, Moon, Mars, Mercury, Jupiter, Venus, Saturn, Rahu, Ketu }
	public enum Sign { Aries, Taurus, Gemini, Cancer, Leo, Virgo, Libra, Scorpio, Sagittarius, Capricorn, Aquarius, Pisces }
	public enum House { H1, H2, H3, H4, H5, H6, H7, H8, H9, H10, H11, H12 }
	public enum Nakshatras
	{
		Ashwini, Bharani, Krittika, Rohini, Mrigashira, Ardra, Punarvasu, Pushya, Ashlesha, Magha, PurvaPhalguni,
		UttaraPhalguni, Hasta, Chitra, Swati, Vishakha, Anuradha, Jyeshtha, Mula, PurvaAshadha, UttaraAshadha,
		Shravana, Dhanishta, Shatabhisha, PurvaBhadrapada, UttaraBhadrapada, Revati
	}
	public enum Karan { Bava, Balava, Kaulava, Taitila, Gara, Vanija, Vishti, Shakuni, Chatushpada, Naga, Kimstughna }
	public enum YogaSS
	{
		Vishkambha, Priti, Ayushman, Saubhagya, Shobhana, Atiganda, Sukarma, Dhriti, Shula, Ganda, Vriddhi, Dhruva,
		Vyaghata, Harshana, Vajra, Siddhi, Vyatipata, Variyan, Parigha, Shiva, Siddha, Sadhya, Shubha, Shukla,
		Brahma, Indra, Vaidhriti
	}
}
