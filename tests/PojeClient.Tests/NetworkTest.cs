/*
 * Runs network games on the loopback address. In some tests the window acts as the server and
 * background threads are the clients; in others the test plays the server over a TcpListener while
 * the window is the client. Each test uses its own port. Worker threads put their exceptions into
 * a shared list, and the UI thread checks that list after pumping messages until the exchange is
 * done. Signal.FormClosed is what the tests raise to free a side that is stuck waiting. Action
 * here means the game's Action type: types in the enclosing PojeClient namespace are found before
 * the System import.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;
using Xunit;

namespace PojeClient.Tests
{
    public class NetworkTest
    {
        [Fact]
        public void startAsServerRightAfterStartRelaysAGameBetweenTwoClients()
        {
            Form_main server = TestUtil.openMainForm();
            try
            {
                Settings.ConnectionPort = 19999;
                Settings.LimitTime = 7;
                Player_PTP[] clients = { new Player_PTP(), new Player_PTP() };
                string[] names = { "AI_Random", "AI_NoAttack" };
                int[][] firstColors = new int[2][];
                Action[] received = new Action[2];
                List<Exception> errors = new List<Exception>();
                for (int c = 0; c < 2; c++)
                {
                    // Copies the loop index so each thread keeps its own value, not the shared
                    // loop variable.
                    int i = c;
                    new Thread(() => TestUtil.catchInto(errors, () =>
                    {   // サーバーが待ち受けてから、Player1 になる方が先につなぐ
                        TestUtil.pumpUntil(() =>
                        {
                            VSServer vs = TestUtil.field<VSServer>(server, "fVSServer");
                            // Client 0 may connect once the server is listening, but client 1 must
                            // wait until client 0 holds the first slot. This fixes which client
                            // becomes Player1.
                            return vs != null && vs.fStatus == 1 && (i == 0 || TestUtil.field<TcpClient[]>(vs, "fClients")[0] != null);
                        }, 20);
                        Assert.True(clients[i].connect());
                        firstColors[i] = clients[i].waitUntilGetFirstStones(names[i]);
                        clients[i].sendStatus(new string[] { "ready", "ready" });
                        Board board = new Board();
                        board.initialize(firstColors[i]);
                        // Player1 resigns while Player2 places a move. Each then waits for what
                        // the server relays from the other side.
                        if (i == 0)
                            clients[i].sendSpecialAction(Action.RESIGN);
                        else
                            clients[i].sendAction(new Action(2, 0, board, firstColors[i][0], firstColors[i][1]));
                        received[i] = clients[i].waitUntilOpponentAction(new Action(board, firstColors[i][0], firstColors[i][1]));
                        clients[i].waitGameOver();
                        clients[i].waitForBeingClosed();
                    })).Start();
                }
                Settings.enableStartAsServer = true;
                // Returns once the relayed game ends; the clients keep running on their own
                // threads.
                TestUtil.call(server, "mm_startAsServer_Click", null, null);
                TestUtil.pumpUntil(() => (received[0] != null && received[1] != null) || errors.Count > 0, 10);
                Assert.Empty(errors);

                // Each client learns the other's name, and both get the same 6 first colors.
                Assert.Equal("AI_NoAttack", clients[0].getOpponentName());
                Assert.Equal("AI_Random", clients[1].getOpponentName());
                // The limit time set at the start is expected to be unchanged after the game.
                Assert.Equal(7, Settings.LimitTime);
                Assert.Equal(6, firstColors[0].Length);
                Assert.Equal(firstColors[0], firstColors[1]);
                Assert.Equal(2, received[0].getX());                  // Player1 は Player2 の手を受け取る
                Assert.Equal(Action.RESIGN, received[1].getValue());  // Player2 は Player1 の降参を受け取る
                Assert.Contains("Player2 win", TestUtil.field<TextBox>(server, "textBox_mainLog").Text);
                string record = File.ReadAllText(TestUtil.field<string>(TestUtil.field<SGFManager>(server, "fSGFManager"), "fFileName"));
                // The server's record names Player1, the first client to connect, as PB.
                Assert.Contains("PB[AI_Random]PW[AI_NoAttack]", record);
            }
            finally
            {
                TestUtil.closeMainForm(server);
                Settings.enableStartAsServer = false;
                Settings.LimitTime = 10;
            }
        }

        [Fact]
        public void startAsServerEndsTheGameWhenAClientLeavesBeforeAnswering()
        {
            Form_main server = TestUtil.openMainForm();
            Timer watchdog = new Timer();
            try
            {
                Settings.ConnectionPort = 19997;
                Player_PTP client = new Player_PTP();
                Action received = null;
                List<Exception> errors = new List<Exception>();
                new Thread(() => TestUtil.catchInto(errors, () =>
                {
                    TestUtil.pumpUntil(() => { VSServer vs = TestUtil.field<VSServer>(server, "fVSServer"); return vs != null && vs.fStatus == 1; }, 20);
                    Assert.True(client.connect());
                    TestUtil.pumpUntil(() => TestUtil.field<TcpClient[]>(TestUtil.field<VSServer>(server, "fVSServer"), "fClients")[0] != null, 10);
                    // A bare connection that closes at once takes the second slot and never
                    // answers.
                    new TcpClient("127.0.0.1", 19997).Close();     // Player2 は何も答えずに去る
                    int[] colors = client.waitUntilGetFirstStones("AI_Random");
                    client.sendStatus(new string[] { "ready", "ready" });
                    Board board = new Board();
                    board.initialize(colors);
                    client.sendAction(new Action(2, 0, board, colors[0], colors[1]));
                    received = client.waitUntilOpponentAction(new Action(board, colors[0], colors[1]));
                    client.waitGameOver();
                    client.waitForBeingClosed();
                })).Start();
                // After 20 seconds the watchdog raises the closed signal to free a server that is
                // still stuck. The assertion below tells that case apart from a game that ended on
                // its own.
                watchdog.Interval = 20000;      // 止まったままなら閉じたことにして抜ける
                watchdog.Tick += (s, e) => Signal.FormClosed = true;
                watchdog.Start();
                Settings.enableStartAsServer = true;
                TestUtil.call(server, "mm_startAsServer_Click", null, null);
                Assert.False(Signal.FormClosed, "the server waited for ever on the client that left");
                TestUtil.pumpUntil(() => received != null || errors.Count > 0, 10);
                Assert.Empty(errors);
                // The client still in the game is expected to receive STOP, and the log names it
                // the winner.
                Assert.Equal(Action.STOP, received.getValue());
                Assert.Contains("Player1 win", TestUtil.field<TextBox>(server, "textBox_mainLog").Text);
            }
            finally
            {
                watchdog.Stop();
                TestUtil.closeMainForm(server);
                Settings.enableStartAsServer = false;
            }
        }

        // サーバー役：コマンドを1行送り、"= 答え" と空行を読んで答えを返す
        static string ask(StreamWriter writer, StreamReader reader, string command)
        {
            // Commands end with CRLF and are flushed at once. The reply line is expected to start
            // with "= ", and the blank line after it is read and dropped.
            writer.Write(command + "\r\n");
            writer.Flush();
            string answer = reader.ReadLine();
            reader.ReadLine();
            return answer.Substring(2);
        }

        [Fact]
        public void userStopInANetworkGameIsSentAloneWhileAskedAndBetweenTurns()
        {
            Form_main form = TestUtil.openMainForm();
            TcpListener listener = new TcpListener(IPAddress.Loopback, 19998);
            try
            {
                Settings.ConnectionPort = 19998;
                listener.Start();
                TestUtil.field<ComboBox>(form, "comboBox_player2").SelectedIndex = 0;    // Network Opponent
                Timer countdown = TestUtil.field<Timer>(form, "timer_User");
                // phase is shared between the fake server thread and the form timer; the server
                // holds its second game until it reaches 4.
                int phase = 1;      // 1: 手番で中止, 2: 手番で落とす, 3: 相手の手を待つ間に中止, 4: 中止した
                List<string> answers = new List<string>();
                List<Exception> errors = new List<Exception>();
                new Thread(() => TestUtil.catchInto(errors, () =>
                {
                    try
                    {
                        // The form plays two games. The first is stopped at the user's turn. In
                        // the second the user drops once, then stops while the opponent's move is
                        // awaited. The server records each genmove answer, three in all.
                        for (int game = 0; game < 2; game++)
                        {
                            using (TcpClient c = listener.AcceptTcpClient())
                            {
                                c.ReceiveTimeout = 10000;
                                StreamReader reader = new StreamReader(c.GetStream());
                                StreamWriter writer = new StreamWriter(c.GetStream());
                                foreach (string command in new string[] { "name", "opponent net", "limitTime 10", "firstColor 123412", "status ready ready" })
                                    ask(writer, reader, command);
                                answers.Add(ask(writer, reader, "genmove"));
                                if (game == 1)
                                {
                                    while (phase != 4) Thread.Sleep(10);
                                    ask(writer, reader, "play 3R");
                                    ask(writer, reader, "status ready ready");
                                    ask(writer, reader, "nextColor 12");
                                    ask(writer, reader, "nextColor 34");
                                    answers.Add(ask(writer, reader, "genmove"));
                                }
                                ask(writer, reader, "play 3R");
                                ask(writer, reader, "gameover");
                                // After gameover, the client is expected to close the connection,
                                // so the next read returns null.
                                Assert.Null(reader.ReadLine());      // クライアントが閉じる
                            }
                        }
                    }
                    finally
                    {
                        // If the exchange broke off early, the raised signal lets the form's
                        // waiting calls return so the test can finish.
                        if (answers.Count < 3) Signal.FormClosed = true;     // クライアントを待ちから出す
                    }
                })).Start();
                Timer timer = new Timer();
                timer.Interval = 30;
                timer.Tick += (s, e) =>
                {
                    // Checked before the guard below because in phase 3 it is not the user's turn,
                    // so the countdown is not running. The third Start click stops the game while
                    // the second genmove is pending.
                    if (phase == 3 && answers.Count == 2)
                    {
                        TestUtil.call(form, "mm_Start_Click", null, null);
                        phase = 4;
                    }
                    // Acts only while the user's countdown runs and no key is pending, which means
                    // the form is waiting for a user move.
                    if (form.getPushedKey() != 0 || !countdown.Enabled) return;
                    if (phase == 1)
                        TestUtil.call(form, "mm_Start_Click", null, null);
                    else if (phase == 2)
                    {
                        TestUtil.call(form, "OnKeyDown", new KeyEventArgs(Keys.Space));
                        phase = 3;
                    }
                };
                timer.Start();
                // Plays the first game until the timer stops it; then the second Start begins the
                // second game.
                TestUtil.call(form, "mm_Start_Click", null, null);
                phase = 2;
                TestUtil.call(form, "mm_Start_Click", null, null);
                timer.Stop();
                TestUtil.pumpUntil(() => answers.Count == 3 || errors.Count > 0, 10);
                Assert.Empty(errors);
                Assert.Equal(new string[] { "-2", "4U", "-2" }, answers.ToArray());     // 中止だけを送る
            }
            finally
            {
                listener.Stop();
                TestUtil.closeMainForm(form);
            }
        }

        [Fact]
        public void closingTheWindowWhileANetworkGameWaitsStopsItWithNoResult()
        {
            Form_main form = TestUtil.openMainForm();
            TcpListener listener = new TcpListener(IPAddress.Loopback, 19996);
            List<TcpClient> connections = new List<TcpClient>();
            try
            {
                Settings.ConnectionPort = 19996;
                listener.Start();
                TestUtil.field<ComboBox>(form, "comboBox_player1").SelectedIndex = 3;    // AI_Random
                TestUtil.field<ComboBox>(form, "comboBox_player2").SelectedIndex = 0;    // Network Opponent
                // The first connection is closed before the game starts and the second while the
                // opponent's move is awaited. After its commands, the thread raises the closed
                // signal, which the form treats as the window closing.
                string[][] games = {
                    new string[] { "name" },      // 始まる前に閉じる
                    new string[] { "name", "opponent net", "limitTime 10", "firstColor 123412", "status ready ready", "genmove" } };  // 相手の手を待つ間に閉じる
                List<Exception> errors = new List<Exception>();
                new Thread(() => TestUtil.catchInto(errors, () =>
                {
                    foreach (string[] commands in games)
                    {
                        TcpClient c = listener.AcceptTcpClient();
                        // Connections are kept open until the finally block, so the form sees the
                        // signal, not a dropped socket.
                        connections.Add(c);
                        StreamReader reader = new StreamReader(c.GetStream());
                        StreamWriter writer = new StreamWriter(c.GetStream());
                        foreach (string command in commands)
                            ask(writer, reader, command);
                        Signal.FormClosed = true;
                    }
                })).Start();
                for (int game = 0; game < games.Length; game++)
                {
                    Signal.FormClosed = false;
                    TestUtil.call(form, "mm_Start_Click", null, null);
                    // Start must return once the signal is raised, and no result may be logged for
                    // either game.
                    Assert.True(Signal.FormClosed);
                }
                Assert.Empty(errors);
                Assert.DoesNotContain("win", TestUtil.field<TextBox>(form, "textBox_mainLog").Text);
            }
            finally
            {
                listener.Stop();
                foreach (TcpClient c in connections)
                    c.Close();
                TestUtil.closeMainForm(form);
            }
        }
    }
}
