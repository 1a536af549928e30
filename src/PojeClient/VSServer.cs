/*
 * Relays a game between two TCP clients. listenStart binds the port and starts a background thread
 * that accepts two connections, setting fStatus to 2. Each public method then sends line commands
 * through ask, which blocks while pumping UI messages until a blank-line-terminated answer
 * arrives. Text left over after an answer is kept per client in fRestStrings, so a read holding
 * more than one answer loses nothing. A missing, closed or failed client yields an empty answer
 * rather than an exception.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace PojeClient
{
    /// <summary>
    /// 2つのネットワーククライアント (Player_PTP) をつないで対戦させるサーバーです。
    /// サーバーが1行のコマンドを送り、クライアントは "= 答え\r\n\r\n" で答えます。
    /// </summary>
    class VSServer
    {
        public int fStatus;     // 0: 停止中または失敗, 1: 接続待ち, 2: 2人接続済み

        private TcpListener fListener;
        private TcpClient[] fClients = new TcpClient[2];
        private string[] fRestStrings = { "", "" };
        private List<int[]> fNexts = new List<int[]>();

        public void listenStart()
        {
            try
            {
                // A failed bind leaves status 0 and starts no accept thread.
                fListener = new TcpListener(IPAddress.Any, Settings.ConnectionPort);
                fListener.Start();
            }
            catch (SocketException e)
            {
                Logger.show("Cannot listen on port " + Settings.ConnectionPort + " : " + e.Message);
                fStatus = 0;
                return;
            }
            fStatus = 1;
            Thread th = new Thread(acceptClients);
            th.IsBackground = true;
            th.Start();
        }

        // 別スレッドで2人の接続を待つ。先に来た方がPlayer1
        private void acceptClients()
        {
            try
            {
                for (int i = 0; i < 2; i++)
                {
                    // AcceptTcpClient blocks; listenEnd stopping the listener makes it throw. The
                    // catch below then ends the thread, leaving status at 1.
                    fClients[i] = fListener.AcceptTcpClient();
                    Logger.log("Player" + (i + 1) + " connected");
                }
                fStatus = 2;
            }
            catch (Exception)
            {
                // listenEnd で待ちをやめた
            }
        }

        public void listenEnd()
        {
            if (fListener != null)
            {
                fListener.Stop();
                fListener = null;
            }
        }

        public void closeConnection()
        {
            // Listening stops first so the accept thread ends. Nulling the clients makes later ask
            // calls return "" at once.
            listenEnd();
            for (int i = 0; i < 2; i++)
            {
                if (fClients[i] != null)
                {
                    fClients[i].Close();
                    fClients[i] = null;
                }
            }
        }

        public string askPlayerName(int index)
        {
            return ask(index, "name");
        }

        public void sendOpponentName(int index, string name)
        {
            ask(index, "opponent " + name);
        }

        public void sendRules(int[] firstColors)
        {
            string colors = "";
            // Colors are joined with no separator, so {1,2,3,4} sends "firstColor 1234".
            foreach (int c in firstColors)
                colors += c;
            for (int i = 0; i < 2; i++)
            {
                ask(i, "limitTime " + Settings.LimitTime);
                ask(i, "firstColor " + colors);
            }
        }

        public void clearNexts()
        {
            fNexts.Clear();
        }

        public void prepareSendNexts(int[] nexts)
        {
            fNexts.Add(nexts);
        }

        // 各クライアントには自分の組から送る
        public void sendNexts()
        {
            for (int i = 0; i < 2; i++)
            {
                for (int j = 0; j < fNexts.Count; j++)
                {
                    // Client 0 gets the queued pairs in order and client 1 gets them reversed:
                    // with entries A then B, client 1 receives B then A.
                    int[] nexts = fNexts[(i == 0) ? j : fNexts.Count - 1 - j];
                    ask(i, "nextColor " + nexts[0] + nexts[1]);
                }
            }
        }

        public void askStatus(string[] states)
        {
            for (int i = 0; i < 2; i++)
            {
                string answer = ask(i, "status " + states[i] + " " + states[1 - i]);
                Logger.netlog("Player" + (i + 1) + " status : " + answer);
            }
        }

        public void askActions(bool[] need, Action[][] actions)
        {
            // "__" is what a client that was not asked this turn appears to have played to its
            // opponent.
            string[] moves = { "__", "__" };
            for (int i = 0; i < 2; i++)
            {
                if (!need[i])
                    continue;
                moves[i] = ask(i, "genmove");
                if (moves[i].Length == 0)
                    moves[i] = "" + Action.STOP;    // 答えがない（接続が切れた、窓を閉じた）ときは中止
                // An answer starting with "-" is parsed whole as a code. Otherwise the first
                // character is the column and the second goes through StrToIntR, so "42" gives x =
                // 4.
                if (moves[i].StartsWith("-"))
                {
                    actions[i][0] = new Action(Int32.Parse(moves[i]));
                }
                else
                {
                    int x = Int32.Parse(moves[i].Substring(0, 1));
                    actions[i][0] = new Action(actions[i][0], x, Action.StrToIntR(moves[i].Substring(1, 1)));
                }
            }
            // Both moves are collected before either is relayed, and each client receives the
            // other's move.
            for (int i = 0; i < 2; i++)
            {
                ask(i, "play " + moves[1 - i]);
            }
        }

        public void sendGameOver()
        {
            for (int i = 0; i < 2; i++)
            {
                ask(i, "gameover");
            }
        }

        // コマンドを送り、答えの "= " の後ろを返す
        private string ask(int index, string command)
        {
            TcpClient client = fClients[index];
            if (client == null)
                return "";
            try
            {
                byte[] buf = Encoding.UTF8.GetBytes(command + "\r\n");
                client.GetStream().Write(buf, 0, buf.Length);
                Logger.netlog("send to Player" + (index + 1) + " : " + command);
                while (true)
                {
                    // A buffer of "= abc\r\n\r\n=" returns "abc" and keeps "=" for the next
                    // answer.
                    int endPos = fRestStrings[index].IndexOf("\r\n\r\n");
                    if (endPos >= 0)
                    {
                        string answer = fRestStrings[index].Substring(0, endPos);
                        fRestStrings[index] = fRestStrings[index].Substring(endPos + 4);
                        return answer.StartsWith("= ") ? answer.Substring(2) : answer;
                    }
                    Thread.Sleep(10);
                    Application.DoEvents();
                    if (Signal.FormClosed || fClients[index] == null)
                        return "";
                    // Only bytes already available are read. A readable socket with nothing
                    // available means the peer closed.
                    if (client.Available > 0)
                    {
                        byte[] rbuf = new byte[client.Available];
                        int n = client.GetStream().Read(rbuf, 0, rbuf.Length);
                        fRestStrings[index] += Encoding.UTF8.GetString(rbuf, 0, n);
                    }
                    else if (client.Client.Poll(0, SelectMode.SelectRead) && client.Available == 0)
                        return "";      // 答えの前に接続が切れた
                }
            }
            catch (Exception e)
            {
                Logger.log("Connection to Player" + (index + 1) + " lost : " + e.Message);
                return "";
            }
        }
    }
}
