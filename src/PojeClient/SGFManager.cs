/*
 * Records and replays games in an SGF-style text file. During play, initialize sizes the move
 * array, setActions fills one entry per turn, endGame appends upcoming colors and the result, and
 * saveToFile writes header lines followed by every non-empty move. loadFromFile reverses this: it
 * splits the file on semicolons, reads player names and board size from the header, stores each
 * move entry and queues both players' colors, which pickColors and getActionAsPoint then read
 * back. Each player's part of a move entry is seven characters, and parsing reads fixed positions
 * within it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace PojeClient
{
    class SGFManager
    {
        private string fPlayerName1;
        private string fPlayerName2;
        private int fLimitTime;
        private string fFileName;
        private string fResult;
        private int fLastTurn;
        private string[] fMoves;
        private List<int> fColors1;
        private List<int> fColors2;

        public void setLimitTime(int t) { fLimitTime = t; }
        public void setPlayerNames(string name1, string name2) { fPlayerName1 = name1; fPlayerName2 = name2; }
        public string getPlayerName(int index) { return (index == 0) ? fPlayerName1 : fPlayerName2; }
        public int getLastTurn() { return fLastTurn; }
        public void setFileName(string filename) { fFileName = filename; }
        /// <summary>
        /// Every slot starts as an empty string, which saveToFile treats as no move; the array is
        /// maxTurn + 10 long, and endGame writes color entries from the final turn onward.
        /// </summary>
        public void initialize(int maxTurn)
        { fMoves = new string[maxTurn + 10]; for (int i = 0; i < fMoves.Length; i++) fMoves[i] = ""; }
        public void setActions(int turn, Action action1, Action action2)
        {
            // A missing action is written as underscores. For example, x 3, rotation 0 (R) and
            // colors 1, 2 give B[3R12], seven characters when x and each color are single digits.
            string str1 = "B[____]";
            if (action1 != null)
                str1 = "B[" + action1.getX() + Settings.RotateChars[action1.getR()] + action1.getColor(0) + action1.getColor(1) + "]";
            string str2 = "W[____]";
            if (action2 != null)
                str2 = "W[" + action2.getX() + Settings.RotateChars[action2.getR()] + action2.getColor(0) + action2.getColor(1) + "]";
            fMoves[turn] = str1 + str2;
        }
        public void endGame(int turn, int[] next1, int[] next2, int resultValue)
        {
            fLastTurn = turn;
            // Each pair of upcoming colors goes into the entry at turn + i, overwriting that
            // turn's moves, as in B[__12]W[__34]; pairs whose first color is not positive are
            // skipped.
            for (int i = 0; i < next1.Length / 2; i++)
            {
                if (next1[i * 2] > 0)
                    fMoves[turn + i] = "B[__" + next1[i * 2] + next1[i * 2 + 1] + "]W[__" + next2[i * 2] + next2[i * 2 + 1] + "]";
            }
            // A value matching none of these leaves fResult as it was.
            if (resultValue == GameManager.RESULT_DRAW) fResult = "RE[Draw]";
            if (resultValue == GameManager.RESULT_WIN1) fResult = "RE[Player1win]";
            if (resultValue == GameManager.RESULT_WIN2) fResult = "RE[Player2win]";
            if (resultValue == GameManager.RESULT_STOPPED) fResult = "RE[Stopped]";
        }
        public void saveToFile()
        {
            using (var sw = new StreamWriter(fFileName))
            {
                sw.WriteLine("(;FF[4]CA[UTF-8]GM[-1]SZ[" + Settings.BoardWidth + "x" + Settings.BoardHeight + "]TM[" + fLimitTime + "]");
                sw.WriteLine("RU[c=" + Settings.NumColor + ",v=" + Settings.NumVanish + ",x=3,default]");
                sw.WriteLine("PB[" + fPlayerName1 + "]PW[" + fPlayerName2 + "]" + fResult + ";");
                // Index 0 is never written, so moves start at entry 1, which is where loadFromFile
                // puts them.
                for (var i = 1; i < fMoves.Length; i++)
                    if (!fMoves[i].Equals(""))
                        sw.WriteLine(fMoves[i] + ";");
                sw.WriteLine(")");
            }
        }

        /**
        src 中の tag[...] の [] の中身を返します。
        見つからない場合は空文字列を返します。
        */
        string searchOne(string src, string tag)
        {
            // Tag SZ in ...SZ[6x13]... returns 6x13; an absent tag or a missing closing bracket
            // gives an empty string, and only the first occurrence is used.
            int pos = src.IndexOf(tag + "[");
            if (pos == -1) return "";
            int st = pos + tag.Length + 1;
            pos = st;
            while (true)
            {
                if (src.Length == pos) {
                    return "";
                }


                if (src.Substring(pos, 1).Equals("]")) {
                    return src.Substring(st, pos - st);
                }
                pos++;
            }
        }
        /**
	 * filename の指すファイルを読み込みます。
	 * Settings.BoardWidth , Settings.BoardHeight を書き換えます。
	 * @param filename 読み込むファイル名
	 */
        public bool loadFromFile(string fileName, bool showlog)
        {
            fFileName = fileName;
            string allLines = "";
            // 全行取得する
            using (StreamReader sr = new StreamReader(fileName))
            {
                string line;
                while ((line = sr.ReadLine()) != null)
                {
                    // Lines are joined without separators, so once split a saved file gives the
                    // opening parenthesis as segment 0, the header as segment 1, one segment per
                    // move, and the closing parenthesis last.
                    allLines += line;
                }
            }

            string[] divided = allLines.Split(';');
            if (divided.Length < 2 || searchOne(divided[1], "SZ").IndexOf("x") <= 0) return false;   // SZ[幅x高さ] の無いものは棋譜でない

            if (showlog)
            {
                Logger.log("Loading " + fileName);
                Logger.log("  gamedata : " + divided[1]);
            }
            // プレイヤー名
            fPlayerName1 = searchOne(divided[1], "PB");
            fPlayerName2 = searchOne(divided[1], "PW");

            // ボードサイズ
            string szStr = searchOne(divided[1], "SZ");
            int x1st = szStr.IndexOf("x");
            if (x1st > 0)
            {
                // int.Parse throws on non-numeric parts; sizes outside 1..8 wide or 1..14 high are
                // ignored and Settings keep their values.
                int boardWidth = int.Parse(szStr.Substring(0, x1st));
                int boardHeight = int.Parse(szStr.Substring(x1st + 1));
                if (0 < boardWidth && boardWidth < 9 && 0 < boardHeight && boardHeight < 15)
                {
                    Settings.BoardWidth = boardWidth;
                    Settings.BoardHeight = boardHeight;
                }
            }

            fColors1 = new List<int>();
            fColors2 = new List<int>();
            initialize(Math.Max(divided.Length, Settings.DrawTurn));   // 続きの対戦でも最後まで入る

            // 各ターン
            // 先頭の2つは項目なのでスキップ
            // divides.Length-1 以降は不要なはずだが、念のためチェック
            for (int i = 2; i < divided.Length - 1; i++)
            {
                // Segment i becomes move i - 1, so the first move lands in entry 1.
                fMoves[i - 1] = divided[i];

                // Positions 4 and 5 hold player 1's colors in B[xrcc], and 11 and 12 hold player
                // 2's in W[xrcc]; an underscore there, as in B[____], means no colors.
                string a1 = divided[i].Substring(4, 1);
                string b1 = divided[i].Substring(5, 1);

                if (!a1.Equals("_"))
                {
                    fColors1.Add(int.Parse(a1));
                    fColors1.Add(int.Parse(b1));
                }

                string a2 = divided[i].Substring(11, 1);
                string b2 = divided[i].Substring(12, 1);

                if (!a2.Equals("_"))
                {
                    fColors2.Add(int.Parse(a2));
                    fColors2.Add(int.Parse(b2));
                }
            }
            // Twelve segments hold nine move entries and give a last turn of 7.
            fLastTurn = divided.Length - 5;
            return true;
        }

        public int pickColors(int playerIdx)
        {
            List<int> colors = (playerIdx == 0) ? fColors1 : fColors2;
            // Colors come out in file order, two per turn; an empty list throws because colors[0]
            // does not exist.
            int color = colors[0];
            colors.RemoveAt(0);
            return color;
        }

        /**
        B シンボル
         	x座標 + 回転 + 色1 + 色2
        W シンボル
         	x座標 + 回転 + 色1 + 色2
    	1プレイヤーあたり、合計 「7」文字
	     */
        public Point getActionAsPoint(int turn, int playerIdx)
        {
            // x sits at offset 2 of the player's seven-character part and rotation at offset 3;
            // the rotation is returned in the Point's Y.
            string str = fMoves[turn].Substring(playerIdx * 7 + 2, 1);
            if (str.Equals("_")) {
                // 操作無し
                return new Point(-1, -1);
            }

            int x = int.Parse(str);
            string rotateStr = fMoves[turn].Substring(playerIdx * 7 + 3, 1);
            int rotate = Action.StrToIntR(rotateStr);
            return new Point(x, rotate);
        }

        /// <summary>
        /// ファイル名などに面倒な文字を除去した文字列を返します。
        /// </summary>
        public static string safeName(string src)
        {
            // Only ASCII letters, digits and underscore survive, so A b-1 becomes Ab1, and an
            // input with none of them gets a fixed fallback name.
            string str = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789_";
            string result = "";
            for (int i = 0; i < src.Length; i++)
            {
                string c = src.Substring(i, 1);
                if (str.IndexOf(c) >= 0)
                {
                    result += c;
                }
            }
            if (result.Length == 0)
            {
                result = "please_use_alphabets_and_numbers";
            }
            return result;
        }
    }
}
