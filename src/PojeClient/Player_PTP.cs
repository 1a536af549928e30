/*
 * Acts as a remote opponent over TCP with a line-based protocol. The server sends a command word,
 * and this client answers with "= ", the reply and a blank line. connect must run first to open
 * fSocket and fStream, and every later exchange goes through waitFor, which polls and buffers
 * incoming text, then respond. Calls must follow the server's order: the handshake reads name,
 * opponent, limitTime and firstColor, and each later call waits for its own command, such as
 * nextColor, status, genmove, play or gameover.
 */
using System;
using System.Text;
using System.Net.Sockets;
using System.Windows.Forms;
using System.Threading;

namespace PojeClient
{
    class Player_PTP : Player
    {
        private TcpClient fSocket;
        private NetworkStream fStream;

        /// <summary>
        /// Text received after the last matched command line, kept so the next waitFor starts from
        /// it.
        /// </summary>
        private string fRestString;

        /// <summary>
        /// Null until the handshake reads it, so getName falls back to a fixed label.
        /// </summary>
        private string fOpponentName;

        public String getName()
        {
            if (fOpponentName == null)
                return "Network Opponent";
            else
                return fOpponentName;
        }

        public void newGame(int yourIndex)
        {
        }
        public void endGame(int result)
        {
        }
        public void setParam(int timeLimit, Action[] answerBox)
        {
        }

        // player as a mediator
        public void makeAction(object currentState)
        {
        }

        // initialize connection
        public bool connect()
        {
            fSocket = new TcpClient();
            fRestString = "";
            fOpponentName = null;

            try
            {
                // On any exception the socket is closed and false is returned, so callers check
                // the result before exchanging messages.
                fSocket.Connect(Settings.ConnectionIP, Settings.ConnectionPort);
                fStream = fSocket.GetStream();
            }
            catch
            {
                fSocket.Close();
                MessageBox.Show("Connection Failure");
                return false;
            }
            Logger.log("connected to server");

            return true;
        }

        public string getOpponentName()
        {
            return fOpponentName;
        }

        public int[] waitUntilGetFirstStones(string playerName)
        {
            Logger.log("I am waiting command \"name\"");
            waitFor("name");
            respond(playerName);

            fOpponentName = waitFor("opponent");
            respond("");
            Logger.netlog("Opponent name = " + fOpponentName);

            string limitTime = waitFor("limitTime");
            respond("");
            // An empty value comes back when the form or connection closed, and Settings.LimitTime
            // then keeps its value.
            if (limitTime.Length > 0)     // 閉じられたときは空
                Settings.LimitTime = Int32.Parse(limitTime);
            Logger.netlog("Seconds per a move = " + limitTime);

            string firstColors = waitFor("firstColor");
            respond("");
            // Each character is one color digit, so "1234" yields {1, 2, 3, 4}.
            int[] colors = new int[firstColors.Length];
            for (int i = 0; i < firstColors.Length; i++)
            {
                colors[i] = Int32.Parse(firstColors.Substring(i, 1));
            }
            Logger.netlog("First Colors = " + firstColors);

            return colors;
        }

        public int[] waitUntilGetNexts()
        {
            String nextColors = waitFor("nextColor");
            respond("");

            int[] colors = new int[2];
            // Empty text, returned on close, leaves both colors 0; otherwise the first two
            // characters are parsed as digits.
            if (nextColors.Length == 0)
                return colors;
            for (int i = 0; i < 2; i++)
            {
                colors[i] = Int32.Parse(nextColors.Substring(i, 1));
            }
            Logger.netlog("Next Colors = " + nextColors);
            return colors;
        }

        public void sendStatus(string[] currentStatus)
        {
            waitFor("status");
            respond(currentStatus[0] + " " + currentStatus[1]);
            Logger.netlog("Send status " + currentStatus[0] + " " + currentStatus[1]);
        }

        public void waitGameOver()
        {
            waitFor("gameover");
            respond("");
        }

        public void sendAction(Action a)
        {
            waitFor("genmove");
            respond(a.getX() + Settings.RotateChars[a.getR()]);
            Logger.netlog("Send move " + a.toBriefString());
        }

        public void sendSpecialAction(int specialValue)
        {
            waitFor("genmove");
            respond("" + specialValue);
            Logger.netlog("Send value " + specialValue);
        }

        public Action waitUntilOpponentAction(Action defaultAction)
        {
            String nextMove = waitFor("play");
            respond("");

            // Empty text means closed and yields defaultAction, "__" means the opponent is in a
            // chain and yields null, a leading "-" is parsed as a two-character negative value,
            // and anything else is a column digit plus a rotation character.
            if (nextMove.Length == 0)
                return defaultAction;
            if (nextMove.Substring(0, 2).Equals("__"))
            {
                Logger.netlog("Opponent no move (chain)");
                return null;
            }
            else if (nextMove.Substring(0, 1).Equals("-"))
            {
                Logger.netlog("Opponent move " + nextMove);
                int special = Int32.Parse(nextMove.Substring(0, 2));
                return new Action(special);
            }
            else
            {
                int x = Int32.Parse(nextMove.Substring(0, 1));
                int r = Action.StrToIntR(nextMove.Substring(1, 1));
                Logger.netlog("Opponent move " + x + " " + Settings.RotateChars[r]);
                return new Action(defaultAction, x, r);
            }
        }

        private void respond(string message)
        {
            // An empty acknowledgement still sends "= " followed by two CRLFs.
            Byte[] buf = System.Text.Encoding.GetEncoding("UTF-8").GetBytes("= " + message + "\r\n\r\n");
            fStream.Write(buf, 0, buf.GetLength(0));
        }

        public void waitForBeingClosed()
        {
            if (fSocket.Connected)
            {
                fStream.Close();
                fSocket.Close();
                Logger.log("Connection closed");
            }
            else
                fSocket.Close();
        }

        private string waitFor(string command)
        {
            // Works on a local copy, so fRestString changes only when a full line for the command
            // is taken.
            string restString = fRestString;

            while (true)
            {
                // Sleeping and pumping Windows messages keeps the form responsive; a closed form
                // or lost connection returns an empty string.
                Thread.Sleep(50);
                Application.DoEvents();

                if (Signal.FormClosed)
                    return "";

                if (!fSocket.Connected)
                {
                    Logger.log("Connection closed by server");
                    return "";
                }
                if (fSocket.Available > 0)
                {
                    Byte[] buf = new Byte[fSocket.Available];
                    fStream.Read(buf, 0, buf.GetLength(0));
                    restString += System.Text.Encoding.GetEncoding("UTF-8").GetString(buf);
                }

                if (restString.Length >= (command.Length + 1))
                {
                    if (restString.Substring(0, command.Length).Equals(command))
                    {
                        Logger.log("received : " + restString);
                        int endPos = restString.IndexOf("\n");

                        // Without a newline yet, the partial line stays buffered and reading
                        // continues.
                        if (endPos <= 0)
                        {
                            continue;
                        }

                        fRestString = restString.Substring(endPos + 1);
                        // The buffer "nextColor 12\r\nplay…" gives " 12\r"; the "\r" and the
                        // leading separator are then removed to return "12", and "play…" stays in
                        // fRestString.
                        string returnString = restString.Substring(command.Length, endPos - command.Length);
                        if (returnString.Length>0 && returnString.Substring(returnString.Length - 1,1).Equals("\r"))
                            returnString = returnString.Substring(0, returnString.Length - 1);
                        if (returnString.Length > 0)
                            returnString = returnString.Substring(1);
                        return returnString;
                    }
                }
            }
        }
    }
}
