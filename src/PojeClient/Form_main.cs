/*
 * Hosts the game window and drives every match from UI event handlers. Form_main_Shown must run
 * first: it builds the table of selectable players and creates the SGFManager and GameManager that
 * the Start, Load and server handlers rely on. Matches, replays and server games run inside
 * blocking executeGame calls made from those handlers. While a match runs, key presses, menu
 * clicks, replay buttons and the countdown timer report input only by writing a code into
 * fPushedKey. Other code reads that code through getPushedKey and resets it with clearPushedKey.
 */
using System;
using System.Windows.Forms;

namespace PojeClient
{
    public partial class Form_main : Form
    {
        GameManager fGameManager;
        SGFManager fSGFManager;
        /// <summary>
        /// Indexed [row, side]: the row equals a combo box's SelectedIndex, and side 0 and side 1
        /// get separate instances, so the two sides never share one AI object.
        /// </summary>
        Player[,] fPlayerList;


        /// <summary>
        /// Gates keyboard handling and the log box's key suppression; it is kept in step with the
        /// menu state by setGameRunning.
        /// </summary>
        bool fIsGameRunning;
        /// <summary>
        /// Seconds left on the user's turn, set by setTimerEnabled and counted down once per timer
        /// tick.
        /// </summary>
        int fRestTime;
        VSServer fVSServer;

        /// <summary>
        /// Holds a single pending code, where 0 means none. Keys use 1 to 5, replay buttons use 10
        /// to 15, and the Action constants are used for stop and resign. A newer write replaces any
        /// code that has not been read yet.
        /// </summary>
        int fPushedKey; // 内部のキー。

        public Form_main() {
            InitializeComponent();
            // With KeyPreview on, the handler can run for both events of one key press; it writes
            // the same code each time.
            KeyDown += (s, e) => Form_main_PreviewKeyDown(s, new PreviewKeyDownEventArgs(e.KeyData));   // Mono は DoEvents 中に PreviewKeyDown を出さないので
        }

        private void Form_main_Shown(object sender, EventArgs e){
            /* ボタンが押されてウィンドウが表示された直後に，対局を始めます*/
            Logger.setLogBox(this, textBox_mainLog);      // 画面を作った直後はlogger=nullで log()すると落ちるので対処
            int max = 7;
            // Holds rows 0 to 7, eight entries per side. Row 0 is the only row whose two sides
            // differ: side 0 is Player_User and side 1 is Player_PTP.
            fPlayerList = new Player[max+1, 2];
            fPlayerList[0,0] = new Player_User(this);        // プレイヤーを作成
            fPlayerList[0,1] = new Player_PTP();             // プレイヤーを作成
            for (int j=0; j<2; j++){
                fPlayerList[1,j] = new AI_SmartReaction();   // AIプレイヤーを作成
                fPlayerList[2,j] = new AI_NoAttack();        // AIプレイヤーを作成
                fPlayerList[3,j] = new AI_Random();          // AIプレイヤーを作成
                fPlayerList[4,j] = new AI_ChargeAndFire();   // AIプレイヤーを作成
                fPlayerList[5,j] = new AI_ChargeAndFire2();  // AIプレイヤーを作成
                fPlayerList[6,j] = new AI_ChargeAndFire3();  // AIプレイヤーを作成
                fPlayerList[7,j] = new AI_ChargeAndFire4();  // AIプレイヤーを作成
            }
            for (int i=0; i<=max; i++){
                comboBox_player1.Items.Add(fPlayerList[i, 0].getName());
                comboBox_player2.Items.Add(fPlayerList[i, 1].getName());
            }
            comboBox_player1.SelectedIndex = 0;                         // はじめに選んでおくプレイヤー
            // Index 5 selects the AI_ChargeAndFire2 row for side 2.
            comboBox_player2.SelectedIndex = 5;                         // はじめに選んでおくプレイヤー

            fSGFManager = new SGFManager();  // GameManagerより先に作る必要がある
            fGameManager = new GameManager(this);     // 調停役を作成．mainのキー用クラスを渡してインスタンス化する
            fGameManager.setPicBoxes(picBox_board1, picBox_board2, picBox_next1, picBox_next2);
            fGameManager.setLabels(Label_Timer, Label_Turn);
            fGameManager.setSGFManager(fSGFManager);        // リプレイのために入力情報を記録
        }

        private void mainMenu_Help_Click(object sender, EventArgs e)
        {
            MessageBox.Show("本プログラムはJAIST杯 崩珠大会，および学術研究のために制作・配布されたものです．\n営利目的での転用・再配布や，セガ社が権利を所有する\n“ぷよぷよ”との混同を生じさせる改変等はしないでください．\nまた，本プログラムを用いたことによるあらゆる損害の補償はできません．\n\n　　　　　　　2011年 2月 24日　cynodex　山田 太郎");
        }

        //**************************************************************************************
        //****** ゲーム開始処理 *****************************************************************
        private void setGameRunning(bool b) {
            fIsGameRunning = b;
            if (b) {
                // mm_Start_Click decides between starting and stopping by comparing this text, so
                // it must stay exactly "Start" whenever no game runs.
                mm_Start.Text = "Stop";
            } else {
                mm_Start.Text = "Start";
            }
            sm_Load.Enabled = !b;
            sm_SaveAs.Enabled = !b;
            mm_startAsServer.Enabled = (!b) && Settings.enableStartAsServer;
            comboBox_player1.Enabled = !b;
            comboBox_player2.Enabled = !b;
            mm_resign.Enabled = b;
        }

        private void mm_Start_Click(object sender, EventArgs e) {
            if (mm_Start.Text.Equals("Start")) {
                setGameRunning(true);
                fGameManager.setPlayers(fPlayerList[comboBox_player1.SelectedIndex,0], 
                                        fPlayerList[comboBox_player2.SelectedIndex,1]);
                lb_pname1.Text = fPlayerList[comboBox_player1.SelectedIndex, 0].getName();
                lb_pname2.Text = fPlayerList[comboBox_player2.SelectedIndex, 1].getName();

                int count = 0;
                int winner1 = 0;
                int winner2 = 0;
                int chain1 = 0;
                int chain2 = 0;

                // The loop runs inside the click handler. A second click on the same menu item
                // only reaches the else branch, which sets STOP, and that value is checked after
                // each game ends. A game ended that way is not counted in the statistics.
                while (true) {
                    int r = fGameManager.executeGame(0, 0);
                    // Repeats only when the setting is on and side 1 is not row 0, so a game with
                    // the keyboard player always runs once.
                    if ((!Settings.repeatAIBattles) || (comboBox_player1.SelectedIndex == 0)) {
                        break;
                    }
                    if (fPushedKey == Action.STOP) {
                        fPushedKey = 0;
                        break;
                    }
                    if (Signal.FormClosed) {
                        break;
                    }

                    if (r == GameManager.RESULT_WIN1) winner1++;
                    if (r == GameManager.RESULT_WIN2) winner2++;
                    Logger.log("Player1 wins : " + winner1 + ", Player2 wins : " + winner2);

                    count++;
                    chain1 += fGameManager.getMaxChain(0);
                    chain2 += fGameManager.getMaxChain(1);
                    // Because count is incremented first, div never divides by zero here.
                    Logger.log("Average chains : player1 = " + div(chain1, count) + ", player2 = " + div(chain2, count));
                }
                setGameRunning(false);
            } else {
                fPushedKey = Action.STOP;          // stopボタン
            }
        }

        // 相手の名前をセットする
        public void setOpponentName(String s) {
            lb_pname2.Text = s;
        }

        // 浮動小数．文字列で返す．略
        private String div(int bunsi, int bunbo) {
            // Truncates to two decimals without floating point. For div(7,3): d=233, giving "2"
            // plus "133".Substring(1) = "33", so the result is "2.33". For div(1,20): d=5, giving
            // "0" plus "105".Substring(1), so the result is "0.05".
            int d = (100 * bunsi) / bunbo;
            return (d / 100) + "." + (("" + (100 + d % 100)).Substring(1));
        }

        
        //**************************************************************************************
        //**** 棋譜の読み込みと保存  *************************************************************
        private void sm_SaveAs_Click(object sender, EventArgs e) {
            saveDialog.Filter = "*.sgf|*.sgf";
            if (saveDialog.ShowDialog() == DialogResult.OK) {
                fSGFManager.setFileName(saveDialog.FileName);
                fSGFManager.saveToFile();
            }
        }
        //**************************************************************************************
        //**** 棋譜の読み込みコード  *************************************************************
        private void sm_Load_Click(object sender, EventArgs e) {
            openDialog.InitialDirectory = Application.StartupPath;
            openDialog.Filter = "*.sgf|*.sgf";
            if (openDialog.ShowDialog() == DialogResult.OK) {
                int w = Settings.BoardWidth;       // 棋譜中に書かれた情報に書き換わってしまうので，
                int h = Settings.BoardHeight;      // いったん保存しておいて後から戻します
                // The true argument loads only the header, which is enough for the turn count and
                // player names. The full file is loaded later, only when a fast replay is
                // requested.
                if (fSGFManager.loadFromFile(openDialog.FileName, true)) {     // 棋譜のヘッダ部分のみ読み込み

                    // リプレイ始める場所コンボボックス
                    CoB_replayTo.Items.Clear();
                    // Entries run from 1 to the last turn, and getReplayTo parses the selected
                    // text back into a turn number.
                    for (int i = 1; i <= fSGFManager.getLastTurn(); i++) {
                        CoB_replayTo.Items.Add(i.ToString());
                    }
                    CoB_replayTo.SelectedIndex = 0;

                    lb_pname1.Text = fSGFManager.getPlayerName(0);     // プレイヤー名を表示
                    lb_pname2.Text = fSGFManager.getPlayerName(1);

                    fGameManager.setPlayers(null,null);           // リプレイなのでプレイヤーは関与しない

                    setGameRunning(true);
                    // This must follow setGameRunning(true), which has just disabled these combo
                    // boxes.
                    enableComboBoxPlayerSelect(true);     // リプレイの前にComboBoxを有効にして使えるようにする
                    enableReplayButtons(true);            // ボタン類を有効にして使えるようにする
                    // The replay starts with every control enabled except pause. This is the same
                    // state that bt_replaystop_Click leaves behind.
                    bt_replaystop.Enabled = false;
                    int r = fGameManager.executeGame(1, 0);
                    // Each RESULT_FASTREPLAY reloads the whole record and replays it from the turn
                    // chosen in CoB_replayTo. TOTALWAIT is saved into TOTALWAITtemp and then set
                    // to 0 first.
                    while (r == GameManager.RESULT_FASTREPLAY) {              // 戻って放流するとき
                        Settings.TOTALWAITtemp = Settings.TOTALWAIT;      //調整@ここみなおした
                        Settings.TOTALWAIT = 0;
                        fSGFManager.loadFromFile(openDialog.FileName, false);
                        r = fGameManager.executeGame(1, getReplayTo());       // 再帰呼出しのような
                    }
                    enableReplayButtons(false);
                    setGameRunning(false);
                    Settings.BoardHeight = h;     // もとに戻します
                    Settings.BoardWidth = w;      // もとに戻します
                }
                else {
                    MessageBox.Show("Error: file unknown format?");
                }
            }
        }

        private void mm_resign_Click(object sender, EventArgs e) {
            fPushedKey = Action.RESIGN;               // 降参ボタン
        }

        public int getPushedKey() {
            return fPushedKey;
        }

        public void clearPushedKey() {
            fPushedKey = 0;
        }
        private void Form_main_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e) {
            if (!fIsGameRunning) {
                return;
            }
            // Any key pressed during a game replaces the pending code. A key with no mapping
            // leaves 0.
            fPushedKey = 0;

            if (e.KeyCode == Keys.Left || e.KeyCode == Keys.NumPad4) {
                fPushedKey=1;
            }
            if (e.KeyCode == Keys.Right || e.KeyCode == Keys.NumPad6) {
                fPushedKey=2;
            }
            if (e.KeyCode == Keys.X || e.KeyCode == Keys.Up || e.KeyCode == Keys.NumPad5) {
                fPushedKey=3;
            }
            if (e.KeyCode == Keys.Z) {
                fPushedKey=4;
            }
            if (e.KeyCode == Keys.Space || e.KeyCode == Keys.Down || e.KeyCode==Keys.NumPad2) {
                fPushedKey=5;
            }
            // Marks the key as input, so arrow keys reach the handlers instead of moving focus
            // between controls.
            e.IsInputKey = true;
        }
        private void textBox_mainLog_KeyPress(object sender, KeyPressEventArgs e) {
            if (!fIsGameRunning) {
                return;
            }

            // テキストボックスの入力を受け付けない
            e.Handled = true;
        }

        /// <summary>
        /// The Designer sets the interval to 1000 ms, so rest counts whole seconds.
        /// </summary>
        public void setTimerEnabled(bool b, int rest) {
            timer_User.Enabled = b;
            if (b) {
                Label_Timer.Text = "Time : " + rest;
                fRestTime = rest;
            } else {
                Label_Timer.Text = "Time : ";
            }
        }

        private void mm_Setting_Click(object sender, EventArgs e) {
            using (Form_ChangeSettings form = new Form_ChangeSettings())
                form.ShowDialog();
            // The settings dialog may have changed enableStartAsServer, so the menu item is
            // re-evaluated. It stays disabled while a game runs.
            mm_startAsServer.Enabled = Settings.enableStartAsServer && (!fIsGameRunning);
        }

        private void timer_User_Tick(object sender, EventArgs e)
        {
            fRestTime--;
            // With rest=3 the label shows 2, then 1, then 0. The fourth tick stores code 5, the
            // same code as Space or Down, and skips the label update. The timer is left running
            // here.
            if (fRestTime == -1) {
                fPushedKey = 5;
                return;
            }
            Label_Timer.Text = "Time : " + fRestTime;
        }

        // サーバとして動かす ********************************************
        private void mm_startAsServer_Click(object sender, EventArgs e) {
            fVSServer = new VSServer();
            fGameManager.setVSServer(fVSServer);
            setGameRunning(true);

            fVSServer.listenStart();
            Logger.log("Waiting for 2 connections");
            // Polls every 50 ms. DoEvents lets clicks be handled meanwhile, and that is how a Stop
            // click can set fPushedKey during the wait. The handler waits for fStatus 2 ("2
            // players joined"), and it aborts if the status drops to 0.
            while (fVSServer.fStatus != 2) {
                System.Threading.Thread.Sleep(50);
                Application.DoEvents();         // メッセージキューの応答停止を防ぐ
                if (fPushedKey == Action.STOP) {         // stopのパクリ
                    fPushedKey = 0;
                    fVSServer.listenEnd();
                    fVSServer.closeConnection();
                    Logger.log("Waiting stopped");
                    fVSServer.fStatus=0;
                    setGameRunning(false);
                    return;
                }
                if (fVSServer.fStatus == 0) {      // connectionが受け付けられなかったとき
                    setGameRunning(false);
                    return;
                }
            }
            fVSServer.listenEnd();
            Logger.log("2 players joined");

            fGameManager.executeGame(2, 0);

            setGameRunning(false);
            fVSServer.closeConnection();
        }

        private void Form_main_FormClosed(object sender, FormClosedEventArgs e) {
            // The repeat loop in mm_Start_Click checks this flag after each game.
            Signal.FormClosed = true;      // 一人用AIの放流を終了する
            if (fVSServer != null) {
                fVSServer.closeConnection();
            }
        }

        // 文字を出力する
        private delegate void AppendTextCallback(string text);
        public void AppendText(string text) {
            // When called from another thread, Invoke re-enters this method on the UI thread and
            // blocks until the text has been appended.
            if (this.textBox_mainLog.InvokeRequired){
                AppendTextCallback d = new AppendTextCallback(AppendText);
                Invoke(d, new object[] {text});
            } else {
                textBox_mainLog.AppendText(text);
            }
        }

        private void CoB_replaySec_SelectedIndexChanged(object sender, EventArgs e)
        {
            // This runs only on a selection change, so text typed into the box does not take
            // effect. The listed items are all valid integers.
            Settings.REPLAYWAIT = int.Parse(CoB_replaySec.Text);
        }

        private void bt_replaystop_Click(object sender, EventArgs e)
        {
            // Pause, paired with bt_replayauto_Click: each handler enables exactly the buttons the
            // other one disables.
            fPushedKey = 10;
            bt_replayauto.Enabled = true;
            bt_replaynext.Enabled = true;
            bt_replaytouch.Enabled = true;
            bt_replaystop.Enabled = false;
            bt_replayTo.Enabled = true;
            bt_replayBack.Enabled = true;
        }

        private void bt_replaytouch_Click(object sender, EventArgs e)
        {
            fPushedKey = 13;
        }

        private void bt_replayauto_Click(object sender, EventArgs e)
        {
            fPushedKey = 12;
            bt_replaystop.Enabled = true;
            bt_replayauto.Enabled = false;
            bt_replaynext.Enabled = false;
            bt_replaytouch.Enabled = false;
            bt_replayTo.Enabled = false;
            bt_replayBack.Enabled = false;
        }

        private void bt_replayBack_Click(object sender, EventArgs e)
        {
            fPushedKey = 15;
        }

        private void bt_replaynext_Click(object sender, EventArgs e)
        {
            fPushedKey = 11;
        }

        private void bt_replayTo_Click(object sender, EventArgs e)
        {
            fPushedKey = 14;
        }

        public void enableReplayButtons(bool b)
        {
            bt_replaynext.Enabled = b;
            bt_replayBack.Enabled = b;
            bt_replayauto.Enabled = b;
            bt_replaytouch.Enabled = b;
            bt_replaystop.Enabled = b;
            bt_replayTo.Enabled = b;
            CoB_replaySec.Enabled = b;
            CoB_replayTo.Enabled = b;
        }

        public void enableComboBoxPlayerSelect(bool b)
        {
            comboBox_player1.Enabled = b;
            comboBox_player2.Enabled = b;
        }

        public bool isPlayer2isPTP() {
            // Checks the runtime type of the selected entry, which only row 0 of side 1 matches.
            return (fPlayerList[comboBox_player2.SelectedIndex, 1].GetType() == typeof(Player_PTP));
        }

        public void setSelectedPlayers() {
            // Uses the same row lookup as mm_Start_Click, so the players passed here match the
            // current combo box selections.
            fGameManager.setPlayers(fPlayerList[comboBox_player1.SelectedIndex,0], 
                                    fPlayerList[comboBox_player2.SelectedIndex,1]);
        }

        public int getReplayTo() {
            // Throws if the text is not an integer. The box is filled only with turn numbers.
            return int.Parse(CoB_replayTo.Text);
        }

        public void setReplayTo(int t) {
            CoB_replayTo.Text = t.ToString();
        }
    }
}
