/*
 * Declares a contract for any object exposing a settable numeric progress value.
 */
using System;
using ExcelTableReader;
using MsmsImportExport;

namespace ProteomeDiscovererMsmsImportExport
{
    public interface IRecordProgress
    {
        double Progress { get; set; }
    }
}
