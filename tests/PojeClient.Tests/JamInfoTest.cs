/*
 * Checks the jam bookkeeping: what a chain step earns, how a player's own chain cancels stock
 * already announced, and when stock added during a chain becomes due. The last test runs a Board
 * through the turn loop so the picked count lands on the columns.
 */
using Xunit;

namespace PojeClient.Tests
{
    public class JamInfoTest
    {
        [Fact]
        public void chainStepGainComesFromBothTablesHeldToTheirEnds()
        {
            Assert.Equal(0, JamInfo.getGainJamCount(1, 4));
            Assert.Equal(6, JamInfo.getGainJamCount(2, 4));
            // Each expected value is the sum of two table parts, here 18 and 2; 1140 + 20 is what
            // the method is expected to give at the far end of both tables.
            Assert.Equal(18 + 2, JamInfo.getGainJamCount(3, 6));
            Assert.Equal(1140 + 20, JamInfo.getGainJamCount(40, 60));
        }

        [Fact]
        public void ownChainOffsetsTheSoonestPortionFirstAndReturnsTheRest()
        {
            JamInfo jam = new JamInfo();
            jam.addJam(5);
            jam.setJamTurn(4);
            jam.addJam(7);
            jam.setJamTurn(6);
            // Offsetting 8 against 5 due on turn 4 and 7 due on turn 6 clears the turn-4 portion
            // and takes 3 from the turn-6 one, so nothing is returned and 4 remain.
            Assert.Equal(0, jam.deleteJam(8));
            Assert.Equal(0, jam.getCountTill(5));
            Assert.Equal(4, jam.getTotalCount());
            // Only 4 remain to cancel, so 6 of the 10 come back.
            Assert.Equal(6, jam.deleteJam(10));
            Assert.Equal(0, jam.getTotalCount());
        }

        [Fact]
        public void jamAddedDuringAChainFallsOnlyOnTheTurnSetWhenItEnds()
        {
            JamInfo jam = new JamInfo();
            jam.addJam(6);
            // Jams added before any turn is set count in the total but are due on no turn.
            Assert.Equal(0, jam.getCountTill(100));
            Assert.Equal(0, jam.pickJamDropCount(100));
            Assert.Equal(6, jam.getTotalCount());

            jam.setJamTurn(7);
            JamInfo copy = new JamInfo(jam);
            Assert.Equal(0, jam.pickJamDropCount(6));
            Assert.Equal(6, jam.pickJamDropCount(7));
            Assert.Equal(0, jam.getTotalCount());
            // The copy is made after the turn is set, so it still holds the 6 after the original
            // hands them out.
            Assert.Equal(6, copy.getCountTill(7));      // コピーは元と別物
        }

        [Fact]
        public void boardGetsTheJamOnTheScheduledTurnOnePerColumnFromTheFallIndex()
        {
            // GameManager の順：連鎖中に addJam、連鎖が終わったら setJamTurn(turn + 2)、毎ターン pickJamDropCount
            Board board = new Board();
            board.initialize(new int[] { 1, 2, 3, 4, 1, 2 });
            board.getJamInfo().addJam(8);
            board.getJamInfo().setJamTurn(3 + 2);
            for (int turn = 4; turn <= 5; turn++)
            {
                int count = board.getJamInfo().pickJamDropCount(turn);
                if (count > 0) board.transit0_JamDrop(count);
                Assert.Equal(turn == 5 ? 2 : 0, board.getHeight(1));
            }
            // With 8 jams, row 1 fills across the board and columns 1 and 2 take the other two, so
            // the fall index is expected to move on to 3.
            for (int x = 1; x <= Settings.BoardWidth; x++)
            {
                Assert.Equal(Board.JAMSTONE, board.getStone(x, 1));
                Assert.Equal(x <= 2 ? Board.JAMSTONE : 0, board.getStone(x, 2));
            }
            Assert.Equal(3, board.getJamInfo().getFallIndex());
        }
    }
}
