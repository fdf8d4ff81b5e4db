using System.Collections.Generic;

/// <summary>
/// The game's saved data. TechMgr.Datastore reads it on first use and writes it back when the
/// application quits.
/// </summary>
public class GameDb
{
    /// <summary>
    /// One level's analytics; levelList holds one per level of Tuner's table.
    /// </summary>
    public class levelAnalytics
    {
        public int passedCount;
        public int retryFirstPass;
        public int retrySubsequentPass;
        public float timeSpentFirstPass;
        public int finalBandLevelFirstPass;
        public int enterLevelAppTime;
    }

    public class retrySession
    {
        public int retryNumber;
        public int levelNumber;
        public int reachFloorNumber;
        public string reachCupBottom;
        public string reachCupTop;
        public bool isFail;
        public float speed;
        public float cupSize;
    }

    public class endlessRetrySession
    {
        public int score;
        public bool newHigh;
        public string reachCupTop;
        public int comboCount;
        public string reachCupBottom;
    }

    public int gameDbSchemaVersion;
    public bool preGame = true;
    public int ABTestType;
    // -1 until HomeScene draws the endless pair.
    public int endlessABTestType1 = -1;
    public int endlessABTestType2 = -1;
    public int GameLevel;
    public int UnlockedLevel;
    public int endlessHighestScore;
    public int totalRetryTimeWholeGame;

    public List<levelAnalytics> levelList = new List<levelAnalytics>();
    public List<retrySession> retrySessionList = new List<retrySession>();
    public List<endlessRetrySession> endlessRetrySessionList = new List<endlessRetrySession>();

    /// <summary>
    /// Endless tuning, one row per endlessABTestType1: the seven rising scores at which
    /// BuildInfinity.DecideLevel lets in one more floor type.
    /// </summary>
    public int[][] LevelUpPoint = new int[][]
    {
        new int[] { 5, 10, 15, 20, 25, 30, 35 },
        new int[] { 10, 20, 30, 40, 50, 60, 70 },
        new int[] { 15, 30, 45, 60, 75, 90, 105 }
    };

    /// <summary>
    /// Endless tuning, one entry per endlessABTestType2: the score at which the cups reach full
    /// speed, and how much that takes off the cup times (below 2 and 1.2, see Tuner.CupSpeedInfinity).
    /// </summary>
    public int[] SpeedupLevelLimit = new int[] { 50, 100, 150 };
    public float[] SpeedupReduceLimit = new float[] { 0.5f, 0.8f, 1f };
    public float[] SpeedupReduceFastWheelLimit = new float[] { 0.3f, 0.5f, 0.6f };

    /// <summary>
    /// One analytics entry for each of the 30 levels in Tuner's table.
    /// </summary>
    public void BuildAnalyticsList()
    {
        levelList = new List<levelAnalytics>();
        for (int i = 0; i < 30; i++)
        {
            levelList.Add(new levelAnalytics());
        }
    }
}
