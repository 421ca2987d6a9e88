namespace Calrafen
{
    partial class mainForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(mainForm));
            this.search_btn = new System.Windows.Forms.Button();
            this.history_btn = new System.Windows.Forms.Button();
            this.setting_btn = new System.Windows.Forms.Button();
            this.guide_btn = new System.Windows.Forms.Button();
            this.stop_btn = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.addmachine = new System.Windows.Forms.Button();
            this.button5 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.home = new System.Windows.Forms.Button();
            this.button7 = new System.Windows.Forms.Button();
            this.dataMachine = new System.Windows.Forms.DataGridView();
            this.num = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.location = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.status = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.allLogCount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.UnSentLogCount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IsSentLogCount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lastload = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.loaddate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.id = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ip = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.port = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.serial = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.hidecolumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.idm = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.user = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel_search = new System.Windows.Forms.Panel();
            this.calender_search2 = new System.Windows.Forms.MonthCalendar();
            this.calender_search1 = new System.Windows.Forms.MonthCalendar();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.dataListOfFingerprints = new System.Windows.Forms.DataGridView();
            this.id_listOfFingerprints = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.time_listOfFingerprints = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ip_listFingerprints = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.upload_listFingerprints = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.status_listFingerprints = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.search_machine_btn = new System.Windows.Forms.Button();
            this.opencalender2 = new System.Windows.Forms.Button();
            this.opencalender1 = new System.Windows.Forms.Button();
            this.endDay_text = new System.Windows.Forms.TextBox();
            this.startDay_text = new System.Windows.Forms.TextBox();
            this.idta_text = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.idtimeke_text = new System.Windows.Forms.Label();
            this.panel_history = new System.Windows.Forms.Panel();
            this.panel_pagecontrol = new System.Windows.Forms.Panel();
            this.page_text = new System.Windows.Forms.Label();
            this.n_button = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.comboBoxPage = new System.Windows.Forms.ComboBox();
            this.nn_button = new System.Windows.Forms.Button();
            this.pp_button = new System.Windows.Forms.Button();
            this.p_button = new System.Windows.Forms.Button();
            this.datagrid_history = new System.Windows.Forms.DataGridView();
            this.machine_name = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.alllogcount_history = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.unsentlogcount_history = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.issentlogcount_history = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IP_history = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.content_history = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.datetime_history = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.result_history = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.status_history = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.reason_history = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.type_history = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel_guide = new System.Windows.Forms.Panel();
            this.webBrowser_about = new System.Windows.Forms.WebBrowser();
            this.home_btn = new System.Windows.Forms.Button();
            this.ScheduleUpload_timer = new System.Windows.Forms.Timer(this.components);
            this.ScheduleDownload_timer = new System.Windows.Forms.Timer(this.components);
            this.notiIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.notiMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.openWithWindowsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitMenuStrip = new System.Windows.Forms.ToolStripMenuItem();
            this.getAllStatus_btn = new System.Windows.Forms.Button();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.lblMachine = new System.Windows.Forms.Label();
            this.lblValue = new System.Windows.Forms.Label();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.push_data = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.dataMachine)).BeginInit();
            this.panel_search.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataListOfFingerprints)).BeginInit();
            this.panel_history.SuspendLayout();
            this.panel_pagecontrol.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.datagrid_history)).BeginInit();
            this.panel_guide.SuspendLayout();
            this.notiMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // search_btn
            // 
            this.search_btn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.search_btn.Location = new System.Drawing.Point(124, 28);
            this.search_btn.Name = "search_btn";
            this.search_btn.Size = new System.Drawing.Size(120, 53);
            this.search_btn.TabIndex = 2;
            this.search_btn.Text = "Tìm kiếm";
            this.search_btn.UseVisualStyleBackColor = true;
            this.search_btn.Click += new System.EventHandler(this.search_btn_Click);
            // 
            // history_btn
            // 
            this.history_btn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.history_btn.Location = new System.Drawing.Point(243, 28);
            this.history_btn.Name = "history_btn";
            this.history_btn.Size = new System.Drawing.Size(120, 53);
            this.history_btn.TabIndex = 3;
            this.history_btn.Text = "Lịch sử";
            this.history_btn.UseVisualStyleBackColor = true;
            this.history_btn.Click += new System.EventHandler(this.history_btn_Click);
            // 
            // setting_btn
            // 
            this.setting_btn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.setting_btn.Location = new System.Drawing.Point(362, 28);
            this.setting_btn.Name = "setting_btn";
            this.setting_btn.Size = new System.Drawing.Size(120, 53);
            this.setting_btn.TabIndex = 4;
            this.setting_btn.Text = "Cài đặt";
            this.setting_btn.UseVisualStyleBackColor = true;
            this.setting_btn.Click += new System.EventHandler(this.setting_btn_Click);
            // 
            // guide_btn
            // 
            this.guide_btn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.guide_btn.Location = new System.Drawing.Point(481, 28);
            this.guide_btn.Name = "guide_btn";
            this.guide_btn.Size = new System.Drawing.Size(120, 53);
            this.guide_btn.TabIndex = 5;
            this.guide_btn.Text = "Liên hệ";
            this.guide_btn.UseVisualStyleBackColor = true;
            this.guide_btn.Click += new System.EventHandler(this.guide_btn_Click);
            // 
            // stop_btn
            // 
            this.stop_btn.BackColor = System.Drawing.Color.SteelBlue;
            this.stop_btn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.stop_btn.ForeColor = System.Drawing.Color.White;
            this.stop_btn.Location = new System.Drawing.Point(721, 28);
            this.stop_btn.Name = "stop_btn";
            this.stop_btn.Size = new System.Drawing.Size(152, 53);
            this.stop_btn.TabIndex = 6;
            this.stop_btn.Text = "Dừng tải / đẩy log tự động";
            this.stop_btn.UseVisualStyleBackColor = false;
            this.stop_btn.Click += new System.EventHandler(this.stop_btn_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(78, 28);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(120, 53);
            this.button2.TabIndex = 1;
            this.button2.Text = "Thêm Máy";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // addmachine
            // 
            this.addmachine.Location = new System.Drawing.Point(78, 28);
            this.addmachine.Name = "addmachine";
            this.addmachine.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.addmachine.Size = new System.Drawing.Size(120, 53);
            this.addmachine.TabIndex = 1;
            this.addmachine.Text = "Thêm máy";
            this.addmachine.UseVisualStyleBackColor = true;
            // 
            // button5
            // 
            this.button5.Location = new System.Drawing.Point(435, 28);
            this.button5.Name = "button5";
            this.button5.Size = new System.Drawing.Size(120, 53);
            this.button5.TabIndex = 4;
            this.button5.Text = "Cài đặt";
            this.button5.UseVisualStyleBackColor = true;
            // 
            // button1
            // 
            this.button1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.button1.Location = new System.Drawing.Point(17, 28);
            this.button1.Name = "button1";
            this.button1.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.button1.Size = new System.Drawing.Size(62, 53);
            this.button1.TabIndex = 0;
            this.button1.UseVisualStyleBackColor = true;
            // 
            // home
            // 
            this.home.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.home.Location = new System.Drawing.Point(17, 28);
            this.home.Name = "home";
            this.home.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.home.Size = new System.Drawing.Size(62, 53);
            this.home.TabIndex = 0;
            this.home.UseVisualStyleBackColor = true;
            // 
            // button7
            // 
            this.button7.Location = new System.Drawing.Point(685, 28);
            this.button7.Name = "button7";
            this.button7.Size = new System.Drawing.Size(188, 53);
            this.button7.TabIndex = 6;
            this.button7.Text = "button7";
            this.button7.UseVisualStyleBackColor = true;
            // 
            // dataMachine
            // 
            this.dataMachine.AllowUserToAddRows = false;
            this.dataMachine.AllowUserToDeleteRows = false;
            this.dataMachine.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataMachine.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataMachine.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataMachine.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.num,
            this.location,
            this.status,
            this.allLogCount,
            this.UnSentLogCount,
            this.IsSentLogCount,
            this.lastload,
            this.loaddate,
            this.id,
            this.ip,
            this.port,
            this.serial,
            this.hidecolumn,
            this.idm});
            this.dataMachine.Location = new System.Drawing.Point(17, 139);
            this.dataMachine.Name = "dataMachine";
            this.dataMachine.RowHeadersVisible = false;
            this.dataMachine.Size = new System.Drawing.Size(856, 476);
            this.dataMachine.TabIndex = 7;
            this.dataMachine.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataMachine_CellMouseClick);
            this.dataMachine.MouseClick += new System.Windows.Forms.MouseEventHandler(this.dataMachine_MouseClick);
            // 
            // num
            // 
            this.num.HeaderText = "#";
            this.num.Name = "num";
            // 
            // location
            // 
            this.location.HeaderText = "Địa điểm";
            this.location.Name = "location";
            // 
            // status
            // 
            this.status.HeaderText = "Trạng Thái";
            this.status.Name = "status";
            // 
            // allLogCount
            // 
            this.allLogCount.HeaderText = "Tổng số log";
            this.allLogCount.Name = "allLogCount";
            // 
            // UnSentLogCount
            // 
            this.UnSentLogCount.HeaderText = "Số log chưa đẩy";
            this.UnSentLogCount.Name = "UnSentLogCount";
            // 
            // IsSentLogCount
            // 
            this.IsSentLogCount.HeaderText = "Số log đã đẩy";
            this.IsSentLogCount.Name = "IsSentLogCount";
            // 
            // lastload
            // 
            this.lastload.HeaderText = "Lần tải cuối";
            this.lastload.Name = "lastload";
            // 
            // loaddate
            // 
            this.loaddate.HeaderText = "Tải từ ngày";
            this.loaddate.Name = "loaddate";
            // 
            // id
            // 
            this.id.HeaderText = "Mã";
            this.id.Name = "id";
            // 
            // ip
            // 
            this.ip.HeaderText = "IP";
            this.ip.Name = "ip";
            // 
            // port
            // 
            this.port.HeaderText = "Port";
            this.port.Name = "port";
            // 
            // serial
            // 
            this.serial.HeaderText = "Serial";
            this.serial.Name = "serial";
            // 
            // hidecolumn
            // 
            this.hidecolumn.HeaderText = "Nothing";
            this.hidecolumn.Name = "hidecolumn";
            this.hidecolumn.Visible = false;
            // 
            // idm
            // 
            this.idm.HeaderText = "ID";
            this.idm.Name = "idm";
            this.idm.Visible = false;
            // 
            // user
            // 
            this.user.HeaderText = "Người dùng";
            this.user.Name = "user";
            // 
            // panel_search
            // 
            this.panel_search.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel_search.BackColor = System.Drawing.Color.White;
            this.panel_search.Controls.Add(this.calender_search2);
            this.panel_search.Controls.Add(this.calender_search1);
            this.panel_search.Controls.Add(this.groupBox1);
            this.panel_search.Controls.Add(this.search_machine_btn);
            this.panel_search.Controls.Add(this.opencalender2);
            this.panel_search.Controls.Add(this.opencalender1);
            this.panel_search.Controls.Add(this.endDay_text);
            this.panel_search.Controls.Add(this.startDay_text);
            this.panel_search.Controls.Add(this.idta_text);
            this.panel_search.Controls.Add(this.label2);
            this.panel_search.Controls.Add(this.label1);
            this.panel_search.Controls.Add(this.idtimeke_text);
            this.panel_search.Location = new System.Drawing.Point(17, 139);
            this.panel_search.Name = "panel_search";
            this.panel_search.Size = new System.Drawing.Size(856, 476);
            this.panel_search.TabIndex = 8;
            this.panel_search.Visible = false;
            this.panel_search.MouseClick += new System.Windows.Forms.MouseEventHandler(this.panel_search_MouseClick);
            // 
            // calender_search2
            // 
            this.calender_search2.Location = new System.Drawing.Point(192, 88);
            this.calender_search2.Name = "calender_search2";
            this.calender_search2.TabIndex = 12;
            this.calender_search2.Visible = false;
            this.calender_search2.DateSelected += new System.Windows.Forms.DateRangeEventHandler(this.calender_search2_DateSelected);
            // 
            // calender_search1
            // 
            this.calender_search1.Location = new System.Drawing.Point(191, 59);
            this.calender_search1.Name = "calender_search1";
            this.calender_search1.TabIndex = 11;
            this.calender_search1.Visible = false;
            this.calender_search1.DateSelected += new System.Windows.Forms.DateRangeEventHandler(this.calender_search1_DateSelected);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.dataListOfFingerprints);
            this.groupBox1.Location = new System.Drawing.Point(0, 194);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(856, 250);
            this.groupBox1.TabIndex = 10;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Danh sách chốt vân tay";
            // 
            // dataListOfFingerprints
            // 
            this.dataListOfFingerprints.AllowUserToAddRows = false;
            this.dataListOfFingerprints.AllowUserToDeleteRows = false;
            this.dataListOfFingerprints.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataListOfFingerprints.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.id_listOfFingerprints,
            this.time_listOfFingerprints,
            this.ip_listFingerprints,
            this.upload_listFingerprints,
            this.status_listFingerprints});
            this.dataListOfFingerprints.GridColor = System.Drawing.SystemColors.ButtonHighlight;
            this.dataListOfFingerprints.Location = new System.Drawing.Point(0, 0);
            this.dataListOfFingerprints.Name = "dataListOfFingerprints";
            this.dataListOfFingerprints.ReadOnly = true;
            this.dataListOfFingerprints.RowHeadersVisible = false;
            this.dataListOfFingerprints.Size = new System.Drawing.Size(858, 250);
            this.dataListOfFingerprints.TabIndex = 0;
            // 
            // id_listOfFingerprints
            // 
            this.id_listOfFingerprints.HeaderText = "Mã";
            this.id_listOfFingerprints.Name = "id_listOfFingerprints";
            this.id_listOfFingerprints.ReadOnly = true;
            this.id_listOfFingerprints.Width = 150;
            // 
            // time_listOfFingerprints
            // 
            this.time_listOfFingerprints.HeaderText = "Thời gian";
            this.time_listOfFingerprints.Name = "time_listOfFingerprints";
            this.time_listOfFingerprints.ReadOnly = true;
            this.time_listOfFingerprints.Width = 150;
            // 
            // ip_listFingerprints
            // 
            this.ip_listFingerprints.HeaderText = "IP";
            this.ip_listFingerprints.Name = "ip_listFingerprints";
            this.ip_listFingerprints.ReadOnly = true;
            this.ip_listFingerprints.Width = 150;
            // 
            // upload_listFingerprints
            // 
            this.upload_listFingerprints.HeaderText = "Đẩy lên";
            this.upload_listFingerprints.Name = "upload_listFingerprints";
            this.upload_listFingerprints.ReadOnly = true;
            this.upload_listFingerprints.Width = 200;
            // 
            // status_listFingerprints
            // 
            this.status_listFingerprints.HeaderText = "Trạng Thái";
            this.status_listFingerprints.Name = "status_listFingerprints";
            this.status_listFingerprints.ReadOnly = true;
            this.status_listFingerprints.Width = 175;
            // 
            // search_machine_btn
            // 
            this.search_machine_btn.BackColor = System.Drawing.Color.White;
            this.search_machine_btn.Location = new System.Drawing.Point(315, 148);
            this.search_machine_btn.Name = "search_machine_btn";
            this.search_machine_btn.Size = new System.Drawing.Size(118, 40);
            this.search_machine_btn.TabIndex = 9;
            this.search_machine_btn.Text = "Tìm kiếm";
            this.search_machine_btn.UseVisualStyleBackColor = false;
            this.search_machine_btn.Click += new System.EventHandler(this.search_machine_btn_Click);
            // 
            // opencalender2
            // 
            this.opencalender2.BackColor = System.Drawing.Color.White;
            this.opencalender2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("opencalender2.BackgroundImage")));
            this.opencalender2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.opencalender2.Location = new System.Drawing.Point(490, 87);
            this.opencalender2.Name = "opencalender2";
            this.opencalender2.Size = new System.Drawing.Size(23, 22);
            this.opencalender2.TabIndex = 8;
            this.opencalender2.UseVisualStyleBackColor = false;
            this.opencalender2.Click += new System.EventHandler(this.opencalender2_Click);
            // 
            // opencalender1
            // 
            this.opencalender1.BackColor = System.Drawing.Color.White;
            this.opencalender1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("opencalender1.BackgroundImage")));
            this.opencalender1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.opencalender1.Location = new System.Drawing.Point(490, 58);
            this.opencalender1.Name = "opencalender1";
            this.opencalender1.Size = new System.Drawing.Size(23, 22);
            this.opencalender1.TabIndex = 7;
            this.opencalender1.UseVisualStyleBackColor = false;
            this.opencalender1.Click += new System.EventHandler(this.opencalender1_Click);
            // 
            // endDay_text
            // 
            this.endDay_text.Location = new System.Drawing.Point(191, 88);
            this.endDay_text.Name = "endDay_text";
            this.endDay_text.ReadOnly = true;
            this.endDay_text.Size = new System.Drawing.Size(292, 20);
            this.endDay_text.TabIndex = 5;
            // 
            // startDay_text
            // 
            this.startDay_text.Location = new System.Drawing.Point(191, 59);
            this.startDay_text.Name = "startDay_text";
            this.startDay_text.ReadOnly = true;
            this.startDay_text.Size = new System.Drawing.Size(292, 20);
            this.startDay_text.TabIndex = 4;
            // 
            // idta_text
            // 
            this.idta_text.Location = new System.Drawing.Point(191, 30);
            this.idta_text.Name = "idta_text";
            this.idta_text.Size = new System.Drawing.Size(292, 20);
            this.idta_text.TabIndex = 3;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(96, 88);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(59, 15);
            this.label2.TabIndex = 2;
            this.label2.Text = "Đến ngày";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(96, 59);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(50, 15);
            this.label1.TabIndex = 1;
            this.label1.Text = "Từ ngày";
            // 
            // idtimeke_text
            // 
            this.idtimeke_text.AutoSize = true;
            this.idtimeke_text.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.idtimeke_text.Location = new System.Drawing.Point(96, 30);
            this.idtimeke_text.Name = "idtimeke_text";
            this.idtimeke_text.Size = new System.Drawing.Size(89, 15);
            this.idtimeke_text.TabIndex = 0;
            this.idtimeke_text.Text = "Mã chấm công";
            // 
            // panel_history
            // 
            this.panel_history.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel_history.Controls.Add(this.panel_pagecontrol);
            this.panel_history.Controls.Add(this.datagrid_history);
            this.panel_history.Location = new System.Drawing.Point(17, 139);
            this.panel_history.Name = "panel_history";
            this.panel_history.Size = new System.Drawing.Size(856, 476);
            this.panel_history.TabIndex = 12;
            this.panel_history.Visible = false;
            // 
            // panel_pagecontrol
            // 
            this.panel_pagecontrol.Controls.Add(this.page_text);
            this.panel_pagecontrol.Controls.Add(this.n_button);
            this.panel_pagecontrol.Controls.Add(this.label3);
            this.panel_pagecontrol.Controls.Add(this.comboBoxPage);
            this.panel_pagecontrol.Controls.Add(this.nn_button);
            this.panel_pagecontrol.Controls.Add(this.pp_button);
            this.panel_pagecontrol.Controls.Add(this.p_button);
            this.panel_pagecontrol.Location = new System.Drawing.Point(30, 405);
            this.panel_pagecontrol.Name = "panel_pagecontrol";
            this.panel_pagecontrol.Size = new System.Drawing.Size(261, 31);
            this.panel_pagecontrol.TabIndex = 18;
            this.panel_pagecontrol.Visible = false;
            // 
            // page_text
            // 
            this.page_text.AutoSize = true;
            this.page_text.BackColor = System.Drawing.Color.Transparent;
            this.page_text.Location = new System.Drawing.Point(78, 10);
            this.page_text.Name = "page_text";
            this.page_text.Size = new System.Drawing.Size(13, 13);
            this.page_text.TabIndex = 1;
            this.page_text.Text = "1";
            // 
            // n_button
            // 
            this.n_button.Location = new System.Drawing.Point(188, 3);
            this.n_button.Name = "n_button";
            this.n_button.Size = new System.Drawing.Size(34, 23);
            this.n_button.TabIndex = 15;
            this.n_button.Text = ">";
            this.n_button.UseVisualStyleBackColor = true;
            this.n_button.Click += new System.EventHandler(this.n_button_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(144, 8);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(20, 15);
            this.label3.TabIndex = 17;
            this.label3.Text = "/ 1";
            // 
            // comboBoxPage
            // 
            this.comboBoxPage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPage.FormattingEnabled = true;
            this.comboBoxPage.Location = new System.Drawing.Point(73, 5);
            this.comboBoxPage.Name = "comboBoxPage";
            this.comboBoxPage.Size = new System.Drawing.Size(67, 21);
            this.comboBoxPage.TabIndex = 12;
            this.comboBoxPage.SelectedIndexChanged += new System.EventHandler(this.comboBoxPage_SelectedIndexChanged);
            // 
            // nn_button
            // 
            this.nn_button.Location = new System.Drawing.Point(222, 3);
            this.nn_button.Name = "nn_button";
            this.nn_button.Size = new System.Drawing.Size(34, 23);
            this.nn_button.TabIndex = 16;
            this.nn_button.Text = ">>";
            this.nn_button.UseVisualStyleBackColor = true;
            this.nn_button.Click += new System.EventHandler(this.nn_button_Click);
            // 
            // pp_button
            // 
            this.pp_button.Location = new System.Drawing.Point(3, 4);
            this.pp_button.Name = "pp_button";
            this.pp_button.Size = new System.Drawing.Size(34, 23);
            this.pp_button.TabIndex = 13;
            this.pp_button.Text = "<<";
            this.pp_button.UseVisualStyleBackColor = true;
            this.pp_button.Click += new System.EventHandler(this.pp_button_Click);
            // 
            // p_button
            // 
            this.p_button.Location = new System.Drawing.Point(37, 4);
            this.p_button.Name = "p_button";
            this.p_button.Size = new System.Drawing.Size(34, 23);
            this.p_button.TabIndex = 14;
            this.p_button.Text = "<";
            this.p_button.UseVisualStyleBackColor = true;
            this.p_button.Click += new System.EventHandler(this.p_button_Click);
            // 
            // datagrid_history
            // 
            this.datagrid_history.AllowUserToAddRows = false;
            this.datagrid_history.AllowUserToDeleteRows = false;
            this.datagrid_history.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.datagrid_history.BackgroundColor = System.Drawing.Color.White;
            this.datagrid_history.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.datagrid_history.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.machine_name,
            this.alllogcount_history,
            this.unsentlogcount_history,
            this.issentlogcount_history,
            this.IP_history,
            this.content_history,
            this.datetime_history,
            this.result_history,
            this.status_history,
            this.reason_history,
            this.type_history});
            this.datagrid_history.Dock = System.Windows.Forms.DockStyle.Top;
            this.datagrid_history.Location = new System.Drawing.Point(0, 0);
            this.datagrid_history.Name = "datagrid_history";
            this.datagrid_history.RowHeadersVisible = false;
            this.datagrid_history.Size = new System.Drawing.Size(856, 380);
            this.datagrid_history.TabIndex = 11;
            // 
            // machine_name
            // 
            this.machine_name.HeaderText = "Tên máy";
            this.machine_name.Name = "machine_name";
            // 
            // alllogcount_history
            // 
            this.alllogcount_history.HeaderText = "Tổng số log";
            this.alllogcount_history.Name = "alllogcount_history";
            // 
            // unsentlogcount_history
            // 
            this.unsentlogcount_history.HeaderText = "Số log chưa đẩy";
            this.unsentlogcount_history.Name = "unsentlogcount_history";
            // 
            // issentlogcount_history
            // 
            this.issentlogcount_history.HeaderText = "Số log đã đẩy";
            this.issentlogcount_history.Name = "issentlogcount_history";
            // 
            // IP_history
            // 
            this.IP_history.HeaderText = "IP";
            this.IP_history.Name = "IP_history";
            // 
            // content_history
            // 
            this.content_history.HeaderText = "Nội dung";
            this.content_history.Name = "content_history";
            // 
            // datetime_history
            // 
            this.datetime_history.HeaderText = "Thời gian";
            this.datetime_history.Name = "datetime_history";
            // 
            // result_history
            // 
            this.result_history.HeaderText = "Kết quả";
            this.result_history.Name = "result_history";
            // 
            // status_history
            // 
            this.status_history.HeaderText = "Trạng thái";
            this.status_history.Name = "status_history";
            // 
            // reason_history
            // 
            this.reason_history.HeaderText = "Nguyên nhân";
            this.reason_history.Name = "reason_history";
            // 
            // type_history
            // 
            this.type_history.HeaderText = "Loại";
            this.type_history.Name = "type_history";
            // 
            // panel_guide
            // 
            this.panel_guide.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel_guide.BackColor = System.Drawing.Color.White;
            this.panel_guide.Controls.Add(this.webBrowser_about);
            this.panel_guide.Location = new System.Drawing.Point(17, 139);
            this.panel_guide.Name = "panel_guide";
            this.panel_guide.Size = new System.Drawing.Size(856, 476);
            this.panel_guide.TabIndex = 14;
            this.panel_guide.Visible = false;
            // 
            // webBrowser_about
            // 
            this.webBrowser_about.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.webBrowser_about.Location = new System.Drawing.Point(0, 0);
            this.webBrowser_about.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser_about.Name = "webBrowser_about";
            this.webBrowser_about.Size = new System.Drawing.Size(856, 400);
            this.webBrowser_about.TabIndex = 0;
            // 
            // home_btn
            // 
            this.home_btn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.home_btn.Location = new System.Drawing.Point(17, 28);
            this.home_btn.Name = "home_btn";
            this.home_btn.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.home_btn.Size = new System.Drawing.Size(108, 53);
            this.home_btn.TabIndex = 0;
            this.home_btn.Text = "Máy chấm công";
            this.home_btn.UseVisualStyleBackColor = true;
            this.home_btn.Click += new System.EventHandler(this.home_btn_Click);
            // 
            // ScheduleUpload_timer
            // 
            this.ScheduleUpload_timer.Tick += new System.EventHandler(this.ScheduleUpload_timer_Tick);
            // 
            // ScheduleDownload_timer
            // 
            this.ScheduleDownload_timer.Tick += new System.EventHandler(this.ScheduleDownload_timer_Tick);
            // 
            // notiIcon
            // 
            this.notiIcon.ContextMenuStrip = this.notiMenuStrip;
            this.notiIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("notiIcon.Icon")));
            this.notiIcon.Text = "Calrafen";
            this.notiIcon.Visible = true;
            this.notiIcon.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.notiIcon_MouseDoubleClick);
            // 
            // notiMenuStrip
            // 
            this.notiMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openWithWindowsMenuItem,
            this.openMenuItem,
            this.exitMenuStrip});
            this.notiMenuStrip.Name = "notiMenuStrip";
            this.notiMenuStrip.Size = new System.Drawing.Size(207, 70);
            // 
            // openWithWindowsMenuItem
            // 
            this.openWithWindowsMenuItem.Name = "openWithWindowsMenuItem";
            this.openWithWindowsMenuItem.Size = new System.Drawing.Size(206, 22);
            this.openWithWindowsMenuItem.Text = "Khởi động cùng Window";
            this.openWithWindowsMenuItem.Click += new System.EventHandler(this.openWithWindowsMenuItem_Click);
            // 
            // openMenuItem
            // 
            this.openMenuItem.Name = "openMenuItem";
            this.openMenuItem.Size = new System.Drawing.Size(206, 22);
            this.openMenuItem.Text = "Mở chương trình";
            this.openMenuItem.Click += new System.EventHandler(this.openAppMenuItem_Click);
            // 
            // exitMenuStrip
            // 
            this.exitMenuStrip.Name = "exitMenuStrip";
            this.exitMenuStrip.Size = new System.Drawing.Size(206, 22);
            this.exitMenuStrip.Text = "Thoát";
            this.exitMenuStrip.Click += new System.EventHandler(this.exitAppMenuStripItem_Click);
            // 
            // getAllStatus_btn
            // 
            this.getAllStatus_btn.BackColor = System.Drawing.Color.Crimson;
            this.getAllStatus_btn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.getAllStatus_btn.ForeColor = System.Drawing.Color.White;
            this.getAllStatus_btn.Location = new System.Drawing.Point(607, 28);
            this.getAllStatus_btn.Name = "getAllStatus_btn";
            this.getAllStatus_btn.Size = new System.Drawing.Size(108, 53);
            this.getAllStatus_btn.TabIndex = 15;
            this.getAllStatus_btn.Text = "Lấy tất cả trạng thái máy chấm công";
            this.getAllStatus_btn.UseVisualStyleBackColor = false;
            this.getAllStatus_btn.Click += new System.EventHandler(this.getAllStatus_btn_Click);
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(124, 92);
            this.progressBar1.Maximum = 2000;
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(477, 31);
            this.progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.progressBar1.TabIndex = 1;
            this.progressBar1.Visible = false;
            // 
            // lblMachine
            // 
            this.lblMachine.AutoSize = true;
            this.lblMachine.Location = new System.Drawing.Point(43, 92);
            this.lblMachine.Name = "lblMachine";
            this.lblMachine.Size = new System.Drawing.Size(0, 13);
            this.lblMachine.TabIndex = 16;
            // 
            // lblValue
            // 
            this.lblValue.AutoSize = true;
            this.lblValue.Location = new System.Drawing.Point(43, 110);
            this.lblValue.Name = "lblValue";
            this.lblValue.Size = new System.Drawing.Size(0, 13);
            this.lblValue.TabIndex = 17;
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.WorkerReportsProgress = true;
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker1_ProgressChanged);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // push_data
            // 
            this.push_data.Tick += new System.EventHandler(this.push_data_Tick);
            // 
            // mainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(894, 637);
            this.Controls.Add(this.lblValue);
            this.Controls.Add(this.lblMachine);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.getAllStatus_btn);
            this.Controls.Add(this.panel_guide);
            this.Controls.Add(this.panel_history);
            this.Controls.Add(this.panel_search);
            this.Controls.Add(this.dataMachine);
            this.Controls.Add(this.stop_btn);
            this.Controls.Add(this.guide_btn);
            this.Controls.Add(this.setting_btn);
            this.Controls.Add(this.history_btn);
            this.Controls.Add(this.search_btn);
            this.Controls.Add(this.home_btn);
            this.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "mainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "CALRAFEN.IO";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.form_FormClosing);
            this.Load += new System.EventHandler(this.form_Load);
            this.Shown += new System.EventHandler(this.form_Shown);
            this.SizeChanged += new System.EventHandler(this.form_SizeChanged);
            this.Resize += new System.EventHandler(this.form_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.dataMachine)).EndInit();
            this.panel_search.ResumeLayout(false);
            this.panel_search.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataListOfFingerprints)).EndInit();
            this.panel_history.ResumeLayout(false);
            this.panel_pagecontrol.ResumeLayout(false);
            this.panel_pagecontrol.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.datagrid_history)).EndInit();
            this.panel_guide.ResumeLayout(false);
            this.notiMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Button home_btn;
        private System.Windows.Forms.Button search_btn;
        private System.Windows.Forms.Button history_btn;
        private System.Windows.Forms.Button setting_btn;
        private System.Windows.Forms.Button guide_btn;
        private System.Windows.Forms.Button stop_btn;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button addmachine;
        private System.Windows.Forms.Button button5;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button home;
        private System.Windows.Forms.Button button7;
        private System.Windows.Forms.DataGridView dataMachine;
        private System.Windows.Forms.Panel panel_search;
        private System.Windows.Forms.Panel panel_history;
        private System.Windows.Forms.Button pp_button;
        private System.Windows.Forms.ComboBox comboBoxPage;
        private System.Windows.Forms.DataGridView datagrid_history;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.DataGridView dataListOfFingerprints;
        private System.Windows.Forms.DataGridViewTextBoxColumn id_listOfFingerprints;
        private System.Windows.Forms.DataGridViewTextBoxColumn time_listOfFingerprints;
        private System.Windows.Forms.DataGridViewTextBoxColumn ip_listFingerprints;
        private System.Windows.Forms.DataGridViewTextBoxColumn upload_listFingerprints;
        private System.Windows.Forms.DataGridViewTextBoxColumn status_listFingerprints;
        private System.Windows.Forms.Button search_machine_btn;
        private System.Windows.Forms.Button opencalender2;
        private System.Windows.Forms.Button opencalender1;
        private System.Windows.Forms.TextBox endDay_text;
        private System.Windows.Forms.TextBox startDay_text;
        private System.Windows.Forms.TextBox idta_text;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label idtimeke_text;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button nn_button;
        private System.Windows.Forms.Button n_button;
        private System.Windows.Forms.Button p_button;
        private System.Windows.Forms.MonthCalendar calender_search1;
        private System.Windows.Forms.MonthCalendar calender_search2;
        private System.Windows.Forms.Panel panel_guide;
        private System.Windows.Forms.DataGridViewTextBoxColumn user;
        private System.Windows.Forms.Panel panel_pagecontrol;
        private System.Windows.Forms.Timer ScheduleUpload_timer;
        private System.Windows.Forms.Timer ScheduleDownload_timer;
        private System.Windows.Forms.Label page_text;
        private System.Windows.Forms.NotifyIcon notiIcon;
        private System.Windows.Forms.ContextMenuStrip notiMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem openMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem openWithWindowsMenuItem;
        private System.Windows.Forms.DataGridViewTextBoxColumn num;
        private System.Windows.Forms.DataGridViewTextBoxColumn location;
        private System.Windows.Forms.DataGridViewTextBoxColumn status;
        private System.Windows.Forms.DataGridViewTextBoxColumn allLogCount;
        private System.Windows.Forms.DataGridViewTextBoxColumn UnSentLogCount;
        private System.Windows.Forms.DataGridViewTextBoxColumn IsSentLogCount;
        private System.Windows.Forms.DataGridViewTextBoxColumn lastload;
        private System.Windows.Forms.DataGridViewTextBoxColumn loaddate;
        private System.Windows.Forms.DataGridViewTextBoxColumn id;
        private System.Windows.Forms.DataGridViewTextBoxColumn ip;
        private System.Windows.Forms.DataGridViewTextBoxColumn port;
        private System.Windows.Forms.DataGridViewTextBoxColumn serial;
        private System.Windows.Forms.DataGridViewTextBoxColumn hidecolumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn idm;
        private System.Windows.Forms.DataGridViewTextBoxColumn machine_name;
        private System.Windows.Forms.DataGridViewTextBoxColumn alllogcount_history;
        private System.Windows.Forms.DataGridViewTextBoxColumn unsentlogcount_history;
        private System.Windows.Forms.DataGridViewTextBoxColumn issentlogcount_history;
        private System.Windows.Forms.DataGridViewTextBoxColumn IP_history;
        private System.Windows.Forms.DataGridViewTextBoxColumn content_history;
        private System.Windows.Forms.DataGridViewTextBoxColumn datetime_history;
        private System.Windows.Forms.DataGridViewTextBoxColumn result_history;
        private System.Windows.Forms.DataGridViewTextBoxColumn status_history;
        private System.Windows.Forms.DataGridViewTextBoxColumn reason_history;
        private System.Windows.Forms.DataGridViewTextBoxColumn type_history;
        private System.Windows.Forms.Button getAllStatus_btn;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Label lblMachine;
        private System.Windows.Forms.Label lblValue;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private System.Windows.Forms.WebBrowser webBrowser_about;
        private System.Windows.Forms.Timer push_data;
    }
}
