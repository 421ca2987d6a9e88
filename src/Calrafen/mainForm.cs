/*
 * Downloads attendance logs from a set of devices, stores them in a local SQLite database through
 * LocalDatabase, and pushes unsent logs to a web API. form_Load fetches the machine list into
 * dataMachine, builds one DeviceController per row, then reads the parameters and starts the
 * timers; form_Shown starts the first download a second later. Grid rows, machines and the per-row
 * arrays all share the row index, and ShowDataMachineToGridView resizes them together whenever the
 * list is reloaded. Downloads run through ConnectDevices and pushes through the push_data queue or
 * backgroundWorker1, and each outcome is written to the history table that the history panel pages
 * through.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using System.IO;
using System.Collections;
using System.Threading;
using System.Threading.Tasks;
using System.Drawing;
using System.Windows.Forms;
using System.Net.Sockets;
using System.Diagnostics;
using BioMetrixCore;
using Calrafen.Info;
using System.ComponentModel;
using System.Net.NetworkInformation;
using Newtonsoft.Json;
using System.Data.SQLite;
using System.Data;
using System.Globalization;
using Microsoft.Win32;
using Calrafen.Utilities;

namespace Calrafen
{
    public partial class mainForm : Form
    {
   
        /// <summary>
        /// Static, so it is shared across instances; it starts with 10 slots and
        /// ShowDataMachineToGridView resizes it to the machine count. The row menu actions set a
        /// row's flag back to false, and during a reload a set flag at an old position decides
        /// whether that row's displayed values are carried over.
        /// </summary>
        public static bool[] isDeviceCancelled = new bool[10];
        public static int StateAuto = 1;
        /// <summary>
        /// Page size of the history grid. For example, 250 history entries give 3 pages, and page 3
        /// reads from offset 200.
        /// </summary>
        private static int opsLogsPerPageLimit = 100;
        /// <summary>
        /// The path ends in a backslash, so checkDatabase and form_Load can append the database
        /// file name directly.
        /// </summary>
        public static string currentAppDataDirectory = Environment.GetFolderPath(
                    Environment.SpecialFolder.ApplicationData) + @"\Calrafen\";
        /// <summary>
        /// Maximum number of logs sent in one request.
        /// </summary>
        public static int maxOfSent = 100;
        /// <summary>
        /// Cell positions in dataMachine rows. They follow the order of the columns added in
        /// InitializeComponent, and ShowDataMachineToGridView passes its values to Rows.Add in this
        /// same order.
        /// </summary>
        public static int nameCellIndex = 1;
        public static int statusCellIndex = 2;
        public static int allLogCountCellIndex = 3;
        public static int unsentLogCountCellIndex = 4;
        public static int issentLogCountCellIndex = 5;
        public static int lastLoadCellIndex = 6;
        public static int loadDateCellIndex = 7;
        public static int machineCodeCellIndex = 8;
        public static int ipCellIndex = 9;
        public static int portCellIndex = 10;
        public static int serialCellIndex = 11;
        /// <summary>
        /// This is the hidden "hidecolumn" column, which holds the device password as an int.
        /// </summary>
        public static int passwordCellIndex = 12;
        /// <summary>
        /// This is the hidden "idm" column, which holds the machine id that came from the API.
        /// </summary>
        public static int machineIdCellIndex = 13;

        /// <summary>
        /// One controller per grid row at the same index. The array is rebuilt on every reload, so
        /// a task that captured a controller earlier keeps using the old object.
        /// </summary>
        public DeviceController[] deviceControllers;
        /// <summary>
        /// The largest number of records kept per machine in ListLogData. Only the newest ones are
        /// kept, as the Skip/Take in ConnectDevices shows.
        /// </summary>
        private int MaxLogLoad_Param;
        /// <summary>
        /// Row offset of the history page being shown, always (page - 1) * opsLogsPerPageLimit.
        /// </summary>
        private int opsLogsOffset;
        /// <summary>
        /// 0 selects interval mode and 1 selects fixed daily times. updateScheduleType sets it and
        /// SetSchedule reads it.
        /// </summary>
        private int scheduleType;
        /// <summary>
        /// Passed to GetDeviceAttendenceLogs. When true, sent logs are also deleted from the local
        /// database after a successful post.
        /// </summary>
        private bool IsRemoveDeviceData_Param;
        /// <summary>
        /// Mirrors whether the Run registry value equals the executable path. updateNotiMenuStrip
        /// sets it and openWithWindowsMenuItem_Click reads it to decide which way to toggle.
        /// </summary>
        private bool startWithWindows;
        /// <summary>
        /// Holds only the task most recently started by PrepareOneDataLog.
        /// </summary>
        private Task postDataMachineTask;
        /// <summary>
        /// Created in form_Load after checkDatabase. Nearly every method dereferences it, so they
        /// all depend on form_Load having run first.
        /// </summary>
        private LocalDatabase localDatabase;
        /// <summary>
        /// ConnectDevices replaces this list at the start of each run. It stays null until the
        /// first run begins, which is about a second after the form is shown.
        /// </summary>
        private List<Task> listConnectionTasks;

        /// <summary>
        /// Resized and copied by position together with isDeviceCancelled in resetArrayConnected.
        /// </summary>
        private bool[] arrayDeviceConnected = new bool[10];

        /// <summary>
        /// API client used to fetch the machine list and the about page, and to post logs, status
        /// and error messages.
        /// </summary>
        API CallAPI = new API();

        /// <summary>
        /// Per-row records from the last device download, already trimmed to MaxLogLoad_Param.
        /// PrepareDataLog and PrepareOneDataLog turn them into Log objects.
        /// </summary>
        private ICollection<MachineInfo>[] ListLogData = new List<MachineInfo>[10];
        /// <summary>
        /// Same order as the grid rows. Code everywhere pairs a row with its machine through
        /// ElementAt(rowIndex).
        /// </summary>
        private ICollection<Machine> machines = new List<Machine>();
        private Log[] ListLog = new Log[10];
        /// <summary>
        /// Both intervals are in minutes. They stay at 1 until ReloadParam reads the database, and
        /// fall back to 30 if reading fails.
        /// </summary>
        private int TimeUpLoad_Param = 1;
        private int TimeDownLoad_Param = 1;
        private int opsLogsTotalPages = 1;
        private int opsLogsCurrentPage = 1;
        /// <summary>
        /// Batch size for ConnectDevices: after this many device tasks have started, it waits for
        /// them to finish.
        /// </summary>
        private int MaxThread_Param = 5;
        /// <summary>
        /// Sent with the API key to GetListMachine. Get_Group_Key reads it from the database only
        /// when it is empty.
        /// </summary>
        private string GroupKey_Param = "";
        /// <summary>
        /// Filled from a space-separated parameter. A non-empty array switches the schedule to
        /// fixed-time mode.
        /// </summary>
        private string[] SchedulerTimes_Params = new string[] { };

        /// <summary>
        /// Cached by Get_API_KEY. It is also handed to each DeviceController when the grid is
        /// rebuilt.
        /// </summary>
        public string currentApiKey = "";

        /// <summary>
        /// Value name under the current user's Run registry key, used to start with Windows.
        /// </summary>
        private string registryKeyName = "CalrafenTimekeeper";
        private string executablePath = Application.ExecutablePath;

        /// <summary>
        /// Per-row unsent logs that the last download read from the local database;
        /// backgroundWorker1_DoWork pushes these lists. Array.Resize keeps existing entries at
        /// their positions.
        /// </summary>
        private List<DataLog>[] listUnsentLog = new List<DataLog>[10];
        private List<List<IEnumerable<DataLog>>> chunkedList;
        private List<ProgressBar> lstProgressBar = new List<ProgressBar>();
        private List<Label> lstLabel = new List<Label>();
        /// <summary>
        /// A struct, so it already has a value before stop_btn_Click fills its fields.
        /// </summary>
        private DataParameter _inputparameter;

        /// <summary>
        /// Row indexes waiting to be pushed. PostAllMachineData's pool task enqueues them and
        /// push_data_Tick dequeues them on the UI thread, and both lock on the queue itself.
        /// </summary>
        private System.Collections.Generic.Queue<int> machine_to_push = new System.Collections.Generic.Queue<int>();

        /// <summary>
        /// Only the constructing UI thread gets this culture. Calendar text (ToShortDateString) and
        /// DateTime.Parse in LoadDataSearchedLogToGrid rely on it, while code on pool threads keeps
        /// that thread's own culture.
        /// </summary>
        public mainForm()
        {
            InitializeComponent();
            // false means the user's regional overrides are not applied, so the patterns set below
            // are the ones in effect.
            var defaultCulture = new CultureInfo("en-US", false);
            defaultCulture.DateTimeFormat.ShortDatePattern = "yyyy-MM-dd";
            defaultCulture.DateTimeFormat.ShortTimePattern = "HH:mm:ss";
            System.Threading.Thread.CurrentThread.CurrentCulture = defaultCulture;
            System.Threading.Thread.CurrentThread.CurrentUICulture = defaultCulture;
        }

        /// <summary>
        /// Order matters here: checkDatabase must create the file before LocalDatabase opens it,
        /// and CallAPILoadMachine needs localDatabase to read the API key. ReloadParam runs last
        /// and starts the timers.
        /// </summary>
        private void form_Load(object sender, EventArgs e)
        {
            FileInfo fileInfo = new FileInfo(Application.ExecutablePath);
            // Relative paths then resolve against the executable's folder, wherever the process
            // was started from.
            Directory.SetCurrentDirectory(fileInfo.DirectoryName);
            checkDatabase();
            localDatabase = new LocalDatabase(currentAppDataDirectory, Program.DBFileName);
            CallAPILoadMachine();
            ReloadParam();


            comboBoxPage.Text = opsLogsCurrentPage.ToString();

            // The default search range is today to today in yyyy-MM-dd. Both boxes are read-only,
            // so only the calendars change them afterwards.
            startDay_text.Text = DateTime.Now.ToString("yyyy-MM-dd");
            endDay_text.Text = DateTime.Now.ToString("yyyy-MM-dd");
            dataListOfFingerprints.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;

            // Syncs the tray menu text and startWithWindows with the registry at startup.
            updateNotiMenuStrip();
        }



        /// <summary>
        /// The four main views occupy the same location and size, so each navigation handler shows
        /// one and hides the other three.
        /// </summary>
        private void search_btn_Click(object sender, EventArgs e)
        {
            dataMachine.Visible = false;
            panel_history.Visible = false;
            panel_search.Visible = true;
            panel_guide.Visible = false;
        }

        /// <summary>
        /// Reloads the history page at the current offset each time the view is opened.
        /// </summary>
        private void history_btn_Click(object sender, EventArgs e)
        {
            dataMachine.Visible = false;
            panel_history.Visible = true;
            panel_search.Visible = false;
            panel_guide.Visible = false;
            loadDataHistoryToGrid();
        }


        private void home_btn_Click(object sender, EventArgs e)
        {
            dataMachine.Visible = true;
            panel_history.Visible = false;
            panel_search.Visible = false;
            panel_guide.Visible = false;
        }

        /// <summary>
        /// Opens the settings dialog modally and passes it this form; the dialog is disposed when
        /// it closes.
        /// </summary>
        private void setting_btn_Click(object sender, EventArgs e)
        {
            using (SettingForm settingForm = new SettingForm(this))
            {
                settingForm.ShowDialog();
            }
        }

        /// <summary>
        /// Opening one calendar hides the other, because the two calendars sit almost on top of
        /// each other.
        /// </summary>
        private void opencalender1_Click(object sender, EventArgs e)
        {
            this.calender_search1.Visible = !this.calender_search1.Visible;
            this.calender_search2.Visible = false;
        }

        private void opencalender2_Click(object sender, EventArgs e)
        {
            this.calender_search2.Visible = !this.calender_search2.Visible;
            this.calender_search1.Visible = false;
        }

        /// <summary>
        /// Hides only the first calendar; the second closes only through its own button or when a
        /// date is picked.
        /// </summary>
        private void HideCalender()
        {
            this.calender_search1.Visible = false;
        }

        private void panel_search_MouseClick(object sender, MouseEventArgs e)
        {
            HideCalender();
        }

        /// <summary>
        /// Does nothing when the database file already exists. If creation fails, a message is
        /// shown and form_Load still goes on to open LocalDatabase.
        /// </summary>
        public void checkDatabase()
        {
            if (!File.Exists(mainForm.currentAppDataDirectory + Program.DBFileName))
            {
                // initiate config directory 
                try
                {
                    Directory.CreateDirectory(mainForm.currentAppDataDirectory);
                    LocalDatabase.InitNewDatabase(mainForm.currentAppDataDirectory, Program.DBFileName);
                }
                catch (Exception)
                {
                    MessageBox.Show("Không thể khởi tạo dữ liệu chương trình, vui lòng liên hệ calrafen để được hỗ trợ.");
                }
            }
        }


        /// <summary>
        /// SetSchedule configures the three timers from the loaded parameters, and ReloadParam
        /// calls it after each read. Interval mode downloads and queues uploads on fixed minute
        /// intervals. Fixed-time mode replaces the download timer with daily SchedulerService
        /// callbacks.
        /// </summary>
        public void SetSchedule()
        {
            if (this.scheduleType == 0)
            {
                // tu dong quet

                // Timer chay Load
                ScheduleDownload_timer.Enabled = true;
                // Three seconds shorter than the configured period. For example, 30 minutes gives
                // 1,797,000 ms here against 1,800,000 ms for uploads. A value of 0 gives -3000,
                // which Timer.Interval rejects with an exception.
                ScheduleDownload_timer.Interval = (this.TimeDownLoad_Param * 60 * 1000) - 3000;
                ScheduleDownload_timer.Start();

                // Timer chay Up
                ScheduleUpload_timer.Enabled = true;
                ScheduleUpload_timer.Interval = this.TimeUpLoad_Param * 60 * 1000;
                ScheduleUpload_timer.Start();

                // Timer chay Push
                push_data.Enabled = true;
                // In interval mode, one queued machine is pushed every 10 seconds.
                push_data.Interval = 10000;
                push_data.Start();

            }
            else
            {
                // vao gio
                // khi nao den gio moi chay

                //Chay timer CHay
                ScheduleUpload_timer.Enabled = true;
                // In fixed-time mode, every row is queued every 10 seconds, and pushes drain the
                // queue at half the upload period. For example, 30 minutes gives 900,000 ms.
                ScheduleUpload_timer.Interval = 10000;
                ScheduleUpload_timer.Start();

                // Tat timer CHay
                ScheduleDownload_timer.Enabled = false;

                // Timer chay Push
                push_data.Enabled = true;
                push_data.Interval = this.TimeUpLoad_Param * 60 * 1000 / 2;
                push_data.Start();

                // Each entry registers a daily callback that runs a full download; the accepted
                // entry format is whatever SchedulerService.DailyInterval parses.
                foreach (string vao_gio in this.SchedulerTimes_Params)
                {
                    SchedulerService.DailyInterval(vao_gio, () => { this.ConnectDevices(this.MaxThread_Param); });
                }



            }
        }


        /// <summary>
        /// Recomputes the page count from the number of history entries before reading the page.
        /// For example, 0 entries still give 1 page, and 250 entries give ceil(2.5) = 3 pages. The
        /// combo items and the "/ n" label are rebuilt on every call.
        /// </summary>
        public void loadDataHistoryToGrid()
        {
            string apiKey = this.Get_API_KEY();
            datagrid_history.Rows.Clear();
            datagrid_history.Refresh();

            int count = localDatabase.CountOpsLogs(apiKey);

            this.opsLogsTotalPages = Math.Max(1, (int)Math.Ceiling((decimal)count / opsLogsPerPageLimit));

            comboBoxPage.Items.Clear();
            for (int i = 0; i < this.opsLogsTotalPages; i++)
            {
                comboBoxPage.Items.Add((i + 1).ToString());
            }

            this.label3.Text = "/ " + this.opsLogsTotalPages.ToString();

            if (count > 0)
            {

                // Columns are read by position: 0 name, 1 time, 2 IP, 3 content, 4–7 further
                // fields, 8 machine id, 9 result, 10 reason.
                DataSet set = localDatabase.QueryOpsLogs(this.opsLogsOffset, apiKey);

                foreach (DataRow row in set.Tables[0].Rows)
                {
                    string name = row[0].ToString();
                    string time = row[1].ToString();
                    string ip = row[2].ToString();
                    string content = row[3].ToString();
                    string machine_id = row[8].ToString();
                    string result = row[9].ToString();
                    // Only "1" counts as success; any other value, including empty, shows the
                    // failure text.
                    if (result == "1")
                    {
                        result = "Thành công";
                    }
                    else
                    {
                        result = "Thất bại";
                    }
                    string reason = row[10].ToString();
                    string err = row[4].ToString();
                    string res = row[5].ToString();
                    string status = row[6].ToString();
                    string type = row[7].ToString();
                    // Only "push_log" shows the push label; every other type, such as "load_log"
                    // or "connect", shows the download label.
                    if (type == "push_log")
                    {
                        type = "Đẩy log";
                    }
                    else
                    {
                        type = "Tải log";
                    }

                    // Rows.Add fills cells by position, so the order of these arguments decides
                    // which header each value appears under.
                    datagrid_history.Rows.Add(name, ip, time, content, machine_id, err, res, status, result, reason, type);
                }
            }

        }

        private void guide_btn_Click(object sender, EventArgs e)
        {
            panel_guide.Visible = true;
            dataMachine.Visible = false;
            panel_history.Visible = false;
            panel_search.Visible = false;
            panel_guide.Visible = true;
            webBrowser_about.DocumentText = CallAPI.GetDataAbout();
        }



        /// <summary>
        /// Rebuilds the machine grid from a new list while keeping per-row flags by position. For
        /// example, going from 3 rows to 5 copies flags 0–2 and sets 3–4 to false. Every per-row
        /// array is replaced at the new size, and a fresh controller is created for each row.
        /// </summary>
        public void ShowDataMachineToGridView(List<Machine> listMachines)
        {

            int oldRowCount = dataMachine.Rows.Count;
            // The snapshot is taken before the rows are removed, so the old values can still be
            // matched by name in the loop below.
            DataGridView mainDataGrid = this.CloneDataGrid(this.dataMachine);

            // Removing index 0 oldRowCount times empties the grid.
            for (int i = 0; i < oldRowCount; i++)
            {
                dataMachine.Rows.RemoveAt(0);
            }

            // Re-hides the machine id column after rows are re-added.
            dataMachine.Columns[machineIdCellIndex].Visible = false;
            int index = 0;


            // The old flag arrays are kept so resetArrayConnected can copy their values into the
            // resized arrays.
            bool[] tmpArrayDeviceConnected = this.arrayDeviceConnected;
            bool[] tmpIsDeviceCancelled = isDeviceCancelled;

            this.arrayDeviceConnected = new bool[listMachines.Count];
            isDeviceCancelled = new bool[listMachines.Count];
            this.deviceControllers = new DeviceController[listMachines.Count];
            this.ListLogData = new List<MachineInfo>[listMachines.Count];
            this.ListLog = new Log[listMachines.Count];
            // Unlike the arrays above, which are replaced empty, Array.Resize keeps each existing
            // unsent list at its index.
            Array.Resize(ref this.listUnsentLog, listMachines.Count);
            this.resetArrayConnected(tmpArrayDeviceConnected, tmpIsDeviceCancelled);
            foreach (Machine item in listMachines)
            {
                string deviceNo = index.ToString();

                string deviceName = item.name;


                string Status = "";
                string loadDate = "";
                string allLogCount = "";
                string IsSentLogCount = "";
                string lastload = "";
                string serial = "";
                for (int i = 0; i < mainDataGrid.RowCount; i++)
                {
                    // Old values are carried over only for a row with the same trimmed name whose
                    // old cancelled flag at that position is set; every other row starts blank.
                    if (String.Compare(mainDataGrid.Rows[i].Cells[nameCellIndex].Value.ToString().Trim(), deviceName.Trim()) == 0 && tmpIsDeviceCancelled[i] == true)
                    {
                        Status = mainDataGrid.Rows[i].Cells[statusCellIndex].Value.ToString();

                        allLogCount = mainDataGrid.Rows[i].Cells[allLogCountCellIndex].Value.ToString();
                        IsSentLogCount = mainDataGrid.Rows[i].Cells[issentLogCountCellIndex].Value.ToString();
                        lastload = mainDataGrid.Rows[i].Cells[lastLoadCellIndex].Value.ToString();
                        serial = mainDataGrid.Rows[i].Cells[serialCellIndex].Value.ToString();

                        break;
                    }
                }
                string start_working = item.start_working;
                string deviceLoc = item.code;
                string ipAdd = item.ip;
                string id = item.id;
                // A non-numeric port or password throws FormatException. CallAPILoadMachine
                // catches it, and the grid is left holding only the rows added before that point.
                int portNo = System.Convert.ToInt32(item.port);
                int devicePassword = System.Convert.ToInt32(item.password);

                // loadDate is always empty at this point. The start_working value goes into the
                // loaddate column (position 7).
                dataMachine.Rows.Add(deviceNo, deviceName, Status, allLogCount, loadDate, IsSentLogCount, lastload, start_working, deviceLoc, ipAdd, portNo, serial, devicePassword, id);
                // Because the grid was emptied first, the new row's index equals index. The
                // controller receives that row so it can work on its cells.
                this.deviceControllers[index] = new DeviceController(localDatabase, currentApiKey, dataMachine.Rows[index]);

                index++;
            }

        }
        /// <summary>
        /// isReload forces the API key and group key to be reread from the database. Any failure,
        /// including one while rebuilding the grid, ends in one generic message; if the fetch
        /// itself fails, machines keeps its previous list.
        /// </summary>
        public void CallAPILoadMachine(bool isReload = false)
        {

            try
            {
                string apiKey = this.Get_API_KEY(isReload);
                string groupKey = this.Get_Group_Key(isReload);
                List<Machine> listMachines = CallAPI.GetListMachine(apiKey, groupKey);

                this.machines = listMachines;
                ShowDataMachineToGridView(listMachines);

            }
            catch  (Exception)
            {
                MessageBox.Show("Có sự cố xảy ra.");
            }
        }

        /// <summary>
        /// Copies old flags by position into the already-resized arrays and clears positions beyond
        /// the old length. Old entries past the new length are dropped.
        /// </summary>
        public void resetArrayConnected(bool[] oldArrayDeviceConnected, bool[] oldIsDeviceCancelled)
        {
            for (int i = 0; i < this.arrayDeviceConnected.Length; i++)
            {
                if (i < oldArrayDeviceConnected.Length)
                {
                    this.arrayDeviceConnected[i] = oldArrayDeviceConnected[i];
                }
                else
                {
                    this.arrayDeviceConnected[i] = false;
                }
            }
            for (int i = 0; i < isDeviceCancelled.Length; i++)
            {
                if (i < oldIsDeviceCancelled.Length)
                {
                    isDeviceCancelled[i] = oldIsDeviceCancelled[i];
                }
                else
                {
                    isDeviceCancelled[i] = false;
                }
            }
        }

        /// <summary>
        /// Under the culture set in the constructor, this date is written in yyyy-MM-dd form.
        /// </summary>
        private void calender_search1_DateSelected(object sender, DateRangeEventArgs e)
        {
            startDay_text.Text = this.calender_search1.SelectionRange.Start.ToShortDateString();
            calender_search1.Visible = false;
        }

        private void calender_search2_DateSelected(object sender, DateRangeEventArgs e)
        {
            endDay_text.Text = this.calender_search2.SelectionRange.Start.ToShortDateString();
            calender_search2.Visible = false;
        }

        private void search_machine_btn_Click(object sender, EventArgs e)
        {
            // A blank ID is rejected before parsing, with the same message a non-numeric ID gets
            // from the FormatException catch.
            if (this.idta_text.Text.Trim() == "")
            {
                MessageBox.Show("Mã chấm công chỉ ở dạng số , hãy kiểm tra lại", "Lỗi", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            try
            {
                // A non-numeric ID throws FormatException here, and the catch below shows the
                // error.
                int userId = Convert.ToInt32(idta_text.Text.Trim());
                if (startDay_text.Text.Trim() == "" || endDay_text.Text.Trim() == "")
                {
                    MessageBox.Show("Vui lòng chọn đủ ngày bắt đầu và ngày kết thúc");
                }
                else
                {
                    // Both dates are in yyyy-MM-dd form, from the defaults set in form_Load or
                    // from ToShortDateString under the culture set in the constructor.
                    var _data = this.localDatabase.SearchEnrollLogs(userId, startDay_text.Text.Trim(), endDay_text.Text.Trim(), "");
                    this.LoadDataSearchedLogToGrid(_data);
                }
            }
            catch (FormatException)
            {
                MessageBox.Show("Mã chấm công chỉ ở dạng số , hãy kiểm tra lại", "Lỗi", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception)
            {
                MessageBox.Show("Tìm kiếm thất bại, vui lòng thử lại", "Lỗi", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        /// <summary>
        /// Starts one task per row and, after every maxThread tasks, blocks the calling thread
        /// until that batch finishes. For example, 12 rows with maxThread 5 wait after tasks 5 and
        /// 10, and tasks 11–12 start without a wait. A maxThread of 0 or less waits after every
        /// task.
        /// </summary>
        public void ConnectDevices(int maxThread = 5)
        {

            // getAllStatus_btn_Click checks this list, so it is replaced at the start of each run
            // rather than appended to.
            listConnectionTasks = new List<Task>();

            List<Task> tasks = new List<Task>();

            foreach (DataGridViewRow currentDeviceRow in this.dataMachine.Rows)
            {
                var deviceController = this.deviceControllers[currentDeviceRow.Index];
                // The row and the machine are paired by index, which holds because
                // ShowDataMachineToGridView adds rows in the order of the machines list.
                var machine = this.machines.ElementAt(currentDeviceRow.Index);
                var task = Task.Factory.StartNew(() =>
                {
                    try
                    {
                        List<MachineInfo> tmpLogData = new List<MachineInfo>();
                        // A result of 0 means the download worked; any other value marks the row
                        // as stopped.
                        int query = deviceController.GetDeviceAttendenceLogs(ref tmpLogData, 300, this.IsRemoveDeviceData_Param, false);
                        if (query == 0)
                        {
                            // Keeps the newest records. For example, 250 records with a limit of
                            // 100 give Skip(150).Take(100), which is records 150–249.
                            if (tmpLogData.Count > this.MaxLogLoad_Param)
                            {
                                this.ListLogData[currentDeviceRow.Index] = tmpLogData.Skip(tmpLogData.Count - MaxLogLoad_Param).Take(MaxLogLoad_Param).ToList();
                            }
                            else
                            {
                                this.ListLogData[currentDeviceRow.Index] = tmpLogData;
                            }

                            // The unsent and sent counts come from the local database, not from
                            // the records just read from the device.
                            listUnsentLog[currentDeviceRow.Index] = this.localDatabase.GetTotalUnsentLog(machine, "");
                            int numIsSentLog = this.localDatabase.GetIsSentLog(machine, "");
                            currentDeviceRow.Cells[statusCellIndex].Value = "Tải log thành công";
                            currentDeviceRow.Cells[allLogCountCellIndex].Value = tmpLogData.Count;
                            currentDeviceRow.Cells[unsentLogCountCellIndex].Value = this.listUnsentLog[currentDeviceRow.Index].Count();
                            currentDeviceRow.Cells[issentLogCountCellIndex].Value = numIsSentLog;

                            var param = new
                            {
                                machine_id = machine.id,
                                allLogCount = tmpLogData.Count,
                                time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                                content = "",
                                unsentLogCount = this.listUnsentLog[currentDeviceRow.Index].Count(),
                                isSentLogCount = numIsSentLog,
                                is_success = 1,
                                type = "load_log",
                            };

                            // A success entry in the history table with the three counts and an
                            // empty content.
                            this.SaveOpsLog(currentDeviceRow, param);

                        }
                        else
                        {
                            currentDeviceRow.Cells[statusCellIndex].Value = "Đã dừng";
                        }

                    }
                    catch (Exception e)
                    {
                        this.SaveDownloadFailure(currentDeviceRow, machine, e);
                    }
                    finally
                    {
                        // The device is disconnected whether the download succeeded, returned
                        // non-zero or threw.
                        deviceController.DisconnectDevice();
                    }

                });
                tasks.Add(task);
                // tasks holds only the current batch, while listConnectionTasks below keeps the
                // whole run.
                if (tasks.Count >= maxThread)
                {
                    Task.WaitAll(tasks.ToArray());
                    tasks.Clear();
                }
                // Every task of this run is recorded here; getAllStatus_btn refuses to run until all
                // of them have completed.
                listConnectionTasks.Add(task);

            }

        }
        /// <summary>
        /// A failed download of one row, by ConnectDevices or the row menu: a load_log failure
        /// entry with the error, and the row's status.
        /// </summary>
        private void SaveDownloadFailure(DataGridViewRow currentDeviceRow, Machine machine, Exception e)
        {
            var obj = new
            {
                machine_id = machine.id,
                time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                content = "Tải log thất bại",
                reason = e.Message,
                is_success = 0,
                type = "load_log",
            };
            this.SaveOpsLog(currentDeviceRow, obj);
            currentDeviceRow.Cells[statusCellIndex].Value = "Tải log thất bại";
        }

        private void stop_btn_Click(object sender, EventArgs e)
        {
            if (!backgroundWorker1.IsBusy)
            {
                // A click while the worker is still busy does nothing.
                _inputparameter.Delay = 100;
                _inputparameter.Process = 1200;
                backgroundWorker1.RunWorkerAsync(_inputparameter);
                progressBar1.Visible = true;
            }
        }

        private async void form_Shown(object sender, EventArgs e)
        {
            // Waits a second after the window appears, then downloads on a task, so
            // ConnectDevices' batch waits stay off the UI thread. MaxThread_Param is read here on
            // the UI thread before the task starts.
            await Task.Delay(1000);
            int maxThread = this.MaxThread_Param;
            var t = new Task(() => this.ConnectDevices(maxThread));
            t.Start();
        }

        private void dataMachine_MouseClick(object sender, MouseEventArgs e)
        {
        }

        private void dataMachine_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // Header cells report -1, so only right-clicks on data cells open the menu. Each
                // menu action captures e.RowIndex and acts on the clicked row.
                if (e.RowIndex != -1 && e.ColumnIndex != -1)
                {
                    ContextMenu m = new ContextMenu();
                    m.MenuItems.Add(new MenuItem("Kết nối máy chấm công ", new EventHandler((object sender1, EventArgs e1) => {
                        this.MenuItemReConnectMachine_Click(sender1, e1, e.RowIndex);
                    })));

                    m.MenuItems.Add(new MenuItem("Tạm dừng", new EventHandler((object sender1, EventArgs e1) => {
                        this.MenuItemDisconnect_Click(sender1, e1, e.RowIndex);
                    })));
                    m.MenuItems.Add(new MenuItem("Tải log", new EventHandler((object sender1, EventArgs e1) => {
                        this.MenuItemRedownload_Click(sender1, e1, e.RowIndex);
                    })));
                    m.MenuItems.Add(new MenuItem("Đẩy lại log", new EventHandler((object sender1, EventArgs e1) => {
                        this.MenuItemReupload_Click(sender1, e1, e.RowIndex);
                    })));
                    m.MenuItems.Add(new MenuItem("Lấy trạng thái máy chấm công", new EventHandler((object sender1, EventArgs e1) => {
                        this.MenuItemPushStatus_Click(sender1, e1, e.RowIndex);
                    })));

                    // The cursor's screen position is converted to grid coordinates so the menu
                    // opens at the pointer.
                    m.Show(dataMachine, dataMachine.PointToClient(Cursor.Position));
                }
            }
        }

        private void MenuItemReConnectMachine_Click(object sender, EventArgs e, int index)
        {
            isDeviceCancelled[index] = false;
            DataGridViewRow currentDeviceRow = this.dataMachine.Rows[index];
            Machine machine = this.machines.ElementAt(index);

            try
            {
                var deviceController = this.deviceControllers[index];
                // Connects only when the controller is neither connected nor connecting, so
                // repeated clicks do not start parallel attempts. Unlike downloads, this leaves
                // the device connected until MenuItemDisconnect_Click runs.
                if (!deviceController.IsDeviceConnected && !deviceController.IsDeviceConnecting)
                {
                    // A return of 0 means connected, and only then is a connect entry written. Any
                    // other value marks the row as stopped without a history entry.
                    if (deviceController.ConnectToDevice(15) == 0)
                    {
                        var param = new
                        {
                            machine_id = machine.id,
                            time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                            content = "Kết nối thành công",
                            is_success = 1,
                            type = "connect",

                        };
                        this.SaveOpsLog(currentDeviceRow, param);
                    }
                    else
                    {
                        currentDeviceRow.Cells[statusCellIndex].Value = "Đã dừng";
                    };
                }
            }
            catch (Exception ex)
            {
                var param = new
                {
                    machine_id = machine.id,
                    time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                    content = "Kết nối thất bại",
                    reason = ex.Message,
                    is_success = 0,
                    type = "connect",

                };
                this.SaveOpsLog(currentDeviceRow, param);
            }

        }
        private void MenuItemReupload_Click(object sender, EventArgs e, int index)
        {
            // Clears the row's flag, then builds its Log and posts its unsent logs on a task,
            // without going through the push queue.
            isDeviceCancelled[index] = false;
            this.PrepareOneDataLog(index);
        }

        /// <summary>
        /// Downloads one machine on a pool thread. The unsent cell is blanked first and refilled
        /// only on success; a failure is shown and written to the history as in ConnectDevices.
        /// </summary>
        private void MenuItemRedownload_Click(object sender, EventArgs e, int index)
        {
            isDeviceCancelled[index] = false;
            DataGridViewRow currentDeviceRow = dataMachine.Rows[index];
            Task.Factory.StartNew(() =>
            {
                var deviceController = this.deviceControllers[currentDeviceRow.Index];
                var machine = this.machines.ElementAt(index);
                try
                {
                    List<MachineInfo> logData = new List<MachineInfo>();
                    // The cell stays blank until a successful download refills it; on a non-zero
                    // result or an exception it stays blank.
                    currentDeviceRow.Cells[unsentLogCountCellIndex].Value = "";
                    int query = deviceController.GetDeviceAttendenceLogs(ref logData, 300, this.IsRemoveDeviceData_Param, false);
                    // Both counts are read from the local database before the result is checked,
                    // so they reflect its state right after this download.
                    int unsentLog = this.localDatabase.GetTotalUnsentLog(machine, "").Count();
                    int isSentLog = this.localDatabase.GetIsSentLog(machine, "");
                    if (query == 0)
                    {
                        if (logData.Count > this.MaxLogLoad_Param)
                        {
                            this.ListLogData[currentDeviceRow.Index] = logData.Skip(logData.Count - MaxLogLoad_Param).Take(MaxLogLoad_Param).ToList();
                        }
                        else
                        {
                            this.ListLogData[currentDeviceRow.Index] = logData;
                        }
                        currentDeviceRow.Cells[statusCellIndex].Value = "Tải log thành công";
                        currentDeviceRow.Cells[allLogCountCellIndex].Value = logData.Count;
                        currentDeviceRow.Cells[unsentLogCountCellIndex].Value = unsentLog;
                        currentDeviceRow.Cells[issentLogCountCellIndex].Value = isSentLog;

                        var param = new
                        {
                            machine_id = machine.id,
                            allLogCount = logData.Count,
                            unsentLogCount = unsentLog,
                            isSentLogCount = isSentLog,
                            time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                            content = "Tải log thành công",
                            is_success = 1,
                            type = "load_log"
                        };


                        this.SaveOpsLog(currentDeviceRow, param);
                    }
                    else
                    {
                        currentDeviceRow.Cells[statusCellIndex].Value = "Đã dừng";
                    }
                }
                catch (Exception ex)
                {
                    this.SaveDownloadFailure(currentDeviceRow, machine, ex);
                }
                finally
                {
                    deviceController.DisconnectDevice();
                }
            });
         }

        private void MenuItemDisconnect_Click(object sender, EventArgs e, int index)
        {
            var currentRow = dataMachine.Rows[index];
            DeviceController deviceController = this.deviceControllers[index];
            // The status is set to stopped regardless of what DisconnectDevice did.
            deviceController.DisconnectDevice();
            currentRow.Cells[statusCellIndex].Value = "Đã dừng";
        }

        private void MenuItemRemoveLog_Click(object sender, EventArgs e)
        {

        }

        private void MenuItemBackUp_Click(object sender, EventArgs e)
        {

        }

        public string Get_API_KEY(bool isReload = false)
        {
            // Reads the key from the database on a forced reload or when the cached value is null
            // or whitespace; otherwise the cache is returned. Worker threads call this as well.
            if (isReload || this.currentApiKey == null || this.currentApiKey.Trim() == "")
            {
                this.currentApiKey = localDatabase.GetStringParameter("api_key");
            }
            return this.currentApiKey;
        }

        public string Get_Group_Key(bool isReload = false)
        {
            // Same caching rule as Get_API_KEY, but for the group key.
            if (isReload || this.GroupKey_Param == null || this.GroupKey_Param.Trim() == "")
            {
                this.GroupKey_Param = localDatabase.GetStringParameter("GroupKey");
            }
            return this.GroupKey_Param;
        }

        public void SaveOpsLog(DataGridViewRow row, string content, string result, string time, string data)
        {
            // Reads the machine code and IP from the row's cells 8 and 9. A null cell value throws
            // here.
            string machine_id = row.Cells[machineCodeCellIndex].Value.ToString();
            string machine_ip = row.Cells[ipCellIndex].Value.ToString();
            string apiKey = this.Get_API_KEY();
            // time must match exactly "yyyy-MM-dd HH:mm:ss", otherwise FormatException is thrown.
            // Parsing and re-formatting store it in that same form.
            DateTime dt = DateTime.ParseExact(time, "yyyy-MM-dd HH:mm:ss", CultureInfo.CurrentCulture);
            string converted_time = dt.ToString("yyyy-MM-dd HH:mm:ss");
            localDatabase.InsertOpsLog(converted_time, machine_id, content, result, data, machine_ip, apiKey);
        }

        public void SaveOpsLog(DataGridViewRow row, string action, string res, string time)
        {
            this.SaveOpsLog(row, action, res, time, null);
        }

        public void SaveOpsLog(DataGridViewRow row, object param)
        {
            string machine_id = row.Cells[machineCodeCellIndex].Value.ToString();
            string machine_ip = row.Cells[ipCellIndex].Value.ToString();
            string apiKey = this.Get_API_KEY();
            // Machine code and IP come from the row; every other field comes from the anonymous
            // param object.
            localDatabase.InsertOpsLog(param, apiKey, machine_id, machine_ip);

        }

        public void PrepareDataLog()
        {

            for (int i = 0; i < this.ListLogData.Length; i++)
            {
                Log log = new Log();
                int logLength = 0;
                // A row with no downloaded records gets an empty data array instead of null.
                if (this.ListLogData[i] != null)
                {
                    logLength = this.ListLogData[i].Count;
                }
                log.Data = new object[logLength];
                int j = 0;


                if (this.ListLogData[i] != null)
                {
                    foreach (MachineInfo data in this.ListLogData[i])
                    {
                        var obj = new
                        {
                            IndRegID = data.IndRegID,
                            DateTimeRecord = data.DateTimeRecord,
                            MachineCode = data.MachineCode,
                            IP = data.IP
                        };
                        log.Data[j] = obj;
                        j++;
                    }
                }


                this.ListLog[i] = log;
            }
            for (int i = 0; i < this.ListLog.Length; i++)
            {
                // Every slot was filled by the loop above, so Data is never null here.
                Console.WriteLine("NU " + this.ListLog[i].Data.Length.ToString());
            }
            // PostAllMachineData only queues row indexes. The actual posting happens on push_data
            // ticks and reads unsent logs from the local database.
            var t = new Task(() => this.PostAllMachineData());
            t.Start();
        }
        public void PrepareOneDataLog(int index)
        {

            Log log = new Log();
            int logLength = 0;
            if (this.ListLogData[index] != null)
            {
                logLength = this.ListLogData[index].Count;
            }
            log.Data = new object[logLength];
            int j = 0;


            if (this.ListLogData[index] != null)
            {
                foreach (MachineInfo data in this.ListLogData[index])
                {
                    var obj = new
                    {
                        IndRegID = data.IndRegID,
                        DateTimeRecord = data.DateTimeRecord,
                        MachineCode = data.MachineCode,
                        IP = data.IP
                    };
                    log.Data[j] = obj;
                    j++;
                }
            }


            this.ListLog[index] = log;

            // Posts this one machine directly on a task, outside the push queue.
            this.postDataMachineTask = new Task(() => this.PostMachineData(index));
            this.postDataMachineTask.Start();
        }

        public void PostMachineData(int machineIndex)
        {
            string apiKey = this.Get_API_KEY();

            try
            {
                var currentRow = dataMachine.Rows[machineIndex];
                // One call sends at most maxOfSent (100) logs. For example, 250 unsent logs need
                // three calls, and each queued index gives one call.
                List<DataLog> logToPost = this.localDatabase.GetUnsentLog(this.machines.ElementAt(machineIndex), mainForm.maxOfSent, apiKey);


                Machine machine = this.machines.ElementAt(machineIndex);
                int allLog = this.localDatabase.getTotalLog(machine, "");
                int unsentLog = this.localDatabase.GetTotalUnsentLog(machine, "").Count();
                int isSentLog = this.localDatabase.GetIsSentLog(machine, "");
                // With nothing unsent, no request is made and no history entry is written.
                if (logToPost.Count > 0)
                {
                    var data = new { api_key = apiKey, data_log = logToPost };
                    // A return of 1 counts as success. Only then are the logs marked sent and the
                    // counts read again.
                    if (this.CallAPI.PostdataLog(data) == 1)
                    {
                        this.localDatabase.MarkSentLog(logToPost, apiKey);
                        unsentLog = this.localDatabase.GetTotalUnsentLog(machine, "").Count();
                        isSentLog = this.localDatabase.GetIsSentLog(machine, "");
                        // Deletion runs after marking, so the logs just sent are already flagged.
                        if (IsRemoveDeviceData_Param == true)
                        {
                            this.localDatabase.DeleteSentLog(apiKey);
                        }

                        // allLog was read before the post, so the total shown comes from that
                        // earlier read.
                        currentRow.Cells[statusCellIndex].Value = "Tải log thành công";
                        currentRow.Cells[allLogCountCellIndex].Value = allLog;
                        currentRow.Cells[unsentLogCountCellIndex].Value = unsentLog;
                        currentRow.Cells[issentLogCountCellIndex].Value = isSentLog;

                        var param = new
                        {
                            machine_id = machine.id,
                            allLogCount = allLog,
                            reason = "",
                            unsentLogCount = unsentLog,
                            isSentLogCount = isSentLog,
                            is_success = 1,
                            time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                            content = "Đẩy log thành công",
                            type = "push_log"
                        };
                        this.SaveOpsLog(this.dataMachine.Rows[machineIndex], param);
                    }
                    else
                    {
                        var param = new
                        {
                            machine_id = machine.id,
                            time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                            content = "Đẩy log thất bại",
                            is_success = 0,
                            type = "push_log"
                        };
                        this.SaveOpsLog(this.dataMachine.Rows[machineIndex], param);
                    }
                }
            }
            catch (Exception ex)
            {
                // The message is sent to the API and written to history. This entry has no
                // machine_id field, only the row's code and IP.
                API.SendLog(new {api_key = apiKey, message = ex.Message});
                var param = new
                {
                    time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                    content = ex.ToString(),
                    reason = ex.Message,
                    is_success = 0,
                    type = "push_log"
                };
                this.SaveOpsLog(this.dataMachine.Rows[machineIndex], param);
            }
        }

        public void PostAllMachineData()
        {
            // Enqueues every row index once per call. An index can be queued again before it is
            // drained, and each dequeue pushes one batch.
            lock (machine_to_push)
            {
                for (int i = 0; i < this.dataMachine.RowCount; i++)
                {
                   machine_to_push.Enqueue(i);
                }
            }
        }

        private void form_SizeChanged(object sender, EventArgs e)
        {
            // Keeps a 52 px margin across the width for every view and its inner controls.
            this.dataMachine.Width = this.Width - 52;
            this.panel_history.Width = this.Width - 52;
            this.datagrid_history.Width = this.Width - 52;
            this.panel_guide.Width = this.Width - 52;
            this.webBrowser_about.Width = this.panel_guide.Width;


            this.panel_search.Width = this.Width - 52;
            this.groupBox1.Width = panel_search.Width - 20;
            this.dataListOfFingerprints.Width = groupBox1.Width;
            // The stop button follows the right edge only when the form is wider than 908 px.
            if (this.Width > 908)
            {
                stop_btn.Location = new Point(this.Width - stop_btn.Width - 35, this.stop_btn.Location.Y);
            }

            // Heights are adjusted only above 500 px. The history grid leaves room for the paging
            // bar plus 20 px, and the bar sits 5 px below the grid.
            if (this.Height > 500)
            {
                this.dataMachine.Height = this.Height - 155;
                this.panel_history.Height = this.Height - 152;
                this.panel_search.Height = this.Height - 155;
                this.groupBox1.Height = panel_search.Height - 200;
                this.dataListOfFingerprints.Height = groupBox1.Height - 40;
                this.datagrid_history.Height = this.Height - 152 - panel_pagecontrol.Height - 20;
                this.panel_pagecontrol.Location = new Point(this.panel_pagecontrol.Location.X, this.datagrid_history.Location.Y + this.datagrid_history.Height + 5);

                this.panel_guide.Height = this.Height - 152;
                this.webBrowser_about.Height = this.panel_guide.Height;
            }
        }

        public void updateScheduleType()
        {
            // Any configured time, even an empty entry, selects fixed-time mode.
            if (this.SchedulerTimes_Params.Count() > 0)
            {
                this.scheduleType = 1;
            }
            else
            {
                this.scheduleType = 0;
            }
        }

        public void ReloadParam()
        {
            // Parameters are read by row position in the GetAllParameters result: rows 1–4 and 8
            // as integers from column 2, rows 9 and 10 as strings from column 1.
            DataSet parameters = localDatabase.GetAllParameters();
            try
            {
                // Row 3 is upload minutes, row 2 download minutes, row 1 the per-machine record
                // limit, and row 4 the batch size.
                this.TimeUpLoad_Param = Convert.ToInt32(parameters.Tables[0].Rows[3][2]);
                this.TimeDownLoad_Param = Convert.ToInt32(parameters.Tables[0].Rows[2][2]);
                this.MaxLogLoad_Param = Convert.ToInt32(parameters.Tables[0].Rows[1][2]);
                this.MaxThread_Param = Convert.ToInt32(parameters.Tables[0].Rows[4][2]);
                int deviceDataParam = Convert.ToInt32(parameters.Tables[0].Rows[8][2]);
                // Only 1 enables removal; any other number disables it.
                if (deviceDataParam == 1)
                {
                    this.IsRemoveDeviceData_Param = true;
                }
                else
                {
                    this.IsRemoveDeviceData_Param = false;
                }
                string vaogio_string = parameters.Tables[0].Rows[9][1].ToString();
                string[] vaogio_strings;
                if (vaogio_string != "")
                {
                    // Space-separated entries become one entry each; two spaces in a row produce
                    // an empty entry between them.
                    vaogio_strings = vaogio_string.Split(' ');
                }
                else
                {
                    vaogio_strings = new string[] { };
                }
                this.SchedulerTimes_Params = vaogio_strings;
                // Overwrites the cached group key, so later Get_Group_Key calls return this value
                // without reading the database.
                this.GroupKey_Param = parameters.Tables[0].Rows[10][1].ToString();

                // The schedule mode is updated before the timers are set up, and
                // RunWorkerCompleted calls this method again after each manual push.
                this.updateScheduleType();
                this.SetSchedule();
            }
            catch (Exception)
            {
                // Fallbacks after a failed read. SetSchedule is not called here, so the timers
                // keep whatever settings they had before.
                this.TimeUpLoad_Param = 30;
                this.TimeDownLoad_Param = 30;
                this.MaxLogLoad_Param = 100;
                this.MaxThread_Param = 5;
                this.IsRemoveDeviceData_Param = false;
                this.GroupKey_Param = "";
                this.SchedulerTimes_Params = new string[] { };
            }

        }

        /// <summary>
        /// Replaces the search results, reading columns 2, 3, 7, 5 and 4 of the SearchEnrollLogs
        /// result by position. DateTime.Parse uses the thread culture, and the time is shown as
        /// yyyy-MM-dd HH:mm:ss.
        /// </summary>
        public void LoadDataSearchedLogToGrid(DataSet ds)
        {
            int rowCount = this.dataListOfFingerprints.Rows.Count;
            for (int i = 0; i < rowCount; i++)
            {
                this.dataListOfFingerprints.Rows.RemoveAt(0);
            }
            foreach (DataRow temp in ds.Tables[0].Rows)
            {
                // Columns 2, 4 and 5 must convert to int; a DBNull value throws
                // InvalidCastException, which search_machine_btn_Click's general catch reports.
                int userId = Convert.ToInt32(temp[2]);
                // Normalises the stored time to yyyy-MM-dd HH:mm:ss whatever format it was saved
                // in, as long as the thread culture can parse it.
                string time = DateTime.Parse(temp[3].ToString()).ToString("yyyy-MM-dd HH:mm:ss");
                string machineCode = temp[7].ToString();
                int sentLog = Convert.ToInt32(temp[5]);
                int result = Convert.ToInt32(temp[4]);

                this.dataListOfFingerprints.Rows.Add(userId, time, machineCode, sentLog, result);
            }
        }

        private void ScheduleUpload_timer_Tick(object sender, EventArgs e)
        {
            // Each tick rebuilds every row's Log and queues every row for pushing.
            this.PrepareDataLog();
            Console.WriteLine("lkasjdflk");
        }

        private void ScheduleDownload_timer_Tick(object sender, EventArgs e)
        {
            // Reloads the machine list, which rebuilds rows and controllers, and then downloads.
            // This runs on the UI thread, so ConnectDevices' batch waits happen there.
            CallAPILoadMachine();
            this.ConnectDevices(this.MaxThread_Param);
        }

        private void notiIcon_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Restores the hidden form from the tray.
            Show();
            this.WindowState = FormWindowState.Normal;
        }

        private void form_Resize(object sender, EventArgs e)
        {
            // Minimising hides the window, so only the tray icon remains.
            if (this.WindowState == FormWindowState.Minimized)
            {
                notiIcon.Visible = true;
                this.Hide();
            }
            else if (this.WindowState == FormWindowState.Normal)
            {
                notiIcon.Visible = true;
            }
        }

        private void openAppMenuItem_Click(object sender, EventArgs e)
        {
            Show();
            this.WindowState = FormWindowState.Normal;
        }

        private void exitAppMenuStripItem_Click(object sender, EventArgs e)
        {
            // Minimising first lets form_FormClosing allow the close that Application.Exit
            // requests.
            this.WindowState = FormWindowState.Minimized;
            Application.Exit();
        }

        private void n_button_Click(object sender, EventArgs e)
        {
            // Moves forward only when not on the last page. For example, going to page 3 gives
            // offset 200.
            if (opsLogsCurrentPage < opsLogsTotalPages)
            {
                opsLogsCurrentPage += 1;
                this.opsLogsOffset = (this.opsLogsCurrentPage - 1) * opsLogsPerPageLimit;
                this.loadDataHistoryToGrid();
                page_text.Text = opsLogsCurrentPage.ToString();
            }
        }

        private void nn_button_Click(object sender, EventArgs e)
        {
            // Jumps to the last page computed by the latest loadDataHistoryToGrid.
            opsLogsCurrentPage = opsLogsTotalPages;
            this.opsLogsOffset = (this.opsLogsCurrentPage - 1) * opsLogsPerPageLimit;
            this.loadDataHistoryToGrid();
            page_text.Text = opsLogsCurrentPage.ToString();
        }

        private void p_button_Click(object sender, EventArgs e)
        {
            // Moves back only when past page 1.
            if (opsLogsCurrentPage > 1)
            {
                opsLogsCurrentPage -= 1;
                this.opsLogsOffset = (this.opsLogsCurrentPage - 1) * opsLogsPerPageLimit;
                this.loadDataHistoryToGrid();
                page_text.Text = opsLogsCurrentPage.ToString();

            }
        }

        private void pp_button_Click(object sender, EventArgs e)
        {
            // Returns to page 1 at offset 0.
            opsLogsCurrentPage = 1;
            this.opsLogsOffset = (this.opsLogsCurrentPage - 1) * opsLogsPerPageLimit;
            this.loadDataHistoryToGrid();
            page_text.Text = opsLogsCurrentPage.ToString();
        }

        private void comboBoxPage_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Combo index i shows page i + 1.
            opsLogsCurrentPage = comboBoxPage.SelectedIndex + 1;
            this.opsLogsOffset = (this.opsLogsCurrentPage - 1) * opsLogsPerPageLimit;
            this.loadDataHistoryToGrid();
            page_text.Text = opsLogsCurrentPage.ToString();
        }
        public DataGridView CloneDataGrid(DataGridView mainDataGridView)
        {
            // Builds a detached copy of the grid so ShowDataMachineToGridView can read the old
            // values after the real rows are removed.
            DataGridView pseudoDataGridView = new DataGridView();

            // A new grid has no columns, so the columns are always copied here.
            if (pseudoDataGridView.Columns.Count == 0)
            {

                foreach (DataGridViewColumn column in mainDataGridView.Columns)
                {
                    pseudoDataGridView.Columns.Add(column.Clone() as DataGridViewColumn);
                }
            }

            for (int indexRow = 0; indexRow < mainDataGridView.Rows.Count; indexRow++)
            {
                // Cell values are copied one by one into the cloned row.
                DataGridViewRow cloneRow = (DataGridViewRow)mainDataGridView.Rows[indexRow].Clone();
                int cloneCol = 0;
                foreach (DataGridViewCell cell in mainDataGridView.Rows[indexRow].Cells)
                {
                    cloneRow.Cells[cloneCol].Value = cell.Value;
                    cloneCol += 1;
                }
                pseudoDataGridView.Rows.Add(cloneRow);
            }

            // Turning off the add-row placeholder makes RowCount equal the number of copied rows,
            // which the caller loops over.
            pseudoDataGridView.AllowUserToAddRows = false;
            pseudoDataGridView.Refresh();

            return pseudoDataGridView;
        }

        private void form_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing from the title bar only minimises, which then hides to the tray. A close
            // goes through only when the window is already minimised, as exitAppMenuStripItem_Click
            // arranges.
            if (this.WindowState != FormWindowState.Minimized)
            {
                e.Cancel = true;
                this.WindowState = FormWindowState.Minimized;
            }
        }

        private void openWithWindowsMenuItem_Click(object sender, EventArgs e)
        {
            // Toggles the current user's Run value. When enabled, the value is deleted; otherwise
            // it is written with the executable path unless it already holds that path.
            RegistryKey rk = Registry.CurrentUser.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run", true);

            object startValue = rk.GetValue(this.registryKeyName);

            if (this.startWithWindows == true)
            {
                if (startValue != null)
                {
                    rk.DeleteValue(this.registryKeyName);
                    this.updateNotiMenuStrip();
                }
            }
            else
            {
                // A value that points to another path counts as not set and is overwritten.
                if (startValue == null || startValue.ToString() != this.executablePath)
                {
                    rk.SetValue(this.registryKeyName, this.executablePath);
                    this.updateNotiMenuStrip();
                }
            }
            rk.Close();
        }

        private void updateNotiMenuStrip()
        {
            // Opened only to read the value; the key is closed right away.
            RegistryKey rk = Registry.CurrentUser.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run", true);
            object startValue = rk.GetValue(this.registryKeyName);
            rk.Close();
            // Counts as enabled only when the stored value equals this executable's path exactly.
            if (startValue == null || startValue.ToString() != this.executablePath)
            {
                this.openWithWindowsMenuItem.Text = "Khởi động cùng Windows";
                this.startWithWindows = false;
            }
            else
            {
                this.openWithWindowsMenuItem.Text = "Tắt khởi động cùng Windows";
                this.startWithWindows = true;
            }
        }

        private void MenuItemPushStatus_Click(object sender, EventArgs e, int index)
        {
            // Sends the status of the clicked row's machine.
            this.getStatusTimeKeeper(index);
        }

        private void getStatusTimeKeeper(int index)
        {
            // Reports one machine to the API: whether it answers a ping, whether its port accepts
            // a TCP connection, the row's log counts and the last successful-connection history
            // entry. It ends with a message box, and errors are sent to the API and shown.
            string apiKey = this.Get_API_KEY();
            Machine machine = new Machine();
            DataGridViewRow currentRow = dataMachine.Rows[index];
            object numunsentLog = currentRow.Cells[unsentLogCountCellIndex].Value;
            // Only an empty string becomes 0; numbers and null pass through unchanged.
            if (numunsentLog as string == "")
            {
                numunsentLog = 0;
            }
            object numIsSentLog = currentRow.Cells[issentLogCountCellIndex].Value;
            if (numIsSentLog as string == "")
            {
                numIsSentLog = 0;
            }
            object numAllLog = currentRow.Cells[allLogCountCellIndex].Value;
            if (numAllLog as string == "")
            {
                numAllLog = 0;
            }

            if (this.machines.ElementAt(index) != null)
            {
                machine = this.machines.ElementAt(index);
            }
            // Returns without any message when the machine has no IP.
            if (machine.ip == null) return;
            HistoryLog  historyLog =  this.localDatabase.getStatusLastTimeConnectSuccess(machine, apiKey);
            try
            {
                Ping pingSender = new Ping();
                // Ping.Send throws for an invalid or unresolvable address, which the catch below
                // reports.
                PingReply reply = pingSender.Send(machine.ip);
                if (reply.Status == IPStatus.Success)
                {
                    int portNo = System.Convert.ToInt32(machine.port);


                    try
                    {
                        // The connection is opened and closed at once only to test the port; a
                        // failure means open_port 0.
                        TcpClient tcpClient = new TcpClient(machine.ip, portNo);
                        tcpClient.Close();
                    }
                    catch (Exception)
                    {
                        var param = new
                        {
                            machine_code = machine.id,
                            active = 1,
                            message = reply.Status.ToString(),
                            open_port = 0,
                            un_sent_log = numunsentLog,
                            is_sent_log = numIsSentLog,
                            all_log = numAllLog,
                            history_log = historyLog

                        };
                        CallAPI.PostStatus(param);
                        MessageBox.Show("Đã gửi trạng thái thành công máy " + machine.name + "\nping " + reply.Status.ToString() + "\nport:" + portNo.ToString() + " chưa mở", "Thông báo", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    var param1 = new
                    {
                        machine_code = machine.id,
                        active = 1,
                        message = reply.Status.ToString(),
                        open_port = 1,
                        un_sent_log = numunsentLog,
                        is_sent_log = numIsSentLog,
                        all_log = numAllLog,
                        history_log = historyLog
                    };
                     CallAPI.PostStatus(param1);
                    MessageBox.Show("Đã gửi trạng thái thành công máy " + machine.name + "\nping " + reply.Status.ToString() + "\nport:" + portNo.ToString() + " đã mở", "Thông báo", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    // An unreachable machine is reported with active 0, and the history is sent as
                    // a JSON string under "log" instead of "history_log".
                    var param = new
                    {
                        machine_code = machine.id,
                        active = 0,
                        message = reply.Status.ToString(),
                        un_sent_log = numunsentLog,
                        is_sent_log = numIsSentLog,
                        all_log = numAllLog,
                        log = JsonConvert.SerializeObject(historyLog)
                    };
                     CallAPI.PostStatus(param);
                    MessageBox.Show("Đã gửi trạng thái thành công máy " + machine.name + "\nping " + reply.Status.ToString(), "Thông báo", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

            }
            catch (Exception e)
            {
                API.SendLog(new  {api_key = apiKey, message = e.Message});
                MessageBox.Show("Lấy trạng thái thất bại máy " + machine.name, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }


        }

        private void getAllStatus_btn_Click(object sender, EventArgs e)
        {
            // Checked once and synchronously. Unless every task of the last run has reached
            // RanToCompletion, the handler shows a wait message and returns.
            if (Task.WhenAll(listConnectionTasks).Status != TaskStatus.RanToCompletion) { 
                MessageBox.Show("Vui lòng chờ các máy chấm công tải dữ liệu", "Thông báo", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // Machines are reported one after another, each ending in its own message box.
            for (int i = 0; i < machines.Count; i++)
            {
                getStatusTimeKeeper(i);
            }
        }

        public void ChunkAllData()
        {
            // Stops at the first row with no unsent list, unlike backgroundWorker1_DoWork, which
            // skips such rows.
            string apiKey = this.Get_API_KEY();
            int index = 0;
            chunkedList = new List<List<IEnumerable<DataLog>>>();
            foreach (List<DataLog> data in this.listUnsentLog)
            {
               
                // Sets the bar directly, without Invoke.
                progressBar1.Value = 0;
                if (index >= machines.Count()) break;
                if (data == null)
                {
                    break;
                }

                if (data != null)
                {
                    Machine machine = machines.ElementAt(index);
                    // Each chunk is posted separately and gets its own history entry.
                    var chunk = Helper.Chunk(data, maxOfSent);
                    foreach (var i in chunk)
                    {
                        this.PostData(i.ToList(), machine, index, apiKey);
                    }
                }

                index++;
            }
         }

        public void PostData(List<DataLog> logs, Machine machine, int index, string apiKey)
        {

            // Posts one chunk. On success it reports progress, marks the chunk sent and writes a
            // history entry; a rejected post or an exception writes a failure entry.
            try
            {
                var data = new { api_key = apiKey, data_log = logs };
                if (this.CallAPI.PostdataLog(data) == 1)
                {
                    // Progress is counted in logs, not percent, and is added to the bar in
                    // backgroundWorker1_ProgressChanged.
                    this.backgroundWorker1.ReportProgress(logs.Count);
                    this.localDatabase.MarkSentLog(logs, apiKey);
                    if (IsRemoveDeviceData_Param == true)
                    {
                        this.localDatabase.DeleteSentLog(apiKey);
                    }
                    int unsentLog = this.localDatabase.GetTotalUnsentLog(machine, "").Count();
                    int isSentLog = this.localDatabase.GetIsSentLog(machine, "");

                    var param = new
                    {
                        machine_id = machine.id,
                        allLogCount = this.localDatabase.getTotalLog(machine, ""),
                        reason = "",
                        unsentLogCount = unsentLog,
                        isSentLogCount = isSentLog,
                        is_success = 1,
                        time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                        content = "Đẩy log thành công",
                        type = "push_log"
                    };
                    // A failure to write history is only sent to the API, so a successful post is
                    // not recorded as failed.
                    try { 
                        this.SaveOpsLog(this.dataMachine.Rows[index], param);
                    }
                    catch (Exception e)
                    {
                        API.SendLog(new { api_key = apiKey, message = e.Message });
                    }
                }
                else
                {
                    var param = new
                    {
                        machine_id = machine.id,
                        time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                        content = "Đẩy log thất bại",
                        is_success = 0,
                        type = "push_log"
                    };
                    this.SaveOpsLog(this.dataMachine.Rows[index], param);
                }
            }
            catch (Exception ex)
            {
                // This failure entry has no machine_id; the row's code and IP are still added by
                // SaveOpsLog.
                API.SendLog(new { api_key = apiKey, message = ex.Message });
                var param = new
                {
                    time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                    content = ex.ToString(),
                    reason = ex.Message,
                    is_success = 0,
                    type = "push_log"
                };
                this.SaveOpsLog(this.dataMachine.Rows[index], param);
            }
        }

        private void button4_Click(object sender, EventArgs e)
        {
            // Adds a second bar 15 px below progressBar1, with value 100 out of 2000.
            System.Windows.Forms.ProgressBar progressBar = new System.Windows.Forms.ProgressBar();
            this.Controls.Add(progressBar);
            progressBar.Maximum = 2000;
            progressBar.Name = "newProgressBar";
            progressBar.Size = new System.Drawing.Size(856, 23);
            progressBar.TabIndex = 2;
            progressBar.Value = 100;
            progressBar.Visible = true;
            progressBar.Location = new System.Drawing.Point(progressBar1.Location.X, progressBar1.Location.Y + progressBar1.Size.Height + 15);
        }

        private void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            try
            {
                // Runs on the UI thread. If the sum would exceed Maximum, the Value setter throws
                // and the exception is swallowed, leaving the bar and label unchanged. For
                // example, with a maximum of 250, chunks of 100, 100 and 50 reach exactly 250.
                progressBar1.Value += e.ProgressPercentage;
                lblValue.Text = progressBar1.Value.ToString() + "/" + progressBar1.Maximum.ToString();
                this.progressBar1.Update();
            }
            catch (System.Exception)
            {

            }
        }

        /// <summary>
        /// Pushes the unsent lists collected by the last ConnectDevices run, machine by machine in
        /// chunks of 100. Rows with no list are skipped, and any exception ends the whole loop and
        /// is shown in the closing message. Cancellation is checked once, before the loop.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            // The key is read once and reused for every chunk of this run.
            string apiKey = this.Get_API_KEY();
            try
            {
                int index = 0;
                chunkedList = new List<List<IEnumerable<DataLog>>>();
                if (!backgroundWorker1.CancellationPending)
                {
                    foreach (List<DataLog> data in this.listUnsentLog)
                    {
                        // Controls are changed on the UI thread, not on this worker thread.
                        this.Invoke((MethodInvoker)(() => progressBar1.Value = 0));
                        // Stops when the lists outnumber the machines.
                        if (index >= machines.Count()) break;
                        if (data != null)
                        {
                            Machine machine = machines.ElementAt(index);
                            // The bar maximum is set to this machine's log count before its chunks
                            // are posted.
                            this.Invoke((MethodInvoker)(() =>
                            {
                                this.lblMachine.Text = machine.name;
                                progressBar1.Maximum = data.Count();
                            }));
                            var chunk = Helper.Chunk(data, maxOfSent);
                            foreach (var i in chunk)
                            {
                                this.PostData(i.ToList(), machine, index, apiKey);
                            }
                        }

                        index++;
                    }
                }
            }
            catch (Exception)
            {
                // The error reaches RunWorkerCompleted as e.Error.
                throw;
            }
        }
        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The message box runs on a pool thread, so this handler goes on without waiting for
            // OK.
            Task.Factory.StartNew(() =>
            {
                MessageBox.Show(e.Error == null ? "Hoàn thành đẩy hết dữ liệu" : "Đẩy dữ liệu thất bại: " + e.Error.Message, "Thông báo", MessageBoxButtons.OK, MessageBoxIcon.Information);
            });
            // Rereads the parameters, which also restarts the timers, then hides the progress
            // display.
            this.ReloadParam();
            int maxThread = this.MaxThread_Param;
            progressBar1.Visible = false;
            this.lblMachine.Text = "";
            this.lblValue.Text = "";
            // Starts a fresh download on a task, so this handler does not block on the batch
            // waits.
            var t = new Task(() => this.ConnectDevices(maxThread));
            t.Start();
        }

        private void push_data_Tick(object sender, EventArgs e)
        {
            // One machine per tick; PostMachineData runs on the UI thread during the tick. The
            // queue is shared with PostAllMachineData's task, and an index queued before a reload
            // that shortened the list is dropped.
            lock (machine_to_push)
            {
                if (machine_to_push.Count > 0)
                {
                    var index = machine_to_push.Dequeue();
                    if (index < this.dataMachine.RowCount)
                    {
                        this.PostMachineData(index);
                    }
                }
            }

        }

        /// <summary>
        /// Fields that stop_btn_Click sets before starting the worker.
        /// </summary>
        private struct DataParameter
        {
            public int Process;
            public int Delay;
        }

    }
}
