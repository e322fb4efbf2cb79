namespace OFBM2 {
    partial class Form1 {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 
        /// Cleaning up 
        /// resources.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.Time = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Date = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Folders = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btn_restore = new System.Windows.Forms.Button();
            this.btn_save = new System.Windows.Forms.Button();
            this.btn_info = new System.Windows.Forms.Button();
            this.btn_update = new System.Windows.Forms.Button();
            this.txt_timer = new System.Windows.Forms.Label();
            this.cb_closeCurrent = new System.Windows.Forms.CheckBox();
            this.btn_quit = new System.Windows.Forms.Button();
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            this.cbAutoStart = new System.Windows.Forms.CheckBox();
            this.btnWeb = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridView1
            // 
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Time,
            this.Date,
            this.Folders});
            this.dataGridView1.Location = new System.Drawing.Point(12, 12);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.Size = new System.Drawing.Size(367, 201);
            this.dataGridView1.TabIndex = 0;
            this.dataGridView1.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellContentClick);
            // 
            // Time
            // 
            this.Time.HeaderText = "Time";
            this.Time.Name = "Time";
            this.Time.ReadOnly = true;
            // 
            // Date
            // 
            this.Date.HeaderText = "Date";
            this.Date.Name = "Date";
            this.Date.ReadOnly = true;
            // 
            // Folders
            // 
            this.Folders.HeaderText = "Folders";
            this.Folders.Name = "Folders";
            this.Folders.ReadOnly = true;
            // 
            // btn_restore
            // 
            this.btn_restore.BackColor = System.Drawing.SystemColors.Control;
            this.btn_restore.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btn_restore.Location = new System.Drawing.Point(385, 12);
            this.btn_restore.Name = "btn_restore";
            this.btn_restore.Size = new System.Drawing.Size(163, 56);
            this.btn_restore.TabIndex = 1;
            this.btn_restore.Text = "RESTORE FOLDERS";
            this.btn_restore.UseVisualStyleBackColor = false;
            this.btn_restore.Click += new System.EventHandler(this.btn_restore_Click);
            // 
            // btn_save
            // 
            this.btn_save.Location = new System.Drawing.Point(93, 226);
            this.btn_save.Name = "btn_save";
            this.btn_save.Size = new System.Drawing.Size(75, 21);
            this.btn_save.TabIndex = 2;
            this.btn_save.Text = "Save";
            this.btn_save.UseVisualStyleBackColor = true;
            this.btn_save.Click += new System.EventHandler(this.btn_save_Click);
            // 
            // btn_info
            // 
            this.btn_info.Location = new System.Drawing.Point(12, 226);
            this.btn_info.Name = "btn_info";
            this.btn_info.Size = new System.Drawing.Size(75, 21);
            this.btn_info.TabIndex = 3;
            this.btn_info.Text = "Info";
            this.btn_info.UseVisualStyleBackColor = true;
            this.btn_info.Click += new System.EventHandler(this.btn_info_Click);
            // 
            // btn_update
            // 
            this.btn_update.BackColor = System.Drawing.SystemColors.Control;
            this.btn_update.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btn_update.Location = new System.Drawing.Point(385, 97);
            this.btn_update.Name = "btn_update";
            this.btn_update.Size = new System.Drawing.Size(163, 55);
            this.btn_update.TabIndex = 4;
            this.btn_update.Text = "CHECK FOR UPDATES";
            this.btn_update.UseVisualStyleBackColor = false;
            this.btn_update.Click += new System.EventHandler(this.btn_update_Click);
            // 
            // txt_timer
            // 
            this.txt_timer.AutoSize = true;
            this.txt_timer.Location = new System.Drawing.Point(441, 230);
            this.txt_timer.Name = "txt_timer";
            this.txt_timer.Size = new System.Drawing.Size(107, 13);
            this.txt_timer.TabIndex = 7;
            this.txt_timer.Text = "Auto-save in: 0/3600";
            this.txt_timer.Click += new System.EventHandler(this.txt_timer_Click);
            // 
            // cb_closeCurrent
            // 
            this.cb_closeCurrent.AutoSize = true;
            this.cb_closeCurrent.Location = new System.Drawing.Point(433, 74);
            this.cb_closeCurrent.Name = "cb_closeCurrent";
            this.cb_closeCurrent.Size = new System.Drawing.Size(122, 17);
            this.cb_closeCurrent.TabIndex = 8;
            this.cb_closeCurrent.Text = "Close current folders";
            this.cb_closeCurrent.UseVisualStyleBackColor = true;
            this.cb_closeCurrent.CheckedChanged += new System.EventHandler(this.cb_closeCurrent_CheckedChanged);
            // 
            // btn_quit
            // 
            this.btn_quit.BackColor = System.Drawing.Color.Maroon;
            this.btn_quit.ForeColor = System.Drawing.Color.White;
            this.btn_quit.Location = new System.Drawing.Point(385, 158);
            this.btn_quit.Name = "btn_quit";
            this.btn_quit.Size = new System.Drawing.Size(163, 55);
            this.btn_quit.TabIndex = 9;
            this.btn_quit.Text = "QUIT";
            this.btn_quit.UseVisualStyleBackColor = false;
            this.btn_quit.Click += new System.EventHandler(this.btn_quit_Click);
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.BalloonTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.notifyIcon1.BalloonTipText = "I\'m still running!";
            this.notifyIcon1.BalloonTipTitle = "Open Folder Backup Manager";
            this.notifyIcon1.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon1.Icon")));
            this.notifyIcon1.Text = "OFBM";
            this.notifyIcon1.Visible = true;
            this.notifyIcon1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon1_MouseDoubleClick);
            // 
            // cbAutoStart
            // 
            this.cbAutoStart.AutoSize = true;
            this.cbAutoStart.Location = new System.Drawing.Point(174, 230);
            this.cbAutoStart.Name = "cbAutoStart";
            this.cbAutoStart.Size = new System.Drawing.Size(117, 17);
            this.cbAutoStart.TabIndex = 10;
            this.cbAutoStart.Text = "Start with Windows";
            this.cbAutoStart.UseVisualStyleBackColor = true;
            this.cbAutoStart.CheckedChanged += new System.EventHandler(this.cbAutoStart_CheckedChanged);
            // 
            // btnWeb
            // 
            this.btnWeb.Location = new System.Drawing.Point(304, 224);
            this.btnWeb.Name = "btnWeb";
            this.btnWeb.Size = new System.Drawing.Size(75, 23);
            this.btnWeb.TabIndex = 11;
            this.btnWeb.Text = "Get more!";
            this.btnWeb.UseVisualStyleBackColor = true;
            this.btnWeb.Click += new System.EventHandler(this.btnWeb_Click);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(563, 252);
            this.Controls.Add(this.btnWeb);
            this.Controls.Add(this.cbAutoStart);
            this.Controls.Add(this.btn_quit);
            this.Controls.Add(this.cb_closeCurrent);
            this.Controls.Add(this.txt_timer);
            this.Controls.Add(this.btn_update);
            this.Controls.Add(this.btn_info);
            this.Controls.Add(this.btn_save);
            this.Controls.Add(this.btn_restore);
            this.Controls.Add(this.dataGridView1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Form1";
            this.Text = "OFBM2";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_Closing);
            this.Load += new System.EventHandler(this.Form1_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Time;
        private System.Windows.Forms.DataGridViewTextBoxColumn Date;
        private System.Windows.Forms.DataGridViewTextBoxColumn Folders;
        private System.Windows.Forms.Button btn_restore;
        private System.Windows.Forms.Button btn_save;
        private System.Windows.Forms.Button btn_info;
        private System.Windows.Forms.Button btn_update;
        private System.Windows.Forms.Label txt_timer;
        private System.Windows.Forms.CheckBox cb_closeCurrent;
        private System.Windows.Forms.Button btn_quit;
        private System.Windows.Forms.NotifyIcon notifyIcon1;
        private System.Windows.Forms.CheckBox cbAutoStart;
        private System.Windows.Forms.Button btnWeb;
    }
}
