using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using BioMetrixCore;
using CloudService;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Calrafen.Tests
{
    /// <summary>
    /// A temporary app-data folder, the cloud service stand-in on a copy of its sample data, and
    /// mainForm started against them as Program.Main starts it. Message boxes are closed as they
    /// open and their texts kept in Messages.
    /// </summary>
    public sealed class Harness : IDisposable
    {
        public const string ApiKey = "KHOA-THU";
        public const string GroupKey = "VANPHONG";
        /// <summary>
        /// Each harness takes the next port, so it never meets a service left by an earlier one:
        /// the first gets 5180, the second 5181.
        /// </summary>
        private static int nextPort = 5180;

        public readonly string AppData;
        public readonly string CloudData;
        public readonly int Port = nextPort++;
        public readonly List<string> Messages = new List<string>();
        public CloudServer Cloud;
        public mainForm Form;
        private readonly System.Windows.Forms.Timer messageCloser = new System.Windows.Forms.Timer { Interval = 50 };

        public Harness()
        {
            string root = Path.Combine(Path.GetTempPath(), "calrafen-tests", Guid.NewGuid().ToString("N"));
            // Keeps a trailing slash because Program.DBFileName is appended to it by plain
            // concatenation, here and in Query.
            AppData = root + "/appdata/";
            CloudData = root + "/cloud";
            string sample = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "cloud-data");
            foreach (string file in Directory.GetFiles(sample, "*", SearchOption.AllDirectories))
            {
                // Keeps the part of the path below the sample folder, leading separator included,
                // so the subfolder layout is copied unchanged.
                string copy = CloudData + file.Substring(sample.Length);
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy);
            }
            Directory.CreateDirectory(AppData);
            // Set before any mainForm is built, so the form keeps its database in this folder.
            mainForm.currentAppDataDirectory = AppData;
            // Makes sure the current user's Run key exists, so the tray test can open it and read
            // its value.
            Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run").Close();
            messageCloser.Tick += (sender, e) =>
            {
                // Copied to a list first, because closing a box changes Application.OpenForms
                // while it is being walked.
                foreach (System.Windows.Forms.Form box in Application.OpenForms.Cast<System.Windows.Forms.Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                {
                    // Joins every non-public string field of the box with '|', so tests look for a
                    // text with Contains.
                    Messages.Add(string.Join("|", box.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
                        .Where(field => field.FieldType == typeof(string)).Select(field => field.GetValue(box))));
                    box.Close();
                }
            };
            messageCloser.Start();
        }

        /// <summary>
        /// The program's settings stored before it starts: the stand-in's address and the given
        /// keys; removal of device data and scheduler times as given.
        /// </summary>
        public Harness Configure(string apiKey = ApiKey, string groupKey = GroupKey, bool removeDeviceData = false, string schedulerTimes = "")
        {
            // The file is created only once, so a later Configure on a started harness replaces
            // the settings and keeps the stored punches.
            if (!File.Exists(AppData + Program.DBFileName))
            {
                LocalDatabase.InitNewDatabase(AppData, Program.DBFileName);
            }
            new LocalDatabase(AppData, Program.DBFileName).UpdateParameters(apiKey, 100, 20, 20, AppData, 5, removeDeviceData ? 1 : 0,
                schedulerTimes, groupKey, "http://127.0.0.1:" + Port + "/");
            return this;
        }

        /// <summary>
        /// Starts the stand-in service and clocks, shows mainForm and waits for the download that
        /// it starts one second after it is shown.
        /// </summary>
        public Harness Start()
        {
            // A second Start on the same harness keeps the running service and builds a new form.
            Cloud = Cloud ?? new CloudServer(CloudData, Port, ApiKey);
            Form = new mainForm();
            Form.Show();
            WaitForDownloads();
            return this;
        }

        public LocalDatabase Database => Get<LocalDatabase>("localDatabase");

        public DataGridView Grid => Get<DataGridView>("dataMachine");

        public T Get<T>(string field)
        {
            return Field<T>(Form, field);
        }

        public static T Field<T>(object target, string field)
        {
            // GetField returns null for an unknown name, so a misspelt field ends in a
            // NullReferenceException here.
            return (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
        }

        public object Call(string method, params object[] arguments)
        {
            return typeof(mainForm).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(Form, arguments);
        }

        public void Click(string button)
        {
            Get<Button>(button).PerformClick();
        }

        /// <summary>
        /// Lets the form run until condition holds.
        /// </summary>
        public void WaitFor(Func<bool> condition, int seconds = 30)
        {
            // Pumps the message loop every 20 ms, so timers, UI updates and the message closer run
            // on this thread while waiting.
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!condition() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            // The condition is checked once more, so one that turns true right at the deadline
            // still passes.
            Assert.True(condition(), "timed out");
        }

        public void WaitForDownloads()
        {
            WaitFor(() =>
            {
                List<Task> tasks = Get<List<Task>>("listConnectionTasks");
                // Done when there is one completed task per grid row; with no rows, an empty list
                // already passes.
                return tasks != null && tasks.Count == Grid.RowCount && tasks.All(task => task.IsCompleted);
            });
        }

        public string Cell(int row, int column)
        {
            return Convert.ToString(Grid.Rows[row].Cells[column].Value);
        }

        /// <summary>
        /// The requests the stand-in service appended to one of its files.
        /// </summary>
        public List<JObject> Received(string fileName)
        {
            string path = Path.Combine(CloudData, fileName);
            // One JSON object a line; a missing file means nothing was received yet and gives an
            // empty list.
            return File.Exists(path) ? File.ReadAllLines(path).Select(JObject.Parse).ToList() : new List<JObject>();
        }

        public DataTable Query(string sql)
        {
            DataSet dataSet = new DataSet();
            // Opens its own connection to the database file, apart from the form's LocalDatabase,
            // and returns the first result table.
            using (var adapter = new System.Data.SQLite.SQLiteDataAdapter(sql, "Data Source=" + AppData + Program.DBFileName))
            {
                adapter.Fill(dataSet);
            }
            return dataSet.Tables[0];
        }

        public void Dispose()
        {
            // The closer timer goes first, so no tick runs against forms being disposed.
            messageCloser.Dispose();
            Form?.Dispose();
            Cloud?.Dispose();
        }
    }
}
