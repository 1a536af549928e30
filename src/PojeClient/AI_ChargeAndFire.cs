/*
 * Chooses one move per turn by scoring every possible action on this player's board and writing
 * the top scorer into slot 0 of the answer array. Moves that vanish nothing score by connection
 * count plus random noise, so stones keep piling up. A vanishing move is favoured only when its
 * gain clears a chain threshold, which drops as incoming jam grows or rest count falls; a vanish
 * below the threshold is penalised. newGame must run before makeAction so the random source and
 * index exist, and setParam must supply the answer array.
 */
using System;
using System.Collections.Generic;

namespace PojeClient
{
    class AI_ChargeAndFire : Player
    {

        int fMyIndex;
        int fTimeLimit;
        Action[] fAnswerBox;
        Random fRand;

        public String getName()
        {
            return "AI_CF1";
        }

        public void newGame(int yourIndex)
        {
            // The seed mixes the player index with a fresh random value, so the noise added to
            // scores differs between games.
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

            //発火を許容する許容連鎖数：
            int chainLimit = 18; //これ以上の連鎖数なら、即発火でもOK

            int myJam = board.getJamInfo().getTotalCount();
            if (myJam > 5)
                chainLimit = 6;

            // Later checks override earlier ones, so a rest count below 6 forces 0 whatever the
            // jam. For example, 8 jams with rest 20 gives a threshold of 6.
            if ( AITools.getRestCount(board) < 16 )
            {
                chainLimit = 6;
            }

            if (AITools.getRestCount(board) < 6)
            {
                chainLimit = 0;
            }

            int maxScore = -10000;

            Action bestAction = null;

            foreach (Action act in possibleActions)
            {
                int score;
                AITool_Result totalGain = AITools.calcTotalGain(board, act, false);
                int connectCount = AITools.calcConnectCount(board, act);
                if (!totalGain.IsVanish)
                {
                    score = 50 * connectCount + fRand.Next(100);
                }
                else
                {
                    // Cleared jam counts double: a gain of 4 plus 2 vanished jams totals 8, which
                    // fires at a threshold of 6 but not at 18.
                    if (totalGain.Gain + totalGain.JamVanishCount * 2 >= chainLimit)
                    {
                        // The 2000 base ranks a qualifying fire ahead of charge moves unless 50
                        // times the connect count plus noise reaches 2000.
                        score = 2000 + totalGain.Gain + totalGain.JamVanishCount * 2;
                    }
                    else
                    {
                        // A vanish below the threshold scores its negative gain, so small vanishes
                        // lose to charging and larger ones rank lowest.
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
