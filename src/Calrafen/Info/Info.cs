namespace Calrafen.Info
{
    /// <summary>
    /// An error report for API.SendLog: the api key and the message, serialized as
    /// { api_key, message }.
    /// </summary>
    public class Info<T1, T2>
    {
        public T1 api_key { get; set; }
        public T2 message { get; set; }

        public Info(T1 api_key, T2 message)
        {
            this.api_key = api_key;
            this.message = message;
        }
    }
}
