/*
 * Drives the main window as a user would, calling its private handlers through reflection and
 * reading its private controls and the GameManager's State. The tests cover the player lists, a
 * full AI game with its painted board, autosave and replay, continuing a saved record, repeated AI
 * battles stopped from the menu, keyboard play, and the settings dialog. The menu Start handler
 * returns only after the game or series ends. Form timers created here fire during that call,
 * which is how each test injects keys, clicks or checks partway through a game. Settings are
 * static and shared, so each test puts back whatever it changes.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

namespace PojeClient.Tests
{
    public class MainFormTest
    {
        static State stateOf(Form_main form)
        {
            // Reaches the State through two private fields: the form's GameManager, then that
            // manager's current State.
            return TestUtil.field<State>(TestUtil.field<GameManager>(form, "fGameManager"), "fState");
        }

        static int[,] stonesOf(Board board)
        {
            // Includes the border cells at index 0 and at width + 1 or height + 1, so comparing
            // two copies also compares the edges.
            int[,] stones = new int[Settings.BoardWidth + 2, Settings.BoardHeight + 2];
            for (int x = 0; x <= Settings.BoardWidth + 1; x++)
                for (int y = 0; y <= Settings.BoardHeight + 1; y++)
                    stones[x, y] = board.getStone(x, y);
            return stones;
        }

        // 最上段（お邪魔の予告欄）に何も描かれていないか
        static bool jamRowIsEmpty(Form_main form, string pictureBox)
        {
            // The top 25 pixel rows of the picture are taken as the preview row; any pixel that is
            // not black counts as something drawn.
            Bitmap picture = (Bitmap)TestUtil.field<PictureBox>(form, pictureBox).Image;
            for (int x = 0; x < picture.Width; x++)
                for (int y = 0; y < 25; y++)
                    if (picture.GetPixel(x, y).ToArgb() != Color.Black.ToArgb()) return false;
            return true;
        }

        // 連鎖数を描いた字の高さ
        static int chainNumberHeight(int chain)
        {
            // A new Bitmap starts fully transparent, so any pixel with alpha above zero belongs to
            // the drawn number. If nothing is drawn, top and bottom both stay at -1 and the height
            // comes out as 0.
            Bitmap picture = new Bitmap(25 * 8, 25 * 20);
            using (Graphics g = Graphics.FromImage(picture))
                DrawTools.drawChainNumber(g, 3, 6, 1, chain);
            int top = -1, bottom = -1;
            for (int y = 0; y < picture.Height; y++)
                for (int x = 0; x < picture.Width; x++)
                    if (picture.GetPixel(x, y).A > 0)
                    {
                        if (top < 0) top = y;
                        bottom = y;
                    }
            return bottom - top;
        }

        [Fact]
        public void startFillsBothPlayerListsAndPreselectsAI_CF2()
        {
            Form_main form = TestUtil.openMainForm();
            try
            {
                ComboBox p1 = TestUtil.field<ComboBox>(form, "comboBox_player1");
                ComboBox p2 = TestUtil.field<ComboBox>(form, "comboBox_player2");
                // Both lists are expected to hold 8 entries; only player 2's list begins with the
                // network opponent.
                Assert.Equal(8, p1.Items.Count);
                Assert.Equal(8, p2.Items.Count);
                Assert.Equal(Settings.userName, p1.SelectedItem);
                Assert.Equal("Network Opponent", p2.Items[0]);
                Assert.Equal("AI_CF2", p2.SelectedItem);
            }
            finally
            {
                TestUtil.closeMainForm(form);
            }
        }

        [Fact]
        public void aiGamePlaysToItsEndIsPaintedSavedAndReplaysToTheSameBoards()
        {
            Form_main form = TestUtil.openMainForm();
            try
            {
                // The autosave folder is removed first so that exactly one record can match the
                // name pattern afterwards.
                if (Directory.Exists("poje_autosave")) Directory.Delete("poje_autosave", true);
                TestUtil.field<ComboBox>(form, "comboBox_player1").SelectedIndex = 3;   // AI_Random
                TestUtil.field<ComboBox>(form, "comboBox_player2").SelectedIndex = 2;   // AI_NoAttack
                // Returns only after the game is over, so the log, the record and the painted
                // board can be checked straight away.
                TestUtil.call(form, "mm_Start_Click", null, null);

                TextBox log = TestUtil.field<TextBox>(form, "textBox_mainLog");
                Assert.Matches("Player[12] win|Draw", log.Text);
                string[] records = Directory.GetFiles("poje_autosave", "*_AI_Random_AI_NoAttack.sgf");
                Assert.Single(records);

                // 盤面の絵：石のある所は石の色、ない所は盤の色
                State played = stateOf(form);
                Bitmap picture = (Bitmap)TestUtil.field<PictureBox>(form, "picBox_board2").Image;
                for (int x = 1; x <= Settings.BoardWidth; x++)
                    for (int y = 1; y <= Settings.BoardHeight; y++)
                    {
                        int stone = played.getBoard(1).getStone(x, y);
                        // Each cell is 25 pixels square and is sampled at its centre, 12 pixels
                        // in. Rows are flipped and shifted down 5 cells, so y = 1 is the bottom
                        // row of the picture. For example, with x = 2 and y = 1 the sample is at
                        // (62, 25 * (4 + BoardHeight) + 12).
                        Color c = picture.GetPixel(25 * x + 12, 25 * (5 + Settings.BoardHeight - y) + 12);
                        Color expected = (stone > 0) ? ((SolidBrush)DrawTools.colorBrushes[stone]).Color : Color.Black;
                        Assert.Equal(expected.ToArgb(), c.ToArgb());
                    }
                Assert.True(chainNumberHeight(11) > chainNumberHeight(1), "a longer chain is drawn in a larger font");

                // お邪魔の予告が残ったまま終わったことにする
                GameManager manager = TestUtil.field<GameManager>(form, "fGameManager");
                // Adding 27 jams to player 2's board and repainting its stock puts something in
                // the preview row, so the later check shows that loading the record clears it.
                played.getBoard(1).getJamInfo().addJam(27);
                TestUtil.field<BoardPainter[]>(manager, "fPainters")[1].showJamsStock();
                Assert.False(jamRowIsEmpty(form, "picBox_board2"));

                // File > Load と同じ道で、最初の手番では予告が消えていることを見てから、自動で最後までリプレイする
                SGFManager sgf = TestUtil.field<SGFManager>(form, "fSGFManager");
                Assert.True(sgf.loadFromFile(records[0], true));
                Assert.Equal("AI_Random", sgf.getPlayerName(0));
                // Clearing the players lets executeGame play the moves from the loaded record.
                manager.setPlayers(null, null);
                bool? emptyAtFirstTurn = null;
                Timer timer = new Timer();
                timer.Interval = 30;
                // Runs once, inside executeGame, when the first replay turn is on screen. It reads
                // the preview row before any replay step, then starts the automatic replay that
                // carries the game to its end.
                timer.Tick += (s, e) =>
                {
                    timer.Stop();
                    emptyAtFirstTurn = jamRowIsEmpty(form, "picBox_board2");
                    TestUtil.call(form, "bt_replayauto_Click", null, null);
                };
                timer.Start();
                manager.executeGame(1, 0);
                Assert.True(emptyAtFirstTurn);
                State replayed = stateOf(form);
                Assert.Equal(played.getTurn(), replayed.getTurn());
                // Both boards must match cell by cell, borders included, and the turn count must
                // match too.
                for (int i = 0; i < 2; i++)
                    Assert.Equal(stonesOf(played.getBoard(i)), stonesOf(replayed.getBoard(i)));

                // リプレイの後の Save As：手はすべて書かれる
                string copy = Path.GetTempFileName();
                sgf.setFileName(copy);
                sgf.saveToFile();
                string[] original = File.ReadAllLines(records[0]);
                string[] saved = File.ReadAllLines(copy);
                File.Delete(copy);
                // Everything after the first three lines must match the autosaved record, so no
                // move is lost by saving after a replay.
                Assert.Equal(original.Skip(3), saved.Skip(3));
            }
            finally
            {
                TestUtil.closeMainForm(form);
            }
        }

        [Fact]
        public void shortRecordContinuedFromItsFirstTurnPlaysToTheEndAndANonRecordIsRefused()
        {
            Form_main form = TestUtil.openMainForm();
            string file = Path.GetTempFileName();
            try
            {
                // 2ターン目に降参したゲームの棋譜
                File.WriteAllText(file, "(;FF[4]CA[UTF-8]GM[-1]SZ[6x13]TM[10]\nRU[c=4,v=4,x=3,default]\nPB[name]PW[AI_Random]RE[Player2win];\n"
                    + "B[1R44]W[2R44];\nB[__41]W[__41];\nB[__12]W[__12];\nB[__33]W[__33];\n)\n");
                SGFManager sgf = TestUtil.field<SGFManager>(form, "fSGFManager");
                GameManager manager = TestUtil.field<GameManager>(form, "fGameManager");
                Assert.True(sgf.loadFromFile(file, true));
                TestUtil.field<ComboBox>(form, "comboBox_player1").SelectedIndex = 3;   // AI_Random
                TestUtil.field<ComboBox>(form, "comboBox_player2").SelectedIndex = 2;   // AI_NoAttack
                manager.setPlayers(null, null);
                // Resumes from turn 1 of the loaded record, with the players chosen in the lists.
                TestUtil.call(form, "bt_replaytouch_Click", null, null);   // ここから（1ターン目）
                Assert.NotEqual(GameManager.RESULT_STOPPED, manager.executeGame(1, 0));
                // The game must run well past the record's last turn, which shows the AIs kept
                // playing after the recorded moves ran out.
                Assert.True(stateOf(form).getTurn() > sgf.getLastTurn() + 10);

                File.WriteAllText(file, "hello\n");
                // A file that is not a record must be refused.
                Assert.False(sgf.loadFromFile(file, true));
            }
            finally
            {
                File.Delete(file);
                TestUtil.closeMainForm(form);
            }
        }
    
        [Fact]
        public void repeatedAIBattlesLogWinsAndChainsUntilStop()
        {
            Form_main form = TestUtil.openMainForm();
            try
            {
                Settings.repeatAIBattles = true;
                TestUtil.field<ComboBox>(form, "comboBox_player1").SelectedIndex = 4;   // AI_CF1
                TestUtil.field<ComboBox>(form, "comboBox_player2").SelectedIndex = 3;   // AI_Random
                TextBox log = TestUtil.field<TextBox>(form, "textBox_mainLog");
                Timer timer = new Timer();
                timer.Interval = 30;
                // Each game ends with an "Average chains" line. After two of them, a second Start
                // click acts as Stop, and the first Start call returns only then.
                timer.Tick += (s, e) =>
                {   // 2ゲーム終わったら Stop
                    if (Regex.Matches(log.Text, "Average chains").Count < 2) return;
                    timer.Stop();
                    TestUtil.call(form, "mm_Start_Click", null, null);
                };
                timer.Start();
                TestUtil.call(form, "mm_Start_Click", null, null);
                timer.Stop();

                // With two games played, each win count is between 0 and 2.
                Assert.Matches("Player1 wins : [0-2], Player2 wins : [0-2]\n.*Average chains : player1 = [0-9.]+, player2 = [0-9.]+", log.Text);
                Assert.Contains("Stopped", log.Text);
                // Stopping is expected to clear the repeat setting and put the menu text back to
                // Start.
                Assert.False(Settings.repeatAIBattles);
                Assert.Equal("Start", TestUtil.field<ToolStripMenuItem>(form, "mm_Start").Text);
            }
            finally
            {
                // Cleared again in case an assertion failed before Stop ran.
                Settings.repeatAIBattles = false;
                TestUtil.closeMainForm(form);
            }
        }

        [Fact]
        public void userMovesTurnsAndDropsWithKeysThenResigns()
        {
            Form_main form = TestUtil.openMainForm();
            try
            {
                TestUtil.field<ComboBox>(form, "comboBox_player2").SelectedIndex = 3;   // AI_Random
                // 左4回（壁で止まる）、右回転、落とす、そして降参
                Queue<Keys> keys = new Queue<Keys>(new Keys[] { Keys.Left, Keys.Left, Keys.Left, Keys.Left, Keys.X, Keys.Space });
                Timer timer = new Timer();
                timer.Interval = 30;
                timer.Tick += (s, e) =>
                {
                    // A key is sent only when the form has taken the previous one, so no key
                    // overwrites one still pending.
                    if (form.getPushedKey() != 0) return;
                    if (keys.Count > 0)
                        TestUtil.call(form, "OnKeyDown", new KeyEventArgs(keys.Dequeue()));
                    else if (stateOf(form).getTurn() == 2)
                        TestUtil.call(form, "mm_resign_Click", null, null);
                };
                timer.Start();
                TestUtil.call(form, "mm_Start_Click", null, null);
                timer.Stop();

                Board board = stateOf(form).getBoard(0);
                // The pair just dropped is expected to lie at columns 1 and 2 of the bottom row,
                // in the order getLastColors returns it.
                int[] colors = board.getLastColors(int.MaxValue);
                Assert.Equal(colors[0], board.getStone(1, 1));
                Assert.Equal(colors[1], board.getStone(2, 1));
                Assert.Equal(2, stateOf(form).getTurn());
                Assert.Contains("Player2 win", TestUtil.field<TextBox>(form, "textBox_mainLog").Text);
                // The pending key must be cleared when the game ends.
                Assert.Equal(0, form.getPushedKey());     // 次のゲームに残らない
            }
            finally
            {
                TestUtil.closeMainForm(form);
            }
        }

        [Fact]
        public void settingDialogOkAppliesEveryFieldAndRefusesABadNumber()
        {
            Form_ChangeSettings dialog = new Form_ChangeSettings();
            string[] names = { "tb_userName", "tb_ip", "tb_port", "tb_limitTime", "tb_totalWait" };
            string[] values = { "tester", "127.0.0.2", "12345", "3", "0" };
            for (int i = 0; i < names.Length; i++)
                TestUtil.field<TextBox>(dialog, names[i]).Text = values[i];
            foreach (string name in new string[] { "cb_netLog", "cb_aiLog", "cb_startAsServer", "cb_repeatAIBattles" })
                TestUtil.field<CheckBox>(dialog, name).Checked = true;
            // Reads every text box and check box into the static Settings.
            TestUtil.call(dialog, "bt_ok_Click", null, null);
            Assert.Equal("tester", Settings.userName);
            Assert.Equal("127.0.0.2", Settings.ConnectionIP);
            Assert.Equal(12345, Settings.ConnectionPort);
            Assert.Equal(3, Settings.LimitTime);
            Assert.Equal(0, Settings.TOTALWAIT);
            Assert.True(Settings.showingNetLog && Settings.showingAILog && Settings.enableStartAsServer && Settings.repeatAIBattles);

            // 数でない欄があれば、メッセージを出して何も変えない
            dialog = new Form_ChangeSettings();
            TestUtil.field<TextBox>(dialog, "tb_userName").Text = "other";
            TestUtil.field<TextBox>(dialog, "tb_port").Text = "";
            Timer closer = new Timer();
            closer.Interval = 100;
            // Closes every open form except the dialog, so that anything bt_ok_Click opens for the
            // bad number cannot block the test. It counts down because closing a form removes it
            // from OpenForms.
            closer.Tick += (s, e) =>
            {
                for (int i = Application.OpenForms.Count - 1; i >= 0; i--)
                    if (Application.OpenForms[i] != dialog) Application.OpenForms[i].Close();
            };
            closer.Start();
            TestUtil.call(dialog, "bt_ok_Click", null, null);
            closer.Stop();
            // The values from the first OK are still in place, so the bad port made the dialog
            // change nothing, including the user name.
            Assert.Equal("tester", Settings.userName);
            Assert.Equal(12345, Settings.ConnectionPort);

            // Puts the shared static settings back for the tests that follow.
            Settings.userName = "name";
            Settings.ConnectionIP = "127.0.0.1";
            Settings.ConnectionPort = 9999;
            Settings.LimitTime = 10;
            Settings.showingNetLog = Settings.showingAILog = Settings.enableStartAsServer = Settings.repeatAIBattles = false;
        }
    }
}
