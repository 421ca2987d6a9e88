namespace Calrafen.Info
{
    /// <summary>
    /// One unsent punch as it is posted to the service under data_log. id is the fulllog row id
    /// that MarkSentLog matches; code is the user id.
    /// </summary>
    public class DataLog
    {
        public double id { get; set; }
        public string code { get; set; }
        public string time { get; set; }
        public string machine_code { get; set; }
        public string machine_ip { get; set; }
    }
}
