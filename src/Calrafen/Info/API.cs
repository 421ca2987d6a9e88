using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using BioMetrixCore;
using Newtonsoft.Json;

namespace Calrafen.Info
{
    /// <summary>
    /// Client of the cloud service at the Domain setting, read from the program's database on each
    /// call. Requests and answers are JSON; a failed call throws, except SendLog.
    /// </summary>
    public class API
    {
        public List<Machine> GetListMachine(string apiKey, string groupKey)
        {
            return JsonConvert.DeserializeObject<List<Machine>>(Post("api/machines", new { api_key = apiKey, group_key = groupKey }));
        }

        /// <summary>
        /// Returns 1 when the service accepted the punches.
        /// </summary>
        public int PostdataLog(object data)
        {
            return JsonConvert.DeserializeObject<int>(Post("api/data_log", data));
        }

        public void PostStatus(object status)
        {
            Post("api/status", status);
        }

        /// <summary>
        /// The contact page's HTML.
        /// </summary>
        public string GetDataAbout()
        {
            using (WebClient client = new WebClient { Encoding = Encoding.UTF8 })
            {
                return client.DownloadString(Url("api/about"));
            }
        }

        /// <summary>
        /// Reports an error to the service. It never throws, so it is safe in any catch block.
        /// </summary>
        public static void SendLog(object log)
        {
            try
            {
                Post("api/log", log);
            }
            catch (Exception)
            {
            }
        }

        private static string Post(string path, object body)
        {
            using (WebClient client = new WebClient { Encoding = Encoding.UTF8 })
            {
                client.Headers[HttpRequestHeader.ContentType] = "application/json";
                return client.UploadString(Url(path), JsonConvert.SerializeObject(body));
            }
        }

        private static string Url(string path)
        {
            string domain = new LocalDatabase(mainForm.currentAppDataDirectory, Program.DBFileName).getDomain();
            return domain.TrimEnd('/') + "/" + path;
        }
    }
}
