/*
 * Chooses a move with a one-ply evaluation against the opponent's estimated attack. If more than
 * 10 of that attack is due by next turn, it takes the best one-turn attack or else a random move.
 * Otherwise each legal move is scored on its own, and the highest is written to fAnswerBox[0].
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PojeClient
{
    class AI_template : Player
    {
        private int fMyIndex;
        private int fTimeLimit;
        private Action[] fAnswerBox;
        private Random fRand;

        public string getName()
        {
            return "AI_hoge";
        }

        public void newGame(int yourIndex)
        {
            fRand = new Random(yourIndex + (new Random()).Next());

            fMyIndex = yourIndex;
        }

        public void endGame(int result)
        {
        }

        public void setParam(int timeLimit, Action[] answerBox)
        {
            fTimeLimit = timeLimit;
            fAnswerBox = answerBox;
        }

        public void makeAction(object currentState)
        {
            State s = (State) currentState;
            Board my = s.getBoard(fMyIndex);
            Board op = s.getBoard(1 - fMyIndex);

            // 打てる手の一覧を取得
            List<Action> actions = my.createPossibleActions();

            // 打てる手の一覧を評価
            int restCount = AITools.getRestCount(my);
            JamInfo hisAttack = AITools.calcOpponentsAttack(op, my.getJamInfo(), s.getTurn());
            hisAttack.deleteJam(op.getJamInfo().getTotalCount());
            int hisAttackTotal = hisAttack.getTotalCount();
            int hisAttackNextTurn = hisAttack.getCountTill(s.getTurn() + 1);
            if (hisAttackNextTurn > 10)
            {
                AITool_Result actResult = AITools.calcBestAttackAction(my, actions, 1);
                // The attack is kept when gain plus JamVanishCount is positive; otherwise any move
                // is picked at random.
                if (actResult.Gain + actResult.JamVanishCount > 0)
                {
                    fAnswerBox[0] = actResult.Action;
                }
                else
                {
                    fAnswerBox[0] = actions[fRand.Next(actions.Count)];
                }
            }
            else
            {
                int best = int.MinValue;
                Action bestAction = null;

                foreach (Action act in actions)
                {
                    int score = 0;

                    //automaticや攻撃予兆がある場合は、とにかく発火させることを最優先にする
                    AITool_Result aresult = AITools.calcTotalGain(my, act, false);
                    // A vanishing move with gain above 100 scores gain * 10,000 (120 gives
                    // 1,200,000), one below 100 scores -10,000, and exactly 100 stays 0.
                    if (aresult.Gain > 100)
                    {
                        score = aresult.Gain * 10000;
                    }

                    if (aresult.IsVanish && aresult.Gain < 100)
                    {
                        score = -10000;
                    }

                    //自分の果実を消しても良い場合は、
                    if (!aresult.IsVanish)
                    {
                        // Non-vanishing moves overwrite any earlier score: connect count * 100,
                        // plus 100 times the best gain reachable within two turns of the resulting
                        // board.
                        int connectCount = AITools.calcConnectCount(my, act);
                        score = connectCount * 100;
                    }

                    //攻勢に出る場合は、潜在的な損害も含めて評価する
                    if (!aresult.IsVanish)
                    {
                        score += AITools.calcBestAttackAction(aresult.NextBoard, aresult.NextBoard.createPossibleActions(), 2).Gain * 100;
                    }

                    // Adding 0 to 9 breaks ties at random; the strict comparison keeps the first
                    // best.
                    score += fRand.Next(10);

                    if (score > best)
                    {
                        best = score;
                        bestAction = act;
                    }
                }

                fAnswerBox[0] = bestAction;

                my.getStone(3, 2);
                my.getNextColors();
            }
        }

    }
}
