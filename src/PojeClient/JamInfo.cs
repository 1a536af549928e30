/*
 * Holds pending jam as parallel lists of chunk counts and drop turns, kept in the order added.
 * Chunks from an opponent's unfinished chain carry NO_TURN until setJamTurn fixes them. deleteJam
 * offsets from the front, and pickJamDropCount removes the chunks that are due. The copy
 * constructor duplicates both lists, so changing a copy leaves the source intact.
 */
using System.Collections.Generic;

namespace PojeClient
{
	/// <summary>
	/// お邪魔のストック。落ちるターンごとの塊（数と落ちるターン）で持ちます。
	/// </summary>
	class JamInfo
	{
		/// <summary>
		/// Since every comparison is &lt;= turn, a chunk with this value is never counted or picked
		/// for any turn below int.MaxValue.
		/// </summary>
		const int NO_TURN = int.MaxValue;	// 相手の連鎖中で、落ちるターンがまだ決まっていない

		List<int> fCounts;	// 塊ごとの数（落ちる順）
		List<int> fTurns;	// 塊ごとの落ちるターン
		int fFallIndex;		// 次のお邪魔が落ちる列

		public JamInfo()
		{
			fCounts = new List<int>();
			fTurns = new List<int>();
			fFallIndex = 1;
		}

		public JamInfo(JamInfo src)
		{
			fCounts = new List<int>(src.fCounts);
			fTurns = new List<int>(src.fTurns);
			fFallIndex = src.fFallIndex;
		}

		/// <summary>
		/// Zero or negative counts are ignored, so no chunk is ever empty.
		/// </summary>
		public void addJam(int count)
		{
			if(count <= 0) return;
			fCounts.Add(count);
			fTurns.Add(NO_TURN);
		}

		/// <summary>
		/// 連鎖が終わったとき、ターンの決まっていない塊を turn に落ちるようにします。
		/// </summary>
		public void setJamTurn(int turn)
		{
			for(int i = 0; i < fTurns.Count; i++){
				if(fTurns[i] == NO_TURN) fTurns[i] = turn;
			}
		}

		/// <summary>
		/// 自分の連鎖で早く落ちる塊から相殺し、相殺しきれなかった残りを返します。
		/// </summary>
		public int deleteJam(int count)
		{
			// Chunks [3,5] with count 4: the 3 is removed, then 5 becomes 4 and 0 is returned.
			// With count 10, both go and 2 is returned.
			while(count > 0 && fCounts.Count > 0){
				if(fCounts[0] > count){
					fCounts[0] -= count;
					return 0;
				}
				count -= fCounts[0];
				fCounts.RemoveAt(0);
				fTurns.RemoveAt(0);
			}
			return count;
		}

		/// <summary>
		/// turn までに落ちる分を取り出して、その数を返します。
		/// </summary>
		public int pickJamDropCount(int turn)
		{
			int result = getCountTill(turn);
			// Walking backwards keeps RemoveAt from shifting indices not yet visited.
			for(int i = fTurns.Count - 1; i >= 0; i--){
				if(fTurns[i] <= turn){
					fCounts.RemoveAt(i);
					fTurns.RemoveAt(i);
				}
			}
			return result;
		}

		public int getCountTill(int turn)
		{
			int result = 0;
			for(int i = 0; i < fTurns.Count; i++){
				if(fTurns[i] <= turn) result += fCounts[i];
			}
			return result;
		}

		public int getTotalCount()
		{
			int result = 0;
			foreach(int c in fCounts) result += c;
			return result;
		}

		public int getFallIndex()
		{
			return fFallIndex;
		}

		public void setFallIndex(int index)
		{
			fFallIndex = index;
		}

		/// <summary>
		/// 連鎖の chain 段目で vanishCount 個の色の石が消えたときに作られるお邪魔の数です。
		/// </summary>
		public static int getGainJamCount(int chain, int vanishCount)
		{
			// The chain and the extra-stone count are each clamped to their table's last entry;
			// exactly NumVanish stones gives an addition index of 0.
			int c = chain;
			if(c >= Settings.JamCountByChain.Length) c = Settings.JamCountByChain.Length - 1;
			int a = vanishCount - Settings.NumVanish;
			if(a >= Settings.JamCountByAddition.Length) a = Settings.JamCountByAddition.Length - 1;
			return Settings.JamCountByChain[c] + Settings.JamCountByAddition[a];
		}
	}
}
