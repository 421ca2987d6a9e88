/*
 * Loads the stored parameters into the dialog's controls and writes them back on save. Load finds
 * each setting by name in the parameters table, reading text settings from the "string" column and
 * numbers from "value". Save passes the trimmed texts and the numbers, cast to int, to
 * UpdateParameters, then closes and has the main form reload its parameters and machine list.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using BioMetrixCore;

namespace Calrafen
{
    /// <summary>
    /// Shows the stored settings and saves those that LocalDatabase.UpdateParameters writes; the
    /// main form then reloads them and the machine list.
    /// </summary>
    public partial class SettingForm : Form
    {
        private readonly mainForm main;
        private readonly LocalDatabase localDatabase = new LocalDatabase(mainForm.currentAppDataDirectory, Program.DBFileName);
        /// <summary>
        /// Not shown; saved back as stored.
        /// </summary>
        private string pathBackup;

        public SettingForm(mainForm mainForm)
        {
            InitializeComponent();
            this.main = mainForm;
        }

        private void SettingForm_Load(object sender, EventArgs e)
        {
            DataTable parameters = this.localDatabase.GetAllParameters().Tables[0];
            // First throws when no row has that name, so every setting read below must already
            // exist in the table.
            DataRow Parameter(string name) => parameters.Rows.Cast<DataRow>().First(row => row["name"].ToString() == name);

            this.domain_text.Text = Parameter("Domain")["string"].ToString();
            this.api_key_text.Text = Parameter("api_key")["string"].ToString();
            this.groupkey_text.Text = Parameter("GroupKey")["string"].ToString();
            // A stored number outside a control's range throws here; for example, a CycleDownload
            // of 0 is below that control's Minimum of 1.
            this.maxlogsent_num.Value = Convert.ToDecimal(Parameter("MaxLogSent")["value"]);
            this.cycledownload_num.Value = Convert.ToDecimal(Parameter("CycleDownload")["value"]);
            this.cyclepush_num.Value = Convert.ToDecimal(Parameter("CyclePush")["value"]);
            this.maxthread_num.Value = Convert.ToDecimal(Parameter("MaxThread")["value"]);
            this.schedulertimes_text.Text = Parameter("SchedulerTimesStr")["string"].ToString();
            // Only a stored 1 checks the box; any other value leaves it unchecked.
            this.removedevicedata_check.Checked = Convert.ToInt32(Parameter("IsRemoveDeviceData")["value"]) == 1;
            this.pathBackup = Parameter("PathBackup")["string"].ToString();
        }

        private void save_btn_Click(object sender, EventArgs e)
        {
            this.localDatabase.UpdateParameters(this.api_key_text.Text.Trim(), (int)this.maxlogsent_num.Value,
                (int)this.cycledownload_num.Value, (int)this.cyclepush_num.Value, this.pathBackup, (int)this.maxthread_num.Value,
                this.removedevicedata_check.Checked ? 1 : 0, this.schedulertimes_text.Text.Trim(), this.groupkey_text.Text.Trim(),
                this.domain_text.Text.Trim());
            this.Close();
            // Runs after UpdateParameters, so the reload reads the values just saved.
            this.main.ReloadParam();
            this.main.CallAPILoadMachine(true);
        }
    }
}
