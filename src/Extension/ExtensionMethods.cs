/*
 * Turns room codes into display names for the lobby. Each of the three room enums gets an
 * EnumValue extension that maps its members to fixed labels, with a generic label for any member
 * not listed. FormatRoom takes a raw code string, finds which enum defines that exact name, parses
 * it and passes it to the matching EnumValue. GetEnumDescription is a separate lookup that reads a
 * Description attribute from any enum member.
 */
using System.Linq;
using TordeRex;
namespace Extension {
  public  static class ExtensionMethods {
        /// <summary>
        /// Landmark rooms show the landmark name, mostly without the city or country part of the
        /// code, so Eiffel_Tower_Paris becomes "Eiffel Tower"; any member not listed gets "Normal
        /// Room".
        /// </summary>
        public static string EnumValue (this NORMALROOM e)
        {
            switch (e)
            {
                case NORMALROOM.Christ_Statue_Rio:
                    return "Christ Statue";
                
                case NORMALROOM.Eiffel_Tower_Paris:
                    return "Eiffel Tower";
                case NORMALROOM.Golden_Gate_Bridge_USA:
                    return "Golden Gate Bridge";
                case NORMALROOM.Great_Wall_of_China:
                    return "Great Wall of China";
                case NORMALROOM.Hawai_Islands:
                    return "Hawai Islands";
                case NORMALROOM.Hollywood:
                    return "Hollywood";
                case NORMALROOM.Las_Vegas:
                    return "Las Vegas";
                case NORMALROOM.Leaning_Tower_of_PisaItaly:
                    return "Leaning Tower of Pisa";
                case NORMALROOM.The_Colosseum_Rome:
                    return "The Colosseum";
                case NORMALROOM.Machu_Picchu:
                    return "Machu Picchu";
                case NORMALROOM.Mt_Rushmore:
                    return "Mt. Rushmore";
                case NORMALROOM.Opera_House_Sydney:
                    return "Sydney Opera House";
                case NORMALROOM.Pyramids_of_Giza:
                    return "Pyramids of Giza";
                case NORMALROOM.Statue_of_Liberty_USA:
                    return "Statue of Liberty";
                case NORMALROOM.Stonehenge_England:
                    return "Stonehenge";
                default:
                    return "Normal Room";
            }
        }
        /// <summary>
        /// Special-mode members get spaced names, for example QuickShot_Bingo becomes "QuickShot
        /// Bingo" and TreasureHunt_Bingo becomes "Treasure Hunt"; unlisted members get "Special
        /// Room".
        /// </summary>
        public static string EnumValue (this SPECIALROOM e)
        {
            switch (e)
            {
                case SPECIALROOM.BetBingo:
                    return "Bet Bingo";
                
                case SPECIALROOM.BlackOut_Bingo:
                    return "BlackOut Bingo";
                case SPECIALROOM.Crazy_Bingo:
                    return "Crazy Bingo";
                case SPECIALROOM.Multiple_Bingo:
                    return "Multiple Bingo";
                case SPECIALROOM.Pure_Bingo:
                    return "Pure Bingo";
                case SPECIALROOM.QuickShot_Bingo:
                    return "QuickShot Bingo";
                case SPECIALROOM.Reverse_Bingo:
                    return "Reverse Bingo";
                case SPECIALROOM.Solid_Bingo:
                    return "Solid Bingo";
                case SPECIALROOM.Speed_Bingo:
                    return "Speed Bingo";
                case SPECIALROOM.TreasureHunt_Bingo:
                    return "Treasure Hunt";
                default:
                    return "Special Room";
                }
        }
        /// <summary>
        /// Tournament members become challenge labels, with Daily_Free shown as "Daily Challenge";
        /// unlisted members get "Tournament Room".
        /// </summary>
        public static string EnumValue (this TOURNAMENTROOM e)
        {
            switch (e)
            {
                case TOURNAMENTROOM.Daily_Free:
                    return "Daily Challenge";
                case TOURNAMENTROOM.Weekly:
                    return "Weekly Challenge";
                
                case TOURNAMENTROOM.Monthly:
                    return "Monthly Challenge";
                
                default:
                    return "Tournament Room";
                }
        }

        /// <summary>
        /// Returns the display name for a room code string, or null when no room enum has a member
        /// of that exact, case-sensitive name.
        /// </summary>
        public static string FormatRoom (this string str) {
            // Normal rooms are checked first, so a name defined in more than one enum resolves as
            // a normal room. Checking the name list before calling Enum.Parse keeps Parse from
            // throwing on an unknown code.
            if ( System.Enum.GetNames (typeof (NORMALROOM)).ToList ().Contains (str))
            {
                // Example: "Mt_Rushmore" matches here, parses to NORMALROOM.Mt_Rushmore and
                // returns "Mt. Rushmore".
                return ( (NORMALROOM) System.Enum.Parse (typeof (NORMALROOM), str)).EnumValue ();
            }
            else if (System.Enum.GetNames (typeof (SPECIALROOM)).Contains (str))
            {
               return ( (SPECIALROOM) System.Enum.Parse (typeof (SPECIALROOM), str)).EnumValue ();
            }
            else if (System.Enum.GetNames (typeof (TOURNAMENTROOM)).Contains (str))
            {
                return ( (TOURNAMENTROOM) System.Enum.Parse (typeof (TOURNAMENTROOM), str)).EnumValue ();
            }
            // Reached for any code missing from all three enums, so callers get null rather than a
            // fallback label.
            return null;
        }
        /// <summary>
        /// Returns the text of the first Description attribute on the member, or the member name
        /// itself when it has none.
        /// </summary>
        public static string GetEnumDescription(System.Enum value)
        {
	        // The field is found by the member's name, because each enum member is a public static
	        // field of its enum type.
	        System.Reflection.FieldInfo fi = value.GetType().GetField(value.ToString());

	        System.ComponentModel.DescriptionAttribute[] attributes = (System.ComponentModel.DescriptionAttribute[])fi.GetCustomAttributes(typeof(System.ComponentModel.DescriptionAttribute), false);

	        if (attributes != null && attributes.Length > 0)
		        return attributes[0].Description;
	        else
		        return value.ToString();
        }
    }
}
