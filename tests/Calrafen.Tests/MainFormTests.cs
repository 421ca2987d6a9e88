using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BioMetrixCore;
using Calrafen.Info;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Calrafen.Tests
{
    /// <summary>
    /// The program's jobs, through mainForm against the cloud service and clock stand-ins. The
    /// sample data has machines 11 and 12 online with 10 and 6 punches, and 13 offline.
    /// </summary>
    public class MainFormTests
    {
        /// <summary>
        /// Rewrites the service's machine list to keep only the machine with this id; the form sees
        /// the change on its next CallAPILoadMachine.
        /// </summary>
        private static void KeepMachines(Harness h, string id)
        {
            string path = h.CloudData + "/machines.json";
            File.WriteAllText(path, new JArray(JArray.Parse(File.ReadAllText(path)).Where(machine => (string)machine["id"] == id)).ToString());
        }

        [Fact]
        public void StartCreatesTheDatabaseThenListsTheGroupsMachinesAndStartsTheTimers()
        {
            using (var h = new Harness())
            {
                // Started with no settings stored: the test expects the form to create the
                // database with its 12 parameter rows, list no machines and show the error
                // message.
                h.Start();
                Assert.Equal(12, h.Query("SELECT * FROM parameters").Rows.Count);
                Assert.Equal(0, h.Grid.RowCount);
                Assert.Contains(h.Messages, message => message.Contains("Có sự cố xảy ra."));
                h.Form.Dispose();

                // The database file now exists, so Configure only stores the settings, and the
                // second Start reuses the running service.
                h.Configure().Start();
                Assert.Equal(new[] { "Cổng chính", "Xưởng", "Kho" }, h.Grid.Rows.Cast<DataGridViewRow>().Select(row => row.Cells[mainForm.nameCellIndex].Value));
                Assert.Equal("4371", h.Cell(1, mainForm.portCellIndex));
                Assert.Equal("13", h.Cell(2, mainForm.machineIdCellIndex));
                Assert.Equal(3, h.Get<DeviceController[]>("deviceControllers").Length);
                Timer download = h.Get<Timer>("ScheduleDownload_timer");
                Assert.True(download.Enabled);
                // Twenty minutes less three seconds: 1,200,000 − 3,000 = 1,197,000 ms.
                Assert.Equal(20 * 60 * 1000 - 3000, download.Interval);

                KeepMachines(h, "13");
                // With machines 11 and 12 gone from the service, reloading leaves only machine
                // 13's row.
                h.Form.CallAPILoadMachine();
                Assert.Equal(new[] { "Kho" }, h.Grid.Rows.Cast<DataGridViewRow>().Select(row => row.Cells[mainForm.nameCellIndex].Value));
            }
        }

        [Fact]
        public void DownloadStoresEveryOnlineClocksPunchesAndMarksTheOfflineOneFailed()
        {
            using (var h = new Harness().Configure().Start())
            {
                Assert.Equal(10, h.Query("SELECT * FROM fulllog WHERE code = '11' AND issent = 0").Rows.Count);
                Assert.Equal(6, h.Query("SELECT * FROM fulllog WHERE code = '12'").Rows.Count);
                // Rows follow the service's order: row 0 is machine 11, row 1 is machine 12 and
                // row 2 is the offline machine 13.
                Assert.Equal("Tải log thành công", h.Cell(0, mainForm.statusCellIndex));
                Assert.Equal("10", h.Cell(0, mainForm.allLogCountCellIndex));
                Assert.Equal("6", h.Cell(1, mainForm.unsentLogCountCellIndex));
                Assert.Equal("0", h.Cell(1, mainForm.issentLogCountCellIndex));
                Assert.Equal("Tải log thất bại", h.Cell(2, mainForm.statusCellIndex));
                // Two successful downloads, for 11 and 12, and one failed download for 13.
                Assert.Equal(2, h.Query("SELECT * FROM loghistory WHERE type = 'load_log' AND is_success = 1 AND time IS NOT NULL").Rows.Count);
                Assert.Equal("13", h.Query("SELECT machine_id FROM loghistory WHERE type = 'load_log' AND is_success = 0").Rows[0][0]);

                JArray machines = JArray.Parse(File.ReadAllText(h.CloudData + "/machines.json"));
                // Adds eight copies of the first machine with ids 31 to 38, all on the same clock,
                // so the grid grows to 11 rows and row 10 is the last copy.
                for (int i = 0; i < 8; i++)
                {
                    JObject copy = (JObject)machines[0].DeepClone();
                    copy["id"] = (31 + i).ToString();
                    machines.Add(copy);
                }
                File.WriteAllText(h.CloudData + "/machines.json", machines.ToString());
                h.Form.CallAPILoadMachine();
                // Run off this thread, so WaitForDownloads can keep pumping messages while the
                // connections proceed.
                System.Threading.Tasks.Task.Run(() => h.Form.ConnectDevices(5));
                h.WaitForDownloads();
                Assert.Equal("Tải log thành công", h.Cell(10, mainForm.statusCellIndex));
            }
        }

        [Fact]
        public void AutomaticPushPostsUnsentPunchesMarksThemSentAndDeletesThemWhenRemovalIsOn()
        {
            using (var h = new Harness().Configure().Start())
            {
                // Called directly; the wait then needs all three machines in machine_to_push
                // before any push.
                h.Call("ScheduleUpload_timer_Tick", null, EventArgs.Empty);
                h.WaitFor(() => h.Get<Queue<int>>("machine_to_push").Count == 3);
                // One tick pushes one machine: only machine 11's 10 punches are posted, in a
                // single request, and then marked sent.
                h.Call("push_data_Tick", null, EventArgs.Empty);
                JObject posted = h.Received("data_log.jsonl").Single();
                Assert.Equal(Harness.ApiKey, (string)posted["api_key"]);
                Assert.Equal(10, ((JArray)posted["data_log"]).Count);
                Assert.Equal("MCC01", (string)posted["data_log"][0]["machine_code"]);
                Assert.Equal(10, h.Query("SELECT * FROM fulllog WHERE code = '11' AND issent = 1").Rows.Count);
                Assert.Equal("10", h.Cell(0, mainForm.issentLogCountCellIndex));

                // With removal on, the next tick posts machine 12's 6 punches, and then every sent
                // row is deleted, machine 11's included, leaving fulllog empty.
                h.Configure(removeDeviceData: true);
                h.Form.ReloadParam();
                h.Call("push_data_Tick", null, EventArgs.Empty);
                Assert.Equal(6, ((JArray)h.Received("data_log.jsonl")[1]["data_log"]).Count);
                Assert.Equal(0, h.Query("SELECT * FROM fulllog").Rows.Count);

                // With only machine 11 left on the service, the test expects the queue to be empty
                // after the next tick.
                KeepMachines(h, "11");
                h.Form.CallAPILoadMachine();
                h.Call("push_data_Tick", null, EventArgs.Empty);
                Assert.Empty(h.Get<Queue<int>>("machine_to_push"));
            }
        }

        [Fact]
        public void PushEverythingNowPostsEveryMachinesPunchesInPiecesOfAtMostHundred()
        {
            using (var h = new Harness())
            {
                // 150 punches for users 300 to 304, one minute apart from 2026-11-01, written
                // before Start so the first download stores them in place of clock 11's sample
                // punches.
                File.WriteAllLines(h.CloudData + "/punches/11.txt", Enumerable.Range(0, 150)
                    .Select(i => (300 + i % 5) + "," + new DateTime(2026, 11, 1).AddMinutes(i).ToString("yyyy-MM-dd HH:mm:ss") + ",0,0"));
                h.Configure().Start();
                h.Click("stop_btn");
                h.WaitFor(() => h.Messages.Any(message => message.Contains("Hoàn thành đẩy hết dữ liệu")));
                // Machine 11's 150 go as 100 and then 50, then machine 12's 6; the offline machine
                // adds no request.
                Assert.Equal(new[] { 100, 50, 6 }, h.Received("data_log.jsonl").Select(request => ((JArray)request["data_log"]).Count));
                Assert.Equal(0, h.Query("SELECT * FROM fulllog WHERE issent = 0").Rows.Count);
                Assert.NotNull(h.Database.getStatusLastTimeConnectSuccess(h.Get<ICollection<Machine>>("machines").First(), Harness.ApiKey).Time);
                // Lets the connection tasks finish before the harness is disposed.
                h.WaitForDownloads();
            }
        }

        [Fact]
        public void WrongApiKeyLeavesThePunchesUnsent()
        {
            using (var h = new Harness().Configure().Start())
            {
                // The stored key no longer matches the service's, so loading machines shows the
                // error, and the push posts nothing and logs a failed push_log entry.
                h.Configure(apiKey: "KHOA-SAI");
                h.Form.CallAPILoadMachine(true);
                Assert.Contains(h.Messages, message => message.Contains("Có sự cố xảy ra."));
                h.Form.PostMachineData(0);
                Assert.Empty(h.Received("data_log.jsonl"));
                Assert.Equal(0, h.Query("SELECT * FROM fulllog WHERE issent = 1").Rows.Count);
                Assert.Equal("Đẩy log thất bại", h.Query("SELECT content FROM loghistory WHERE type = 'push_log'").Rows[0][0]);
            }
        }

        [Fact]
        public void ContactPageShowsTheServicesHtml()
        {
            using (var h = new Harness().Configure().Start())
            {
                h.Click("guide_btn");
                Assert.True(h.Get<Panel>("panel_guide").Visible);
                // The page text is the service's about.html unchanged.
                Assert.Equal(File.ReadAllText(h.CloudData + "/about.html"), new API().GetDataAbout());
            }
        }

        [Fact]
        public void SettingsSavedThroughTheFormAreStoredAndUsedByTheMainForm()
        {
            using (var h = new Harness().Configure().Start())
            {
                JArray machines = JArray.Parse(File.ReadAllText(h.CloudData + "/machines.json"));
                // A machine of group KHO on clock port 4380; saving group key KHO below makes it
                // the only listed machine.
                machines.Add(JObject.Parse("{ group_key: 'KHO', id: '21', name: 'Kho lạnh', code: 'MCC21', ip: '127.0.0.1', port: '4380', password: '0', start_working: '2026-01-01 00:00:00' }"));
                File.WriteAllText(h.CloudData + "/machines.json", machines.ToString());
                // A scheduler time twelve hours from now, in HH:mm form.
                string time = DateTime.Now.AddHours(12).ToString("HH:mm");

                var settings = new SettingForm(h.Form);
                settings.Show();
                Harness.Field<TextBox>(settings, "groupkey_text").Text = "KHO";
                Harness.Field<TextBox>(settings, "schedulertimes_text").Text = time;
                Harness.Field<NumericUpDown>(settings, "cyclepush_num").Value = 7;
                Harness.Field<CheckBox>(settings, "removedevicedata_check").Checked = true;
                Harness.Field<Button>(settings, "save_btn").PerformClick();

                // Parameters keyed by name: column 1 is the string value, column 2 the number.
                var parameters = h.Query("SELECT name, string, value FROM parameters").Rows.Cast<System.Data.DataRow>().ToDictionary(row => (string)row[0]);
                Assert.Equal("KHO", parameters["GroupKey"][1]);
                Assert.Equal(time, parameters["SchedulerTimesStr"][1]);
                Assert.Equal(7, Convert.ToInt32(parameters["CyclePush"][2]));
                Assert.Equal(1, Convert.ToInt32(parameters["IsRemoveDeviceData"][2]));
                // Settings the form doesn't show keep what Configure stored.
                Assert.Equal(Harness.ApiKey, parameters["api_key"][1]);
                Assert.Equal("http://127.0.0.1:" + h.Port + "/", parameters["Domain"][1]);
                // Once scheduler times are saved, the test expects scheduleType 1 and the periodic
                // download timer off.
                Assert.Equal(1, h.Get<int>("scheduleType"));
                Assert.False(h.Get<Timer>("ScheduleDownload_timer").Enabled);
                // Half the push cycle: 7 minutes is 420,000 ms, so 210,000.
                Assert.Equal(7 * 60 * 1000 / 2, h.Get<Timer>("push_data").Interval);
                Assert.Equal("Kho lạnh", h.Cell(0, mainForm.nameCellIndex));
                Assert.Equal(1, h.Grid.RowCount);

                string shownGroupKey = null;
                SettingForm shown = null;
                // The click returns only after the settings window closes, as a modal dialog does;
                // the timer ticks inside that loop, reads the group key the window shows, and
                // closes it.
                using (var closer = new Timer { Interval = 50 })
                {
                    closer.Tick += (sender, e) =>
                    {
                        shown = shown ?? Application.OpenForms.OfType<SettingForm>().FirstOrDefault();
                        shownGroupKey = shown == null ? null : Harness.Field<TextBox>(shown, "groupkey_text").Text;
                        shown?.Close();
                    };
                    closer.Start();
                    h.Click("setting_btn");
                }
                Assert.Equal("KHO", shownGroupKey);
                Assert.True(shown.IsDisposed);
            }
        }

        [Fact]
        public void HistoryListsTheDownloadAndThePushAndStatusFindsThatPush()
        {
            using (var h = new Harness().Configure().Start())
            {
                h.Form.PostMachineData(0);
                h.Click("history_btn");
                var rows = h.Get<DataGridView>("datagrid_history").Rows.Cast<DataGridViewRow>()
                    .Where(row => (string)row.Cells[0].Value == "MCC01").Select(row => row.Cells.Cast<DataGridViewCell>().Select(cell => Convert.ToString(cell.Value)).ToArray()).ToList();
                // History columns used: 0 is the machine code, 10 the job, 8 the result, and 1 to
                // 3 the counts; the download saw 10 punches and the push sent 10.
                Assert.Contains(rows, row => row[10] == "Tải log" && row[8] == "Thành công" && row[1] == "10" && row[2] == "10");
                Assert.Contains(rows, row => row[10] == "Đẩy log" && row[8] == "Thành công" && row[2] == "0" && row[3] == "10");

                // The latest successful entry is the push, carrying machine 11's counts and code.
                HistoryLog push = h.Database.getStatusLastTimeConnectSuccess(h.Get<ICollection<Machine>>("machines").First(), Harness.ApiKey);
                Assert.Equal("11", push.Machine_id);
                Assert.Equal(10, push.AllLogCount);
                Assert.Equal(10, push.IsSentLog);
                Assert.Equal("MCC01", push.Name);
            }
        }

        [Fact]
        public void RowMenuConnectsPausesDownloadsAndPushesOneClock()
        {
            using (var h = new Harness().Configure().Start())
            {
                DeviceController controller = h.Get<DeviceController[]>("deviceControllers")[0];
                // Menu handlers take the row index as an extra argument; row 0 is machine 11.
                h.Call("MenuItemReConnectMachine_Click", null, EventArgs.Empty, 0);
                Assert.True(controller.IsDeviceConnected);
                Assert.Equal(1, h.Query("SELECT * FROM loghistory WHERE type = 'connect' AND is_success = 1").Rows.Count);
                h.Call("MenuItemDisconnect_Click", null, EventArgs.Empty, 0);
                Assert.False(controller.IsDeviceConnected);
                Assert.Equal("Đã dừng", h.Cell(0, mainForm.statusCellIndex));

                // Row 2 is offline; the failure reason holds -1, the code CZKEMClass reports when
                // its TCP connection can't be made.
                h.Call("MenuItemReConnectMachine_Click", null, EventArgs.Empty, 2);
                Assert.Contains("-1", (string)h.Query("SELECT reason FROM loghistory WHERE content = 'Kết nối thất bại'").Rows[0][0]);

                // One more punch on clock 12 and removal on: redownloading row 1 gives 7 punches
                // and clears the clock, leaving its file empty.
                File.AppendAllText(h.CloudData + "/punches/12.txt", "203,2026-12-03 06:00:00,0,0\n");
                h.Configure(removeDeviceData: true);
                h.Form.ReloadParam();
                h.Call("MenuItemRedownload_Click", null, EventArgs.Empty, 1);
                h.WaitFor(() => h.Cell(1, mainForm.unsentLogCountCellIndex) == "7");
                Assert.Equal("7", h.Cell(1, mainForm.allLogCountCellIndex));
                Assert.Equal("", File.ReadAllText(h.CloudData + "/punches/12.txt"));

                // The request is awaited with WaitFor; it carries all 7 punches of machine 12.
                h.Call("MenuItemReupload_Click", null, EventArgs.Empty, 1);
                h.WaitFor(() => h.Received("data_log.jsonl").Count == 1);
                Assert.Equal(7, ((JArray)h.Received("data_log.jsonl")[0]["data_log"]).Count);
            }
        }

        [Fact]
        public void StatusOfEveryMachineReachesTheService()
        {
            using (var h = new Harness().Configure().Start())
            {
                // Each machine's status is posted in grid order; the offline machine 13 reports
                // its port closed.
                h.Click("getAllStatus_btn");
                List<JObject> statuses = h.Received("status.jsonl");
                Assert.Equal(3, statuses.Count);
                Assert.Equal(1, (int)statuses[0]["active"]);
                Assert.Equal(1, (int)statuses[0]["open_port"]);
                Assert.Equal(10, (int)statuses[0]["un_sent_log"]);
                Assert.Equal(10, (int)statuses[0]["all_log"]);
                Assert.Equal("13", (string)statuses[2]["machine_code"]);
                Assert.Equal(0, (int)statuses[2]["open_port"]);
                Assert.Contains(h.Messages, message => message.Contains("Đã gửi trạng thái thành công máy Cổng chính"));
            }
        }

        [Fact]
        public void SearchListsOneUsersPunchesOfTheChosenDays()
        {
            using (var h = new Harness().Configure().Start())
            {
                h.Click("search_btn");
                // User 101 has four punches on these two days in the sample data; each row here
                // joins its cells with spaces.
                h.Get<TextBox>("idta_text").Text = "101";
                h.Get<TextBox>("startDay_text").Text = "2026-12-01";
                h.Get<TextBox>("endDay_text").Text = "2026-12-02";
                h.Click("search_machine_btn");
                var rows = h.Get<DataGridView>("dataListOfFingerprints").Rows.Cast<DataGridViewRow>()
                    .Select(row => string.Join(" ", row.Cells.Cast<DataGridViewCell>().Select(cell => cell.Value))).ToList();
                Assert.Equal(new[]
                {
                    "101 2026-12-01 07:58:12 127.0.0.1 0 0",
                    "101 2026-12-01 17:05:09 127.0.0.1 0 1",
                    "101 2026-12-02 07:55:31 127.0.0.1 0 0",
                    "101 2026-12-02 17:02:47 127.0.0.1 0 1",
                }, rows);

                // An empty id is refused with a message instead of a search.
                h.Get<TextBox>("idta_text").Text = "";
                h.Click("search_machine_btn");
                h.WaitFor(() => h.Messages.Any(message => message.Contains("Mã chấm công chỉ ở dạng số")));
            }
        }

        [Fact]
        public void TrayTogglesTheRunKeyKeepsTheWindowOnCloseAndReopensIt()
        {
            using (var h = new Harness().Configure().Start())
            {
                ToolStripMenuItem startWithWindows = h.Get<ToolStripMenuItem>("openWithWindowsMenuItem");
                string runKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Run";
                // The first click writes the executable path as CalrafenTimekeeper in the Run key
                // and changes the item's text; the second click removes the value.
                startWithWindows.PerformClick();
                Assert.Equal(Application.ExecutablePath, Registry.CurrentUser.OpenSubKey(runKey).GetValue("CalrafenTimekeeper"));
                Assert.Equal("Tắt khởi động cùng Windows", startWithWindows.Text);
                startWithWindows.PerformClick();
                Assert.Null(Registry.CurrentUser.OpenSubKey(runKey).GetValue("CalrafenTimekeeper"));
                Assert.Equal("Khởi động cùng Windows", startWithWindows.Text);

                // Closing leaves the form undisposed; it is then hidden and shown again through
                // the tray's open item.
                h.Form.Close();
                Assert.False(h.Form.IsDisposed);
                h.Form.Hide();
                h.Get<ToolStripMenuItem>("openMenuItem").PerformClick();
                Assert.True(h.Form.Visible);
            }
        }
    }
}
