namespace MsmsImportExport
{
    public interface IAskForMgfFile
    {
        /// <summary>
        /// The path of the peak-list file to read for the name that the search results give, or
        /// null when there is none.
        /// </summary>
        string Open(string mgfFileName);
    }
}
