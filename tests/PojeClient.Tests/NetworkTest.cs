using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace PojeClient.Tests
{
    public class NetworkTest
    {
        [Fact]
        public void serverAndTwoClientsGoThroughStartAndOneTurn()
        {
            Form_main form = TestUtil.openMainForm();
            try
            {
                Settings.ConnectionPort = 19999;
                Settings.LimitTime = 7;
                VSServer server = new VSServer();
                server.listenStart();
                Assert.Equal(1, server.fStatus);

                Player_PTP[] clients = { new Player_PTP(), new Player_PTP() };
                int[][] firstColors = new int[2][];
                Action[] received = new Action[2];
                Thread[] threads = new Thread[2];
                for (int c = 0; c < 2; c++)
                {
                    int i = c;
                    threads[i] = new Thread(() =>
                    {
                        Assert.True(clients[i].connect());
                        firstColors[i] = clients[i].waitUntilGetFirstStones("client" + (i + 1));
                        clients[i].sendStatus(new string[] { "ready", "ready" });
                        Board board = new Board();
                        board.initialize(firstColors[i]);
                        clients[i].sendAction(new Action(i + 1, 0, board, 1, 2));
                        received[i] = clients[i].waitUntilOpponentAction(new Action(board, 3, 4));
                    });
                    threads[i].Start();
                    TestUtil.pumpUntil(() =>
                    {   // 先につないだ方が Player1
                        TcpClient socket = TestUtil.field<TcpClient>(clients[i], "fSocket");
                        return socket != null && socket.Connected;
                    }, 5);
                }
                TestUtil.pumpUntil(() => server.fStatus == 2, 10);
                server.listenEnd();

                Assert.Equal("client1", server.askPlayerName(0));
                Assert.Equal("client2", server.askPlayerName(1));
                server.sendOpponentName(0, "client2");
                server.sendOpponentName(1, "client1");
                server.sendRules(new int[] { 1, 2, 3, 4, 1, 2 });
                server.askStatus(new string[] { "ready", "ready" });

                State state = new State();
                state.initialize(new int[] { 1, 2, 3, 4, 1, 2 });
                Action[][] actions = new Action[2][];
                for (int i = 0; i < 2; i++)
                    actions[i] = new Action[] { new Action(state.getBoard(i), 1, 2) };
                server.askActions(new bool[] { true, true }, actions);
                TestUtil.pumpUntil(() => !threads[0].IsAlive && !threads[1].IsAlive, 10);
                server.closeConnection();

                Assert.Equal("client2", clients[0].getOpponentName());
                Assert.Equal("client1", clients[1].getOpponentName());
                Assert.Equal(7, Settings.LimitTime);
                Assert.Equal(new int[] { 1, 2, 3, 4, 1, 2 }, firstColors[0]);
                Assert.Equal(new int[] { 1, 2, 3, 4, 1, 2 }, firstColors[1]);
                Assert.Equal(1, actions[0][0].getX());
                Assert.Equal(2, actions[1][0].getX());
                Assert.Equal(0, actions[1][0].getR());
                Assert.Equal(2, received[0].getX());     // client1 は client2 の手を受け取る
                Assert.Equal(1, received[1].getX());
            }
            finally
            {
                TestUtil.closeMainForm(form);
            }
        }
    }
}
