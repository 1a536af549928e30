/*
 * Settings dialog. The constructor copies the static Settings into the controls. OK writes every
 * field back only if all three numeric boxes parse, then closes; Cancel closes without writing.
 */
using System;
using System.Windows.Forms;

namespace PojeClient
{
    public partial class Form_ChangeSettings : Form
    {
        public Form_ChangeSettings() {
            InitializeComponent();
            tb_userName.Text = Settings.userName;
            tb_ip.Text = Settings.ConnectionIP;
            tb_port.Text = Settings.ConnectionPort.ToString();
            tb_limitTime.Text = Settings.LimitTime.ToString();
            tb_totalWait.Text = Settings.TOTALWAIT.ToString();
            cb_netLog.Checked = Settings.showingNetLog;
            cb_aiLog.Checked = Settings.showingAILog;
            cb_startAsServer.Checked = Settings.enableStartAsServer;
            cb_repeatAIBattles.Checked = Settings.repeatAIBattles;
        }

        private void bt_ok_Click(object sender, EventArgs e) {
            int port, limitTime, totalWait;
            // All or nothing: a port like "80a" leaves every setting unchanged and keeps the
            // dialog open.
            if (!int.TryParse(tb_port.Text, out port) || !int.TryParse(tb_limitTime.Text, out limitTime)
                || !int.TryParse(tb_totalWait.Text, out totalWait)) {
                MessageBox.Show("Port, Time and Speed must be numbers");   // 何も変更しない
                return;
            }
            Settings.userName = tb_userName.Text;
            Settings.ConnectionIP = tb_ip.Text;
            Settings.ConnectionPort = port;
            Settings.LimitTime = limitTime;
            Settings.TOTALWAIT = totalWait;
            Settings.showingNetLog = cb_netLog.Checked;
            Settings.showingAILog = cb_aiLog.Checked;
            Settings.enableStartAsServer = cb_startAsServer.Checked;
            Settings.repeatAIBattles = cb_repeatAIBattles.Checked;
            // Setting DialogResult lets a ShowDialog caller tell OK from Cancel.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void bt_cancel_Click(object sender, EventArgs e) {
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
