/*
 * Holds one row read by GetAllALs: two integer keys, text fields, a quantity, and four flags that
 * are true only when the sheet cell reads X.
 */
namespace TestReport.Generator.Objects
{
    public class AL
    {
        public int ID { get; set; }
        public int CIC_ID { get; set; }
        public string LAVORO { get; set; }
        public int QTA { get; set; }
        public bool RIPARAZIONE { get; set; }
        public bool SOSTITUZIONE { get; set; }
        public bool CONTROLLO { get; set; }
        public string NOTE { get; set; }
        public string OPE { get; set; }
        public bool COMPLETATO { get; set; }
    }
}
