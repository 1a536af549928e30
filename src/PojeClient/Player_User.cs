/*
 * Lets the keyboard user steer their pair. makeAction polls the form's last key every 10 ms while
 * pumping UI messages. Each accepted move writes a new action into answerBox[0] and repaints it.
 * It returns on drop, resign or stop, or when the form closes. It starts from the action already
 * in the box, so setParam, a filled box and setPainter must come first.
 */
using System;
using System.Windows.Forms;
using System.Threading;

namespace PojeClient
{
    /// <summary>
    /// キーボードで盤面1を操作するユーザー。GameManager から UI スレッドで呼ばれます。
    /// </summary>
    class Player_User : Player
    {
        private Form_main fOwner;
        private BoardPainter fPainter;
        private Action[] fAnswerBox;

        public Player_User(Form_main owner)
        {
            fOwner = owner;
        }

        public void setPainter(BoardPainter painter)
        {
            fPainter = painter;
        }

        public string getName()
        {
            return Settings.userName;
        }

        public void newGame(int yourIndex)
        {
        }

        public void endGame(int result)
        {
        }

        public void setParam(int timeLimit, Action[] answerBox)
        {
            fAnswerBox = answerBox;
        }

        public void makeAction(object currentState)
        {
            Action current = fAnswerBox[0];
            while (true)
            {
                Thread.Sleep(10);
                Application.DoEvents();
                if (Signal.FormClosed)
                    return;

                int key = fOwner.getPushedKey();
                int x = current.getX();
                int r = current.getR();
                switch (key)
                {
                    case 1: x--; break;                 // 左
                    case 2: x++; break;                 // 右
                    // (r + 3) % 4 steps r down by one without going negative, so 0 becomes 3.
                    case 3: r = (r + 3) % 4; break;     // 右回転
                    case 4: r = (r + 1) % 4; break;     // 左回転
                    // A drop leaves the last written action in the box as the answer.
                    case 5:                             // 落とす（時間切れも）
                        fOwner.clearPushedKey();
                        return;
                    case Action.RESIGN:
                    case Action.STOP:
                        fOwner.clearPushedKey();
                        fAnswerBox[0] = new Action(key);
                        return;
                    default:
                        // Unknown keys, including none, are not cleared, and polling simply
                        // continues.
                        continue;
                }
                fOwner.clearPushedKey();
                // Writing the box on every move means the caller always sees the latest position.
                current = new Action(current, x, r);
                fAnswerBox[0] = current;
                fPainter.showAction(current);
            }
        }
    }
}
