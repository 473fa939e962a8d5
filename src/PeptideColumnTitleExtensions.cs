/*
 * Looks up the text attached to an enum value through its StringValueAttribute, which is how
 * spreadsheet column titles are matched.
 */
using System;
using MsmsImportExport;

namespace ProteomeDiscovererMsmsImportExport
{
    internal static class PeptideColumnTitleExtensions
    {
        internal static string StringValue(this Enum value)
        {
            var attributes =
                value.GetType().GetField(value.ToString()).GetCustomAttributes(typeof (StringValueAttribute), false) as
                    StringValueAttribute[];
            // Values without the attribute yield null rather than their name.
            if (attributes == null || attributes.Length == 0)
            {
                return null;
            }
            return attributes[0].StringValue;
        }
    }
}
