/*
 * Opens and parses each MGF file named by the spreadsheet at most once, asking the prompter for it
 * on first use and reusing the parsed result afterwards.
 */
using System.Collections.Generic;
using MsmsImportExport;

namespace ProteomeDiscovererMsmsImportExport
{

    public class LegacyMgfFileCache
    {
        private readonly IAskForMgfFile mgfFilePathPrompter;
        private readonly Dictionary<string, LegacyMgfFile> cachedFiles = new Dictionary<string, LegacyMgfFile>();

        public LegacyMgfFileCache(IAskForMgfFile mgfFilePathPrompter)
        {
            this.mgfFilePathPrompter = mgfFilePathPrompter;
        }
        public LegacyMgfFile File(string mgfFileName)
        {
            LegacyMgfFile mgfFile;
            // Keys use the default ordinal, case-sensitive comparison, so names differing only in
            // case are opened separately.
            if (!cachedFiles.TryGetValue(mgfFileName, out mgfFile))
            {
                mgfFile = LegacyMgfFile.Parse(mgfFilePathPrompter.Open(mgfFileName));
                cachedFiles.Add(mgfFileName, mgfFile);
            }
            return mgfFile;
        }
    }
}
