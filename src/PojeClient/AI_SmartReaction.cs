/*
 * Chooses a move for one player by simulating its own board and weighing the opponent's estimated
 * incoming attack. makeAction has two quick paths. Near the end of the board it takes the best
 * attack over three turns. When more than 17 of the attack is due within three turns, it answers
 * that attack directly. Otherwise it starts one thread per candidate move, and each thread runs
 * calcScore, which searches up to four moves ahead and ranks outcomes through updateScoreDouble
 * and updateScoreSingle. The threads share fTempBoard, the opponent-attack fields, fRand and
 * fSummary, and each writes its own slot of fActionScore before makeAction joins them and keeps
 * the highest.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace PojeClient
{
    class AI_SmartReaction : Player
    {
        //--- 定数群
        //相手の見込みの攻撃を凌駕できるかどうか（1,000,000＋）
        private const int MARGIN_ENOUGHATTACK = 1000000;

        //相手の攻撃がちょっと弱くて次のターンで消せる場合（100,000＋）
        private const int MARGIN_RESTTURN1 = 100000;

        //通常の攻勢発火（10,000＋）、整理に出る場合（8,500＋）
        private const int MARGIN_NORMALPOTENTIAL = 10000;
        private const int MARGIN_NORMALPOTENTIAL_CLEANING = 8500;

        //潜在的に数が増えている場合（0＋）
        private const int MARGIN_NOVANISH = 0;

        //相手の攻撃が本当に直近に迫っている場合の切り札的な発火（-10,000＋）
        private const int MARGIN_ATTACKED = -10000;

        //潜在的な数がゼロで発火できない場合(-1,000,000＋）
        private const int MARGIN_WITHOUTPOTENTIAL = -1000000;

        //--- プライベート領域
        //自分のインデックス
        private int fMyIndex;

        //思考を許される時間(単位はTick)
        private int fTimeLimit;

        //結論
        private Action[] fAnswerBox;

        //乱数
        private Random fRand;

        //中間処理
        private Board fTempBoard;
        /// <summary>
        /// One slot per candidate move, written only by the thread handling that index, and read by
        /// makeAction after Join.
        /// </summary>
        private int[] fActionScore;
        private string[] fSummary;

        //相手の攻撃力
        private JamInfo fHisAttack;
        /// <summary>
        /// Opponent attack counts read with bounds one, two and three turns past the current turn;
        /// the scoring methods treat counts of 4 or less as no threat.
        /// </summary>
        private int fHisAttackTurn1;
        private int fHisAttackTurn2;
        private int fHisAttackTurn3;

        //可能な手
        private List<Action> fPossibleActions;

        //クライアントから呼び出される各種処理
        public string getName()
        {
            return "AI_SmartReaction";
        }

        public void newGame(int yourIndex)
        {
            // Adding the player index keeps two instances seeded from the same clock tick from
            // drawing the same sequence.
            fRand = new Random(yourIndex + (new Random()).Next());

            fMyIndex = yourIndex;

            fSummary = new string[100];
        }

        public void endGame(int result)
        {
        }

        public void setParam(int timeLimit, Action[] answerBox)
        {
            //制限時間は参照しない
            fTimeLimit = timeLimit;

            //答えの格納場所を記憶しておく
            fAnswerBox = answerBox;
        }

        //次の手を考える
        public void makeAction(object currentState)
        {
            //現状を取得
            State s = (State)currentState;
            Board my = s.getBoard(fMyIndex);
            Board op = s.getBoard(1 - fMyIndex);

            //可能な一手を列挙
            fPossibleActions = my.createPossibleActions();

            //まずは、残りの盤面が最終盤面より短くなる場合、最適な発火を模索する
            if (AITools.getRestCount(my) < 18)
            {
                //最終戦になったら、絞り込む
                AITool_Result lastResult = AITools.calcBestAttackAction(my, fPossibleActions, 3);
                // With fewer than 18 left, the search looks three turns ahead and commits to its
                // best attack without weighing the opponent.
                fAnswerBox[0] = lastResult.Action;
                Logger.ailog("SR : Final Attack = " + lastResult.Gain);
                return;
            }

            //相手の攻撃力の示唆を取得
            fHisAttack = AITools.calcOpponentsAttack(op, my.getJamInfo(), s.getTurn());
            // The opponent board's own pending jam total is passed to deleteJam before the
            // per-turn counts below are read.
            fHisAttack.deleteJam(op.getJamInfo().getTotalCount());
            fHisAttackTurn1 = fHisAttack.getCountTill(s.getTurn() + 1);
            fHisAttackTurn2 = fHisAttack.getCountTill(s.getTurn() + 2);
            fHisAttackTurn3 = fHisAttack.getCountTill(s.getTurn() + 3);
            // The checks below run from turn 3 down to turn 1, so the nearest qualifying turn
            // wins; with counts 5, 20 and 30, imminentTurn ends at 2, and it stays int.MaxValue
            // when no count exceeds 17.
            int imminentTurn = int.MaxValue;

            //18以上の攻撃と分かるならば、その猶予時間に応じて考えるべきターン数imminentTurnを設定
            //※ imminentTurn==1 : ターン数1で発火できること
            //※ imminentTurn==2 : ターン数2でもよし。端火するだけで1以上消えないと厳しい
            //※ imminentTurn==3 : ターン数3でもよし。端火して２以上消えないと厳しい。同時に発火できる場合2ならOK
            //※ imminentTurn>=4: 8個以上ぶら下がり or 過去5ターンで3個以上落ちてくるなら全力で守る
            if (fHisAttackTurn3 > 17)
            {
                imminentTurn = 3;
            }
            if (fHisAttackTurn2 > 17)
            {
                imminentTurn = 2;
            }
            if (fHisAttackTurn1 > 17)
            {
                imminentTurn = 1;
            }

            //imminentTurnが３以下なら、狙っている攻撃に対策する
            if (imminentTurn <= 3)
            {
                //手を絞り込む
                AITool_Result bestAttack = AITools.calcBestAttackAction(my, fPossibleActions, imminentTurn);

                //よい手が見つかったら返事をして終了
                if (bestAttack.Gain + bestAttack.JamVanishCount > 0)
                {
                    // A result counts as useful when its gain plus JamVanishCount is positive; the
                    // search depth equals imminentTurn.
                    fAnswerBox[0] = bestAttack.Action;
                    Logger.ailog("SR : Reaction to Big Attack = " + bestAttack.Gain +
                        " (enemy's =" + fHisAttack.getTotalCount() + ")");
                    return;
                }
                //そうでなかったら適当な手を選ぶ
                else
                {
                    fAnswerBox[0] = fPossibleActions[fRand.Next(fPossibleActions.Count)];
                    return;
                }
            }


            //重いので手の種類が31種類からやってくると多くのスレッドに分割して探索する
            fTempBoard = my;
            // Each thread gets its candidate index through Thread.Start and reads fTempBoard and
            // fPossibleActions, so both must be set before the threads start and stay unchanged
            // until all are joined.
            Thread[] th = new Thread[fPossibleActions.Count];
            fActionScore = new int[fPossibleActions.Count];
            for (int i = 0; i < fPossibleActions.Count; i++)
            {
                th[i] = new Thread(calcScore);
                th[i].Start(i);
            }

            //すべての値を比較して、最適な手を取り出す
            int best = int.MinValue;
            int bestIndex = -1;
            for (int i = 0; i < fPossibleActions.Count; i++)
            {
                // Joining first ensures slot i has been written; the strict comparison keeps the
                // earliest index on ties.
                th[i].Join();
                if (best < fActionScore[i])
                {
                    best = fActionScore[i];
                    bestIndex = i;
                }
            }

            //結論を支障して処理を終了
            fAnswerBox[0] = fPossibleActions[bestIndex];
            Logger.ailog("SR : " + fSummary[bestIndex]);
        }

        /// <summary>
        /// Scores one first move: it explores every second and third placement and, for the fourth,
        /// every next color. It keeps the highest tier reached and stores it plus 30 times the
        /// board evaluation after the first move. Any pair of vanishing moves ends its branch
        /// early, so the fourth level is reached only when at most one of the first three moves
        /// vanished.
        /// </summary>
        private void calcScore(object actionIndex)
        {
            //第１手を打った後のスコアを作成（第１手を打った時に発火する場合は、そのスコアを優先し一段低いスコアになる）
            int best = int.MinValue;

            Action firstAct = fPossibleActions[(int)actionIndex];

            //仮にその手を打った場合の、発火後の状態を推定する
            AITool_Result result1 = AITools.calcTotalGain(fTempBoard, firstAct, false);
            Board status = result1.NextBoard;
            List<Action> possibleActions2 = status.createPossibleActions();
            // Added at the end as connectScore * 30 whatever the deeper search finds; e.g. best
            // 10,500 and connectScore 12 give 10,860.
            int connectScore = AITools.evalBoard(status);

            //２手目で取りうる最大の手を最もよい解答と想定する
            foreach (Action secondAct in possibleActions2)
            {
                //２手目と打った時の、スコアを計算する
                AITool_Result result2 = AITools.calcTotalGain(status, secondAct, false);
                if (result1.IsVanish && result2.IsVanish)
                {
                    best = updateScoreDouble((int)actionIndex, best, result1.IsVanish, result1, 1, result2, 2);
                    continue;
                }

                //３手目の処理
                Board status2 = result2.NextBoard;

                //３手目以降は更に分岐が増えて重いので、後から行えそうなものを列挙する
                List<Action> possibleActions3 = status2.createPossibleActions();

                foreach (Action thirdAct in possibleActions3)
                {
                    //３手目まででスコアを計算する
                    AITool_Result result3 = AITools.calcTotalGain(status2, thirdAct, false);
                    // Only one of these pairs can hold, because result1 and result2 both vanishing
                    // already continued one level up.
                    if (result1.IsVanish && result3.IsVanish)
                    {
                        best = updateScoreDouble((int)actionIndex, best, result1.IsVanish, result1, 1, result3, 3);
                        continue;
                    }
                    else if (result2.IsVanish && result3.IsVanish)
                    {
                        best = updateScoreDouble((int)actionIndex, best, result1.IsVanish, result2, 2, result3, 3);
                        continue;
                    }

                    //４手目の処理
                    Board status3 = result3.NextBoard;
                    // Records the single earlier move that vanished, if any, with its turn number.
                    AITool_Result bestResult4 = null;
                    int bestResult4Index = -1;
                    if (result1.IsVanish)
                    {
                        bestResult4 = result1;
                        bestResult4Index = 1;
                    }
                    else if (result2.IsVanish)
                    {
                        bestResult4 = result2;
                        bestResult4Index = 2;
                    }
                    else if (result3.IsVanish)
                    {
                        bestResult4 = result3;
                        bestResult4Index = 3;
                    }

                    //４手目以降は想定不可能なので、次エリアの５つの投下を読んで、集め売ることで発火できる石が最も多かったものを選択
                    bool noVanish = true;

                    // setNextColor(color, 0) is called on status3 before each enumeration, so the
                    // fourth-move candidates are rebuilt for each color from 1 to
                    // Settings.NumColor.
                    for (int color = 1; color <= Settings.NumColor; color++)
                    {
                        status3.setNextColor(color, 0);
                        List<Action> possibleActions4 = status3.createPossibleActions();
                        foreach (Action fourthAct in possibleActions4)
                        {
                            AITool_Result result4 = AITools.calcTotalGain(status3, fourthAct, false);
                            if (result4.IsVanish)
                            {
                                noVanish = false;

                                if (bestResult4 != null)
                                {
                                    best = updateScoreDouble((int)actionIndex, best, result1.IsVanish, bestResult4, bestResult4Index, result4, 4);
                                }
                                else
                                {
                                    best = updateScoreSingle((int)actionIndex, best, result1.IsVanish, result4, 4);
                                }
                            }
                        }
                    }

                    // With no vanishing fourth move, an earlier vanishing move is scored alone;
                    // with no vanishing at all, the board evaluation decides.
                    if (bestResult4 != null)
                    {
                        if (noVanish)
                        {
                            best = updateScoreSingle((int)actionIndex, best, result1.IsVanish, bestResult4, bestResult4Index);
                        }
                    }
                    else if (noVanish)
                    {
                        int connectScore2 = AITools.evalBoard(status3);

                        int testRes;
                        // fRand is locked because calcScore runs on many threads at once;
                        // evaluation 15 gives 150 to 249.
                        lock (fRand) testRes = MARGIN_NOVANISH + fRand.Next(100) + connectScore2 * 10;
                        if (best < testRes)
                        {
                            fSummary[(int)actionIndex] = "No vanish connectScore = " + connectScore2;
                            best = testRes;
                        }
                    }
                }
            }
            fActionScore[(int)actionIndex] = best + connectScore * 30;
        }

        /// <summary>
        /// Ranks a pair of vanishing moves, result1 at turn1 before result2 at turn2. A first gain
        /// above 35 is scored alone. A first gain that beats an opponent attack above 4 due no
        /// earlier than turn1 scores 100,000 + 100 * gain1 + 1,000 * gain2, so gains 10 and 20 give
        /// 121,000. With no attack within three turns, both gains are weighed at the 10,000 or
        /// 8,500 tier.
        /// </summary>
        private int updateScoreDouble(int actionIndex, int currentBest, bool fireNow, AITool_Result result1, int turn1, AITool_Result result2, int turn2)
        {
            //発火までの貢献度が非常に高ければ、そちらを優先する（2よりも1の側のスコアが高い)
            if (result1.Gain > 35)
            {
                return updateScoreSingle(actionIndex, currentBest, fireNow, result1, turn1);
            }
            //特殊条件
            //☆とにかく1手目で発火できて、相手の攻撃が弱いときは、それを防ぐ
            else if ((result1.Gain > fHisAttackTurn1 && fHisAttackTurn1 > 4 && turn1 == 1) || //相手の1回目の攻撃を打ち消すことができる
                     (result1.Gain > fHisAttackTurn2 && fHisAttackTurn2 > 4 && turn1 <= 2) || //相手の2回目の攻撃を打ち消すことができる
                     (result1.Gain > fHisAttackTurn3 && fHisAttackTurn3 > 4 && turn1 <= 3))   //相手の3回目の攻撃を打ち消すことができる            
            {
                int testRes = MARGIN_RESTTURN1 + 100 * result1.Gain + 1000 * result2.Gain;
                if (currentBest < testRes)
                {
                    fSummary[actionIndex] = "Smart Response to Weak Attack = " + result1.Gain + ", potential keep = " + result2.Gain;
                    return testRes;
                }
                else
                {
                    return currentBest;
                }
            }

            //☆強攻撃：敵の攻撃がないなら、発火に出る
            if (fHisAttackTurn3 == 0)
            {
                // Gains 8 and 20 give 13,300 to 13,449; first gains of 6 or less score only on
                // gain2 at the lower cleaning base.
                if (result1.Gain > 6)
                {
                    int testRes;
                    lock (fRand) testRes = MARGIN_NORMALPOTENTIAL + fRand.Next(150) + result1.Gain * 100 + result2.Gain * 125;
                    if (currentBest < testRes)
                    {
                        fSummary[actionIndex] = "Tiger Fox = " + result1.Gain + ", potential keep = " + result2.Gain;
                        return testRes;
                    }
                }
                else
                {
                    int testRes;
                    lock (fRand) testRes = MARGIN_NORMALPOTENTIAL_CLEANING + fRand.Next(150) + result2.Gain * 95;
                    if (currentBest < testRes)
                    {
                        fSummary[actionIndex] = "Cleaning = " + result1.Gain + ", potential keep = " + result2.Gain;
                        return testRes;
                    }
                }
            }

            // Also reached when the attacking or cleaning score did not beat currentBest, so the
            // single-move tiers still get a chance.
            return updateScoreSingle(actionIndex, currentBest, fireNow, result1, turn1);
        }

        /// <summary>
        /// fireNow tells whether the first move itself vanishes; firing lines are tiered by gain
        /// and threat, non-firing lines by turn1 and Chain.
        /// </summary>
        private int updateScoreSingle(int actionIndex, int currentBest, bool fireNow, AITool_Result result1, int turn1)
        {
            if (fireNow)
            {
                //☆圧勝：非常に優れた発火である場合
                if (result1.Gain > 450)
                {
                    int testRes = MARGIN_ENOUGHATTACK + 100 * result1.Gain;
                    if (currentBest < testRes)
                    {
                        fSummary[actionIndex] = "Sufficient Attack = " + result1.Gain;
                        return testRes;
                    }
                    else
                    {
                        return currentBest;
                    }
                }
                else
                {
                    //☆防守：相手の攻撃が弱く１ターンしか猶予がない発火で、発火しているにもかかわらずそのターンで防げるなら防ぐ
                    if (fHisAttackTurn1 > 4)
                    {
                        // With an attack above 4 due next turn, an immediate fire of gain 20
                        // scores 102,000.
                        int testRes = MARGIN_RESTTURN1 + 100 * result1.Gain;
                        if (currentBest < testRes)
                        {
                            fSummary[actionIndex] = "Response to Weak Attack = " + result1.Gain;
                            return testRes;
                        }
                        else
                        {
                            return currentBest;
                        }
                    }
                    else
                    {
                        //☆無駄うち：相手の攻撃が弱く１ターンしか猶予がない発火でも。発火そのもので、残りが無価値ならば弾かれる
                        int testRes = MARGIN_WITHOUTPOTENTIAL - 100 * result1.Gain;
                        if (currentBest < testRes)
                        {
                            fSummary[actionIndex] = "Bad Fire, the left is valueless = " + result1.Gain;
                            return testRes;
                        }
                        else
                        {
                            return currentBest;
                        }
                    }
                }
            }
            else
            {
                //発火していないで２になる手までしか読まない場合(--でも、既に敵がターンに間に合えば発火するものは効かない)
                if (((fHisAttackTurn1 > 4 && turn1 >= 2) || //相手の1回目の攻撃に間に合わない（すでに焦っている）
                    (fHisAttackTurn2 > 4 && turn1 >= 3) || //相手の2回目の攻撃に間に合わない
                    (fHisAttackTurn3 > 4 && turn1 == 4)))  //相手の3回目の攻撃に間に合わない   
                {
                    // Reached when the move fires at or after the threatened turn: turn1 of 2 or
                    // more against a next-turn attack, 3 or more against a second-turn attack, or
                    // 4 against a third-turn one.
                    int testRes;
                    lock (fRand) testRes = MARGIN_ATTACKED + fRand.Next(150) + result1.Gain * 100;
                    if (currentBest < testRes)
                    {
                        fSummary[actionIndex] = "Attacked, may be too late, potential = " + result1.Gain;
                        return testRes;
                    }
                    else
                    {
                        return currentBest;
                    }
                }

                //発火せず、潜在的損害なしならば、その状態は「避けるべき」とする(負けそうな局面をわざわざ行くことはない)
                if (result1.Chain == 1)
                {
                    return currentBest;
                }

                //☆発火しないが、そこに向かうと決まる場合
                int testRes2 = MARGIN_NORMALPOTENTIAL + fRand.Next(150) + result1.Gain * 100;
                if (currentBest < testRes2)
                {
                    fSummary[actionIndex] = "Charging, potential = " + result1.Gain;
                    return testRes2;
                }
                else
                {
                    return currentBest;
                }
            }
        }
    }
}
