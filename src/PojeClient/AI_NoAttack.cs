/*
 * Picks a move each turn for one player by scoring every legal placement on that player's board
 * and writing the best one into the shared answer array. newGame must run before makeAction,
 * because it sets the random source and the board index that makeAction reads. setParam must also
 * run first, since it supplies the array whose slot 0 makeAction fills.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PojeClient
{
    class AI_NoAttack : Player
    {
        private int fMyIndex;
        private int fTimeLimit;
        private Action[] fAnswerBox;
        private Random fRand;

        public string getName()
        {
            return "AI_NoAttack";
        }

        public void newGame(int yourIndex)
        {
            // Mixes the player index into the seed so that instances for different seats get
            // different random sources.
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

        public void makeAction(object currentState)
        {
            State tCurrentState = (State)currentState;
            Board currentBoard = tCurrentState.getBoard(fMyIndex);

            List<Action> legalActions = currentBoard.createPossibleActions();

            int jamCountAlreadyIn = currentBoard.getJamInfo().getTotalCount();

            int bestScore = int.MinValue;
            Action bestAction = null;
            
            foreach(Action someAction in legalActions)
            {
                AITool_Result evalResult = AITools.calcTotalGain(currentBoard,someAction,false);
                int connectCount = AITools.calcConnectCount(currentBoard,someAction);
                int tScore;
                // A move that makes nothing vanish scores 80 per connect count plus up to 99 of
                // noise; for example, a connect count of 2 gives 160 to 259.
                if(evalResult.IsVanish == false)
                {
                    tScore = 80*connectCount + fRand.Next(100);
                }else{
                    // A vanish whose gain exceeds the jam already waiting scores negative, so it
                    // ranks below every non-vanishing move; for example, gain 7 against 3 waiting
                    // scores -4.
                    if(evalResult.Gain > jamCountAlreadyIn)
                    {
                        tScore = -(evalResult.Gain - jamCountAlreadyIn);
                    }else{
                        // A vanish covered by the waiting jam scores at least 300; for example,
                        // gain 2 with 1 jam vanishing gives 330 to 339.
                        tScore = 300 + 10 * (evalResult.Gain+evalResult.JamVanishCount)+fRand.Next(10);
                    }
                }
                if(tScore > bestScore)
                {
                    bestScore = tScore;
                    bestAction = someAction;
                }
            }
            // Stays null when no legal action exists, because bestAction is set only inside the
            // loop.
            fAnswerBox[0] = bestAction;
        }
    }
}
