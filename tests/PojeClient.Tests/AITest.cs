/*
 * xUnit tests that run AI players the way the game does: each gets a copied State on its own
 * thread and must answer within 60 s. An answer counts as legal when its column and rotation match
 * one of board.createPossibleActions. Boards are filled with stack, which drops one stone at a
 * time into a column.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Xunit;

namespace PojeClient.Tests
{
    public class AITest
    {
        // 列 x に色を下から1つずつ積む
        static void stack(Board board, int x, params int[] colors)
        {
            foreach (int c in colors)
                board.transit1_ActionDrop(new Action(x, 1, board, c, 0));
        }

        // GameManager と同じように State のコピーを渡して別スレッドで考えさせる
        static Action ask(Player player, State state, int index)
        {
            // The box starts null, so a player that never writes returns null, which isPossible
            // treats as illegal.
            Action[] box = { null };
            player.newGame(index);
            player.setParam(10, box);
            Thread th = new Thread(player.makeAction);
            th.Start(new State(state));
            // The 60000 ms join fails the test rather than letting a stuck player hang it.
            Assert.True(th.Join(60000), player.getName() + " did not answer");
            return box[0];
        }

        static bool isPossible(Board board, Action a)
        {
            foreach (Action p in board.createPossibleActions())
                if (a != null && p.getX() == a.getX() && p.getR() == a.getR()) return true;
            return false;
        }

        [Fact]
        public void everyAIAnswersALegalMoveInMidGame()
        {
            State state = new State();
            state.initialize(new int[] { 1, 2, 3, 4, 2, 1 });
            // The fixed seed keeps the fill reproducible: four stones per column on both boards,
            // then 8 jam on board 0 and ten turns advanced.
            Random rand = new Random(5);
            for (int i = 0; i < 2; i++)
            {
                Board b = state.getBoard(i);
                for (int x = 1; x <= Settings.BoardWidth; x++)
                    for (int n = 0; n < 4; n++)
                        stack(b, x, rand.Next(4) + 1);
            }
            state.getBoard(0).getJamInfo().addJam(8);
            for (int t = 0; t < 10; t++) state.incTurn();

            Player[] players = { new AI_SmartReaction(), new AI_NoAttack(), new AI_Random(), new AI_ChargeAndFire(),
                new AI_ChargeAndFire2(), new AI_ChargeAndFire3(), new AI_ChargeAndFire4(), new AI_template() };
            foreach (Player p in players)
            {
                Assert.True(isPossible(state.getBoard(0), ask(p, state, 0)), p.getName() + " answered an illegal move");
            }
        }
    
        [Fact]
        public void chargeAndFire2FiresAReadyChainUnderJamAndChargesOtherwise()
        {
            // 赤(1)を列3に落とすと赤4つが消え、列2の緑(3)が落ちて緑4つが消える 2連鎖
            State state = new State();
            state.initialize(new int[] { 1, 4, 2, 4, 2, 4 });
            Board board = state.getBoard(0);
            stack(board, 1, 3, 3, 3);
            stack(board, 2, 1, 1, 1, 3);

            // With no pending jam, the test expects a move that clears nothing.
            Action charge = ask(new AI_ChargeAndFire2(), state, 0);
            Assert.True(isPossible(board, charge));
            Assert.False(AITools.calcTotalGain(board, charge, false).IsVanish);

            // Six jam makes getTotalCount exceed 5, which cuts AI_ChargeAndFire2's threshold to 6.
            // Its turn setting does not matter, since the AI reads only the total. The test then
            // expects the 2-chain.
            board.getJamInfo().addJam(6);
            board.getJamInfo().setJamTurn(3);
            Action fire = ask(new AI_ChargeAndFire2(), state, 0);
            AITool_Result result = AITools.calcTotalGain(board, fire, false);
            Assert.Equal(2, result.Chain);
        }

        [Fact]
        public void evalBoardMarksEveryColumnDownForItsHeight()
        {
            // 左端の列と右端の列に同じ石を積んだ盤面は同じ評価になる
            Board left = new Board();
            Board right = new Board();
            left.initialize(new int[] { 1, 2, 3, 4, 1, 2 });
            right.initialize(new int[] { 1, 2, 3, 4, 1, 2 });
            stack(left, 1, 1, 2, 3);
            stack(right, Settings.BoardWidth, 1, 2, 3);
            // Identical stacks in the leftmost and rightmost columns must give equal evaluations.
            Assert.Equal(AITools.evalBoard(left), AITools.evalBoard(right));
        }
    }
}
