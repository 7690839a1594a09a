/*
 * Loads three Excel worksheets into lists of CA, CD and AL objects, with one static method per
 * sheet. Each method asks the user for a workbook through a file dialog and fills the shared
 * connectionString template with the chosen path. It then selects every row of a fixed sheet name
 * and maps the columns by position into new objects. A cancelled dialog gives null, otherwise a
 * possibly empty list, and the three calls do not depend on each other.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Windows.Forms;

using TestReport.Generator.Objects;

namespace TestReport.Generator
{
    public class QueryManager
    {
        /// <summary>
        /// Template for the ACE OLEDB provider: {0} takes the workbook path, and HDR=YES makes the
        /// first sheet row the column headers, so that row is never returned as data.
        /// </summary>
        const string connectionString = @"Provider=Microsoft.ACE.OLEDB.12.0;Data Source={0};Extended Properties='Excel 12.0 Xml;HDR=YES;'";
        const string pathCD = @"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=C:\Users\User\Desktop\Proyecto Freelance\viewCicliDettaglio.csv;Extended Properties='Excel 12.0;HDR=Yes;'";
        const string pathAL = @"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=C:\Users\User\Desktop\Proyecto Freelance\viewAltreLavorazioniReport.csv;Extended Properties='Excel 8.0;HDR=Yes;'";

        public static List<CA> GetAllCAs() 
        {
            List<CA> result = new List<CA>();

            string pathCA = String.Empty;

            OpenFileDialog ofdCA = new OpenFileDialog()
            {
                Title = "cicliAvarie",
                FileName = "cicliAvarie.xls",
                Filter = "Excel Files|*.xls;*.xlsx;*.xlsm"
            };

            // Any result but OK, including Cancel, returns null rather than an empty list, so
            // callers must check for null.
            if (ofdCA.ShowDialog() != DialogResult.OK) return null;

            pathCA = String.Format(connectionString, ofdCA.FileName);

            using (OleDbConnection conn = new OleDbConnection(pathCA))
            {
                conn.Open();
                // The $ suffix selects a worksheet by name, so the chosen workbook must contain a
                // sheet named exactly cicliAvarie or the query fails.
                OleDbCommand cmd = new OleDbCommand("select * from [cicliAvarie$]", conn);
                using (OleDbDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        CA item = new CA();

                        // Columns are read by position, not by header, so the sheet's column order
                        // must match. Empty cells become 0, and text that is not a number makes
                        // Convert.ToInt32 throw. A numeric cell read as a double is rounded to the
                        // nearest even integer, so 2.5 gives 2 and 3.5 gives 4.
                        item.ID = Convert.ToInt32(reader[0] is DBNull ? 0 : reader[0]);
                        item.CIC_ID = Convert.ToInt32(reader[1] is DBNull ? 0 : reader[1]);
                        // An empty cell arrives as DBNull, which Convert.ToString turns into an
                        // empty string, so DESC is not null from this path.
                        item.DESC = Convert.ToString(reader[2]);

                        result.Add(item);
                    }
                }

                conn.Close();
            }

            return result;
        }

        /// <summary>
        /// Follows the same flow as GetAllCAs, but reads the viewCicliDettaglio sheet and maps ten
        /// columns.
        /// </summary>
        public static List<CD> GetAllCDs()
        {
            List<CD> result = new List<CD>();

            string pathCD = String.Empty;

            OpenFileDialog ofdCD = new OpenFileDialog()
            {
                Title = "viewCicliDettaglio",
                FileName = "viewCicliDettaglio.xls",
                Filter = "Excel Files|*.xls;*.xlsx;*.xlsm"
            };

            if (ofdCD.ShowDialog() != DialogResult.OK) return null;

            pathCD = String.Format(connectionString, ofdCD.FileName);

            using (OleDbConnection conn = new OleDbConnection(pathCD))
            {
                conn.Open();
                OleDbCommand cmd = new OleDbCommand("select * from [viewCicliDettaglio$]", conn);
                using (OleDbDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        CD item = new CD();

                        item.ID = Convert.ToInt32(reader[0] is DBNull ? 0 : reader[0]);
                        item.CIC_ID = Convert.ToInt32(reader[1] is DBNull ? 0 : reader[1]);
                        item.ML_DESCR = Convert.ToString(reader[2]);
                        item.QTA = Convert.ToInt32(reader[3] is DBNull ? 0 : reader[3]);
                        // RIPR, SOST and CONT are kept as integers, with empty cells as 0, unlike
                        // the X flags that GetAllALs builds from its columns 4 to 6.
                        item.RIPR = Convert.ToInt32(reader[4] is DBNull ? 0 : reader[4]);
                        item.SOST = Convert.ToInt32(reader[5] is DBNull ? 0 : reader[5]);
                        item.CONT = Convert.ToInt32(reader[6] is DBNull ? 0 : reader[6]);
                        item.NOTE = Convert.ToString(reader[7]);
                        // Here index 8 holds COMP and index 9 holds OPE, while GetAllALs reads OPE
                        // from index 8 and its X flag from index 9.
                        item.COMP = Convert.ToString(reader[8]);
                        item.OPE = Convert.ToString(reader[9]);

                        result.Add(item);
                    }
                }

                conn.Close();
            }

            return result;
        }

        /// <summary>
        /// Follows the same flow as the other two loaders, reading the viewAltreLavorazioniReport
        /// sheet.
        /// </summary>
        public static List<AL> GetAllALs()
        {
            List<AL> result = new List<AL>();

            string pathAL = String.Empty;

            OpenFileDialog ofdAL = new OpenFileDialog()
            {
                Title = "viewAltreLavorazioniReport",
                FileName = "viewAltreLavorazioniReport.xls",
                Filter = "Excel Files|*.xls;*.xlsx;*.xlsm"
            };

            if (ofdAL.ShowDialog() != DialogResult.OK) return null;

            pathAL = String.Format(connectionString, ofdAL.FileName);

            using (OleDbConnection conn = new OleDbConnection(pathAL))
            {
                conn.Open();
                OleDbCommand cmd = new OleDbCommand("select * from [viewAltreLavorazioniReport$]", conn);
                using (OleDbDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        AL item = new AL();

                        item.ID = Convert.ToInt32(reader[0] is DBNull ? 0 : reader[0]);
                        item.CIC_ID = Convert.ToInt32(reader[1] is DBNull ? 0 : reader[1]);
                        item.LAVORO = Convert.ToString(reader[2]);
                        item.QTA = Convert.ToInt32(reader[3] is DBNull ? 0 : reader[3]);
                        // A flag is true only when the cell text is exactly X; an x, a padded " X"
                        // or an empty cell all give false.
                        item.RIPARAZIONE = Convert.ToBoolean(Convert.ToString(reader[4]) == "X" ? true : false);
                        item.SOSTITUZIONE = Convert.ToBoolean(Convert.ToString(reader[5]) == "X" ? true : false);
                        item.CONTROLLO = Convert.ToBoolean(Convert.ToString(reader[6]) == "X" ? true : false);
                        item.NOTE = Convert.ToString(reader[7]);
                        item.OPE = Convert.ToString(reader[8]);
                        item.COMPLETATO = Convert.ToBoolean(Convert.ToString(reader[9]) == "X" ? true : false);

                        result.Add(item);
                    }
                }

                conn.Close();
            }

            return result;
        }
    }
}
