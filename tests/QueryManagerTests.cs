/*
 * Checks each QueryManager loader against workbooks in the output's data folder. A background task
 * answers the window whose title matches the sheet name, which the loader is expected to open.
 * Each test starts Answer before calling the loader and never awaits it. This works because
 * xdotool's search --sync waits until that window becomes visible. The last test covers a
 * cancelled dialog and a workbook that lacks the requested sheet.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using TestReport.Generator.Objects;
using Xunit;

namespace TestReport.Generator.Tests
{
    public class QueryManagerTests
    {
        // Answers the file dialog titled title as a user would: types the workbook's path and presses Return, or presses Escape without one.
        static Task Answer(string title, string workbook)
        {
            // A null workbook presses Escape; otherwise the typed path is absolute, so
            // "cicliAvarie.xlsx" becomes BaseDirectory/data/cicliAvarie.xlsx.
            string keys = workbook == null ? "key Escape" : "type \"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", workbook) + "\"";

            return Task.Run(() =>
            {
                // xdotool fails when a window that it looks at closes meanwhile; it looks again.
                while (Xdotool("search --sync --onlyvisible --name ^" + title + "$ windowfocus --sync " + keys) != 0) { }
                // Return is sent only after a path was typed, which confirms the dialog; the
                // Escape case needs nothing more.
                if (workbook != null) Xdotool("key Return");
            });
        }

        static int Xdotool(string arguments)
        {
            using (Process xdotool = Process.Start(new ProcessStartInfo("xdotool", arguments) { UseShellExecute = false, RedirectStandardError = true }))
            {
                // Standard error is drained before waiting, so a full pipe cannot stall the
                // process, and its messages stay out of the test output.
                xdotool.StandardError.ReadToEnd();
                xdotool.WaitForExit();
                return xdotool.ExitCode;
            }
        }

        [Fact]
        public void GetAllCAsReadsCicliAvarie()
        {
            Answer("cicliAvarie", "cicliAvarie.xlsx");
            List<CA> cas = QueryManager.GetAllCAs();

            Assert.Equal(2, cas.Count);
            Assert.Equal(2, cas[1].ID);
            Assert.Equal(20, cas[1].CIC_ID);
            Assert.Equal("Motore", cas[1].DESC);
            Assert.Equal(0, cas[0].CIC_ID);
        }

        [Fact]
        public void GetAllCDsReadsViewCicliDettaglio()
        {
            Answer("viewCicliDettaglio", "viewCicliDettaglio.xlsx");
            List<CD> cds = QueryManager.GetAllCDs();

            Assert.Equal(2, cds.Count);
            CD first = cds[0];
            Assert.Equal(new object[] { 1, 10, "Pastiglie", 4, 1, 0, 1, "", "SI", "Rossi" },
                new object[] { first.ID, first.CIC_ID, first.ML_DESCR, first.QTA, first.RIPR, first.SOST, first.CONT, first.NOTE, first.COMP, first.OPE });
            Assert.Equal("usurati", cds[1].NOTE);
            Assert.Equal(0, cds[1].QTA);
        }

        [Fact]
        public void GetAllALsReadsXAsTrue()
        {
            Answer("viewAltreLavorazioniReport", "viewAltreLavorazioniReport.xlsx");
            List<AL> als = QueryManager.GetAllALs();

            Assert.Equal(2, als.Count);
            AL second = als[1];
            Assert.Equal(new object[] { 2, 20, "Verniciatura", 3, false, true, false, "ritocco", "Neri", false },
                new object[] { second.ID, second.CIC_ID, second.LAVORO, second.QTA, second.RIPARAZIONE, second.SOSTITUZIONE, second.CONTROLLO, second.NOTE, second.OPE, second.COMPLETATO });
            Assert.True(als[0].RIPARAZIONE && als[0].COMPLETATO);
            Assert.Equal("", als[0].NOTE);
            Assert.Equal(0, als[0].QTA);
        }

        [Fact]
        public void LoadersFailWithoutAWorkbook()
        {
            // Escaping the dialog should make the loader return null rather than throw.
            Answer("cicliAvarie", null);
            Assert.Null(QueryManager.GetAllCAs());

            // The wrong workbook has no viewCicliDettaglio sheet, so the OleDbCommand stub throws
            // InvalidOperationException while searching for it.
            Answer("viewCicliDettaglio", "cicliAvarie.xlsx");
            Assert.Throws<InvalidOperationException>(() => QueryManager.GetAllCDs());
        }
    }
}
