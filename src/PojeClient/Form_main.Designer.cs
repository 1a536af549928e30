namespace PojeClient
{
    partial class Form_main
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sm_SaveAs = new System.Windows.Forms.ToolStripMenuItem();
            this.sm_Load = new System.Windows.Forms.ToolStripMenuItem();
            this.mm_Start = new System.Windows.Forms.ToolStripMenuItem();
            this.mm_resign = new System.Windows.Forms.ToolStripMenuItem();
            this.mm_Setting = new System.Windows.Forms.ToolStripMenuItem();
            this.mainMenu_Help = new System.Windows.Forms.ToolStripMenuItem();
            this.mm_startAsServer = new System.Windows.Forms.ToolStripMenuItem();
            this.textBox_mainLog = new System.Windows.Forms.TextBox();
            this.picBox_board1 = new System.Windows.Forms.PictureBox();
            this.picBox_board2 = new System.Windows.Forms.PictureBox();
            this.comboBox_player1 = new System.Windows.Forms.ComboBox();
            this.comboBox_player2 = new System.Windows.Forms.ComboBox();
            this.picBox_next2 = new System.Windows.Forms.PictureBox();
            this.picBox_next1 = new System.Windows.Forms.PictureBox();
            this.Label_Turn = new System.Windows.Forms.Label();
            this.Label_Timer = new System.Windows.Forms.Label();
            this.button_dummy = new System.Windows.Forms.Button();
            this.saveDialog = new System.Windows.Forms.SaveFileDialog();
            this.openDialog = new System.Windows.Forms.OpenFileDialog();
            this.timer_User = new System.Windows.Forms.Timer(this.components);
            this.bt_replaystop = new System.Windows.Forms.Button();
            this.bt_replaynext = new System.Windows.Forms.Button();
            this.bt_replayauto = new System.Windows.Forms.Button();
            this.CoB_replaySec = new System.Windows.Forms.ComboBox();
            this.bt_replaytouch = new System.Windows.Forms.Button();
            this.lb_pname1 = new System.Windows.Forms.Label();
            this.lb_pname2 = new System.Windows.Forms.Label();
            this.bt_replayTo = new System.Windows.Forms.Button();
            this.CoB_replayTo = new System.Windows.Forms.ComboBox();
            this.bt_replayBack = new System.Windows.Forms.Button();
            this.menuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBox_board1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBox_board2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBox_next2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBox_next1)).BeginInit();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.mm_Start,
            this.mm_resign,
            this.mm_Setting,
            this.mainMenu_Help,
            this.mm_startAsServer});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(746, 26);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.sm_SaveAs,
            this.sm_Load});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(40, 22);
            this.fileToolStripMenuItem.Text = "File";
            // 
            // sm_SaveAs
            // 
            this.sm_SaveAs.Enabled = false;
            this.sm_SaveAs.Name = "sm_SaveAs";
            this.sm_SaveAs.Size = new System.Drawing.Size(154, 22);
            this.sm_SaveAs.Text = "Save As";
            this.sm_SaveAs.Click += new System.EventHandler(this.sm_SaveAs_Click);
            // 
            // sm_Load
            // 
            this.sm_Load.Name = "sm_Load";
            this.sm_Load.Size = new System.Drawing.Size(154, 22);
            this.sm_Load.Text = "Load (replay)";
            this.sm_Load.Click += new System.EventHandler(this.sm_Load_Click);
            // 
            // mm_Start
            // 
            this.mm_Start.Name = "mm_Start";
            this.mm_Start.Size = new System.Drawing.Size(50, 22);
            this.mm_Start.Text = "Start";
            this.mm_Start.Click += new System.EventHandler(this.mm_Start_Click);
            // 
            // mm_resign
            // 
            this.mm_resign.Enabled = false;
            this.mm_resign.Name = "mm_resign";
            this.mm_resign.Size = new System.Drawing.Size(58, 22);
            this.mm_resign.Text = "Resign";
            this.mm_resign.Click += new System.EventHandler(this.mm_resign_Click);
            // 
            // mm_Setting
            // 
            this.mm_Setting.Name = "mm_Setting";
            this.mm_Setting.Size = new System.Drawing.Size(62, 22);
            this.mm_Setting.Text = "Setting";
            this.mm_Setting.Click += new System.EventHandler(this.mm_Setting_Click);
            // 
            // mainMenu_Help
            // 
            this.mainMenu_Help.Name = "mainMenu_Help";
            this.mainMenu_Help.Size = new System.Drawing.Size(46, 22);
            this.mainMenu_Help.Text = "Help";
            this.mainMenu_Help.Click += new System.EventHandler(this.mainMenu_Help_Click);
            // 
            // mm_startAsServer
            // 
            this.mm_startAsServer.Enabled = false;
            this.mm_startAsServer.Name = "mm_startAsServer";
            this.mm_startAsServer.Size = new System.Drawing.Size(110, 22);
            this.mm_startAsServer.Text = "Start-as-server";
            this.mm_startAsServer.Click += new System.EventHandler(this.mm_startAsServer_Click);
            // 
            // textBox_mainLog
            // 
            this.textBox_mainLog.Location = new System.Drawing.Point(12, 568);
            this.textBox_mainLog.Multiline = true;
            this.textBox_mainLog.Name = "textBox_mainLog";
            this.textBox_mainLog.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBox_mainLog.Size = new System.Drawing.Size(725, 154);
            this.textBox_mainLog.TabIndex = 1;
            this.textBox_mainLog.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_mainLog_KeyPress);
            this.textBox_mainLog.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.Form_main_PreviewKeyDown);
            // 
            // picBox_board1
            // 
            this.picBox_board1.Location = new System.Drawing.Point(12, 72);
            this.picBox_board1.Name = "picBox_board1";
            this.picBox_board1.Size = new System.Drawing.Size(225, 490);
            this.picBox_board1.TabIndex = 2;
            this.picBox_board1.TabStop = false;
            // 
            // picBox_board2
            // 
            this.picBox_board2.Location = new System.Drawing.Point(512, 72);
            this.picBox_board2.Name = "picBox_board2";
            this.picBox_board2.Size = new System.Drawing.Size(225, 490);
            this.picBox_board2.TabIndex = 3;
            this.picBox_board2.TabStop = false;
            // 
            // comboBox_player1
            // 
            this.comboBox_player1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_player1.FormattingEnabled = true;
            this.comboBox_player1.Location = new System.Drawing.Point(12, 27);
            this.comboBox_player1.Name = "comboBox_player1";
            this.comboBox_player1.Size = new System.Drawing.Size(225, 20);
            this.comboBox_player1.TabIndex = 4;
            this.comboBox_player1.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.Form_main_PreviewKeyDown);
            // 
            // comboBox_player2
            // 
            this.comboBox_player2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_player2.FormattingEnabled = true;
            this.comboBox_player2.Location = new System.Drawing.Point(512, 27);
            this.comboBox_player2.Name = "comboBox_player2";
            this.comboBox_player2.Size = new System.Drawing.Size(225, 20);
            this.comboBox_player2.TabIndex = 5;
            this.comboBox_player2.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.Form_main_PreviewKeyDown);
            // 
            // picBox_next2
            // 
            this.picBox_next2.Location = new System.Drawing.Point(431, 61);
            this.picBox_next2.Name = "picBox_next2";
            this.picBox_next2.Size = new System.Drawing.Size(75, 100);
            this.picBox_next2.TabIndex = 6;
            this.picBox_next2.TabStop = false;
            // 
            // picBox_next1
            // 
            this.picBox_next1.Location = new System.Drawing.Point(243, 61);
            this.picBox_next1.Name = "picBox_next1";
            this.picBox_next1.Size = new System.Drawing.Size(75, 100);
            this.picBox_next1.TabIndex = 7;
            this.picBox_next1.TabStop = false;
            // 
            // Label_Turn
            // 
            this.Label_Turn.AutoSize = true;
            this.Label_Turn.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label_Turn.Location = new System.Drawing.Point(322, 225);
            this.Label_Turn.Name = "Label_Turn";
            this.Label_Turn.Size = new System.Drawing.Size(64, 16);
            this.Label_Turn.TabIndex = 8;
            this.Label_Turn.Text = "Turn = ";
            // 
            // Label_Timer
            // 
            this.Label_Timer.AutoSize = true;
            this.Label_Timer.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label_Timer.Location = new System.Drawing.Point(322, 295);
            this.Label_Timer.Name = "Label_Timer";
            this.Label_Timer.Size = new System.Drawing.Size(54, 16);
            this.Label_Timer.TabIndex = 9;
            this.Label_Timer.Text = "Time :";
            // 
            // button_dummy
            // 
            this.button_dummy.Location = new System.Drawing.Point(1, 1);
            this.button_dummy.Name = "button_dummy";
            this.button_dummy.Size = new System.Drawing.Size(1, 1);
            this.button_dummy.TabIndex = 10;
            this.button_dummy.UseVisualStyleBackColor = true;
            this.button_dummy.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.Form_main_PreviewKeyDown);
            // 
            // timer_User
            // 
            this.timer_User.Interval = 1000;
            this.timer_User.Tick += new System.EventHandler(this.timer_User_Tick);
            // 
            // bt_replaystop
            // 
            this.bt_replaystop.Enabled = false;
            this.bt_replaystop.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.bt_replaystop.Location = new System.Drawing.Point(284, 451);
            this.bt_replaystop.Name = "bt_replaystop";
            this.bt_replaystop.Size = new System.Drawing.Size(34, 35);
            this.bt_replaystop.TabIndex = 11;
            this.bt_replaystop.Text = "||";
            this.bt_replaystop.UseVisualStyleBackColor = true;
            this.bt_replaystop.Click += new System.EventHandler(this.bt_replaystop_Click);
            // 
            // bt_replaynext
            // 
            this.bt_replaynext.Enabled = false;
            this.bt_replaynext.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.bt_replaynext.Location = new System.Drawing.Point(284, 492);
            this.bt_replaynext.Name = "bt_replaynext";
            this.bt_replaynext.Size = new System.Drawing.Size(34, 35);
            this.bt_replaynext.TabIndex = 12;
            this.bt_replaynext.Text = "＞";
            this.bt_replaynext.UseVisualStyleBackColor = true;
            this.bt_replaynext.Click += new System.EventHandler(this.bt_replaynext_Click);
            // 
            // bt_replayauto
            // 
            this.bt_replayauto.Enabled = false;
            this.bt_replayauto.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.bt_replayauto.Location = new System.Drawing.Point(325, 451);
            this.bt_replayauto.Name = "bt_replayauto";
            this.bt_replayauto.Size = new System.Drawing.Size(34, 35);
            this.bt_replayauto.TabIndex = 13;
            this.bt_replayauto.Text = "自動";
            this.bt_replayauto.UseVisualStyleBackColor = true;
            this.bt_replayauto.Click += new System.EventHandler(this.bt_replayauto_Click);
            // 
            // CoB_replaySec
            // 
            this.CoB_replaySec.Enabled = false;
            this.CoB_replaySec.FormattingEnabled = true;
            this.CoB_replaySec.Items.AddRange(new object[] {
            "1",
            "200",
            "500",
            "1000",
            "2000",
            "5000"});
            this.CoB_replaySec.Location = new System.Drawing.Point(365, 461);
            this.CoB_replaySec.Name = "CoB_replaySec";
            this.CoB_replaySec.Size = new System.Drawing.Size(62, 20);
            this.CoB_replaySec.TabIndex = 14;
            this.CoB_replaySec.Text = "1000";
            this.CoB_replaySec.SelectedIndexChanged += new System.EventHandler(this.CoB_replaySec_SelectedIndexChanged);
            // 
            // bt_replaytouch
            // 
            this.bt_replaytouch.Enabled = false;
            this.bt_replaytouch.Location = new System.Drawing.Point(243, 451);
            this.bt_replaytouch.Name = "bt_replaytouch";
            this.bt_replaytouch.Size = new System.Drawing.Size(36, 35);
            this.bt_replaytouch.TabIndex = 15;
            this.bt_replaytouch.Text = "ここから";
            this.bt_replaytouch.UseVisualStyleBackColor = true;
            this.bt_replaytouch.Click += new System.EventHandler(this.bt_replaytouch_Click);
            // 
            // lb_pname1
            // 
            this.lb_pname1.AutoSize = true;
            this.lb_pname1.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lb_pname1.Location = new System.Drawing.Point(12, 52);
            this.lb_pname1.Name = "lb_pname1";
            this.lb_pname1.Size = new System.Drawing.Size(59, 15);
            this.lb_pname1.TabIndex = 16;
            this.lb_pname1.Text = "(name1)";
            // 
            // lb_pname2
            // 
            this.lb_pname2.AutoSize = true;
            this.lb_pname2.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lb_pname2.Location = new System.Drawing.Point(512, 52);
            this.lb_pname2.Name = "lb_pname2";
            this.lb_pname2.Size = new System.Drawing.Size(59, 15);
            this.lb_pname2.TabIndex = 17;
            this.lb_pname2.Text = "(name2)";
            // 
            // bt_replayTo
            // 
            this.bt_replayTo.Enabled = false;
            this.bt_replayTo.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.bt_replayTo.Location = new System.Drawing.Point(325, 492);
            this.bt_replayTo.Name = "bt_replayTo";
            this.bt_replayTo.Size = new System.Drawing.Size(34, 35);
            this.bt_replayTo.TabIndex = 18;
            this.bt_replayTo.Text = "ジャンプ";
            this.bt_replayTo.UseVisualStyleBackColor = true;
            this.bt_replayTo.Click += new System.EventHandler(this.bt_replayTo_Click);
            // 
            // CoB_replayTo
            // 
            this.CoB_replayTo.Enabled = false;
            this.CoB_replayTo.FormattingEnabled = true;
            this.CoB_replayTo.Location = new System.Drawing.Point(365, 502);
            this.CoB_replayTo.Name = "CoB_replayTo";
            this.CoB_replayTo.Size = new System.Drawing.Size(62, 20);
            this.CoB_replayTo.TabIndex = 19;
            // 
            // bt_replayBack
            // 
            this.bt_replayBack.Enabled = false;
            this.bt_replayBack.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.bt_replayBack.Location = new System.Drawing.Point(243, 492);
            this.bt_replayBack.Name = "bt_replayBack";
            this.bt_replayBack.Size = new System.Drawing.Size(34, 35);
            this.bt_replayBack.TabIndex = 20;
            this.bt_replayBack.Text = "＜";
            this.bt_replayBack.UseVisualStyleBackColor = true;
            this.bt_replayBack.Click += new System.EventHandler(this.bt_replayBack_Click);
            // 
            // Form_main
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(746, 729);
            this.Controls.Add(this.bt_replayBack);
            this.Controls.Add(this.CoB_replayTo);
            this.Controls.Add(this.bt_replayTo);
            this.Controls.Add(this.lb_pname2);
            this.Controls.Add(this.lb_pname1);
            this.Controls.Add(this.bt_replaytouch);
            this.Controls.Add(this.CoB_replaySec);
            this.Controls.Add(this.bt_replayauto);
            this.Controls.Add(this.bt_replaynext);
            this.Controls.Add(this.bt_replaystop);
            this.Controls.Add(this.button_dummy);
            this.Controls.Add(this.Label_Timer);
            this.Controls.Add(this.Label_Turn);
            this.Controls.Add(this.picBox_next1);
            this.Controls.Add(this.picBox_next2);
            this.Controls.Add(this.comboBox_player2);
            this.Controls.Add(this.comboBox_player1);
            this.Controls.Add(this.picBox_board2);
            this.Controls.Add(this.picBox_board1);
            this.Controls.Add(this.textBox_mainLog);
            this.Controls.Add(this.menuStrip1);
            this.KeyPreview = true;
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "Form_main";
            this.Text = "Poje Client  version 0.907  2012-03-04";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form_main_FormClosed);
            this.Shown += new System.EventHandler(this.Form_main_Shown);
            this.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.Form_main_PreviewKeyDown);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBox_board1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBox_board2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBox_next2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBox_next1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem mm_Start;
        private System.Windows.Forms.ToolStripMenuItem mm_Setting;
        private System.Windows.Forms.ToolStripMenuItem mainMenu_Help;
        private System.Windows.Forms.TextBox textBox_mainLog;
        private System.Windows.Forms.PictureBox picBox_board1;
        private System.Windows.Forms.PictureBox picBox_board2;
        private System.Windows.Forms.ComboBox comboBox_player1;
        private System.Windows.Forms.ComboBox comboBox_player2;
        private System.Windows.Forms.PictureBox picBox_next2;
        private System.Windows.Forms.PictureBox picBox_next1;
        private System.Windows.Forms.Label Label_Turn;
        private System.Windows.Forms.Label Label_Timer;
        private System.Windows.Forms.Button button_dummy;
        private System.Windows.Forms.ToolStripMenuItem mm_resign;
        private System.Windows.Forms.ToolStripMenuItem sm_SaveAs;
        private System.Windows.Forms.ToolStripMenuItem sm_Load;
        private System.Windows.Forms.SaveFileDialog saveDialog;
        private System.Windows.Forms.OpenFileDialog openDialog;
        private System.Windows.Forms.Timer timer_User;
        private System.Windows.Forms.ToolStripMenuItem mm_startAsServer;
        private System.Windows.Forms.Button bt_replaystop;
        private System.Windows.Forms.Button bt_replaynext;
        private System.Windows.Forms.Button bt_replayauto;
        private System.Windows.Forms.ComboBox CoB_replaySec;
        private System.Windows.Forms.Button bt_replaytouch;
        private System.Windows.Forms.Label lb_pname1;
        private System.Windows.Forms.Label lb_pname2;
        private System.Windows.Forms.Button bt_replayTo;
        private System.Windows.Forms.ComboBox CoB_replayTo;
        private System.Windows.Forms.Button bt_replayBack;
    }
}
