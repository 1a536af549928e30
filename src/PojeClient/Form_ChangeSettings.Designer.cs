namespace PojeClient
{
    partial class Form_ChangeSettings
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
            this.lb_userName = new System.Windows.Forms.Label();
            this.tb_userName = new System.Windows.Forms.TextBox();
            this.lb_ip = new System.Windows.Forms.Label();
            this.tb_ip = new System.Windows.Forms.TextBox();
            this.lb_port = new System.Windows.Forms.Label();
            this.tb_port = new System.Windows.Forms.TextBox();
            this.lb_limitTime = new System.Windows.Forms.Label();
            this.tb_limitTime = new System.Windows.Forms.TextBox();
            this.lb_totalWait = new System.Windows.Forms.Label();
            this.tb_totalWait = new System.Windows.Forms.TextBox();
            this.cb_netLog = new System.Windows.Forms.CheckBox();
            this.cb_aiLog = new System.Windows.Forms.CheckBox();
            this.cb_startAsServer = new System.Windows.Forms.CheckBox();
            this.cb_repeatAIBattles = new System.Windows.Forms.CheckBox();
            this.bt_ok = new System.Windows.Forms.Button();
            this.bt_cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lb_userName
            // 
            this.lb_userName.AutoSize = true;
            this.lb_userName.Location = new System.Drawing.Point(12, 15);
            this.lb_userName.Name = "lb_userName";
            this.lb_userName.Text = "User name";
            // 
            // tb_userName
            // 
            this.tb_userName.Location = new System.Drawing.Point(170, 12);
            this.tb_userName.Name = "tb_userName";
            this.tb_userName.Size = new System.Drawing.Size(150, 19);
            this.tb_userName.TabIndex = 0;
            // 
            // lb_ip
            // 
            this.lb_ip.AutoSize = true;
            this.lb_ip.Location = new System.Drawing.Point(12, 43);
            this.lb_ip.Name = "lb_ip";
            this.lb_ip.Text = "Server address";
            // 
            // tb_ip
            // 
            this.tb_ip.Location = new System.Drawing.Point(170, 40);
            this.tb_ip.Name = "tb_ip";
            this.tb_ip.Size = new System.Drawing.Size(150, 19);
            this.tb_ip.TabIndex = 1;
            // 
            // lb_port
            // 
            this.lb_port.AutoSize = true;
            this.lb_port.Location = new System.Drawing.Point(12, 71);
            this.lb_port.Name = "lb_port";
            this.lb_port.Text = "Port";
            // 
            // tb_port
            // 
            this.tb_port.Location = new System.Drawing.Point(170, 68);
            this.tb_port.Name = "tb_port";
            this.tb_port.Size = new System.Drawing.Size(150, 19);
            this.tb_port.TabIndex = 2;
            // 
            // lb_limitTime
            // 
            this.lb_limitTime.AutoSize = true;
            this.lb_limitTime.Location = new System.Drawing.Point(12, 99);
            this.lb_limitTime.Name = "lb_limitTime";
            this.lb_limitTime.Text = "Seconds per move";
            // 
            // tb_limitTime
            // 
            this.tb_limitTime.Location = new System.Drawing.Point(170, 96);
            this.tb_limitTime.Name = "tb_limitTime";
            this.tb_limitTime.Size = new System.Drawing.Size(150, 19);
            this.tb_limitTime.TabIndex = 3;
            // 
            // lb_totalWait
            // 
            this.lb_totalWait.AutoSize = true;
            this.lb_totalWait.Location = new System.Drawing.Point(12, 127);
            this.lb_totalWait.Name = "lb_totalWait";
            this.lb_totalWait.Text = "Speed (wait, 0 = fastest)";
            // 
            // tb_totalWait
            // 
            this.tb_totalWait.Location = new System.Drawing.Point(170, 124);
            this.tb_totalWait.Name = "tb_totalWait";
            this.tb_totalWait.Size = new System.Drawing.Size(150, 19);
            this.tb_totalWait.TabIndex = 4;
            // 
            // cb_netLog
            // 
            this.cb_netLog.AutoSize = true;
            this.cb_netLog.Location = new System.Drawing.Point(12, 152);
            this.cb_netLog.Name = "cb_netLog";
            this.cb_netLog.TabIndex = 5;
            this.cb_netLog.Text = "Show network log";
            this.cb_netLog.UseVisualStyleBackColor = true;
            // 
            // cb_aiLog
            // 
            this.cb_aiLog.AutoSize = true;
            this.cb_aiLog.Location = new System.Drawing.Point(12, 176);
            this.cb_aiLog.Name = "cb_aiLog";
            this.cb_aiLog.TabIndex = 6;
            this.cb_aiLog.Text = "Show AI log";
            this.cb_aiLog.UseVisualStyleBackColor = true;
            // 
            // cb_startAsServer
            // 
            this.cb_startAsServer.AutoSize = true;
            this.cb_startAsServer.Location = new System.Drawing.Point(12, 200);
            this.cb_startAsServer.Name = "cb_startAsServer";
            this.cb_startAsServer.TabIndex = 7;
            this.cb_startAsServer.Text = "Enable Start-as-server";
            this.cb_startAsServer.UseVisualStyleBackColor = true;
            // 
            // cb_repeatAIBattles
            // 
            this.cb_repeatAIBattles.AutoSize = true;
            this.cb_repeatAIBattles.Location = new System.Drawing.Point(12, 224);
            this.cb_repeatAIBattles.Name = "cb_repeatAIBattles";
            this.cb_repeatAIBattles.TabIndex = 8;
            this.cb_repeatAIBattles.Text = "Repeat AI battles";
            this.cb_repeatAIBattles.UseVisualStyleBackColor = true;
            // 
            // bt_ok
            // 
            this.bt_ok.Location = new System.Drawing.Point(164, 256);
            this.bt_ok.Name = "bt_ok";
            this.bt_ok.Size = new System.Drawing.Size(75, 25);
            this.bt_ok.TabIndex = 9;
            this.bt_ok.Text = "OK";
            this.bt_ok.UseVisualStyleBackColor = true;
            this.bt_ok.Click += new System.EventHandler(this.bt_ok_Click);
            // 
            // bt_cancel
            // 
            this.bt_cancel.Location = new System.Drawing.Point(245, 256);
            this.bt_cancel.Name = "bt_cancel";
            this.bt_cancel.Size = new System.Drawing.Size(75, 25);
            this.bt_cancel.TabIndex = 10;
            this.bt_cancel.Text = "Cancel";
            this.bt_cancel.UseVisualStyleBackColor = true;
            this.bt_cancel.Click += new System.EventHandler(this.bt_cancel_Click);
            // 
            // Form_ChangeSettings
            // 
            this.AcceptButton = this.bt_ok;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.bt_cancel;
            this.ClientSize = new System.Drawing.Size(334, 293);
            this.Controls.Add(this.bt_cancel);
            this.Controls.Add(this.bt_ok);
            this.Controls.Add(this.cb_repeatAIBattles);
            this.Controls.Add(this.cb_startAsServer);
            this.Controls.Add(this.cb_aiLog);
            this.Controls.Add(this.cb_netLog);
            this.Controls.Add(this.tb_totalWait);
            this.Controls.Add(this.lb_totalWait);
            this.Controls.Add(this.tb_limitTime);
            this.Controls.Add(this.lb_limitTime);
            this.Controls.Add(this.tb_port);
            this.Controls.Add(this.lb_port);
            this.Controls.Add(this.tb_ip);
            this.Controls.Add(this.lb_ip);
            this.Controls.Add(this.tb_userName);
            this.Controls.Add(this.lb_userName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_ChangeSettings";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Setting";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lb_userName;
        private System.Windows.Forms.TextBox tb_userName;
        private System.Windows.Forms.Label lb_ip;
        private System.Windows.Forms.TextBox tb_ip;
        private System.Windows.Forms.Label lb_port;
        private System.Windows.Forms.TextBox tb_port;
        private System.Windows.Forms.Label lb_limitTime;
        private System.Windows.Forms.TextBox tb_limitTime;
        private System.Windows.Forms.Label lb_totalWait;
        private System.Windows.Forms.TextBox tb_totalWait;
        private System.Windows.Forms.CheckBox cb_netLog;
        private System.Windows.Forms.CheckBox cb_aiLog;
        private System.Windows.Forms.CheckBox cb_startAsServer;
        private System.Windows.Forms.CheckBox cb_repeatAIBattles;
        private System.Windows.Forms.Button bt_ok;
        private System.Windows.Forms.Button bt_cancel;
    }
}
