namespace Calrafen.Info
{
    /// <summary>
    /// The downloaded punches of one machine, one object each.
    /// </summary>
    public class Log
    {
        public object[] Data { get; set; }
    }
}
