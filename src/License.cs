/*
 * Supplies the licence settings to LicenseBase and turns a product id into a key by passing each
 * character through a fixed table and grouping the output with hyphens. The constructor hands
 * LicenseBase the interval constant, the install date stored in LibGoogleTool's settings and the
 * purchase URL resource. Pid2Key is the override that does the conversion.
 */
using System.Collections.Generic;
using LibGoogleTool;

namespace gCalendarSync
{
    public class License : LicenseBase
    {
        /// <summary>
        /// Passed to LicenseBase as the first constructor argument.
        /// </summary>
        public const int TRY_INTERVAL_DATE = 60;

        public License()
            : base(TRY_INTERVAL_DATE, LibGoogleTool.Properties.Settings.Default.InstallDate, Properties.Resources.url_Purchase)
        {}

        public override string Pid2Key(string pid)
        {
            // The table is rebuilt on every call and covers only A-Z, a-z and 0-9, so any other
            // character in pid makes the dictionary indexer throw KeyNotFoundException.
            var map = new Dictionary<char, string>();

            map['A'] = "S";
            map['B'] = "V";
            map['C'] = "Z";
            map['D'] = "x";
            map['E'] = "D";
            map['F'] = "n";
            map['G'] = "7";
            map['H'] = "p";
            map['I'] = "K";
            map['J'] = "b";
            map['K'] = "9";
            map['L'] = "r";
            map['M'] = "Y";
            map['N'] = "A";
            map['O'] = "U";
            map['P'] = "k";
            map['Q'] = "q";
            map['R'] = "m";
            map['S'] = "i";
            map['T'] = "z";
            map['U'] = "3";
            map['V'] = "u";
            map['W'] = "w";
            map['X'] = "M";
            map['Y'] = "y";
            map['Z'] = "8";

            map['a'] = "4";
            map['b'] = "t";
            map['c'] = "J";
            map['d'] = "C";
            map['e'] = "6";
            map['f'] = "B";
            map['g'] = "N";
            map['h'] = "E";
            map['i'] = "5";
            map['j'] = "O";
            map['k'] = "s";
            map['l'] = "P";
            map['m'] = "R";
            map['n'] = "H";
            map['o'] = "G";
            map['p'] = "o";
            map['q'] = "W";
            map['r'] = "Q";
            map['s'] = "I";
            map['t'] = "X";
            map['u'] = "1";
            map['v'] = "h";
            map['w'] = "j";
            map['x'] = "0";
            map['y'] = "2";
            map['z'] = "f";

            map['1'] = "v";
            map['2'] = "l";
            map['3'] = "e";
            map['4'] = "a";
            map['5'] = "c";
            map['6'] = "g";
            map['7'] = "L";
            map['8'] = "d";
            map['9'] = "T";
            map['0'] = "F";

            // cnt counts input characters, and a hyphen follows every fourth one except the
            // sixteenth. A 16-character pid therefore gives four groups of four joined by three
            // hyphens, and an empty pid gives an empty string.
            var cnt = 0;
            var ret = "";
            foreach (var c in pid)
            {
                cnt++;
                ret += map[c];
                if (cnt % 4 == 0 && cnt != 16)
                {
                    ret += "-";
                }
            }


            return ret;
        }
	}
}
