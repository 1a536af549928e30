/*
 * Runs one two-player game turn by turn on the calling thread, in normal, replay or server mode,
 * and records it. executeGame takes the first colors from NextGenerator, the SGF record or a PTP
 * opponent, then loops once per turn. Each turn it drops due jam, detects filled boards, deals
 * next colors, gathers actions from AI threads, the user, the replay record or the server, then
 * applies drops, vanishes, chain counts and the jam sent between boards. Every exit returns a
 * result code, most through endGame, which saves the record and notifies players or the server
 * outside replay. setPicBoxes, setLabels, setSGFManager and setPlayers, plus setVSServer for
 * server play, must be called first.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using System.Drawing;

namespace PojeClient
{
    class GameManager
    {

        public const int RESULT_DRAW = 0;
        public const int RESULT_WIN1 = 1;
        public const int RESULT_WIN2 = 2;
        public const int RESULT_STOPPED = 3;
        public const int RESULT_FASTREPLAY = 4;

        /// <summary>
        /// Indexed by result code in endGame; it has no entry for RESULT_FASTREPLAY, which endGame
        /// returns before the lookup.
        /// </summary>
        public static String[] RESULTSTRING = { "Draw", "Player1 win", "Player2 win", "Stopped" };

        public const int PLAYTYPE_NORMAL = 0;
        public const int PLAYTYPE_REPLAY = 1;
        public const int PLAYTYPE_SERVER = 2;

        private BoardPainter[] fPainters;
        private Label fLb_Timer;
        private Label fLb_Turn;
        private Player[] fPlayers;
        /// <summary>
        /// Holds the longest chain per player in the current game; it is reset in executeGame and
        /// read by getMaxChain.
        /// </summary>
        int[] fMaxChains;
        /// <summary>
        /// setPlayers only ever marks slot 0 as a user and slot 1 as PTP.
        /// </summary>
        bool[] fIsUser;
        bool[] fIsPTP;
        private State fState;

        private Form_main fOwnerForm;

        SGFManager fSGFManager;

        VSServer fVSServer;

        public GameManager(Form_main owner)
        {
            fOwnerForm = owner;
        }

        public void setPicBoxes(PictureBox board1, PictureBox board2,PictureBox next1,PictureBox next2)
        {
            // Painter i draws board i of the state and its next-color box.
            fPainters = new BoardPainter[2] { new BoardPainter(board1, next1), new BoardPainter(board2, next2) };
        }

        public void setLabels(Label lb_timer,Label lb_turn)
        {
            fLb_Turn = lb_turn;
            fLb_Timer = lb_timer;
        }

        public void setSGFManager(SGFManager manager)
        {
            fSGFManager = manager;
        }

        public void setVSServer(VSServer server)
        {
            fVSServer = server;
        }

        public void setPlayers(Player player1, Player player2)
        {
            fPlayers = new Player[2] {player1,player2};
            fIsUser = new bool[2];
            fIsPTP = new bool[2];
            // With a null first player, both flag arrays stay all false and no painter is linked.
            if (player1 == null) return;
            // GetType compares exact types, so a subclass of Player_User would not be treated as a
            // user.
            if (fPlayers[0].GetType() == typeof(Player_User))
            {
                fIsUser[0] = true;
                ((Player_User)fPlayers[0]).setPainter(fPainters[0]);
            }
            if (fPlayers[1].GetType() == typeof(Player_PTP))
            {
                fIsPTP[1] = true;
            }
        }

        public int executeGame(int playType, int replayTo)
        {
            fState = new State();
            fMaxChains = new int[2];

            bool isInReplay = false;
            // A positive replayTo starts in fast-forward, and the loop does not wait for keys
            // until that turn is reached.
            if (replayTo > 0)
                isInReplay = true;
            bool isChangedFromReplay = false;//途中から対戦に変わったときtrue

            int limitTime = Settings.LimitTime;

            int[] firstColors = null;
            if (playType == PLAYTYPE_SERVER)
            {
                NextGenerator.initRand();
                firstColors = NextGenerator.createFirstSet(6);
            }
            else if (playType == PLAYTYPE_REPLAY)
            {
                // The record is read per player: six colors are taken for player 0, and player 1's
                // six are read and discarded. Both boards therefore start from player 0's set, and
                // player 1's reader moves past its first six colors.
                firstColors = new int[6];
                for (int i = 0; i < 6; i++)
                {
                    firstColors[i] = fSGFManager.pickColors(0);
                    fSGFManager.pickColors(1);
                }
            }
            else if (fIsPTP[1])
            {
                // A failed connection or an empty first set stops the game before any state is
                // shown.
                if (!((Player_PTP)fPlayers[1]).connect()) return RESULT_STOPPED;
                firstColors = ((Player_PTP)fPlayers[1]).waitUntilGetFirstStones(SGFManager.safeName(fPlayers[0].getName()));
                if (firstColors.Length == 0) return RESULT_STOPPED;
                fOwnerForm.setOpponentName(((Player_PTP)fPlayers[1]).getOpponentName());
            }
            else
            {
                NextGenerator.initRand();
                firstColors = NextGenerator.createFirstSet(6);
            }

            fState.initialize(firstColors);

            Board[] boards = { fState.getBoard(0), fState.getBoard(1) };

            for (int i = 0; i < 2; i++)
            {
                fPainters[i].setBoard(fState.getBoard(i));
                fPainters[i].showNext();
                fPainters[i].showBoard();
            }

            // Only normal play calls newGame here; switching from replay to play calls it later in
            // the loop.
            if (playType == PLAYTYPE_NORMAL)
            {
                fPlayers[0].newGame(0);
                fPlayers[1].newGame(1);
            }

            if (playType != PLAYTYPE_REPLAY)
            {
                // The autosave folder is relative to the working directory, and CreateDirectory
                // does nothing if it already exists.
                System.IO.Directory.CreateDirectory("poje_autosave");
                DateTime dt = DateTime.Now;
                fSGFManager.setLimitTime(limitTime);
                fSGFManager.initialize(Settings.DrawTurn);

                if (playType == PLAYTYPE_NORMAL)
                {
                    fSGFManager.setPlayerNames(SGFManager.safeName(fPlayers[0].getName()), SGFManager.safeName(fPlayers[1].getName()));
                }
                else if (playType == PLAYTYPE_SERVER)
                {
                    String nameOfPlayer1 = fVSServer.askPlayerName(0);
                    Logger.log("Player1 : " + nameOfPlayer1);
                    String nameOfPlayer2 = fVSServer.askPlayerName(1);
                    Logger.log("Player2 : " + nameOfPlayer2);
                    fSGFManager.setPlayerNames(nameOfPlayer1,nameOfPlayer2);
                    fVSServer.sendOpponentName(0, nameOfPlayer2);
                    fVSServer.sendOpponentName(1, nameOfPlayer1);
                    fVSServer.sendRules(firstColors);
                }
                // The file name combines the current time stamp with both players' safe names.
                fSGFManager.setFileName(System.IO.Path.Combine("poje_autosave", dt.ToString("yyyyMMdd_HHmmss_") + SGFManager.safeName(fSGFManager.getPlayerName(0)) + "_" + SGFManager.safeName(fSGFManager.getPlayerName(1)) + ".sgf"));
            }

            if (replayTo == 0)
            {
                Logger.log("Game Start");
            }

            String[] stateOfPlayer = { "", "" };
            // Each pass is one turn, and the loop is left only by a return.
            while (true)
            {
                // Lets the form process input and repaint while this loop blocks the calling
                // thread.
                Application.DoEvents();
                for (int i = 0; i < 2; i++)
                {
                    stateOfPlayer[i] = "ready";
                    // A board that is mid-chain is not asked for a move this turn.
                    if (boards[i].getChainCount() > 0)
                        stateOfPlayer[i] = "chain";
                }

                fState.incTurn();
                fLb_Turn.Text = "Turn = " + fState.getTurn();

                // Past DrawTurn both sides end, which yields RESULT_DRAW below.
                if (fState.getTurn() > Settings.DrawTurn)
                {
                    stateOfPlayer[0] = "end";
                    stateOfPlayer[1] = "end";
                }
            
                for (int i = 0; i < 2; i++)
                {
                    // Jam falls only on boards not chaining, using the count the jam stock reports
                    // for the current turn.
                    if (boards[i].getChainCount() <= 0)
                    {
                        int dropCount = boards[i].getJamInfo().pickJamDropCount(fState.getTurn());
                        if (dropCount > 0)
                        {
                            boards[i].transit0_JamDrop(dropCount);
                            fPainters[i].showBoard();
                            Thread.Sleep(Settings.TOTALWAIT * Settings.SLEEPAFTER_JAM);
                        }
                    }
                }

                for (int i = 0; i < 2; i++)
                {
                    // A filled board with no chain running has lost.
                    if (boards[i].getChainCount() <= 0 && boards[i].isFilled())
                    {
                        stateOfPlayer[i] = "end";
                    }
                }

                if (fState.getTurn() > 1 && playType == PLAYTYPE_SERVER)
                {
                    fVSServer.clearNexts();
                }

                if (playType == PLAYTYPE_SERVER)
                {
                    fVSServer.askStatus(stateOfPlayer);
                }
                else if (fIsPTP[1])
                {
                    ((Player_PTP)fPlayers[1]).sendStatus(stateOfPlayer);
                }

                

                // Both sides ended gives a draw, and exactly one ended makes the other the winner.
                // For example, {"ready", "end"} gives RESULT_WIN1.
                if (stateOfPlayer[0].Equals("end") || stateOfPlayer[1].Equals("end"))
                {
                    int resultValue = RESULT_DRAW;
                    if (!stateOfPlayer[0].Equals("end"))
                        resultValue = RESULT_WIN1; //set to 1
                    if (!stateOfPlayer[1].Equals("end"))
                        resultValue = RESULT_WIN2; //set to 2

                    if (playType == PLAYTYPE_SERVER)
                    {
                        fVSServer.sendGameOver();
                    }

                    return endGame(playType, resultValue, isChangedFromReplay);
                }

                // Each player gets a one-element array through setParam and writes its choice into
                // slot 0, so this array is read after the player finishes.
                Action[][] actions = { new Action[1] { null }, new Action[1] { null } };

                List<Thread> threads = new List<Thread>();
                for (int i = 0; i < 2; i++)
                {
                    if (!stateOfPlayer[i].Equals("ready"))
                    {
                        actions[i][0] = null;
                        continue;
                    }
                    // Turn 1 uses the colors set by initialize; every later turn pushes two new
                    // colors per board.
                    if ( fState.getTurn() > 1 ) {
                        if (playType == PLAYTYPE_SERVER)
                        {
                            int[] nexts;
                            // While the state is synchronized, player 2 gets the two colors just
                            // pushed to player 1 in this same pass (i = 0 runs first), so both
                            // sequences stay equal.
                            if (i == 1 && fState.isNextSynchronized())
                            {
                                nexts = boards[0].getLastColors(2);
                            }
                            else
                            {
                                // New colors come from the board's last six colors.
                                nexts = NextGenerator.createNextSet(boards[i].getLastColors(6));
                            }

                            boards[i].pushNextColors(nexts);
                            fVSServer.prepareSendNexts(nexts);
                        }
                        else if (playType == PLAYTYPE_REPLAY)
                        {
                            int[] nexts = new int[2];
                            nexts[0] = fSGFManager.pickColors(i);
                            nexts[1] = fSGFManager.pickColors(i);
                            boards[i].pushNextColors(nexts);
                        }
                        else if (fIsPTP[1])
                        {
                            boards[i].pushNextColors(((Player_PTP)fPlayers[1]).waitUntilGetNexts());
                        }
                        else
                        {//2人とも操作可能で通常対戦
                            if (i == 1 && fState.isNextSynchronized())
                            {
                                boards[1].pushNextColors(boards[0].getLastColors(2));
                            }
                            else
                            {
                                boards[i].pushNextColors(NextGenerator.createNextSet(boards[i].getLastColors(6)));
                            }
                        }
                        fPainters[i].showNext();
                    }

                    // A default action built from the current pair is stored before anyone
                    // decides, so it stands if no player overwrites slot 0.
                    Action act = new Action(boards[i], boards[i].getNextColors()[0], boards[i].getNextColors()[1]);
                    boards[i].setShownAction(null);
                    fPainters[i].showAction(act);
                    actions[i][0] = act;
                    // Also refreshes the list that the illegal-move fallback
                    // getPossibleActions()[0] reads later.
                    boards[i].createPossibleActions();
                    //ここから先では、possibilityとlastColor/nextColorは参照してはならない。


                    if (playType == PLAYTYPE_NORMAL)
                    {
                        fPlayers[i].setParam(limitTime, actions[i]);
                        if (!fIsUser[i] && !fIsPTP[i])
                        {
                            // Every non-user, non-PTP player gets a fresh thread each turn,
                            // started later with a new State built from fState.
                            threads.Add(new Thread(fPlayers[i].makeAction));
                        }
                    }
                }

                if (fState.getTurn() > 1 && playType == PLAYTYPE_SERVER)
                {
                    fVSServer.sendNexts();
                }

                if (playType == PLAYTYPE_REPLAY)
                {
                    if (fOwnerForm.getPushedKey() == 10)
                    {
                        fOwnerForm.clearPushedKey();
                        isInReplay = false;
                    }
                    // Reaching the target turn ends fast-forward and restores the wait saved in
                    // TOTALWAITtemp, so animation runs at normal speed again.
                    if (fState.getTurn() == replayTo)
                    {
                        isInReplay = false;
                        Settings.TOTALWAIT = Settings.TOTALWAITtemp;
                        fPainters[0].refresh();
                        fPainters[1].refresh();
                    }

                    // Outside fast-forward this waits for keys. Depending on the key, it steps one
                    // turn, resumes fast-forward, goes back or jumps via RESULT_FASTREPLAY, or
                    // switches to normal play. Closing the form returns RESULT_STOPPED.
                    while (!isInReplay)
                    {
                        Thread.Sleep(50);
                        Application.DoEvents();
                        if (Signal.FormClosed)
                        {
                            return RESULT_STOPPED;
                        }
                        if (fOwnerForm.getPushedKey() == Action.STOP)
                            break;
                        if (fOwnerForm.getPushedKey() == 11)
                        {
                            fOwnerForm.clearPushedKey();
                            break;
                        }
                        if (fOwnerForm.getPushedKey() == 12)
                        {
                            fOwnerForm.clearPushedKey();
                            isInReplay = true;
                            break;
                        }
                        if (fOwnerForm.getPushedKey() == 15)
                        {
                            fOwnerForm.clearPushedKey();
                            if (fState.getTurn() != 1)
                            {
                                // Going back is done by setting the form's target one turn earlier
                                // and returning RESULT_FASTREPLAY, which endGame passes through
                                // without saving.
                                fOwnerForm.setReplayTo(fState.getTurn() - 1);
                                return endGame(playType, RESULT_FASTREPLAY, false);
                            }
                        }
                        if (fOwnerForm.getPushedKey() == 14)
                        {
                            fOwnerForm.clearPushedKey();
                            replayTo = fOwnerForm.getReplayTo();
                            // An earlier target returns for a rerun; a later one sets the wait to
                            // zero and fast-forwards; the same turn keeps waiting.
                            if (replayTo < fState.getTurn())
                            {
                                return endGame(playType, RESULT_FASTREPLAY, false);
                            }
                            else if (replayTo > fState.getTurn())
                            {
                                Settings.TOTALWAITtemp = Settings.TOTALWAIT;
                                Settings.TOTALWAIT = 0;
                                isInReplay = true;
                                break;
                            }
                        }
                        if (fOwnerForm.getPushedKey() == 13)
                        {
                            fOwnerForm.clearPushedKey();
                            if (fOwnerForm.isPlayer2isPTP())
                            {
                                MessageBox.Show("Network Opponentでの再開はできません");
                            }
                            else
                            {//リプレイ中に通常対戦へ
                                // Switching to play starts new games for both players, queues
                                // threads for non-user players, and reseeds NextGenerator because
                                // normal turns draw colors from it. isChangedFromReplay stops
                                // endGame from saving the record.
                                fOwnerForm.setSelectedPlayers();
                                for (int i = 0; i <= 1; i++)
                                {
                                    fPlayers[i].newGame(i);
                                    fPlayers[i].setParam(limitTime, actions[i]);
                                    if (!fIsUser[i])
                                    {
                                        threads.Add(new Thread(fPlayers[i].makeAction));
                                    }
                                }
                                isChangedFromReplay = true;
                                playType = PLAYTYPE_NORMAL;
                                fOwnerForm.enableReplayButtons(false);
                                fOwnerForm.enableComboBoxPlayerSelect(false);
                                NextGenerator.initRand();
                                break;
                            }
                        }
                    }
                }

                bool isNetworkGame = (playType == PLAYTYPE_NORMAL && fIsPTP[1]);
                // For a network game, STOP is acted on only when player 1 is ready; otherwise it
                // waits for a later turn.
                if (fOwnerForm.getPushedKey() == Action.STOP && (!isNetworkGame || stateOfPlayer[0].Equals("ready")))   // 通信対戦の連鎖中は次の手番で止める
                {
                    fOwnerForm.clearPushedKey();
                    Settings.repeatAIBattles = false;
                    if (isNetworkGame)
                    {   // サーバーに中止を伝え、相手の手を受け取ってから終わる
                        ((Player_PTP)fPlayers[1]).sendSpecialAction(Action.STOP);
                        ((Player_PTP)fPlayers[1]).waitUntilOpponentAction(actions[1][0]);
                    }
                    return endGame(playType, RESULT_STOPPED, isChangedFromReplay);
                }

                // 通常対戦はここからが本番
                if (playType == PLAYTYPE_NORMAL)
                {
                    // AI threads start only now, so they run in parallel with the user's blocking
                    // move below.
                    foreach (Thread t in threads)
                    {
                        t.Start(new State(fState));
                    }
                    if (fIsUser[0] && boards[0].getChainCount() == 0)
                    {
                        // The first turn passes 600 to the timer instead of limitTime.
                        if (fState.getTurn() == 1)
                            fOwnerForm.setTimerEnabled(true, 600);
                        else
                            fOwnerForm.setTimerEnabled(true, limitTime);
                        fPlayers[0].makeAction(new State(fState));
                        fOwnerForm.setTimerEnabled(false, 0);
                        if (Signal.FormClosed)
                        {
                            return RESULT_STOPPED;
                        }
                        // A user STOP or RESIGN is forwarded to a PTP opponent and ends player 1's
                        // side.
                        if (actions[0][0].getValue() == Action.STOP)
                        {
                            if (fIsPTP[1])
                            {
                                ((Player_PTP)fPlayers[1]).sendSpecialAction(Action.STOP);
                            }
                            stateOfPlayer[0] = "end";
                        }
                        if (actions[0][0].getValue() == Action.RESIGN)
                        {
                            if (fIsPTP[1])
                            {
                                ((Player_PTP)fPlayers[1]).sendSpecialAction(Action.RESIGN);
                            }
                            stateOfPlayer[0] = "end";
                        }
                    }
                    DateTime dtSt = DateTime.Now;
                    // Polls every 10 ms until all AI threads finish or limitTime seconds pass
                    // since dtSt. It then aborts any still running, and an aborted player's slot
                    // keeps its last value, initially the default action.
                    while (true)
                    {
                        Thread.Sleep(10);
                        Application.DoEvents();
                        if ( Signal.FormClosed ) {
                            return RESULT_STOPPED;
                        }
                        bool isAllFinished = true;
                        foreach (Thread t in threads)
                        {
                            if (t.IsAlive)
                                isAllFinished = false;
                        }
                        if (isAllFinished)
                            break;

                        DateTime dtNow = DateTime.Now;
                        TimeSpan ts = dtNow - dtSt;
                        if (ts.TotalSeconds > limitTime)
                        {//時間外
                            foreach (Thread t in threads)
                            {
                                if (t.IsAlive)
                                    t.Abort();
                            }
                            break;
                        }
                    }
                    if ( Signal.FormClosed ) {
                        return RESULT_STOPPED;
                    }
                    //時間切れ処理は、必要になるまでここではやらない。
                    if (fIsPTP[1])
                    {
                        // A move is sent only when player 1 is not chaining, and an illegal one is
                        // swapped for the first possible action first, so the opponent receives
                        // the move that will actually be applied.
                        if (boards[0].getChainCount() == 0) {
                            if ( actions[0][0].getValue() == Action.RESIGN && !fIsUser[0]){ //時間切れ
                                ((Player_PTP)fPlayers[1]).sendSpecialAction(Action.RESIGN);
                                stateOfPlayer[0] = "end";
                            }
                            else if (actions[0][0].getValue() >= 0) {  // 中止(-2)は送信済み
                                if (!actions[0][0].isLegal()) {
                                    actions[0][0] = boards[0].getPossibleActions()[0];
                                }
                                ((Player_PTP)fPlayers[1]).sendAction(actions[0][0]);
                            }
                        }

                        // Blocks until the remote player's action arrives.
                        actions[1][0] = ((Player_PTP)fPlayers[1]).waitUntilOpponentAction(actions[1][0]);
                        if ( actions[1][0] != null ) {
                            if ( actions[1][0].getValue() == Action.STOP ) 
                                stateOfPlayer[1] = "end";
                            if ( actions[1][0].getValue() == Action.RESIGN ) 
                                stateOfPlayer[1] = "end";
                        }
                    }
                    else
                    {
                        for (int i = 0; i < 2; i++)
                        {
                            // A RESIGN counts only from a board that is not chaining.
                            if (boards[i].getChainCount() == 0 && actions[i][0].getValue() == Action.RESIGN)
                            {
                                stateOfPlayer[i] = "end";
                            }
                        }

                    }
                }
                else if (playType == PLAYTYPE_REPLAY)
                {
                    for (int i = 0; i < 2; i++)
                    {
                        if (boards[i].getChainCount() == 0)
                        {
                            // An X of -1 ends the replay as stopped.
                            Point pt = fSGFManager.getActionAsPoint(fState.getTurn(),i);
                            if (pt.X == -1)
                            {
                                return endGame(playType, RESULT_STOPPED, false);
                            }
                            actions[i][0] = new Action(actions[i][0], pt.X, pt.Y);
                        }
                    }
                }
                else
                {
                    bool[] flagNeedActions = { true, true };
                    for (int i = 0; i < 2; i++)
                    {
                        if (!stateOfPlayer[i].Equals("ready"))
                            flagNeedActions[i] = false;
                    }
                    // Players flagged false are not asked, and their slots keep the null set
                    // earlier.
                    fVSServer.askActions(flagNeedActions, actions);
                    for (int i = 0; i < 2; i++)
                    {
                        if (boards[i].getChainCount() == 0)
                        {
                            if (actions[i][0].getValue() == Action.STOP)
                            {
                                stateOfPlayer[i] = "end";
                            }
                            if (actions[i][0].getValue() == Action.RESIGN)
                            {
                                stateOfPlayer[i] = "end";
                            }
                        }
                    }
                }

                if (stateOfPlayer[0].Equals("end") || stateOfPlayer[1].Equals("end"))
                {
                    int resultValue = RESULT_DRAW;
                    if (!stateOfPlayer[0].Equals("end"))
                        resultValue = RESULT_WIN1; //set to 1
                    if (!stateOfPlayer[1].Equals("end"))
                        resultValue = RESULT_WIN2; //set to 2

                    if (playType == PLAYTYPE_SERVER)
                    {
                        fVSServer.sendGameOver();
                    }

                    return endGame(playType, resultValue, isChangedFromReplay);
                }

                // Recording happens before the legality fallback below, so the record holds the
                // action as submitted.
                if ( playType != PLAYTYPE_REPLAY ){
                    boards[0].deleteCurrentColors();
                    boards[1].deleteCurrentColors();
                    fSGFManager.setActions(fState.getTurn(), actions[0][0], actions[1][0]);
                }

                // 行動を確定する
                for (int i = 0; i < 2; i++)
                {
                    if (boards[i].getChainCount() <= 0)
                    {
                        // An illegal action is replaced by the first possible action.
                        if (!actions[i][0].isLegal())
                        {
                            actions[i][0] = boards[i].getPossibleActions()[0];
                        }
                        fPainters[i].showAction(actions[i][0]);
                    }
                }

                if ( playType == PLAYTYPE_REPLAY && isInReplay) {
                    // While stepping in replay, the wait is cut into 50 ms slices with DoEvents,
                    // so some keys can end it early; a TOTALWAIT of 0 skips it entirely.
                    int sleepRest = Settings.TOTALWAIT * Settings.SLEEPAFTER_DRAWACTION + Settings.REPLAYWAIT;
                    if ( Settings.TOTALWAIT == 0 ) 
                        sleepRest = 0;
                    while (sleepRest > 0)
                    {
                        if (sleepRest > 50)
                        {
                            Thread.Sleep(50);
                            sleepRest -= 50;
                        }
                        else
                        {
                            Thread.Sleep(sleepRest);
                            sleepRest = 0;
                        }
                        Application.DoEvents();
                        if (fOwnerForm.getPushedKey() == 10 || fOwnerForm.getPushedKey() == Action.STOP)
                            sleepRest = 0;
                    }
                }
                else
                {
                    Thread.Sleep(Settings.TOTALWAIT * Settings.SLEEPAFTER_DRAWACTION);
                }

                for (int i = 0; i < 2; i++)
                {
                    List<Point> seeds;
                    if (boards[i].getChainCount() == 0)
                    {
                        // A board not chaining drops the player's pair, while a chaining board
                        // drops its remaining stones. Both paths return seed points that determine
                        // which vanish points are checked.
                        seeds = boards[i].transit1_ActionDrop(actions[i][0]);
                        fPainters[i].drawDrop(actions[i][0]);
                    }
                    else
                    {
                        seeds = boards[i].transit1_ChainDrop();
                        fPainters[i].showBoard();
                    }
                    boards[i].transit2_calcVanishPoints(seeds);
                }
                Thread.Sleep(Settings.TOTALWAIT * Settings.SLEEPAFTER_DROP);

                for (int i = 0; i < 2; i++)
                {
                    int currentChain = boards[i].getChainCount();
                    int n = boards[i].getVanishColorStonesCount();
                    // When nothing vanishes and a chain was running, the chain ends. The
                    // opponent's jam turn is then set to two turns ahead, and the player's longest
                    // chain is updated.
                    if (n == 0)
                    {
                        if (currentChain > 0)
                        {
                            boards[i].setChainCount(0);
                            boards[1 - i].getJamInfo().setJamTurn(fState.getTurn() + 2);
                            if (currentChain > 7)
                            {
                                Logger.log("Player " + (i + 1) + " : " + currentChain + "chains");
                            }
                            if (fMaxChains[i] < currentChain)
                            {
                                fMaxChains[i] = currentChain;
                            }
                        }
                    }
                    else
                    {
                        // asynchronize is called on any vanish, and isNextSynchronized above
                        // decides whether player 2 mirrors player 1's colors.
                        fState.asynchronize();
                        boards[i].setChainCount(currentChain + 1);
                        // Jam gained depends on the new chain count and the number of vanished
                        // stones. deleteJam on the player's own stock returns countTobeSent, which
                        // goes to the opponent.
                        int totalCount = JamInfo.getGainJamCount(currentChain + 1, n);
                        int countTobeSent = boards[i].getJamInfo().deleteJam(totalCount);
                        boards[1 - i].getJamInfo().addJam(countTobeSent);
                    }
                }

                for (int i = 0; i < 2; i++)
                {
                    fPainters[i].showJamsStock();
                }

                // Vanish animation and the transit3 removal run only when at least one board
                // vanished something.
                if (boards[0].getVanishColorStonesCount() + boards[1].getVanishColorStonesCount() > 0)
                {
                    for (int i = 0; i < 2; i++)
                    {
                        fPainters[i].drawVanish_showChain(boards[i].getChainCount());
                    }
                    Thread.Sleep(Settings.TOTALWAIT * Settings.SLEEPAFTER_SHOWCHAIN);
                    for (int i = 0; i < 2; i++)
                    {
                        fPainters[i].drawVanish_delete();
                    }
                    Thread.Sleep(Settings.TOTALWAIT * Settings.SLEEPAFTER_VANISH);
                    for (int i = 0; i < 2; i++)
                    {
                        boards[i].transit3_Vanish();
                    }
                }
            }
        }

        /// <summary>
        /// RESULT_FASTREPLAY returns untouched. Replay, or a game switched from replay, only logs
        /// "Replay End". Otherwise the record is finalised and saved, then the server connections
        /// are closed, or both players get endGame and a PTP opponent is waited on until closed.
        /// </summary>
        private int endGame(int playType, int resultValue, bool isChangedFromReplay)
        {

            if (resultValue == RESULT_FASTREPLAY)
            {
                return resultValue;
            }

            if (playType == PLAYTYPE_REPLAY || isChangedFromReplay)
            {
                Logger.log("Replay End");
                return resultValue;
            }

            Logger.log(RESULTSTRING[resultValue]);
            fSGFManager.endGame(fState.getTurn(), fState.getBoard(0).getNextColors(), fState.getBoard(1).getNextColors(),resultValue);
            fSGFManager.saveToFile();

            if (playType == PLAYTYPE_SERVER)
            {
                fVSServer.closeConnection();
                Logger.log("I closed all connections");
            }
            else
            {
                fPlayers[0].endGame(resultValue);
                fPlayers[1].endGame(resultValue);
                if (fIsPTP[1])
                {
                    ((Player_PTP)fPlayers[1]).waitGameOver();
                    Logger.log("GameOver called");
                    ((Player_PTP)fPlayers[1]).waitForBeingClosed();
                }
            }

            return resultValue;
        }

        /// <summary>
        /// Valid after executeGame has run; playerIdx is 0 or 1.
        /// </summary>
        public int getMaxChain(int playerIdx)
        {
            
            return fMaxChains[playerIdx];
        }

    }




}
