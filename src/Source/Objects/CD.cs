/*
 * Holds one row of the viewCicliDettaglio sheet as filled by GetAllCDs; RIPR, SOST and CONT stay
 * integers and COMP stays text.
 */
namespace TestReport.Generator.Objects
{
    public class CD
    {
        public int ID { get; set; }
        public int CIC_ID { get; set; }
        public string ML_DESCR { get; set; }
        public int QTA { get; set; }
        public int RIPR { get; set; }
        public int SOST { get; set; }
        public int CONT { get; set; }
        public string NOTE { get; set; }
        public string COMP { get; set; }
        public string OPE { get; set; }
    }
}
