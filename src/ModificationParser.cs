/*
 * Turns one modification token from the spreadsheet into a named modification at a residue
 * position, handling terminal tokens and residue-plus-number tokens.
 */
using System.Globalization;
using System.Text.RegularExpressions;
using MsmsImportExport;

namespace ProteomeDiscovererMsmsImportExport
{
    public static class ModificationParser
    {
        public static PeptideModification Parse(string text, PeptideInformation unmodified)
        {
            int pos;
            string posName;
            int tailPos;
            if (text.StartsWith("N-Term", System.StringComparison.OrdinalIgnoreCase))
            {
                pos = unmodified.NTerminal;
                posName = "N-Term";
                tailPos = "N-Term".Length;
            }
            else if (text.StartsWith("C-Term", System.StringComparison.OrdinalIgnoreCase))
            {
                pos = unmodified.CTerminal;
                posName = "C-Term";
                tailPos = "C-Term".Length;
            }
            else
            {
                // For a token such as "M3(Oxidation)", the first digit run gives the 1-based
                // position, stored 0-based as 2, and the text before it, "M", becomes the position
                // name; a token without digits makes int.Parse throw FormatException.
                var numberMatch = Regex.Match(text, "[0-9]+");
               
                pos = int.Parse(text.Substring(numberMatch.Index, numberMatch.Length),
                    CultureInfo.InvariantCulture) - 1;
                posName = text.Substring(0, numberMatch.Index);
                tailPos = numberMatch.Index + numberMatch.Length;
            }
            // Everything after the position, with parentheses removed, is the name, so the example
            // yields "Oxidation (M)" at position 2.
            var modName = text.Substring(tailPos, text.Length - tailPos);
            modName = modName.Replace("(", string.Empty);
            modName = modName.Replace(")", string.Empty);

            return new PeptideModification(string.Format(CultureInfo.InvariantCulture, "{0} ({1})", modName, posName),
                pos);
        }
    }
}
