// Stand-in for the company's cloud service, which can't be had here, and for the time clocks on
// the network. Started with its data folder, a port and the one api key it accepts:
//   mono CloudService.exe <data folder> <port> <api key>
// It answers the program's API on http://127.0.0.1:<port>/ from the data folder:
//   POST api/machines  {api_key, group_key}  the machines of that group in machines.json; a wrong key: 401
//   POST api/data_log  {api_key, data_log}   appends the punches to data_log.jsonl, answers 1; a wrong key: 0
//   POST api/status    the status report, appended to status.jsonl
//   POST api/log       the error report, appended to log.jsonl
//   GET  api/about     about.html
// Each machine that has a punches file, punches/<machine id>.txt (one "user id,yyyy-MM-dd
// HH:mm:ss,in/out,work code" line a punch), is a clock listening on its ip:port for the stand-in
// SDK of stubs/zkemkeeper; a machine without one is an offline clock.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CloudService
{
    public class CloudServer : IDisposable
    {
        private readonly string dataFolder;
        private readonly string apiKey;
        private readonly HttpListener http = new HttpListener();
        private readonly List<TcpListener> clocks = new List<TcpListener>();

        public static void Main(string[] args)
        {
            using (new CloudServer(args[0], int.Parse(args[1]), args[2]))
            {
                Console.WriteLine("Cloud service stand-in on http://127.0.0.1:" + args[1] + "/");
                Thread.Sleep(Timeout.Infinite);
            }
        }

        public CloudServer(string dataFolder, int port, string apiKey)
        {
            this.dataFolder = dataFolder;
            this.apiKey = apiKey;
            this.http.Prefixes.Add("http://127.0.0.1:" + port + "/");
            this.http.Start();
            new Thread(this.ServeHttp) { IsBackground = true }.Start();
            foreach (JObject machine in this.Machines().Where(m => File.Exists(this.PunchesFile(m))))
            {
                TcpListener clock = new TcpListener(IPAddress.Parse((string)machine["ip"]), (int)machine["port"]);
                clock.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                clock.Start();
                this.clocks.Add(clock);
                new Thread(() => this.ServeClock(clock, machine)) { IsBackground = true }.Start();
            }
        }

        public void Dispose()
        {
            this.http.Close();
            this.clocks.ForEach(clock => clock.Stop());
        }

        private JArray Machines()
        {
            return JArray.Parse(File.ReadAllText(Path.Combine(this.dataFolder, "machines.json")));
        }

        private string PunchesFile(JToken machine)
        {
            return Path.Combine(this.dataFolder, "punches", machine["id"] + ".txt");
        }

        private void ServeHttp()
        {
            while (this.http.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = this.http.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                JObject request = body == "" ? new JObject() : JObject.Parse(body);
                bool keyAccepted = (string)request["api_key"] == this.apiKey;
                string answer = null;
                switch (context.Request.Url.AbsolutePath)
                {
                    case "/api/machines":
                        context.Response.StatusCode = keyAccepted ? 200 : 401;
                        answer = new JArray(this.Machines().Where(m => keyAccepted && (string)m["group_key"] == (string)request["group_key"])).ToString();
                        break;
                    case "/api/data_log":
                        if (keyAccepted)
                        {
                            this.Append("data_log.jsonl", body);
                        }
                        answer = keyAccepted ? "1" : "0";
                        break;
                    case "/api/status":
                        answer = this.Append("status.jsonl", body);
                        break;
                    case "/api/log":
                        answer = this.Append("log.jsonl", body);
                        break;
                    case "/api/about":
                        context.Response.ContentType = "text/html; charset=utf-8";
                        answer = File.ReadAllText(Path.Combine(this.dataFolder, "about.html"));
                        break;
                    default:
                        context.Response.StatusCode = 404;
                        answer = "";
                        break;
                }
                byte[] bytes = Encoding.UTF8.GetBytes(answer);
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        /// <summary>
        /// Appends one JSON request as a line of the file, so that a run can read what arrived.
        /// </summary>
        private string Append(string fileName, string body)
        {
            lock (this.http)
            {
                File.AppendAllText(Path.Combine(this.dataFolder, fileName), JObject.Parse(body).ToString(Formatting.None) + "\n");
            }
            return "1";
        }

        private void ServeClock(TcpListener clock, JObject machine)
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = clock.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                new Thread(() => this.ServeClockClient(client, machine)) { IsBackground = true }.Start();
            }
        }

        private void ServeClockClient(TcpClient client, JObject machine)
        {
            using (client)
            {
                StreamReader reader = new StreamReader(client.GetStream());
                StreamWriter writer = new StreamWriter(client.GetStream()) { AutoFlush = true };
                string punchesFile = this.PunchesFile(machine);
                try
                {
                    for (string request = reader.ReadLine(); request != null; request = reader.ReadLine())
                    {
                        lock (machine)
                        {
                            if (request.StartsWith("CONNECT "))
                            {
                                // A wrong comm password is refused with error code -2.
                                writer.WriteLine(request.Substring("CONNECT ".Length) == (string)machine["password"] ? "OK" : "ERR -2");
                            }
                            else if (request == "READ")
                            {
                                foreach (string punch in File.ReadAllLines(punchesFile).Where(line => line.Trim() != ""))
                                {
                                    writer.WriteLine(punch.Trim());
                                }
                                writer.WriteLine("END");
                            }
                            else if (request == "CLEAR")
                            {
                                File.WriteAllText(punchesFile, "");
                                writer.WriteLine("OK");
                            }
                        }
                    }
                }
                catch (IOException)
                {
                }
            }
        }
    }
}
