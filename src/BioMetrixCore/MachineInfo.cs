namespace BioMetrixCore
{
    /// <summary>
    /// One punch read from a time clock. DateTimeRecord is "yyyy-MM-dd HH:mm:ss"; Status is the
    /// in/out state.
    /// </summary>
    public class MachineInfo
    {
        public int IndRegID { get; set; }
        public string DateTimeRecord { get; set; }
        public int Status { get; set; }
        public int WorkCode { get; set; }
        public string IP { get; set; }
        public string MachineCode { get; set; }
    }
}
