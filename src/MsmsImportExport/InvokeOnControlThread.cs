using System;
using System.Windows.Forms;

namespace MsmsImportExport
{
    public class InvokeOnControlThread : IInvokeOnParentThread
    {
        private readonly Control control;

        public InvokeOnControlThread(Control control)
        {
            this.control = control;
        }

        public T InvokeIfRequired<T>(Func<T> function)
        {
            return control.InvokeRequired ? (T) control.Invoke(function) : function();
        }
    }
}
