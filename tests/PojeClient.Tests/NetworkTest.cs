using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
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
                    int i = c;
                    new Thread(() => TestUtil.catchInto(errors, () =>
                    {   // サーバーが待ち受けてから、Player1 になる方が先につなぐ
                        TestUtil.pumpUntil(() =>
                        {
                            VSServer vs = TestUtil.field<VSServer>(server, "fVSServer");
                            return vs != null && vs.fStatus == 1 && (i == 0 || TestUtil.field<TcpClient[]>(vs, "fClients")[0] != null);
                        }, 20);
                        Assert.True(clients[i].connect());
                        firstColors[i] = clients[i].waitUntilGetFirstStones(names[i]);
                        clients[i].sendStatus(new string[] { "ready", "ready" });
                        Board board = new Board();
                        board.initialize(firstColors[i]);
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
                TestUtil.call(server, "mm_startAsServer_Click", null, null);
                TestUtil.pumpUntil(() => (received[0] != null && received[1] != null) || errors.Count > 0, 10);
                Assert.Empty(errors);

                Assert.Equal("AI_NoAttack", clients[0].getOpponentName());
                Assert.Equal("AI_Random", clients[1].getOpponentName());
                Assert.Equal(7, Settings.LimitTime);
                Assert.Equal(6, firstColors[0].Length);
                Assert.Equal(firstColors[0], firstColors[1]);
                Assert.Equal(2, received[0].getX());                  // Player1 は Player2 の手を受け取る
                Assert.Equal(Action.RESIGN, received[1].getValue());  // Player2 は Player1 の降参を受け取る
                Assert.Contains("Player2 win", TestUtil.field<TextBox>(server, "textBox_mainLog").Text);
                string record = File.ReadAllText(TestUtil.field<string>(TestUtil.field<SGFManager>(server, "fSGFManager"), "fFileName"));
                Assert.Contains("PB[AI_Random]PW[AI_NoAttack]", record);
            }
            finally
            {
                TestUtil.closeMainForm(server);
                Settings.enableStartAsServer = false;
                Settings.LimitTime = 10;
            }
        }
    }
}
