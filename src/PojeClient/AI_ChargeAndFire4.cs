/*
 * Uses the same defensive-fire rule as the CF3 logic, but with a rest-count threshold of 14, and
 * scores charge moves on one thread per possible action. makeAction publishes the board, action
 * list and net opponent attack in fields, starts a thread running calcScore for each action index,
 * then joins every thread before reading fActionScore. Each thread writes only its own slot of
 * fActionScore and fSummary, and all threads share the single random source under a lock. A
 * non-vanishing move is rated by board evaluation plus the best three-chain gain found after
 * forcing each color as the next pair.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace PojeClient
{
    class AI_ChargeAndFire4 : Player
    {

        int fMyIndex;
        int fTimeLimit;
        Action[] fAnswerBox;
        Random fRand;

        /// <summary>
        /// Set in makeAction before any worker starts, because calcScore reads it from other
        /// threads.
        /// </summary>
        JamInfo fHisAttack;

        //AI標準の部分列
        Board fTempBoard;
        /// <summary>
        /// Holds one score per possible action, indexed like fPossibleActions.
        /// </summary>
        int[] fActionScore;

        /// <summary>
        /// Holds log text per action index and is created with 100 slots in newGame.
        /// </summary>
        String[] fSummary;

        /// <summary>
        /// Kept as a field so each calcScore thread can map its index argument back to an action.
        /// </summary>
        List<Action> fPossibleActions;

        public String getName()
        {
            return "AI_CF4";
        }

        public void newGame(int yourIndex)
        {
            fRand = new Random(yourIndex + new Random().Next());
            fMyIndex = yourIndex;
            fSummary = new String[100];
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

            fPossibleActions = board.createPossibleActions();

            int chainLimit = int.MaxValue;

            if ( AITools.getRestCount(board) < 14 )
            {
                chainLimit = 3;
            }

            fHisAttack = AITools.calcOpponentsAttack(enemy, board.getJamInfo(), state.getTurn());
            fHisAttack.deleteJam(enemy.getJamInfo().getTotalCount());
            if (fHisAttack.getCountTill(state.getTurn() + 3) > 5)
            {
                chainLimit = 3;
            }
            if (fHisAttack.getCountTill(state.getTurn() + 2) > 5)
            {
                chainLimit = 2;
            }
            if (fHisAttack.getCountTill(state.getTurn() + 1) > 5)
            {
                chainLimit = 1;
            }

            if (chainLimit <= 3)
            {
                AITool_Result bestAttack = AITools.calcBestAttackAction(board, fPossibleActions, chainLimit);
                if (bestAttack.Gain + bestAttack.JamVanishCount > 0)
                {
                    fAnswerBox[0] = bestAttack.Action;
                    Logger.ailog("CaF4 : reaction = " + bestAttack.Gain + " enemy's attack=" + fHisAttack.getTotalCount());
                    return;
                }
                else
                {
                    fAnswerBox[0] = fPossibleActions[fRand.Next(fPossibleActions.Count)];
                    return;
                }
            }

            //並列計算

            fTempBoard = board;
            // One thread per action: with N possible actions, N threads run calcScore with indices
            // 0 to N-1.
            Thread[] th = new Thread[fPossibleActions.Count];
            fActionScore = new int[fPossibleActions.Count];
            for (int i = 0; i < fPossibleActions.Count; i++)
            {
                th[i] = new Thread(calcScore);
                th[i].Start(i);
            }
            int maxScore = int.MinValue;
            int maxIndex = -1;
            // Joining before each read guarantees that thread has finished writing its slot; the
            // strict comparison keeps the first index on ties.
            for(int i=0;i<fPossibleActions.Count;i++){
                th[i].Join();
                if (maxScore < fActionScore[i])
                {
                    maxScore = fActionScore[i];
                    maxIndex = i;
                }
            }

            fAnswerBox[0] = fPossibleActions[maxIndex];
            Logger.ailog("CaF4 : " + fSummary[maxIndex]);
        }

        /// <summary>
        /// Thread entry point; actionIndex is the boxed int passed to Thread.Start.
        /// </summary>
        void calcScore(Object actionIndex)
        {
            Action a = fPossibleActions[(int)actionIndex];
            int score;

            AITool_Result totalGain = AITools.calcTotalGain(fTempBoard, a, false);
            Board boardTmp = totalGain.NextBoard;
            if (totalGain.IsVanish)
            {
                score = -totalGain.Gain;
                // Order matters: a gain of 500 against an incoming attack of 600 is first raised
                // to 500000, then reset to -500.
                if (totalGain.Gain > 450)
                {
                    score = 1000 * totalGain.Gain;
                    fSummary[(int)actionIndex] = "Enough = " + totalGain.Gain;
                }
                if (totalGain.Gain < fHisAttack.getTotalCount())
                {
                    score = -totalGain.Gain;
                }
                //消せればスコア順に消す。ただし強い攻撃を誘引する行動は避ける。
            }
            else
            {
                int potential = 0;
                // For each color i, setNextColor(i, 4) is applied to the resulting board and the
                // best attack with limit 3 is measured; potential keeps the largest gain over all
                // colors.
                for (int i = 1; i <= Settings.NumColor; i++)
                {
                    boardTmp.setNextColor(i, 4);
                    AITool_Result bestAttack = AITools.calcBestAttackAction(boardTmp, boardTmp.createPossibleActions(), 3);
                    if (bestAttack.Gain > potential)
                        potential = bestAttack.Gain;
                }
                // The lock is needed because System.Random is not safe for concurrent use and
                // several calcScore threads draw from it. For example, an evaluation of 5 and a
                // potential of 3 give 350 + 600 plus noise.
                lock (fRand) score = fRand.Next(100) + 70 * AITools.evalBoard(boardTmp) + 200 * potential;
                // Only this branch and the gain-over-450 branch write summary text; other outcomes
                // leave the slot unchanged.
                fSummary[(int)actionIndex] = "potential = " + potential;
            }
            fActionScore[(int)actionIndex] = score;
        }
    }
}
