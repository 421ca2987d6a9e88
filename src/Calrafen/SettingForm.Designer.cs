namespace Calrafen
{
    partial class SettingForm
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
            this.domain_label = new System.Windows.Forms.Label();
            this.domain_text = new System.Windows.Forms.TextBox();
            this.api_key_label = new System.Windows.Forms.Label();
            this.api_key_text = new System.Windows.Forms.TextBox();
            this.groupkey_label = new System.Windows.Forms.Label();
            this.groupkey_text = new System.Windows.Forms.TextBox();
            this.maxlogsent_label = new System.Windows.Forms.Label();
            this.maxlogsent_num = new System.Windows.Forms.NumericUpDown();
            this.cycledownload_label = new System.Windows.Forms.Label();
            this.cycledownload_num = new System.Windows.Forms.NumericUpDown();
            this.cyclepush_label = new System.Windows.Forms.Label();
            this.cyclepush_num = new System.Windows.Forms.NumericUpDown();
            this.maxthread_label = new System.Windows.Forms.Label();
            this.maxthread_num = new System.Windows.Forms.NumericUpDown();
            this.schedulertimes_label = new System.Windows.Forms.Label();
            this.schedulertimes_text = new System.Windows.Forms.TextBox();
            this.removedevicedata_check = new System.Windows.Forms.CheckBox();
            this.save_btn = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.maxlogsent_num)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cycledownload_num)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cyclepush_num)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxthread_num)).BeginInit();
            this.SuspendLayout();
            // 
            // domain_label
            // 
            this.domain_label.AutoSize = true;
            this.domain_label.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.domain_label.Location = new System.Drawing.Point(20, 23);
            this.domain_label.Name = "domain_label";
            this.domain_label.TabIndex = 0;
            this.domain_label.Text = "Địa chỉ máy chủ";
            // 
            // domain_text
            // 
            this.domain_text.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.domain_text.Location = new System.Drawing.Point(300, 20);
            this.domain_text.Name = "domain_text";
            this.domain_text.Size = new System.Drawing.Size(260, 21);
            this.domain_text.TabIndex = 1;
            // 
            // api_key_label
            // 
            this.api_key_label.AutoSize = true;
            this.api_key_label.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.api_key_label.Location = new System.Drawing.Point(20, 55);
            this.api_key_label.Name = "api_key_label";
            this.api_key_label.TabIndex = 2;
            this.api_key_label.Text = "API key";
            // 
            // api_key_text
            // 
            this.api_key_text.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.api_key_text.Location = new System.Drawing.Point(300, 52);
            this.api_key_text.Name = "api_key_text";
            this.api_key_text.Size = new System.Drawing.Size(260, 21);
            this.api_key_text.TabIndex = 3;
            // 
            // groupkey_label
            // 
            this.groupkey_label.AutoSize = true;
            this.groupkey_label.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupkey_label.Location = new System.Drawing.Point(20, 87);
            this.groupkey_label.Name = "groupkey_label";
            this.groupkey_label.TabIndex = 4;
            this.groupkey_label.Text = "Mã nhóm máy";
            // 
            // groupkey_text
            // 
            this.groupkey_text.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupkey_text.Location = new System.Drawing.Point(300, 84);
            this.groupkey_text.Name = "groupkey_text";
            this.groupkey_text.Size = new System.Drawing.Size(260, 21);
            this.groupkey_text.TabIndex = 5;
            // 
            // maxlogsent_label
            // 
            this.maxlogsent_label.AutoSize = true;
            this.maxlogsent_label.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.maxlogsent_label.Location = new System.Drawing.Point(20, 119);
            this.maxlogsent_label.Name = "maxlogsent_label";
            this.maxlogsent_label.TabIndex = 6;
            this.maxlogsent_label.Text = "Số log tối đa mỗi máy";
            // 
            // maxlogsent_num
            // 
            this.maxlogsent_num.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.maxlogsent_num.Location = new System.Drawing.Point(300, 116);
            this.maxlogsent_num.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.maxlogsent_num.Name = "maxlogsent_num";
            this.maxlogsent_num.Size = new System.Drawing.Size(260, 21);
            this.maxlogsent_num.TabIndex = 7;
            // 
            // cycledownload_label
            // 
            this.cycledownload_label.AutoSize = true;
            this.cycledownload_label.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cycledownload_label.Location = new System.Drawing.Point(20, 151);
            this.cycledownload_label.Name = "cycledownload_label";
            this.cycledownload_label.TabIndex = 8;
            this.cycledownload_label.Text = "Chu kỳ tải log (phút)";
            // 
            // cycledownload_num
            // 
            this.cycledownload_num.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cycledownload_num.Location = new System.Drawing.Point(300, 148);
            this.cycledownload_num.Maximum = new decimal(new int[] {
            1440,
            0,
            0,
            0});
            this.cycledownload_num.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.cycledownload_num.Name = "cycledownload_num";
            this.cycledownload_num.Size = new System.Drawing.Size(260, 21);
            this.cycledownload_num.TabIndex = 9;
            // 
            // cyclepush_label
            // 
            this.cyclepush_label.AutoSize = true;
            this.cyclepush_label.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cyclepush_label.Location = new System.Drawing.Point(20, 183);
            this.cyclepush_label.Name = "cyclepush_label";
            this.cyclepush_label.TabIndex = 10;
            this.cyclepush_label.Text = "Chu kỳ đẩy log (phút)";
            // 
            // cyclepush_num
            // 
            this.cyclepush_num.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cyclepush_num.Location = new System.Drawing.Point(300, 180);
            this.cyclepush_num.Maximum = new decimal(new int[] {
            1440,
            0,
            0,
            0});
            this.cyclepush_num.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.cyclepush_num.Name = "cyclepush_num";
            this.cyclepush_num.Size = new System.Drawing.Size(260, 21);
            this.cyclepush_num.TabIndex = 11;
            // 
            // maxthread_label
            // 
            this.maxthread_label.AutoSize = true;
            this.maxthread_label.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.maxthread_label.Location = new System.Drawing.Point(20, 215);
            this.maxthread_label.Name = "maxthread_label";
            this.maxthread_label.TabIndex = 12;
            this.maxthread_label.Text = "Số máy tải cùng lúc";
            // 
            // maxthread_num
            // 
            this.maxthread_num.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.maxthread_num.Location = new System.Drawing.Point(300, 212);
            this.maxthread_num.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.maxthread_num.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.maxthread_num.Name = "maxthread_num";
            this.maxthread_num.Size = new System.Drawing.Size(260, 21);
            this.maxthread_num.TabIndex = 13;
            // 
            // schedulertimes_label
            // 
            this.schedulertimes_label.AutoSize = true;
            this.schedulertimes_label.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.schedulertimes_label.Location = new System.Drawing.Point(20, 247);
            this.schedulertimes_label.Name = "schedulertimes_label";
            this.schedulertimes_label.TabIndex = 14;
            this.schedulertimes_label.Text = "Giờ tải log (HH:mm, cách nhau bởi dấu cách)";
            // 
            // schedulertimes_text
            // 
            this.schedulertimes_text.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.schedulertimes_text.Location = new System.Drawing.Point(300, 244);
            this.schedulertimes_text.Name = "schedulertimes_text";
            this.schedulertimes_text.Size = new System.Drawing.Size(260, 21);
            this.schedulertimes_text.TabIndex = 15;
            // 
            // removedevicedata_check
            // 
            this.removedevicedata_check.AutoSize = true;
            this.removedevicedata_check.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.removedevicedata_check.Location = new System.Drawing.Point(23, 276);
            this.removedevicedata_check.Name = "removedevicedata_check";
            this.removedevicedata_check.TabIndex = 16;
            this.removedevicedata_check.Text = "Xóa log trên máy chấm công sau khi tải và log đã đẩy";
            this.removedevicedata_check.UseVisualStyleBackColor = true;
            // 
            // save_btn
            // 
            this.save_btn.BackColor = System.Drawing.Color.SteelBlue;
            this.save_btn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.save_btn.ForeColor = System.Drawing.Color.White;
            this.save_btn.Location = new System.Drawing.Point(440, 312);
            this.save_btn.Name = "save_btn";
            this.save_btn.Size = new System.Drawing.Size(120, 40);
            this.save_btn.TabIndex = 17;
            this.save_btn.Text = "Lưu";
            this.save_btn.UseVisualStyleBackColor = false;
            this.save_btn.Click += new System.EventHandler(this.save_btn_Click);
            // 
            // SettingForm
            // 
            this.AcceptButton = this.save_btn;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(584, 372);
            this.Controls.Add(this.domain_label);
            this.Controls.Add(this.domain_text);
            this.Controls.Add(this.api_key_label);
            this.Controls.Add(this.api_key_text);
            this.Controls.Add(this.groupkey_label);
            this.Controls.Add(this.groupkey_text);
            this.Controls.Add(this.maxlogsent_label);
            this.Controls.Add(this.maxlogsent_num);
            this.Controls.Add(this.cycledownload_label);
            this.Controls.Add(this.cycledownload_num);
            this.Controls.Add(this.cyclepush_label);
            this.Controls.Add(this.cyclepush_num);
            this.Controls.Add(this.maxthread_label);
            this.Controls.Add(this.maxthread_num);
            this.Controls.Add(this.schedulertimes_label);
            this.Controls.Add(this.schedulertimes_text);
            this.Controls.Add(this.removedevicedata_check);
            this.Controls.Add(this.save_btn);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SettingForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Cài đặt";
            this.Load += new System.EventHandler(this.SettingForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.maxlogsent_num)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cycledownload_num)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cyclepush_num)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxthread_num)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label domain_label;
        private System.Windows.Forms.TextBox domain_text;
        private System.Windows.Forms.Label api_key_label;
        private System.Windows.Forms.TextBox api_key_text;
        private System.Windows.Forms.Label groupkey_label;
        private System.Windows.Forms.TextBox groupkey_text;
        private System.Windows.Forms.Label maxlogsent_label;
        private System.Windows.Forms.NumericUpDown maxlogsent_num;
        private System.Windows.Forms.Label cycledownload_label;
        private System.Windows.Forms.NumericUpDown cycledownload_num;
        private System.Windows.Forms.Label cyclepush_label;
        private System.Windows.Forms.NumericUpDown cyclepush_num;
        private System.Windows.Forms.Label maxthread_label;
        private System.Windows.Forms.NumericUpDown maxthread_num;
        private System.Windows.Forms.Label schedulertimes_label;
        private System.Windows.Forms.TextBox schedulertimes_text;
        private System.Windows.Forms.CheckBox removedevicedata_check;
        private System.Windows.Forms.Button save_btn;
    }
}
