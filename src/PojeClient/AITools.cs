/*
 * Static helpers that simulate and score moves for AI players on a Board. calcTotalGainWithNexts
 * drives a Board through its transit1, transit2 and transit3 steps in that order until nothing
 * more vanishes. calcBestAttackAction calls it through calcTotalGain to search ahead recursively,
 * keeping the move with the highest Gain. calcOpponentsAttack runs the same chain loop on a copy
 * of another board to project incoming jam into a JamInfo. evalBoard, calcConnectCount and
 * getRestCount are independent heuristics that only read the board.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace PojeClient
{
	/// <summary>
	/// AI作成用便利メソッド集
	/// </summary>
	class AITools
	{
		/// <summary>
		/// board に action を落とし、連鎖が終わるまで計算した後、次の2ブロックを積んだ盤面と結果を返します。
		/// </summary>
		/// <param name="board">ブロック落下前の盤面</param>
		/// <param name="action">落とす手</param>
		/// <param name="updateSrcBoard">boardを更新する場合はtrue</param>
		/// <param name="col1">次のブロック1</param>
		/// <param name="col2">次のブロック2</param>
		/// <returns></returns>
		public static AITool_Result calcTotalGainWithNexts(Board board, Action action, bool updateSrcBoard, int col1, int col2)
		{
			// Copying lets the search try many actions from one board; with updateSrcBoard true
			// the caller's board itself is advanced.
			if (!updateSrcBoard) {
				board = new Board(board);
			}
			// 最初に落とす
			List<Point> droppedPoints = board.transit1_ActionDrop(action);
			// 消えなかったらここで終わり
			int vanishBlockCount = board.transit2_calcVanishPoints(droppedPoints);
			// A move that clears nothing still gets the two next colors pushed, so NextBoard is
			// ready for the following turn either way.
			if (vanishBlockCount == 0) {
				board.pushNextColors(new int[] { col1, col2 });
				return new AITool_Result(false, 0, 0, 0, action, board);
			}
			int chain = 0;
			int gain = 0;
			int jamVanishCount = 0;
			while (true) {
				chain++;
				// Adds to JamVanishCount how many vanish points exceed the count returned by
				// transit2_calcVanishPoints for this step.
				jamVanishCount += board.getVanishPoints().Count - vanishBlockCount;
				// Gain accumulates per chain step; a two-step chain adds getGainJamCount(1, n1)
				// and then getGainJamCount(2, n2).
				gain += JamInfo.getGainJamCount(chain, vanishBlockCount);
				// Each step removes the marked blocks, lets the rest fall and checks only the
				// fallen points for new groups; the loop ends on the first step that finds zero.
				board.transit3_Vanish();
				droppedPoints = board.transit1_ChainDrop();
				vanishBlockCount = board.transit2_calcVanishPoints(droppedPoints);
				if (vanishBlockCount == 0)
					break;
			}
			//次のactionをセットしていると仮定して
			//次のfield盤面も更新
			board.pushNextColors(new int[] { col1, col2 });
			return new AITool_Result(true, gain, chain, jamVanishCount, action, board);
		}
		public static AITool_Result calcTotalGain(Board board, Action action, bool updateSrcBoard)
		{
			// Passes 0 for both next colors, so NextBoard receives zeros where
			// calcTotalGainWithNexts would push real colors.
			return calcTotalGainWithNexts(board, action, updateSrcBoard, 0, 0);
		}
		/// <summary>
		/// 連鎖数も見て攻撃力最大の手を見つけます。
		/// </summary>
		/// <param name="board">現在の盤面</param>
		/// <param name="actions">手の候補</param>
		/// <param name="restTurn">先読みするターン数</param>
		/// <returns></returns>
		public static AITool_Result calcBestAttackAction(Board board, List<Action> actions, int restTurn)
		{
			// Stays null if actions is empty, and that null is returned.
			AITool_Result bestResult = null;

			// At the last look-ahead turn each action is scored by its own gain; only a strictly
			// greater Gain replaces the best, so ties keep the earliest action.
			if (restTurn == 1) {
				//次のターンで自分が打った時の攻撃力
				foreach (Action a in actions) {
					AITool_Result result = calcTotalGain(board, a, false);
					if (bestResult == null) {
						bestResult = result;
					} else {
						if (result.Gain > bestResult.Gain) {
							bestResult = result;
						}
					}
				}
			} else {
				foreach (Action a in actions) {
					AITool_Result result = calcTotalGain(board, a, false);
					//消えず、次に打てる手がある時はさらに先を読む
					if (!result.IsVanish && result.NextBoard.createPossibleActions().Count != 0) {
						result = calcBestAttackAction(result.NextBoard, result.NextBoard.getPossibleActions(), restTurn - 1);
						// The deeper result carries the later move, so it is relabelled with the
						// first-turn action that leads to it, which is what the caller plays.
						result.Action = a;
					}
					if (bestResult == null) {
						bestResult = result;
					} else {
						//そこから打つ手の中で最もgainが大きい手を選択
						if (result.Gain > bestResult.Gain) {
							bestResult = result;
						}
					}
				}
			}
			return bestResult;
		}
		/// <summary>
		/// 相手に落とせる最大のジャム量と落ちるまでの時間を算出します。
		/// </summary>
		public static JamInfo calcOpponentsAttack(Board srcBoard, JamInfo srcJam, int turn)
		{
			// With no chain in progress the caller's own JamInfo object is returned, not a copy.
			int chainCount = srcBoard.getChainCount();
			if (chainCount == 0)
				return srcJam;
			JamInfo result = new JamInfo(srcJam);
			Board cBoard = new Board(srcBoard);
			//相手が落とせる連鎖数と落ちるターン数を算出、
			while (true) {
				// Each pass drops, counts and vanishes like calcTotalGainWithNexts, numbering
				// chain steps on from getChainCount and advancing turn once per vanish.
				List<Point> droppedPoints = cBoard.transit1_ChainDrop();
				int vanishBlockCount = cBoard.transit2_calcVanishPoints(droppedPoints);
				if (vanishBlockCount == 0) {
					// For example, turn 5 with two more vanishing steps ends at turn 7, so the jam
					// turn is set to 9.
					result.setJamTurn(turn + 2);
					break;
				}
				chainCount++;
				result.addJam(JamInfo.getGainJamCount(chainCount, vanishBlockCount));
				cBoard.transit3_Vanish();
				turn++;
			}
			return result;
		}
		/// <summary>
		/// action で落とすブロックが、現在の盤面の同色ブロックといくつ隣接するかを返します。
		/// </summary>
		/// <param name="srcBoard">現在の盤面</param>
		/// <param name="action">落とす手</param>
		/// <returns></returns>
		public static int calcConnectCount(Board srcBoard, Action action)
		{
			int result = 0;
			Point[] ps = action.getDropPoints();
			for (int i = 0; i < 2; i++) {
				// Only drop points within the board height are checked; the four RotateX/RotateY
				// offsets are the orthogonal neighbours, so a neighbour touching both blocks is
				// counted twice.
				if (ps[i].Y <= Settings.BoardHeight) {
					for (int j = 0; j < 4; j++) {
						if (srcBoard.getStone(ps[i].X + Settings.RotateX[j], ps[i].Y + Settings.RotateY[j]) == action.getColor(i)) {
							result++;
						}
					}
				}
			}
			return result;
		}
		/// <summary>
		/// 盤面状態を評価します。大雑把な評価です。
		/// </summary>
		/// <param name="srcBoard"></param>
		/// <returns></returns>
		public static int evalBoard(Board srcBoard)
		{
			int result = 0;

			for (int y = 1; y <= Settings.BoardHeight; y++) {
				for (int x = 1; x <= Settings.BoardWidth; x++) {
					int stone = srcBoard.getStone(x, y);
					if (stone <= 0)
						continue;

					//自分の周りにあるブロックの評価 同色が近いと加点
					for (int i = 0; i < 4; i++) {
						// Each same-colour neighbour adds 5, and that neighbour scores it back, so
						// one adjacent pair nets 10.
						if (srcBoard.getStone(x + Settings.RotateX[i], y + Settings.RotateY[i]) == stone) {
							result += 5;
						}
					}
					//横に挟まれている状態は減点
					if (srcBoard.getStone(x - 1, y) == stone && srcBoard.getStone(x + 1, y) == stone) {
						result -= 4;
					}
					//縦に挟まれている状態は減点
					if (srcBoard.getStone(x, y + 1) == stone && srcBoard.getStone(x, y - 1) == stone) {
						result -= 4;
					}

					//連結させて欲しいので直下に同色なしで、斜め上に同色がある場合
					if (y < 8) {
						// Adds 12 when the same colour sits diagonally above-left while neither
						// the left cell nor the cell above matches, so the two could still be
						// linked.
						if (srcBoard.getStone(x - 1, y + 1) == stone && srcBoard.getStone(x - 1, y) != stone && srcBoard.getStone(x, y + 1) != stone) {
							result += 12;
						}
						//反対側の斜め上も同様
						if (srcBoard.getStone(x + 1, y + 1) == stone && srcBoard.getStone(x + 1, y) != stone && srcBoard.getStone(x, y + 1) != stone) {
							result += 12;
						}
						//欠けで挟めないかもと思っての評価
						if (srcBoard.getStone(x, y + 2) == stone) {
							if (
								(srcBoard.getStone(x + 1, y + 1) > 0 && (srcBoard.getStone(x - 1, y + 1) == stone || srcBoard.getStone(x - 1, y + 1) == 0)) ||
								(srcBoard.getStone(x - 1, y + 1) > 0 && (srcBoard.getStone(x + 1, y + 1) == stone || srcBoard.getStone(x + 1, y + 1) == 0))
							) {
								result += 10;
							}
						}
					}

				}
			}

			//隣り合う列の高さの差で減点。

			for (int x = 1; x < Settings.BoardWidth; x++) {
				// Squared difference of neighbouring column heights; heights 3 and 5 cost 4.
				result -= (srcBoard.getHeight(x) - srcBoard.getHeight(x + 1)) * (srcBoard.getHeight(x) - srcBoard.getHeight(x + 1));
			}

			//各列の高さに応じて減点。

			for (int x = 1; x <= Settings.BoardWidth; x++) {
				// Integer division: a column of height 6 costs (10*10)/10 = 10, an empty column
				// 16/10 = 1.
				result -= (srcBoard.getHeight(x) + 4) * (srcBoard.getHeight(x) + 4) / 10;
			}

			return result;
		}
		/// <summary>
		/// 各列の (BoardHeight - 高さ) の合計を返します。
		/// </summary>
		/// <param name="board">現在の盤面</param>
		/// <returns>合計値</returns>
		public static int getRestCount(Board board)
		{
			int result = 0;
			for (int i = 1; i <= Settings.BoardWidth; ++i) {
				// On an empty 6-wide, 13-high board this sums to 78.
				result += Settings.BoardHeight - board.getHeight(i);
			}
			return result;
		}
	}

}
