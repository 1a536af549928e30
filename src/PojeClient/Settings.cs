/*
 * Game constants and shared settings, mostly mutable statics read across the client. BoardWidth
 * and BoardHeight can be overwritten by SGFManager.loadFromFile, the log flags gate Logger.netlog
 * and Logger.ailog, and NumColor and NumVanish are written into saved records.
 */
namespace PojeClient
{
    class Settings
    {
        public const int NumColor = 4;
        public const int NumVanish = 4;
        public const int NextOpenTurns = 3;
        public const int LimitTurnOfColorAbsent = 3;
        /// <summary>
        /// Also sets the minimum move array size in SGFManager.loadFromFile.
        /// </summary>
        public const int DrawTurn = 300;

        /// <summary>
        /// Mutable so a loaded record can resize the board; evalBoard, calcConnectCount and
        /// getRestCount read the current values.
        /// </summary>
        public static int BoardWidth = 6;
        public static int BoardHeight = 13;
        /// <summary>
        /// 連鎖ボーナスによるお邪魔のキャラクタ数です。
        /// </summary>
        public static readonly int[] JamCountByChain = {
        /* 1 */	0, 0, 6, 18, 36, 60, 90, 126, 168, 216, 270, 330,
        /* 2 */	396, 468, 546, 630, 720, 816, 918, 1026, 1140
        };
        /// <summary>
        /// 連鎖による加算によるお邪魔のキャラクタ数です。
        /// </summary>
        public static readonly int[] JamCountByAddition = {
        /* 1 */	0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11,
        /* 2 */	12, 13, 14, 15, 16, 17, 18, 19, 20
        };
        public static int LimitTime = 10;

        public static int ConnectionPort = 9999;
        public static string ConnectionIP = "203.0.113.80";

        /// <summary>
        /// The same index runs across all three arrays: 0 is (1,0) R, 1 is (0,1) U, 2 is (-1,0) L
        /// and 3 is (0,-1) D. SGFManager writes RotateChars by rotation index, and the AI loops use
        /// X/Y as the four neighbour offsets.
        /// </summary>
        public static readonly int[] RotateX = { 1, 0, -1, 0 };
        public static readonly int[] RotateY = { 0, 1, 0, -1 };
        public static readonly string[] RotateChars = { "R", "U", "L", "D" };

        public static bool showingNetLog = false;       // 通信ログを表示しているかどうか
        public static bool showingAILog = false;        // AIログを表示しているかどうか
        public static bool enableStartAsServer = false; // GUIからのサーバー起動

        public static string userName = "name";

        public static bool repeatAIBattles = false; //AI同士の対戦を続けるかどうか

        //変更できる設定値
        public static int TOTALWAIT = 5;       //1回にかかる待ち時間(ms) デフォルト＝5 例　3にすると 途中での待ちかたが微妙に変わるためゲームの発展のしかたが異なる
        public static int TOTALWAITtemp = 0;        //設定値のバックアップをとっておいて、リセットするときに一時的にもとに戻すために使う
        public static int SLEEPAFTER_DRAWACTION = 20;        // ブロック投下後の待ち時間
        public static int SLEEPAFTER_DROP = 20;              // 途中で止まっている時の待ち時間
        public static int SLEEPAFTER_SHOWCHAIN = 50;         // 消せるブロックの列を色反転させている時の待ち時間
        public static int SLEEPAFTER_VANISH = 20;            // ブロック消去中の待ち時間
        public static int SLEEPAFTER_JAM = 30;               // お邪魔ブロック降下中の待ち時間
        public static int REPLAYWAIT = 1000;                 //リプレイの１手の表示時間
    }
}
