/*
 * Holds both players' boards, the turn counter, and a flag that initialize sets when both boards
 * receive the same next colors and asynchronize clears. initialize also resets the turn to 0. The
 * copy constructor copies the counter and flag and builds new Board objects from the source's
 * boards.
 */
namespace PojeClient
{
    class State
    {
        private int fTurn;

        private bool fNextsSynchronized;

        private Board[] fBoards;

        public State()
        {
            fBoards = new Board[2];
            fBoards[0] = new Board();
            fBoards[1] = new Board();
        }

        public State(State src)
        {
            fTurn = src.getTurn();
            fNextsSynchronized = src.isNextSynchronized();
            fBoards = new Board[] { new Board(src.getBoard(0)), new Board(src.getBoard(1)) };
        }

        public void initialize(int[] nextColors)
        {
            fTurn = 0;
            fNextsSynchronized = true;
            fBoards[0].initialize(nextColors);
            fBoards[1].initialize(nextColors);
        }

        public Board getBoard(int idx)
        {
            return fBoards[idx];
        }

        public bool isNextSynchronized()
        {
            return fNextsSynchronized;
        }

        public void asynchronize()
        {
            fNextsSynchronized = false;
        }

        public void incTurn()
        {
            fTurn++;
        }

        public int getTurn()
        {
            return fTurn;
        }
    }
}
