/*
 * Picks a move each turn by first estimating the opponent's net incoming attack, then either
 * firing defensively or charging. When the rest count is low, or more than 5 jams are due within
 * the next three turns, it takes the best attack within a small chain limit, or a random action
 * when that attack gains nothing. Otherwise each action is scored. A vanish with gain over 300 is
 * strongly favoured unless it is smaller than the opponent's whole attack, and other vanishes are
 * penalised. A non-vanishing move is rated by connect count plus the best two-chain gain available
 * on the resulting board. newGame and setParam must run before makeAction.
 */
using System;
using System.Collections.Generic;

namespace PojeClient
{
    class AI_ChargeAndFire3 : Player
    {

        int fMyIndex;
        int fTimeLimit;
        Action[] fAnswerBox;

        Random fRand;


        public String getName()
        {
            return "AI_CF3";
        }

        public void newGame(int yourIndex)
        {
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
            Board enemy = state.getBoard(1 - fMyIndex);

            List<Action> possibleActions = board.createPossibleActions();

            int chainLimit = int.MaxValue;

            if ( AITools.getRestCount(board) < 17 )
            {
                chainLimit = 3;
            }

            // The projected attack is reduced by the jam already queued for the enemy, so the two
            // stocks offset each other before the due counts are checked.
            JamInfo hisAttack = AITools.calcOpponentsAttack(enemy, board.getJamInfo(), state.getTurn());
            hisAttack.deleteJam(enemy.getJamInfo().getTotalCount()); 
            // The checks run from the widest window to the narrowest, so the nearest due attack
            // sets the tightest limit. For example, 6 jams due by next turn gives a limit of 1.
            if (hisAttack.getCountTill(state.getTurn() + 3) > 5)
            {
                chainLimit = 3;
            }
            if (hisAttack.getCountTill(state.getTurn() + 2) > 5)
            {
                chainLimit = 2;
            }
            if (hisAttack.getCountTill(state.getTurn() + 1) > 5)
            {
                chainLimit = 1;
            }

            if (chainLimit <= 3)
            {
                AITool_Result bestAttack = AITools.calcBestAttackAction(board, possibleActions, chainLimit);
                // A zero total means no action vanishes anything within the limit, so any move is
                // as good as another and a random one is taken.
                if (bestAttack.Gain + bestAttack.JamVanishCount > 0)
                {
                    fAnswerBox[0] = bestAttack.Action;
                    return;
                }
                else
                {
                    fAnswerBox[0] = possibleActions[fRand.Next(possibleActions.Count)];
                    return;
                }
            }

            int maxScore = int.MinValue;
            Action bestAction = null;
            foreach (Action act in possibleActions)
            {
                AITool_Result totalGain = AITools.calcTotalGain(board, act, false);
                int score;
                if (totalGain.IsVanish)
                {
                    score = -totalGain.Gain;
                    // Order matters because each later check overrides the one before. A gain of
                    // 400 against an incoming attack of 500 is first raised to 4,000,000, then
                    // reset to -400.
                    if (totalGain.Gain > 300)
                        score = 10000 * totalGain.Gain;
                    if(totalGain.Gain < hisAttack.getTotalCount())
                        score = -totalGain.Gain;
                }
                else
                {
                    AITool_Result nextResult = AITools.calcBestAttackAction(totalGain.NextBoard, totalGain.NextBoard.createPossibleActions(), 2);
                    // For example, a connect count of 3 and a next-board gain of 2 give 210 + 400
                    // plus noise below 100.
                    score = fRand.Next(100) + 70 * AITools.calcConnectCount(board, act) + 200 * nextResult.Gain;

                }
                if (score > maxScore)
                {
                    maxScore = score;
                    bestAction = act;
                }
            }
            // For a charge move, dividing by 200 roughly isolates the next-attack gain term of the
            // score.
            Logger.ailog("CaF3 : potential =" + (maxScore / 200));
            fAnswerBox[0] = bestAction;
        }
    }
}
