namespace Calrafen.Info
{
    /// <summary>
    /// One loghistory entry, as getStatusLastTimeConnectSuccess reads it for the status report.
    /// </summary>
    public class HistoryLog
    {
        public double id { get; set; }
        public int AllLogCount { get; set; }
        public int UnsentLogCount { get; set; }
        public int IsSentLog { get; set; }
        public string Time { get; set; }
        public string Name { get; set; }
        public string IP { get; set; }
        public string Machine_id { get; set; }
    }
}
