/*
 * Prints three datasets that QueryManager loads, each under its sheet name, as one tab-separated
 * line per item listing its public property values.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TestReport.Generator
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Print("cicliAvarie", QueryManager.GetAllCAs());
            Print("viewCicliDettaglio", QueryManager.GetAllCDs());
            Print("viewAltreLavorazioniReport", QueryManager.GetAllALs());
        }

        static void Print<T>(string sheet, List<T> items)
        {
            Console.WriteLine(sheet);
            // A null list prints only the sheet name and no rows.
            if (items == null) return;

            foreach (T item in items)
            {
                Console.WriteLine(String.Join("\t", typeof(T).GetProperties().Select(p => p.GetValue(item))));
            }
        }
    }
}
