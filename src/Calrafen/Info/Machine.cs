namespace Calrafen.Info
{
    /// <summary>
    /// One time clock of the machine list, as the service's JSON gives it. port and password hold
    /// numbers as text.
    /// </summary>
    public class Machine
    {
        public string id { get; set; }
        public string name { get; set; }
        public string code { get; set; }
        public string ip { get; set; }
        public string port { get; set; }
        public string password { get; set; }
        public string start_working { get; set; }
    }
}
