namespace PojeClient
{
    /// <summary>
    /// プレイヤー（ユーザー、AI、ネットワーク対戦相手）の共通インターフェースです。
    /// </summary>
    interface Player
    {
        /// <summary>
        /// Shown in the player combo boxes and name labels.
        /// </summary>
        string getName();

        void newGame(int yourIndex);

        void endGame(int result);

        /// <summary>
        /// 制限時間と、答え（手）を書き込む場所を受け取ります。
        /// </summary>
        void setParam(int timeLimit, Action[] answerBox);

        /// <summary>
        /// currentState (State のコピー) から手を考えて answerBox[0] に書き込みます。
        /// </summary>
        void makeAction(object currentState);
    }
}
