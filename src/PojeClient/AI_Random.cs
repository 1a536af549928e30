/*
 * A Player with no strategy: newGame seeds its generator and records which board is its own,
 * setParam supplies the answer array, and makeAction writes one uniformly chosen legal action into
 * its first slot.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PojeClient
{
	/// <summary>
	/// ランダムで打つAI
	/// </summary>
	class AI_Random : Player
	{
		private int fMyIndex, fTimeLimit;
		private Action[] fAnswerBox;
		private Random fRand;
        public string getName()
        {
            return "AI_Random";
        }
        public void newGame(int yourIndex)
		{
			// The seed adds the player index to a value from a fresh Random, so two players still
			// differ if those values coincide.
			fRand = new Random(yourIndex + (new Random()).Next());
			fMyIndex = yourIndex;
		}
		public void endGame(int result) { ;}
		public void setParam(int timeLimit, Action[] answerBox)
		{
			fTimeLimit = timeLimit;
			fAnswerBox = answerBox;
		}
		public void makeAction(object currentState)
		{
			State state = (State)currentState;
			Board myBoard = state.getBoard(fMyIndex);
			List<Action> actions = myBoard.createPossibleActions();
			// リストからランダムに落とす！
			fAnswerBox[0] = actions[fRand.Next(actions.Count)];
		}
	}
}
