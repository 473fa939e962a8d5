// Stands in for the host application, which is not part of this project, and does the host's part
// and no more: it finds the plug-in's import method through MEF in its own folder, calls it, and
// prints one line per hit, "cancelled" when the import returns null, or the message of an error.
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.Globalization;
using System.Linq;

namespace ExampleHost
{
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            var container = new CompositionContainer(new DirectoryCatalog(AppDomain.CurrentDomain.BaseDirectory));
            var import = container.GetExports<Func<IEnumerable<IDictionary<string, object>>>, IDictionary<string, object>>(
                "Nonlinear.Rothbury.Lcms.ProteinIdImportMethod2").Single();
            Console.WriteLine("Import method: {0}", import.Metadata["Title"]);
            try
            {
                var hits = import.Value();
                if (hits == null)
                {
                    Console.WriteLine("cancelled");
                    return;
                }
                foreach (var hit in hits)
                {
                    Console.WriteLine(string.Join(", ", hit.Select(field => field.Key + "=" + Text(field.Value))));
                }
            }
            catch (Exception exception)
            {
                Console.WriteLine(exception.Message);
            }
        }

        private static string Text(object value)
        {
            var modifications = value as KeyValuePair<string, int>[];
            return modifications == null
                ? Convert.ToString(value, CultureInfo.InvariantCulture)
                : "[" + string.Join("; ", modifications.Select(modification => modification.Key + " at " + modification.Value)) + "]";
        }
    }
}
