/*
 * Holds one row of the cicliAvarie sheet, filled by GetAllCAs from its first three columns.
 */
namespace TestReport.Generator.Objects
{
    public class CA
    {
        public int ID { get; set; }
        public int CIC_ID { get; set; }
        public string DESC { get; set; }
    }
}
