using System;

namespace MsmsImportExport
{
    /// <summary>
    /// Runs a function on the thread that owns the user interface, from whichever thread calls it.
    /// </summary>
    public interface IInvokeOnParentThread
    {
        T InvokeIfRequired<T>(Func<T> function);
    }
}
