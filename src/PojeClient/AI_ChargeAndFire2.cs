/*
 * Chooses one move per turn by building stones up until a clearing move is big enough, then firing
 * it. newGame must run first to seed the generator and store the board index, and setParam must
 * supply the answer box. makeAction reads its own board from the state copy and sets a firing
 * threshold from pending jam and remaining space. It then scores every possible action and writes
 * the highest scorer into answerBox[0].
 */
using System;
using System.Collections.Generic;

namespace PojeClient
{
    class AI_ChargeAndFire2 : Player
    {

        int fMyIndex;
        int fTimeLimit;
        Action[] fAnswerBox;
        Random fRand;

        public String getName()
        {
            return "AI_CF2";
        }

        public void newGame(int yourIndex)
        {
            // Adding the index to a fresh random value keeps two instances started together from
            // sharing a seed, so play differs from game to game.
            fRand = new Random(yourIndex + new Random().Next());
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

        public void makeAction(Object currentState)
        {
            State state = (State)currentState;
            Board board = state.getBoard(fMyIndex);

            List<Action> possibleActions = board.createPossibleActions();

            //発火を許容する許容連鎖数：CF1と同じ
            int chainLimit = 18;

            if (board.getJamInfo().getTotalCount() > 5)
                chainLimit = 6;

            // Later checks override earlier ones, so fewer than 6 left gives 0 whatever the jam
            // count; for example, 10 left and no jam gives 6.
            if (AITools.getRestCount(board) < 16)
            {
                chainLimit = 6;
            }

            if (AITools.getRestCount(board) < 6)
            {
                chainLimit = 0;
            }

            int maxScore = int.MinValue;
            Action bestAction = null;

            // Strict > keeps the first of equal scores; an empty action list leaves null to be
            // written.
            foreach (Action act in possibleActions)
            {
                int score;
                AITool_Result totalGain = AITools.calcTotalGain(board, act, false);
                if (!totalGain.IsVanish)
                {
                    //溜める：つながりと、次の1手で出せる攻撃力
                    AITool_Result nextResult = AITools.calcBestAttackAction(totalGain.NextBoard, totalGain.NextBoard.createPossibleActions(), 1);
                    int potential = (nextResult == null) ? 0 : nextResult.Gain;
                    // The random term (0 to 99) can outweigh one connection's 50 points, so close
                    // charging moves vary between runs.
                    score = 50 * AITools.calcConnectCount(board, act) + 50 * potential + fRand.Next(100);
                }
                else
                {
                    // A clear worth 4 with 3 jam vanished scores 10; with a threshold of 6 that
                    // gives 2010. Clears below the threshold score -Gain, so the smallest of them
                    // wins if no other move scores higher.
                    if (totalGain.Gain + totalGain.JamVanishCount * 2 >= chainLimit)
                    {
                        score = 2000 + totalGain.Gain + totalGain.JamVanishCount * 2;
                    }
                    else
                    {
                        score = -totalGain.Gain;
                    }
                }
                if (score > maxScore)
                {
                    maxScore = score;
                    bestAction = act;
                }
            }

            fAnswerBox[0] = bestAction;
        }
    }
}
