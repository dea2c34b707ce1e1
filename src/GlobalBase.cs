/*
 * Holds the game's long-lived global state in one Unity object that survives scene loads:
 * settings, opponent tables, achievements, store entries, cumulative stats and a ring-buffer
 * history of pro stats. Start runs its startup once: it calls the native engine check, signs in to
 * Google Play Games, registers every integer preference key and builds default tables. It then
 * calls MyPrefs_CreateIntStorage, which either copies the saved cloud integer array into
 * PlayerPrefs or flags a mismatch, and InitialAfteriCloudHasLoaded, which reads each preference
 * into its field and writes it straight back so the key exists. Pro stats travel to PersistentData
 * as one flat int array with a fixed layout, so the writer and reader must walk it in the same
 * order. The MyPrefs_ wrappers send every read and write through PlayerPrefs, and Update bumps the
 * cloud version number after a string write.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using System.Runtime.InteropServices;
using UnityEngine;
using UnityEngine.SocialPlatforms;

/// <summary>
/// Kept alive across scenes by Awake; other scripts read and write its public fields directly. Most
/// collections are null until Start allocates them, so nothing may index them before that startup
/// has run.
/// </summary>
public class GlobalBase : MonoBehaviour {

    public bool AchievementJustGained = false;
	public bool CueUnderTable = false;
	public bool inTransition = false;
	public int GameState = 0;
	public bool iCloudMismatch = false;
    public bool iCloudEnabled = true;
    public bool GamePaused = false;
	public int Test = 0;
	/// <summary>
	/// Sign-in state for Google Play Games: -1 until the Authenticate callback in Start fires, then
	/// 1 on success and 0 on failure.
	/// </summary>
	public int LoggedIntoGPGS = -1;
	public int WhoBreaks = 0;
	public bool IsLeagueMatch = false;
	public bool PracticeOpponent = false;
	/// <summary>
	/// Reset to 25 in Start on each startup, whatever value the inspector held.
	/// </summary>
	public int GrabAmmount = 25;
	public AudioManager audioManager;
	public LeaderboardManager LBManager;
	public bool MatchJustThrown = false;
	public bool MatchJustWon = false;
	public string MyName = "Me";
	/// <summary>
	/// Filled by InitialAfteriCloudHasLoaded with the preference key names "LeagueScoreSaved1" to
	/// "LeagueScoreSaved16", one per league index 0 to 15.
	/// </summary>
	public string[] LeagueSaveName;
	/// <summary>
	/// One value per league; -1 when no saved value exists. ResetAllData keeps -1 entries at -1 and
	/// zeroes the rest.
	/// </summary>
	public int[] LeaguePoints;
	public string[] OpponentNames;
	/// <summary>
	/// Indexed by opponent 0 to 127. Entry 122 also holds the achievement bit set used by
	/// SetAchievement and CheckAchievement, with bit 31 kept set as a marker that the bits have
	/// been initialised.
	/// </summary>
	public int[] OpponentHighScores;
	/// <summary>
	/// One value from 0 to 3 per opponent, built in Start from a pattern on the index plus explicit
	/// overrides.
	/// </summary>
	public int[] OpponentAIMods;
	public int Options_Music = 100;
	public int Options_SFX = 100;
	public int Options_Render = 2;
	public int Options_Cue = 0;
	public int Options_AutoChalk = 0;
	public int Options_GuidesType = 0;
	public int PracticeNumReds = 15;
	public int PracticeAILevel = 0;
	public string[] IAPNames;
	public string[] IAPPrices;
	/// <summary>
	/// Parallel to IAPNames and to the "IAPGained"+index preference keys; entry 0 is forced true on
	/// every load.
	/// </summary>
	public bool[] IAPGained;
	/// <summary>
	/// Frames per league, 16 entries; slots that Start does not assign stay 0.
	/// </summary>
	public int[] FramesPerLeague;
	/// <summary>
	/// Per-venue lock flag, 0 unlocked and 1 locked. Only the first four are read from preferences;
	/// the rest stay 1.
	/// </summary>
	public int[] LocationLocked;
	/// <summary>
	/// Set to -1 for all 16 in InitialAfteriCloudHasLoaded, after which Start gives the first three
	/// their thresholds.
	/// </summary>
	public int[] UnlockNextScore;
	public string[] LocationNames;
	public bool FREEVERSION = false;
	/// <summary>
	/// PersistentData component found on the "LoadSave" object in Start. It must be set before
	/// SaveProStats, MyPrefs_CreateIntStorage or InitialAfteriCloudHasLoaded run, since each of
	/// them calls it.
	/// </summary>
	public PersistentData SaveData;
	/// <summary>
	/// Cleared in Start; BusyIconTimeout is not touched by the code shown here.
	/// </summary>
	public bool BusyIconControl = false;
	public float BusyIconTimeout = 0;
	public int ReplayState = 0;
	/// <summary>
	/// Five entries each, all 0 after Start.
	/// </summary>
	public int[] ProLeagueOpen;
	public int[] EliteLeagueOpen;
	public string[] AchievementNames;
	public string[] AchievementDescriptions;
	/// <summary>
	/// Guard for Start: the startup block runs while this is 0 and sets it to 1 after requesting
	/// the scene load.
	/// </summary>
	private int once = 0;
	
	/// <summary>
	/// Local version counter. It is compared with slot 0 of MyPrefs_IntStorage_iCloud to judge how
	/// far local and cloud data have drifted, and Update raises it after string writes.
	/// </summary>
	public int iCloudVersionNumber = 0;
	/// <summary>
	/// -1 by default. MyPrefs_CreateIntStorage sets it to 5, then may overwrite it with 32 plus an
	/// opponent index, 4, 0, 1 or 2; the last check that matches wins.
	/// </summary>
	public int ChangedDataType = -1;
	/// <summary>
	/// Cumulative totals, each loaded from and saved to a preference key of the same name.
	/// UpdateProStats copies them into the master ring on each snapshot.
	/// </summary>
	public int Stats_HighestBreak = 0;
	public int Stats_ShotsTaken = 0;
	public int Stats_BallsPotted = 0;
	public int Stats_GamesPlayed = 0;
	public int Stats_GameWon = 0;
	public int Stats_50Breaks = 0;
	public int Stats_100Breaks = 0;
	public int Stats_MaximumBreaks = 0;
	public int Stats_BreaksScoreTotal = 0;
	public int Stats_BreaksCount = 0;
	public int Stats_YellowsPotted = 0;
	public int Stats_GreensPotted = 0;
	public int Stats_BrownsPotted = 0;
	public int Stats_BluesPotted = 0;
	public int Stats_PinksPotted = 0;
	public int Stats_BlacksPotted = 0;
	public int Stats_FoulCount = 0;
	
    /// <summary>
    /// Holds the arrays allocated by InitProStats. A default struct has null arrays, so
    /// UpdateProStats, SaveProStats or the load path would throw if they ran before InitProStats.
    /// </summary>
    public ProStats PS;

    /// <summary>
    /// Two kinds of 256-slot ring buffer: one master history of stat snapshots, and per-league
    /// histories of score, rank and player count for 16 leagues. Each CurrentIndex is the next slot
    /// to write and wraps with &amp; 255; each CurrentSize counts filled slots and is capped at
    /// 256.
    /// </summary>
    public struct ProStats
    {
        public int MasterCurrentIndex;
        public int MasterCurrentSize;
        /// <summary>
        /// Next slot to write, one per league 0 to 15.
        /// </summary>
        public int[] PerLeagueCurrentIndex;
        public int[] PerLeagueCurrentSize;
        /// <summary>
        /// Indexed [league, slot], 16 by 256; LeagueRanks and LeagueTotalPlayers share this shape
        /// and slot numbering, so one slot index describes one history entry across all three.
        /// </summary>
        public int[,] LeagueScores;
        public int[,] LeagueRanks;
        public int[,] LeagueTotalPlayers;
        /// <summary>
        /// One master-history array per cumulative stat, each 256 long and written at the shared
        /// MasterCurrentIndex.
        /// </summary>
        public int[] Stats_HighestBreak;
	    public int[] Stats_ShotsTaken;
	    public int[] Stats_BallsPotted;
	    public int[] Stats_GamesPlayed;
	    public int[] Stats_GameWon;
	    public int[] Stats_50Breaks;
	    public int[] Stats_100Breaks;
	    public int[] Stats_MaximumBreaks;
	    public int[] Stats_BreaksScoreTotal;
	    public int[] Stats_BreaksCount;
	    public int[] Stats_YellowsPotted;
	    public int[] Stats_GreensPotted;
	    public int[] Stats_BrownsPotted;
	    public int[] Stats_BluesPotted;
	    public int[] Stats_PinksPotted;
	    public int[] Stats_BlacksPotted;
	    public int[] Stats_FoulCount;
    }

    /// <summary>
    /// Records one history entry. League -1 snapshots the cumulative stats into the master ring.
    /// For a real league, localupdate 1 appends a new entry holding score, with rank and player
    /// count carried over from the previous entry. Any other localupdate value only patches rank
    /// and player count on the newest entry. The caller must keep league within 0 to 15, because
    /// nothing checks the upper bound.
    /// </summary>
    public void UpdateProStats(int league, int score, int rank, int totalplayers, int localupdate)
    {
        // -1 selects the master snapshot path; every other value is used directly as a league row
        // index.
        if (league != -1)
        {
            // Zero is raised to 1, so a stored rank or player count is never 0 from these
            // arguments.
            if (rank == 0) rank = 1;
            if (totalplayers == 0) totalplayers = 1;
            // Append path: the rank and totalplayers passed in are replaced here, so a new score
            // first shows the last known rank until a non-local call patches it.
            if (localupdate == 1)
            {
                // Empty history has no previous entry to copy, so the first entry is ranked 1 of
                // 1.
                if (PS.PerLeagueCurrentSize[league] == 0)
                {
                    rank = 1;
                    totalplayers = 1;
                }
                else
                {
                    // Previous slot is one behind the write index, wrapping backwards: index 0
                    // gives -1, which becomes slot 255.
                    int i = PS.PerLeagueCurrentIndex[league] - 1;
                    if (i == -1) i = 255;
                    rank = PS.LeagueRanks[league, i];
                    totalplayers = PS.LeagueTotalPlayers[league, i];
                }
                // Writes all three tables at the current slot before advancing, so they stay
                // aligned entry for entry.
                PS.LeagueScores[league, PS.PerLeagueCurrentIndex[league]] = score;
                PS.LeagueRanks[league, PS.PerLeagueCurrentIndex[league]] = rank;
                PS.LeagueTotalPlayers[league, PS.PerLeagueCurrentIndex[league]] = totalplayers;
                PS.PerLeagueCurrentIndex[league]++;
                // & 255 wraps the index into 0 to 255; for example 255 + 1 = 256 becomes 0, and
                // the next append overwrites the oldest entry.
                PS.PerLeagueCurrentIndex[league] &= 255;
                PS.PerLeagueCurrentSize[league]++;
                // Size grows with each append but never passes 256, the capacity of the ring.
                if (PS.PerLeagueCurrentSize[league] > 256) PS.PerLeagueCurrentSize[league] = 256;
            }
            else
            {
                // Patch path: rewrites rank and player count of the newest entry and leaves its
                // score unchanged. With an empty history the index is 0, so slot 255 is written.
                int i = PS.PerLeagueCurrentIndex[league] - 1;
                if (i == -1) i = 255;
                PS.LeagueRanks[league, i] = rank;
                PS.LeagueTotalPlayers[league, i] = totalplayers;
            }
        }
        else
        {
            // Snapshot path: each master array gets the current cumulative value at
            // MasterCurrentIndex, so one slot index gives a full snapshot across all seventeen
            // arrays.
            PS.Stats_HighestBreak[PS.MasterCurrentIndex] = HighestBreak;
		    PS.Stats_ShotsTaken[PS.MasterCurrentIndex] = Stats_ShotsTaken;
		    PS.Stats_BallsPotted[PS.MasterCurrentIndex] = Stats_BallsPotted;
		    PS.Stats_GamesPlayed[PS.MasterCurrentIndex] = Stats_GamesPlayed;
		    PS.Stats_GameWon[PS.MasterCurrentIndex] = Stats_GameWon;
		    PS.Stats_50Breaks[PS.MasterCurrentIndex] = Stats_50Breaks;
		    PS.Stats_100Breaks[PS.MasterCurrentIndex] = Stats_100Breaks;
		    PS.Stats_MaximumBreaks[PS.MasterCurrentIndex] = Stats_MaximumBreaks;
		    PS.Stats_BreaksScoreTotal[PS.MasterCurrentIndex] = Stats_BreaksScoreTotal;
		    PS.Stats_BreaksCount[PS.MasterCurrentIndex] = Stats_BreaksCount;
		    PS.Stats_YellowsPotted[PS.MasterCurrentIndex] = Stats_YellowsPotted;
		    PS.Stats_GreensPotted[PS.MasterCurrentIndex] = Stats_GreensPotted;
		    PS.Stats_BrownsPotted[PS.MasterCurrentIndex] = Stats_BrownsPotted;
		    PS.Stats_BluesPotted[PS.MasterCurrentIndex] = Stats_BluesPotted;
		    PS.Stats_PinksPotted[PS.MasterCurrentIndex] = Stats_PinksPotted;
		    PS.Stats_BlacksPotted[PS.MasterCurrentIndex] = Stats_BlacksPotted;
		    PS.Stats_FoulCount[PS.MasterCurrentIndex] = Stats_FoulCount;
            // Same wrap and cap as the league path: the index cycles through 0 to 255 and the size
            // stops at 256.
            PS.MasterCurrentIndex++;
            PS.MasterCurrentIndex &= 255;
            PS.MasterCurrentSize++;
            if (PS.MasterCurrentSize > 256) PS.MasterCurrentSize = 256;
        }
    }

    /// <summary>
    /// Flattens the whole PS struct into one int array and stores it under "ProStats" through
    /// SaveData. InitialAfteriCloudHasLoaded reads that array back in exactly this order.
    /// </summary>
    public void SaveProStats()
    {
        // Length is 2 + 16 + 16 + 16*256*3 + 256*17 = 2 + 32 + 12288 + 4352 = 16674. The loader
        // rejects any other length, so a layout change here needs the read loops and that length
        // check changed to match.
        int[] local = new int[2 + 16 + 16 + 16 * 256 * 3 + 256 * 17];
        int i = 0;

        // Layout: the two master counters, then 16 league indexes, then 16 league sizes, then the
        // three league tables, then the seventeen master arrays.
        local[i++] = PS.MasterCurrentIndex;
        local[i++] = PS.MasterCurrentSize;
        for (int j = 0; j < 16; j++) local[i++] = PS.PerLeagueCurrentIndex[j];
        for (int j = 0; j < 16; j++) local[i++] = PS.PerLeagueCurrentSize[j];
        // Tables go league by league, slots within each league, so LeagueScores[j, k] lands at 34
        // + j*256 + k; for example [1, 0] is at 290.
        for (int j = 0; j < 16; j++) for (int k = 0; k < 256; k++) local[i++] = PS.LeagueScores[j, k];
        for (int j = 0; j < 16; j++) for (int k = 0; k < 256; k++) local[i++] = PS.LeagueRanks[j, k];
        for (int j = 0; j < 16; j++) for (int k = 0; k < 256; k++) local[i++] = PS.LeagueTotalPlayers[j, k];

        // The master arrays start at 34 + 3*4096 = 12322, each taking 256 consecutive entries.
        for (int k = 0; k < 256; k++) local[i++] = PS.Stats_HighestBreak[k];
        for (int k = 0; k < 256; k++) local[i++] = PS.Stats_ShotsTaken[k];
        for (int k = 0; k < 256; k++) local[i++] = PS.Stats_BallsPotted[k];
        for (int k = 0; k < 256; k++) local[i++] = PS.Stats_GamesPlayed[k];
        for (int k = 0; k < 256; k++) local[i++] = PS.Stats_GameWon[k];
        for (int k = 0; k < 256; k++) local[i++] = PS.Stats_50Breaks[k];
        for (int k = 0; k < 256; k++) local[i++] = PS.Stats_100Breaks[k];
        for (int k = 0; k < 256; k++) local[i++] = PS.Stats_MaximumBreaks[k];
        for (int k = 0; k < 256; k++) local[i++] = PS.Stats_BreaksScoreTotal[k];
        for (int k = 0; k < 256; k++) local[i++] = PS.Stats_BreaksCount[k];
        for (int k = 0; k < 256; k++) local[i++] = PS.Stats_YellowsPotted[k];
        for (int k = 0; k < 256; k++) local[i++] = PS.Stats_GreensPotted[k];
        for (int k = 0; k < 256; k++) local[i++] = PS.Stats_BrownsPotted[k];
        for (int k = 0; k < 256; k++) local[i++] = PS.Stats_BluesPotted[k];
        for (int k = 0; k < 256; k++) local[i++] = PS.Stats_PinksPotted[k];
        for (int k = 0; k < 256; k++) local[i++] = PS.Stats_BlacksPotted[k];
        for (int k = 0; k < 256; k++) local[i++] = PS.Stats_FoulCount[k];
        // Replaces whatever array was stored under "ProStats" with this snapshot.
        SaveData.SetIntArray("ProStats", local);
    }

    /// <summary>
    /// Replaces PS with a new struct and freshly allocated, zeroed arrays, discarding any history
    /// it held. Start calls it before InitialAfteriCloudHasLoaded, which needs these arrays to
    /// exist so it can fill them from saved data.
    /// </summary>
    public void InitProStats()
    {
        PS = new ProStats();
        print("ProStats Init");
        // 16 leagues with 256 slots each; the sizes must match the 16 and 256 used by
        // UpdateProStats and by the save and load loops.
        PS.PerLeagueCurrentIndex = new int[16];
        PS.PerLeagueCurrentSize = new int[16];
        PS.LeagueScores = new int[16, 256];
        PS.LeagueRanks = new int[16, 256];
        PS.LeagueTotalPlayers = new int[16, 256];
        PS.Stats_HighestBreak = new int[256];
    	PS.Stats_ShotsTaken = new int[256];
    	PS.Stats_BallsPotted = new int[256];
    	PS.Stats_GamesPlayed = new int[256];
    	PS.Stats_GameWon = new int[256];
    	PS.Stats_50Breaks = new int[256];
    	PS.Stats_100Breaks = new int[256];
    	PS.Stats_MaximumBreaks = new int[256];
    	PS.Stats_BreaksScoreTotal = new int[256];
    	PS.Stats_BreaksCount = new int[256];
    	PS.Stats_YellowsPotted = new int[256];
    	PS.Stats_GreensPotted = new int[256];
    	PS.Stats_BrownsPotted = new int[256];
    	PS.Stats_BluesPotted = new int[256];
    	PS.Stats_PinksPotted = new int[256];
    	PS.Stats_BlacksPotted = new int[256];
    	PS.Stats_FoulCount = new int[256];
        PS.MasterCurrentIndex = 0;
        PS.MasterCurrentSize = 0;
        for(int i = 0; i < 16; i++)
        {
            PS.PerLeagueCurrentIndex[i] = 0;
            PS.PerLeagueCurrentSize[i] = 0;
        }
    }

	/// <summary>
	/// Result of the native DRM_CHECK call in Start. It is static, so other code can read it
	/// without a reference to this object.
	/// </summary>
	static public bool bPaid = false;
    /// <summary>
    /// Native function in the "Engine" library; Start gives it each effect clip's length in
    /// samples, indexed by clip position.
    /// </summary>
    [DllImport("Engine", EntryPoint="ENGINE_SetAudioSampleLength")]
    private extern static void ENGINE_SetAudioSampleLength(int x, int len);

	// c_pszAPKPath is where the unity application directory is, you can use the below code to retrieve it within unity.
	// Application.dataPath
	[DllImport("Engine", EntryPoint="DRM_CHECK")]
	private extern static bool DRM_CHECK(string c_pszAPKPath);

	/// <summary>
	/// DontDestroyOnLoad keeps this object alive through the LoadLevel(1) call at the end of Start,
	/// so later scenes reach the same instance and its loaded data.
	/// </summary>
	void Awake()
	{
		Debug.Log("Global Base - Awake()");
		DontDestroyOnLoad(transform.gameObject);
	}
	
    void _OnAccountChanged(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Loads saved data into fields after MyPrefs_CreateIntStorage has had its chance to copy cloud
    /// values into PlayerPrefs. Most values follow one pattern: read with the current value as
    /// default, then write back, so every key exists afterwards. It needs the arrays that Start
    /// allocates and the preference keys that Start registers.
    /// </summary>
    void InitialAfteriCloudHasLoaded()
    {
    	iCloudVersionNumber = 0;
        // Reads the local version, defaulting to 0 when none has been stored.
        iCloudVersionNumber = MyPrefs_GetInt("iCloudVersionNumber", iCloudVersionNumber);
   		// For each of the 128 opponents, the built-in defaults from Start act as fallbacks, and
   		// the loaded values are written straight back.
   		for(int i = 0; i < 128; i++)
   		{
			OpponentHighScores[i] = MyPrefs_GetInt("Opponent_HS" + i, OpponentHighScores[i]);
			//   reset trophy bits if they are not set
			if (i == 122 && (OpponentHighScores[i] >> 31 & 1) == 0) OpponentHighScores[i] = Int32.MinValue;
	    	OpponentNames[i] = MyPrefs_GetString("Opponent_Name" + i, OpponentNames[i]);
			MyPrefs_SetInt("Opponent_HS" + i, OpponentHighScores[i]);
			MyPrefs_SetString("Opponent_Name" + i, OpponentNames[i]);
   		}
   		

        // Saved pro stats, or null when nothing has been stored yet.
        int[] DataIn = SaveData.GetIntArray("ProStats");
        // On a missing or wrongly sized array, the freshly zeroed PS from InitProStats is saved
        // instead, so the next load finds an array of the expected 16674 entries; an array of
        // 16673 counts as wrong.
        if(DataIn == null || DataIn.Length != 16674)
        {
            SaveProStats();
        }
        else
        {
            // Reads fields in exactly the order SaveProStats writes them; reordering either side
            // alone shifts every later value.
            int i = 0;
            PS.MasterCurrentIndex = DataIn[i++];
            PS.MasterCurrentSize = DataIn[i++];
            for (int j = 0; j < 16; j++) PS.PerLeagueCurrentIndex[j] = DataIn[i++];
            for (int j = 0; j < 16; j++) PS.PerLeagueCurrentSize[j] = DataIn[i++];
            for (int j = 0; j < 16; j++) for (int k = 0; k < 256; k++) PS.LeagueScores[j, k] = DataIn[i++];
            for (int j = 0; j < 16; j++) for (int k = 0; k < 256; k++) PS.LeagueRanks[j, k] = DataIn[i++];
            for (int j = 0; j < 16; j++) for (int k = 0; k < 256; k++) PS.LeagueTotalPlayers[j, k] = DataIn[i++];

            for (int k = 0; k < 256; k++) PS.Stats_HighestBreak[k] = DataIn[i++];
            for (int k = 0; k < 256; k++) PS.Stats_ShotsTaken[k] = DataIn[i++];
            for (int k = 0; k < 256; k++) PS.Stats_BallsPotted[k] = DataIn[i++];
            for (int k = 0; k < 256; k++) PS.Stats_GamesPlayed[k] = DataIn[i++];
            for (int k = 0; k < 256; k++) PS.Stats_GameWon[k] = DataIn[i++];
            for (int k = 0; k < 256; k++) PS.Stats_50Breaks[k] = DataIn[i++];
            for (int k = 0; k < 256; k++) PS.Stats_100Breaks[k] = DataIn[i++];
            for (int k = 0; k < 256; k++) PS.Stats_MaximumBreaks[k] = DataIn[i++];
            for (int k = 0; k < 256; k++) PS.Stats_BreaksScoreTotal[k] = DataIn[i++];
            for (int k = 0; k < 256; k++) PS.Stats_BreaksCount[k] = DataIn[i++];
            for (int k = 0; k < 256; k++) PS.Stats_YellowsPotted[k] = DataIn[i++];
            for (int k = 0; k < 256; k++) PS.Stats_GreensPotted[k] = DataIn[i++];
            for (int k = 0; k < 256; k++) PS.Stats_BrownsPotted[k] = DataIn[i++];
            for (int k = 0; k < 256; k++) PS.Stats_BluesPotted[k] = DataIn[i++];
            for (int k = 0; k < 256; k++) PS.Stats_PinksPotted[k] = DataIn[i++];
            for (int k = 0; k < 256; k++) PS.Stats_BlacksPotted[k] = DataIn[i++];
            for (int k = 0; k < 256; k++) PS.Stats_FoulCount[k] = DataIn[i++];
        }

		// Any nonzero stored value counts as owned, and the value is rewritten as a clean 0 or 1;
		// a stored 5, for example, becomes 1.
		for(int i = 0; i < IAPNames.Length; i++)
		{
			IAPGained[i] = false;
			int value = MyPrefs_GetInt("IAPGained" + i, 0);
			if(value != 0) IAPGained[i] = true;
			if(IAPGained[i] == true) MyPrefs_SetInt("IAPGained" + i, 1);
			else MyPrefs_SetInt("IAPGained" + i, 0);
		}
		// Practice reds go back to 15 on every load rather than being read from preferences.
		PracticeNumReds = 15;
		// Entry 0 is treated as owned on every load and saved as such.
		IAPGained[0] = true;
		MyPrefs_SetInt("IAPGained" + 0, 1);
		
		// "LeagueScoreSaved" keys number leagues from 1, so index 0 uses "LeagueScoreSaved1". A
		// missing key leaves -1.
		for(int i = 0; i < 16; i ++)
		{
			LeaguePoints[i] = -1;;
			LeagueSaveName[i] = "LeagueScoreSaved" + (i+1);
			LeaguePoints[i] = MyPrefs_GetInt(LeagueSaveName[i], LeaguePoints[i]);	
			MyPrefs_SetInt(LeagueSaveName[i], LeaguePoints[i]);
		}
		
    	// Every venue starts locked with no unlock score before the first four are set below.
    	for(int i = 0; i < 16; i++)
    	{
	    	LocationLocked[i] = 1;
	    	UnlockNextScore[i] = -1;
    	}
    	
    	// The first venue is always unlocked. Venues two to four default to locked; owning IAP 7,
    	// 8 or 9 unlocks venue two, three or four whatever the stored flag says.
    	LocationLocked[0] = 0; 
	   	LocationLocked[1] = MyPrefs_GetInt("Location2Locked", 1); if(IAPGained[7] == true) LocationLocked[1] = 0;
	   	LocationLocked[2] = MyPrefs_GetInt("Location3Locked", 1); if(IAPGained[8] == true) LocationLocked[2] = 0;
	   	LocationLocked[3] = MyPrefs_GetInt("Location4Locked", 1); if(IAPGained[9] == true) LocationLocked[3] = 0;
	   	// Writes all four flags back, so a venue unlocked by purchase is also saved as unlocked.
	   	MyPrefs_SetInt("Location1Locked", LocationLocked[0]);
	   	MyPrefs_SetInt("Location2Locked", LocationLocked[1]);
	   	MyPrefs_SetInt("Location3Locked", LocationLocked[2]);
	   	MyPrefs_SetInt("Location4Locked", LocationLocked[3]);
	   	
	   	// Options load with defaults 100, 100, 2, 0, 0, 0 and are written back at once, so the
	   	// keys exist even on a first run.
	   	Options_Music = MyPrefs_GetInt("Options_Music", 100);
		MyPrefs_SetInt("Options_Music", Options_Music);
	   	Options_SFX = MyPrefs_GetInt("Options_SFX", 100);
		MyPrefs_SetInt("Options_SFX", Options_SFX);
		Options_Render = MyPrefs_GetInt("Options_Render", 2);
		MyPrefs_SetInt("Options_Render", Options_Render);
		Options_Cue = MyPrefs_GetInt("Options_Cue", 0);
		MyPrefs_SetInt("Options_Cue", Options_Cue);
		Options_AutoChalk = MyPrefs_GetInt("Options_AutoChalk", 0);
		MyPrefs_SetInt("Options_AutoChalk", Options_AutoChalk);
		Options_GuidesType = MyPrefs_GetInt("Options_GuidesType", 0);
		MyPrefs_SetInt("Options_GuidesType", Options_GuidesType);
		
		// Every cumulative stat defaults to 0 when absent and is written back immediately.
		Stats_HighestBreak = MyPrefs_GetInt("Stats_HighestBreak", 0);
		MyPrefs_SetInt("Stats_HighestBreak", Stats_HighestBreak);
		Stats_ShotsTaken = MyPrefs_GetInt("Stats_ShotsTaken", 0);
		MyPrefs_SetInt("Stats_ShotsTaken", Stats_ShotsTaken);
		Stats_BallsPotted = MyPrefs_GetInt("Stats_BallsPotted", 0);
		MyPrefs_SetInt("Stats_BallsPotted", Stats_BallsPotted);
		Stats_GamesPlayed = MyPrefs_GetInt("Stats_GamesPlayed", 0);
		MyPrefs_SetInt("Stats_GamesPlayed", Stats_GamesPlayed);
		Stats_GameWon = MyPrefs_GetInt("Stats_GameWon", 0);
		MyPrefs_SetInt("Stats_GameWon", Stats_GameWon);
		Stats_50Breaks = MyPrefs_GetInt("Stats_50Breaks", 0);
		MyPrefs_SetInt("Stats_50Breaks", Stats_50Breaks);
		Stats_100Breaks = MyPrefs_GetInt("Stats_100Breaks", 0);
		MyPrefs_SetInt("Stats_100Breaks", Stats_100Breaks);
		Stats_MaximumBreaks = MyPrefs_GetInt("Stats_MaximumBreaks", 0);
		MyPrefs_SetInt("Stats_MaximumBreaks", Stats_MaximumBreaks);
		Stats_BreaksScoreTotal = MyPrefs_GetInt("Stats_BreaksScoreTotal", 0);
		MyPrefs_SetInt("Stats_BreaksScoreTotal", Stats_BreaksScoreTotal);
		Stats_BreaksCount = MyPrefs_GetInt("Stats_BreaksCount", 0);
		MyPrefs_SetInt("Stats_BreaksCount", Stats_BreaksCount);
		Stats_YellowsPotted = MyPrefs_GetInt("Stats_YellowsPotted", 0);
		MyPrefs_SetInt("Stats_YellowsPotted", Stats_YellowsPotted);
		Stats_GreensPotted = MyPrefs_GetInt("Stats_GreensPotted", 0);
		MyPrefs_SetInt("Stats_GreensPotted", Stats_GreensPotted);
		Stats_BrownsPotted = MyPrefs_GetInt("Stats_BrownsPotted", 0);
		MyPrefs_SetInt("Stats_BrownsPotted", Stats_BrownsPotted);
		Stats_BluesPotted = MyPrefs_GetInt("Stats_BluesPotted", 0);
		MyPrefs_SetInt("Stats_BluesPotted", Stats_BluesPotted);
		Stats_PinksPotted = MyPrefs_GetInt("Stats_PinksPotted", 0);
		MyPrefs_SetInt("Stats_PinksPotted", Stats_PinksPotted);
		Stats_BlacksPotted = MyPrefs_GetInt("Stats_BlacksPotted", 0);
		MyPrefs_SetInt("Stats_BlacksPotted", Stats_BlacksPotted);
		Stats_FoulCount = MyPrefs_GetInt("Stats_FoulCount", 0);
		MyPrefs_SetInt("Stats_FoulCount", Stats_FoulCount);
    }
    
    /// <summary>
    /// Startup coroutine. The once guard keeps a second run from re-registering keys or reloading
    /// data. It ends by waiting one second and loading scene 1.
    /// </summary>
    IEnumerator Start()
    {
        if (once == 0)
        {
			// Passes the application data path to the native check and keeps the result in bPaid.
			bPaid = DRM_CHECK(Application.dataPath);

            // Activate the Google Play Games platform
            GooglePlayGames.PlayGamesPlatform.Activate();

            // authenticate user:
            Social.localUser.Authenticate((bool success) => {

				// The Authenticate callback can run after Start has moved on, so LoggedIntoGPGS
				// stays -1 until the result arrives.
				if(success)LoggedIntoGPGS = 1;
				else LoggedIntoGPGS = 0;
            });
        	// Sixteen leagues; only the slots assigned below get a frame count, and the rest
        	// remain 0.
        	FramesPerLeague = new int[16];
        	FramesPerLeague[0] = 1;//Garage
        	FramesPerLeague[1] = 1;
        	FramesPerLeague[2] = 1;
        	FramesPerLeague[3] = 3;//Sky
        	FramesPerLeague[5] = 3;
        	FramesPerLeague[6] = 3;
        	FramesPerLeague[7] = 3;
        	FramesPerLeague[8] = 5;
        	FramesPerLeague[10] = 5;
        	FramesPerLeague[11] = 5;
        	FramesPerLeague[12] = 5;
        	FramesPerLeague[13] = 7;//Mill	
 	
        	// 24 achievements. Each index is also the bit number in OpponentHighScores[122] used
        	// by SetAchievement and CheckAchievement, so reordering these entries changes which
        	// saved bit each one reads.
        	AchievementNames = new string[24];
        	AchievementDescriptions = new string[24];
           	AchievementNames[0] = "BIG SPANNER";
        	AchievementDescriptions[0] = "Score more than 10,000+ in any Garage league";
           	AchievementNames[1] = "MILE HIGH";
        	AchievementDescriptions[1] = "Score 20,000+ in any Sky Lounge league";
           	AchievementNames[2] = "STEAL CITY";
        	AchievementDescriptions[2] = "Score 30,000+ in any Sheffield league";
           	AchievementNames[3] = "NO TROUBLE AT MILL";
        	AchievementDescriptions[3] = "Score 40,000+ in any Mill league";
           	AchievementNames[4] = "WORLD CLASS";
        	AchievementDescriptions[4] = "Be ranked in the top 10% of any given league";
           	AchievementNames[5] = "ORANGE SET";
        	AchievementDescriptions[5] = "Collect all Orange Achievements";

           	AchievementNames[6] = "10 WINS";
        	AchievementDescriptions[6] = "Win 10 league matches";
           	AchievementNames[7] = "CENTURY";
        	AchievementDescriptions[7] = "Score a 100+ break";
           	AchievementNames[8] = "2 AT ONCE";
        	AchievementDescriptions[8] = "Legally pot two reds in one shot";
           	AchievementNames[9] = "BREAK POINT";
        	AchievementDescriptions[9] = "Legally pot a red from the break";
           	AchievementNames[10] = "THE BOMB";
        	AchievementDescriptions[10] = "Legally pot a ball on full power";
           	AchievementNames[11] = "BLUE SET";
        	AchievementDescriptions[11] = "Collect all Blue Achievements";

           	AchievementNames[12] = "THE COLOURS";
        	AchievementDescriptions[12] = "Legally pot all the colours in one sitting";
           	AchievementNames[13] = "PURPLE BREAK";
        	AchievementDescriptions[13] = "Legally pot a red and then legally pot a blue";
           	AchievementNames[14] = "NICE AND SIMPLE";
        	AchievementDescriptions[14] = "Legally pot a red";
           	AchievementNames[15] = "HALF CENTURY";
        	AchievementDescriptions[15] = "Score a 50+ break";

           	AchievementNames[16] = "THE POTTER";
        	AchievementDescriptions[16] = "Achieve a 80% + pot/shot ratio (after 5 completed matches)";
           	AchievementNames[17] = "GREEN SET";
        	AchievementDescriptions[17] = "Collect all Green Achievements";

           	AchievementNames[18] = "BREAKDOWN";
        	AchievementDescriptions[18] = "Get an average break greater than 40 (after 5 completed matches)";
           	AchievementNames[19] = "A REAL LANDMARK";
        	AchievementDescriptions[19] = "Win 147 league matches";
           	AchievementNames[20] = "CLEAN SHEET";
        	AchievementDescriptions[20] = "Achieve less than 2.5% foul ratio (after 5 completed matches)";
           	AchievementNames[21] = "THE HERO";
        	AchievementDescriptions[21] = "A 147 break";
           	AchievementNames[22] = "WORLD DOMINATION";
        	AchievementDescriptions[22] = "Be ranked in the top 25% in at least one league per location";
           	AchievementNames[23] = "PURPLE SET";
        	AchievementDescriptions[23] = "Collect all Purple Achievements";

        	// Both arrays start all closed, with five entries each.
        	ProLeagueOpen = new int[] { 0, 0, 0, 0, 0 };
        	EliteLeagueOpen = new int[] { 0, 0, 0, 0, 0 };
        	
			FREEVERSION = false;
			UpSell = 0;
			MyName = "Me";
        	BusyIconControl = false;
			ChangeFlag = 0;
			
			// Registration order sets each key's index in MyPrefs_IntStorage_iCloud.
			// "iCloudVersionNumber" goes first so it takes index 0, which Update and
			// MyPrefs_CreateIntStorage read as the cloud version. Every key must be registered
			// before MyPrefs_CreateIntStorage, which sizes new storage by the key count.
			MyPrefs_AddIntKey("iCloudVersionNumber");
			
			MyPrefs_AddIntKey("LeagueOpponent");

	    	// Sixteen location keys are registered, although InitialAfteriCloudHasLoaded reads and
	    	// writes only the first four.
	    	MyPrefs_AddIntKey("Location1Locked");
	    	MyPrefs_AddIntKey("Location2Locked");
	    	MyPrefs_AddIntKey("Location3Locked");
	    	MyPrefs_AddIntKey("Location4Locked");
	    	MyPrefs_AddIntKey("Location5Locked");
	    	MyPrefs_AddIntKey("Location6Locked");
	    	MyPrefs_AddIntKey("Location7Locked");
	    	MyPrefs_AddIntKey("Location8Locked");
	    	MyPrefs_AddIntKey("Location9Locked");
	    	MyPrefs_AddIntKey("Location10Locked");
	    	MyPrefs_AddIntKey("Location11Locked");
	    	MyPrefs_AddIntKey("Location12Locked");
	    	MyPrefs_AddIntKey("Location13Locked");
	    	MyPrefs_AddIntKey("Location14Locked");
	    	MyPrefs_AddIntKey("Location15Locked");
	    	MyPrefs_AddIntKey("Location16Locked");
	    	MyPrefs_AddIntKey("LeagueScoreSaved1");
	    	MyPrefs_AddIntKey("LeagueScoreSaved2");
	    	MyPrefs_AddIntKey("LeagueScoreSaved3");
	    	MyPrefs_AddIntKey("LeagueScoreSaved4");
	    	MyPrefs_AddIntKey("LeagueScoreSaved5");
	    	MyPrefs_AddIntKey("LeagueScoreSaved6");
	    	MyPrefs_AddIntKey("LeagueScoreSaved7");
	    	MyPrefs_AddIntKey("LeagueScoreSaved8");
	    	MyPrefs_AddIntKey("LeagueScoreSaved9");
	    	MyPrefs_AddIntKey("LeagueScoreSaved10");
	    	MyPrefs_AddIntKey("LeagueScoreSaved11");
	    	MyPrefs_AddIntKey("LeagueScoreSaved12");
	    	MyPrefs_AddIntKey("LeagueScoreSaved13");
	    	MyPrefs_AddIntKey("LeagueScoreSaved14");
	    	MyPrefs_AddIntKey("LeagueScoreSaved15");
	    	MyPrefs_AddIntKey("LeagueScoreSaved16");
	    	
	    	// Sixteen IAP keys are registered, while IAPNames below holds ten; the load loop
	    	// touches only as many as IAPNames has.
	    	MyPrefs_AddIntKey("IAPGained0");
	    	MyPrefs_AddIntKey("IAPGained1");
	    	MyPrefs_AddIntKey("IAPGained2");
	    	MyPrefs_AddIntKey("IAPGained3");
	    	MyPrefs_AddIntKey("IAPGained4");
	    	MyPrefs_AddIntKey("IAPGained5");
	    	MyPrefs_AddIntKey("IAPGained6");
	    	MyPrefs_AddIntKey("IAPGained7");
	    	MyPrefs_AddIntKey("IAPGained8");
	    	MyPrefs_AddIntKey("IAPGained9");
	    	MyPrefs_AddIntKey("IAPGained10");
	    	MyPrefs_AddIntKey("IAPGained11");
	    	MyPrefs_AddIntKey("IAPGained12");
	    	MyPrefs_AddIntKey("IAPGained13");
	    	MyPrefs_AddIntKey("IAPGained14");
	    	MyPrefs_AddIntKey("IAPGained15");

	    	// NumFrames, CurrentLeagueLevel, CurrentPracticeLevel and the other keys here are only
	    	// registered, so calls through MyPrefs_GetInt or MyPrefs_SetInt find them and do not
	    	// print a warning.
	    	MyPrefs_AddIntKey("NumFrames");
	    	MyPrefs_AddIntKey("Options_Music");
	    	MyPrefs_AddIntKey("Options_SFX");
	    	MyPrefs_AddIntKey("Options_Render");
	    	MyPrefs_AddIntKey("Options_Cue");
	    	MyPrefs_AddIntKey("Options_AutoChalk");
	    	MyPrefs_AddIntKey("Options_GuidesType");
	    	MyPrefs_AddIntKey("CurrentLeagueLevel");
	    	MyPrefs_AddIntKey("CurrentPracticeLevel");
	    	
	    	MyPrefs_AddIntKey("Stats_HighestBreak");
	    	MyPrefs_AddIntKey("Stats_ShotsTaken");
	    	MyPrefs_AddIntKey("Stats_BallsPotted");
	    	MyPrefs_AddIntKey("Stats_GamesPlayed");
	    	MyPrefs_AddIntKey("Stats_GameWon");
	    	MyPrefs_AddIntKey("Stats_50Breaks");
	    	MyPrefs_AddIntKey("Stats_100Breaks");
	    	MyPrefs_AddIntKey("Stats_MaximumBreaks");
	    	MyPrefs_AddIntKey("Stats_BreaksScoreTotal");
	    	MyPrefs_AddIntKey("Stats_BreaksCount");
	    	MyPrefs_AddIntKey("Stats_YellowsPotted");
	    	MyPrefs_AddIntKey("Stats_GreensPotted");
	    	MyPrefs_AddIntKey("Stats_BrownsPotted");
	    	MyPrefs_AddIntKey("Stats_BluesPotted");
	    	MyPrefs_AddIntKey("Stats_PinksPotted");
	    	MyPrefs_AddIntKey("Stats_BlacksPotted");
	    	MyPrefs_AddIntKey("Stats_FoulCount");
	    	
			MyPrefs_AddIntKey("HighestBreakThisMatch");
			MyPrefs_AddIntKey("GameStarted");
			
    		// One high-score key per opponent. Opponent names are strings, kept outside the
    		// registered int keys and the cloud int storage.
    		for(int i = 0; i < 128; i++)
    		{
				MyPrefs_AddIntKey("Opponent_HS" + i);
    		}
    	
	        // Looks the save component up by object name. If no "LoadSave" object exists, Find
	        // returns null and the GetComponent call throws, ending the startup.
	        SaveData = GameObject.Find("LoadSave").GetComponent<PersistentData>();
    	
        	GrabAmmount = 25;

	        LocationNames = new string[4];
	        LocationNames[0] = "THE GARAGE";
			LocationNames[1] = "SKY LOUNGE";
			LocationNames[2] = "SHEFFIELD EXHIBITION HALL";
			LocationNames[3] = "THE OLD MILL";
	        // IAPNames indexes line up with IAPGained and the "IAPGained"+index keys; entries 7, 8
	        // and 9 are the venue unlocks that InitialAfteriCloudHasLoaded checks.
	        IAPNames = new string[10];
	        IAPNames[0] = "FULLACCESS";
	        IAPNames[1] = "AUTOCHALK";
	        IAPNames[2] = "GRAPHITECUE";
	        IAPNames[3] = "VINTAGEPROCUE";
	        IAPNames[4] = "PROGUIDES";
	        IAPNames[5] = "PROSTATS";
	        IAPNames[6] = "POOL";
	        IAPNames[7] = "VENUE2UNLOCK";
	        IAPNames[8] = "VENUE3UNLOCK";
	        IAPNames[9] = "VENUE4UNLOCK";

        	// Allocates the pro-stats arrays here, ahead of InitialAfteriCloudHasLoaded, which
        	// fills them from saved data.
        	InitProStats();

			// Both managers are found by type in the loaded scenes; audioManager is used right
			// away, so it must be present.
			LBManager = FindObjectOfType(typeof(LeaderboardManager)) as LeaderboardManager;
        	audioManager = FindObjectOfType(typeof(AudioManager)) as AudioManager;
            // Each effect clip in the populate group is reported as a sample count at 44100 Hz,
            // for example 0.5 s gives 22050, and an empty slot reports 0.
            for(int i = 0; i < audioManager.fx[audioManager.populateGroupNumber].clip.Length; i++)
			{
				if(audioManager.fx[audioManager.populateGroupNumber].clip[i] != null) ENGINE_SetAudioSampleLength(i, (int)(audioManager.fx[audioManager.populateGroupNumber].clip[i].length*44100.0f));
				else ENGINE_SetAudioSampleLength(i, 0);
			}	

        	// These arrays are allocated before InitialAfteriCloudHasLoaded indexes them.
        	// IAPPrices and IAPGained take their length from IAPNames, so IAPNames must be filled
        	// first.
        	LeaguePoints = new int[16];
        	LeagueSaveName = new string[16];
        	IAPPrices = new string[IAPNames.Length];
	        IAPGained = new bool[IAPNames.Length];
        	LocationLocked = new int[16];
        	UnlockNextScore = new int[16];

        	MyName = "Me";

	        // Built-in tables for 128 opponents; InitialAfteriCloudHasLoaded later overrides names
	        // and high scores with any saved values.
	        OpponentNames = new string[128];
	    	OpponentHighScores = new int[128];
	    	OpponentAIMods = new int[128];

	        //0-10
        	OpponentNames[0] = "Owen Fairley";
        	OpponentNames[1] = "Hugo Brandt";
        	OpponentNames[2] = "Victor Penrose";
        	OpponentNames[3] = "Nigel Ashby";
        	OpponentNames[4] = "Wesley Carrow";
        	OpponentNames[5] = "Roland Tisdale";
        	OpponentNames[6] = "Gavin Merrow";
        	OpponentNames[7] = "Quentin Hale";
        	OpponentNames[8] = "Leon Partridge";
        	OpponentNames[9] = "Miles Ferrier";
        	OpponentNames[10] = "Oscar Langley";
        	//11-15
        	OpponentNames[11] = "Duncan Whitlow";
	        OpponentNames[12] = "Rupert Gale";
	        OpponentNames[13] = "Ivan Stroud";
	        OpponentNames[14] = "Declan Marsh";
	        OpponentNames[15] = "Felix Norbury";
	        //16-21
	        OpponentNames[16] = "Harvey Quill";
	        OpponentNames[17] = "Glen Adderley";
	        OpponentNames[18] = "Trevor Blakey";
	        OpponentNames[19] = "Warren Cresswell";
	        OpponentNames[20] = "Seth Holloway";
	        OpponentNames[21] = "Vernon Pike";
        	//22-31
	        OpponentNames[22] = "Ralph Tanner";
			OpponentNames[23] = "Eric Lowther";
        	OpponentNames[24] = "Nolan Brigg";
        	OpponentNames[25] = "Perry Oakes";
        	OpponentNames[26] = "Elliot Varney";
        	OpponentNames[27] = "Graham Sutcliffe";
        	OpponentNames[28] = "Ross Pemberton";
        	OpponentNames[29] = "Stanley Goodwin";
        	OpponentNames[30] = "Barney Voss";
        	OpponentNames[31] = "Ray Fennick";

			//32-48
        	OpponentNames[32] = "Lionel Ashdown";
        	OpponentNames[33] = "Desmond Kray";
        	OpponentNames[34] = "Terence Blyth";
        	OpponentNames[35] = "Aaron Whitby";
        	OpponentNames[36] = "Jason Orrell";
        	OpponentNames[37] = "Colm Redfern";
        	OpponentNames[38] = "Byron Keeley";
        	OpponentNames[39] = "Kenneth Dray";
        	OpponentNames[40] = "Louis Hartnell";
        	OpponentNames[41] = "Piet Oorsel";
        	OpponentNames[42] = "Damian Kettle";
        	OpponentNames[43] = "Alistair Brodie";
        	OpponentNames[44] = "Jakub Novaczek";
        	OpponentNames[45] = "Gordon Rashby";
        	OpponentNames[46] = "Lloyd Penney";
        	OpponentNames[47] = "Henry Tsang";
        	OpponentNames[48] = "Julius Wren";
        	
	        //49-56
        	OpponentNames[49] = "Rex Thornbury";
	        OpponentNames[50] = "Fabio Santelli";
	        OpponentNames[51] = "Derek Moffat";
        	OpponentNames[52] = "Clayton Birch";
        	OpponentNames[53] = "Morgan Fletcher";
        	OpponentNames[54] = "Reg Alder";
        	OpponentNames[55] = "Sidney Crook";
        	OpponentNames[56] = "Arne Lindqvist";
        	
	        //57-63
        	OpponentNames[57] = "Walter Prynne";
        	OpponentNames[58] = "Troy Haddon";
        	OpponentNames[59] = "Lenny Corrigan";
        	OpponentNames[60] = "Cecil Ashwell";
        	OpponentNames[61] = "Gregor Dunmore";
        	OpponentNames[62] = "Angus Rennie";
        	OpponentNames[63] = "Maurice Eldon";
        	
        	//64-70
        	OpponentNames[64] = "Timothy Carver";
        	OpponentNames[65] = "Lars Hedlund";
        	OpponentNames[66] = "Raymond Upton";
        	OpponentNames[67] = "Callum Brisk";
        	OpponentNames[68] = "Xavier Moulton";
        	OpponentNames[69] = "Alfie Grange";
        	OpponentNames[70] = "Kieran Stowe";
        	
        	//71-80
        	OpponentNames[71] = "Dwayne Parfitt";
        	OpponentNames[72] = "Ollie Hathaway";
        	OpponentNames[73] = "Sam Ferris";
        	OpponentNames[74] = "Nils Barlow";
        	OpponentNames[75] = "Diego Marquez";
        	OpponentNames[76] = "Wei Tan";
        	OpponentNames[77] = "Kurt Ledger";
        	OpponentNames[78] = "Enzo Tatum";
        	OpponentNames[79] = "Harold Brenton";
        	OpponentNames[80] = "Jake Ormsby";
        	
        	//81-88
        	OpponentNames[81] = "Brett Saxby";
        	OpponentNames[82] = "Curtis Denholm";
        	OpponentNames[83] = "Rory Maitland";
        	OpponentNames[84] = "Gene Pollard";
        	OpponentNames[85] = "Imran Qadir";
        	OpponentNames[86] = "Sean Mallory";
        	OpponentNames[87] = "Dario Kemble";
        	OpponentNames[88] = "Lance Mowbray";
        	
        	//89-96
        	OpponentNames[89] = "Niall Garvey";
        	OpponentNames[90] = "Lim Boon Keat";
			OpponentNames[91] = "Neville Orchard";
			OpponentNames[92] = "Roy Penfold";
			OpponentNames[93] = "Emre Yilmazer";
			OpponentNames[94] = "Tyler Brook";
			OpponentNames[95] = "Conor Fitzell";
			OpponentNames[96] = "Hamish Lyle";
			
			//97-105
			OpponentNames[97] = "Arthur Quince";
			OpponentNames[98] = "Ewan Gorse";
			OpponentNames[99] = "Jasper Holt";
			OpponentNames[100] = "Kit Haversham";
			OpponentNames[101] = "Nikos Andrakis";
			OpponentNames[102] = "Finn Aldous";
			OpponentNames[103] = "Gareth Cartwright";
			OpponentNames[104] = "Kelvin Yau";
			OpponentNames[105] = "Jed Sorrell";
			
			//106-112
			OpponentNames[106] = "Otto Brenner";
			OpponentNames[107] = "Bryn Halstead";
			OpponentNames[108] = "Isaac Melrose";
			OpponentNames[109] = "Ravi Doshi";
			OpponentNames[110] = "Gerald Pinner";
			OpponentNames[111] = "Dev Kingsley";
			OpponentNames[112] = "Clint Harrow";
			
			//113-121
			OpponentNames[113] = "Marcus Thorne";
			OpponentNames[114] = "Lucas Ferrand";
			OpponentNames[115] = "Reuben Dacre";
			OpponentNames[116] = "Sven Arkwright";
			OpponentNames[117] = "Archie Calloway";
			OpponentNames[118] = "Darius Lomax";
			OpponentNames[119] = "Benedict Rooke";
			OpponentNames[120] = "Wilf Ackroyd";
			OpponentNames[121] = "Percy Dunwell";			

			//122-127
			OpponentNames[122] = "Vince Harland";
			OpponentNames[123] = "Abe Colfax";
			OpponentNames[124] = "Donald Mercer";
			OpponentNames[125] = "Cyril Bastow";
			OpponentNames[126] = "Gus Tremaine";
			OpponentNames[127] = "Monty Selwood";

	        // Defaults exist for opponents 0 to 111; the rest stay 0 until loaded, and entry 122
	        // gets its marker bit during loading.
	        OpponentHighScores[0] = 47;
	        OpponentHighScores[1] = 24;
	        OpponentHighScores[2] = 56;
	        OpponentHighScores[3] = 38;
	        OpponentHighScores[4] = 29;
	        OpponentHighScores[5] = 50;
	        OpponentHighScores[6] = 22;
	        OpponentHighScores[7] = 31;
	        OpponentHighScores[8] = 44;
	        OpponentHighScores[9] = 25;
	        OpponentHighScores[10] = 46;
	        OpponentHighScores[11] = 62;
	        OpponentHighScores[12] = 29;
	        OpponentHighScores[13] = 33;
	        OpponentHighScores[14] = 57;
	        OpponentHighScores[15] = 22;
	        OpponentHighScores[16] = 85;
	        OpponentHighScores[17] = 75;
	        OpponentHighScores[18] = 87;
	        OpponentHighScores[19] = 65;
	        OpponentHighScores[20] = 91;
	        OpponentHighScores[21] = 80;
	        OpponentHighScores[22] = 101;
	        OpponentHighScores[23] = 90;
	        OpponentHighScores[24] = 67;
	        OpponentHighScores[25] = 73;
	        OpponentHighScores[26] = 96;
	        OpponentHighScores[27] = 104;
	        OpponentHighScores[28] = 97;
	        OpponentHighScores[29] = 75;
	        OpponentHighScores[30] = 88;
	        OpponentHighScores[31] = 147;
	        OpponentHighScores[32] = 147;
	        OpponentHighScores[33] = 123;
	        OpponentHighScores[34] = 137;
	        OpponentHighScores[35] = 122;
	        OpponentHighScores[36] = 115;
	        OpponentHighScores[37] = 135;
	        OpponentHighScores[38] = 137;
	        OpponentHighScores[39] = 145;
	        OpponentHighScores[40] = 116;
	        OpponentHighScores[41] = 128;
	        OpponentHighScores[42] = 119;
	        OpponentHighScores[43] = 123;
	        OpponentHighScores[44] = 117;
	        OpponentHighScores[45] = 122;
	        OpponentHighScores[46] = 115;
	        OpponentHighScores[47] = 135;
	        OpponentHighScores[48] = 137;
	        OpponentHighScores[49] = 145;
	        OpponentHighScores[50] = 116;
	        OpponentHighScores[51] = 128;
	        OpponentHighScores[52] = 119;
	        OpponentHighScores[53] = 133;
	        OpponentHighScores[54] = 117;
	        OpponentHighScores[55] = 122;
	        OpponentHighScores[56] = 115;
	        OpponentHighScores[57] = 135;
	        OpponentHighScores[58] = 137;
	        OpponentHighScores[59] = 145;
	        OpponentHighScores[60] = 136;
	        OpponentHighScores[61] = 128;
	        OpponentHighScores[62] = 119;
	        OpponentHighScores[63] = 123;
	        OpponentHighScores[64] = 117;
	        OpponentHighScores[65] = 122;
	        OpponentHighScores[66] = 145;
	        OpponentHighScores[67] = 135;
	        OpponentHighScores[68] = 137;
	        OpponentHighScores[69] = 145;
	        OpponentHighScores[70] = 116;
	        OpponentHighScores[71] = 128;
	        OpponentHighScores[72] = 139;
	        OpponentHighScores[73] = 123;
	        OpponentHighScores[74] = 117;
	        OpponentHighScores[75] = 132;
	        OpponentHighScores[76] = 115;
	        OpponentHighScores[77] = 135;
	        OpponentHighScores[78] = 137;
	        OpponentHighScores[79] = 145;
	        OpponentHighScores[80] = 136;
	        OpponentHighScores[81] = 128;
	        OpponentHighScores[82] = 119;
	        OpponentHighScores[83] = 133;
	        OpponentHighScores[84] = 137;
	        OpponentHighScores[85] = 122;
	        OpponentHighScores[86] = 115;
	        OpponentHighScores[87] = 135;
	        OpponentHighScores[88] = 137;
	        OpponentHighScores[89] = 145;
	        OpponentHighScores[90] = 141;
	        OpponentHighScores[91] = 128;
	        OpponentHighScores[92] = 119;
	        OpponentHighScores[93] = 123;
	        OpponentHighScores[94] = 117;
	        OpponentHighScores[95] = 122;
	        OpponentHighScores[96] = 115;
	        OpponentHighScores[97] = 135;
	        OpponentHighScores[98] = 137;
	        OpponentHighScores[99] = 145;
	        OpponentHighScores[100] = 116;
	        OpponentHighScores[101] = 128;
	        OpponentHighScores[102] = 139;
	        OpponentHighScores[103] = 123;
	        OpponentHighScores[104] = 137;
	        OpponentHighScores[105] = 122;
	        OpponentHighScores[106] = 125;
	        OpponentHighScores[107] = 135;
	        OpponentHighScores[108] = 142;
	        OpponentHighScores[109] = 145;
	        OpponentHighScores[110] = 136;
	        OpponentHighScores[111] = 128;
	        // Each value starts as i % 3, drops to i & 1 when i is a multiple of 3, and becomes 3
	        // when i is a multiple of 16. For example, 7 gives 1, 9 gives 9 & 1 = 1, 6 gives 0,
	        // and 16 gives 3.
	        for(int i = 0; i < 128; i++)
	        {
	        	OpponentAIMods[i] = i % 3;
	        	if(i % 3 == 0) OpponentAIMods[i] = i & 1;
	        	if((i & 15) == 0) OpponentAIMods[i] = 3;
        	}
        	// Explicit overrides set these opponents to 3, whatever the pattern above produced.
        	OpponentAIMods[11] = 3;
        	OpponentAIMods[20] = 3;
        	OpponentAIMods[26] = 3;
        	OpponentAIMods[32] = 3;
        	OpponentAIMods[37] = 3;
        	OpponentAIMods[42] = 3;
        	OpponentAIMods[44] = 3;
        	OpponentAIMods[49] = 3;
        	OpponentAIMods[50] = 3;
        	OpponentAIMods[55] = 3;
        	OpponentAIMods[60] = 3;
        	OpponentAIMods[62] = 3;

			// Order matters: cloud storage is applied to PlayerPrefs first, so the reads that
			// follow pick up cloud values unless a mismatch was flagged.
			MyPrefs_CreateIntStorage();
			InitialAfteriCloudHasLoaded();
			
        	// Unlock thresholds for the first three venues; they replace the -1 set during
        	// loading.
        	UnlockNextScore[0] = 5000;
        	UnlockNextScore[1] = 7000;//2:3
            UnlockNextScore[2] = 15000;

			
        	int resetIAPs = 0;
        	if(resetIAPs != 0)
        	{
       			//resetting
		    	LocationLocked[0] = 1;
		    	LocationLocked[1] = 1;
		    	LocationLocked[2] = 1;
		    	LocationLocked[3] = 1;
				for(int i = 0; i < 16; i++)
				{
					LeaguePoints[i] = 0;	
					MyPrefs_SetInt(LeagueSaveName[i], LeaguePoints[i]);
				}
				MyPrefs_SetInt("Location1Locked", LocationLocked[0]);
			   	MyPrefs_SetInt("Location2Locked", LocationLocked[1]);
			   	MyPrefs_SetInt("Location3Locked", LocationLocked[2]);
			   	MyPrefs_SetInt("Location4Locked", LocationLocked[3]);
	        	UnlockNextScore[0] = 500000;
	        	UnlockNextScore[1] = 500000;//2:3
	            UnlockNextScore[2] = 500000;
	            
				PracticeNumReds = 10;
				for(int i = 0; i < IAPNames.Length; i++)
				{
					IAPGained[i] = true;
					if(i == 0) IAPGained[0] = true;
					if(IAPGained[i] == true) MyPrefs_SetInt("IAPGained" + i, 1);// yes
					else MyPrefs_SetInt("IAPGained" + i, 0);
				}
				Options_Cue = 0;
				MyPrefs_SetInt("Options_Cue", Options_Cue);
				Options_AutoChalk = 0;
				MyPrefs_SetInt("Options_AutoChalk", Options_AutoChalk);
				Options_GuidesType = 0;
				MyPrefs_SetInt("Options_GuidesType", Options_GuidesType);
			}
			
			int ResetStatsData = 0;

			if(ResetStatsData != 0)
			{
                Stats_HighestBreak = 0;
                Stats_ShotsTaken = 0;
                Stats_BallsPotted = 0;
                Stats_GamesPlayed = 0;
                Stats_GameWon = 0;
                Stats_50Breaks = 0;
                Stats_100Breaks = 0;
                Stats_MaximumBreaks = 0;
                Stats_BreaksScoreTotal = 0;
                Stats_BreaksCount = 0;
                Stats_YellowsPotted = 0;
                Stats_GreensPotted = 0;
                Stats_BrownsPotted = 0;
                Stats_BluesPotted = 0;
                Stats_PinksPotted = 0;
                Stats_BlacksPotted = 0;
                Stats_FoulCount = 0;

                for(int i = 0; i < 16; i++)
                {
                    PS.PerLeagueCurrentIndex[i] = 0;
                    PS.PerLeagueCurrentSize[i] = 0;
                }

                int[] points = new int[16];
                int[] rank = new int[16];
                int[] size = new int[] { 10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10 };
                float[] rankfinder = new float[] { 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f };
                PS.MasterCurrentIndex = 0;
                PS.MasterCurrentSize = 0;

                for(int i = 0; i < 256; i++)
                {
                    int tr = (int)Math.Abs(limeRand()) & 15;
					Stats_GamesPlayed++;
					if((limeRand() & 15) == 0)
					{
						Stats_100Breaks++;
						Stats_BreaksCount++;
						int beh = 100 + ((int)limeRand() & 31);
						Stats_BreaksScoreTotal += beh;
						if(beh > Stats_HighestBreak) Stats_HighestBreak = beh;
					}
					if((limeRand() & 7) == 0)
					{
						Stats_50Breaks++;
						Stats_BreaksCount++;
						int beh = 50 + ((int)limeRand() & 31);
						Stats_BreaksScoreTotal += beh;
						if(beh > Stats_HighestBreak) Stats_HighestBreak = beh;
					}
					if((limeRand() & 127) == 0)
					{
						Stats_MaximumBreaks++;
						Stats_BreaksCount++;
						Stats_BreaksScoreTotal += 147;
						if(147 > Stats_HighestBreak) Stats_HighestBreak = 147;
					}
					else
					{
						Stats_BreaksCount++;
						int beh = ((int)limeRand() & 31);
						Stats_BreaksScoreTotal += beh;
						if(beh > Stats_HighestBreak) Stats_HighestBreak = beh;
					}
					if((limeRand() & 3) == 0)
					{
						Stats_FoulCount += (int)limeRand() & 3;
					}
						 
					if((limeRand() & 3) == 0)points[tr] -= 100 + (int)(limeRand() & 63);
					else
					{
						Stats_GameWon++;
						points[tr] += 250 + (int)(limeRand() & 127);
					}
					if(points[tr] < 0)points[tr] = 0;
					size[tr] += (int)(limeRand () & 127);
					if((limeRand() & 1) == 0)rankfinder[tr] -= 0.03f;
					else rankfinder[tr] += 0.03f;
					if(rankfinder[tr] < 0)rankfinder[tr] = 0;
					if(rankfinder[tr] > 1)rankfinder[tr] = 1;
					rank[tr] = (int)(size[tr] * rankfinder[tr]);
					if(rank[tr] < 1)rank[tr] = 1;
						
					int balls = 10 + ((int)limeRand() & 31);
					Stats_ShotsTaken += balls;
					Stats_BallsPotted += (balls * (((int)limeRand() & 3) + 2))/5;

                    UpdateProStats(-1, points[tr], rank[tr], size[tr], 0);
                    UpdateProStats(tr, points[tr], rank[tr], size[tr], 1);
                    UpdateProStats(tr, points[tr], rank[tr], size[tr], 0);
                    SaveProStats();
                }
				MyPrefs_SetInt("Stats_HighestBreak", Stats_HighestBreak);
				MyPrefs_SetInt("Stats_ShotsTaken", Stats_ShotsTaken);
				MyPrefs_SetInt("Stats_BallsPotted", Stats_BallsPotted);
				MyPrefs_SetInt("Stats_GamesPlayed", Stats_GamesPlayed);
				MyPrefs_SetInt("Stats_GameWon", Stats_GameWon);
				MyPrefs_SetInt("Stats_50Breaks", Stats_50Breaks);
				MyPrefs_SetInt("Stats_100Breaks", Stats_100Breaks);
				MyPrefs_SetInt("Stats_MaximumBreaks", Stats_MaximumBreaks);
				MyPrefs_SetInt("Stats_BreaksScoreTotal", Stats_BreaksScoreTotal);
				MyPrefs_SetInt("Stats_BreaksCount", Stats_BreaksCount);
				MyPrefs_SetInt("Stats_YellowsPotted", Stats_YellowsPotted);
				MyPrefs_SetInt("Stats_GreensPotted", Stats_GreensPotted);
				MyPrefs_SetInt("Stats_BrownsPotted", Stats_BrownsPotted);
				MyPrefs_SetInt("Stats_BluesPotted", Stats_BluesPotted);
				MyPrefs_SetInt("Stats_PinksPotted", Stats_PinksPotted);
				MyPrefs_SetInt("Stats_BlacksPotted", Stats_BlacksPotted);
				MyPrefs_SetInt("Stats_FoulCount", Stats_FoulCount);

                print("Pro stats size next " + PS.MasterCurrentSize + "  index " + PS.MasterCurrentIndex);
			}
			// Built after loading because the venue entry depends on the loaded LocationLocked
			// values.
			CreateDefaultStoreData();

			// Waits one second, then loads scene index 1. once is set only afterwards, but the
			// whole startup stays inside the once == 0 branch.
			yield return new WaitForSeconds(1);
			
			Application.LoadLevel(1);
			once = 1;
        }
    }

	/// <summary>
	/// Records achievement x as bit x of OpponentHighScores[122] and saves it.
	/// AchievementJustGained is raised only when the bit was clear; for example, x = 7 on
	/// Int32.MinValue gives 0x80000080 and raises the flag, while a repeat call leaves the flag as
	/// it was. x should stay within 0 to 30, because bit 31 is the marker.
	/// </summary>
	public void SetAchievement(int x)
	{
		print("*** Achievement " + x + " gained!!!");
		if( ((OpponentHighScores[122] >> x) & 1) == 0 ) AchievementJustGained = true;
		OpponentHighScores[122] |= (1 << (x & 31));
		MyPrefs_SetInt("Opponent_HS" + 122, OpponentHighScores[122]);
	}
	/// <summary>
	/// Returns whether bit x of entry 122 is set; shifting an int by x uses only the low five bits
	/// of x, matching the x &amp; 31 in SetAchievement.
	/// </summary>
	public bool CheckAchievement(int x)
	{
		if(((OpponentHighScores[122] >> x) & 1) == 1) return true;
		else return false;
	}

	/// <summary>
	/// Fixed starting seed, so the sequence is the same on every run.
	/// </summary>
	private long rand_seed = 564356L;

	/// <summary>
	/// Linear congruential generator. Dividing by 65536 drops the low 16 bits of the seed, and %
	/// 32768 keeps the next 15. Long arithmetic wraps silently in the default unchecked context, so
	/// the seed can turn negative, and the result then falls between -32767 and 0.
	/// </summary>
	public long limeRand()
	{
		rand_seed = rand_seed * 1103515245 + 12345;
		return(rand_seed/65536) % 32768;            // random(0,2^15)
	}

    /// <summary>
    /// One store entry. Serializable lets Unity serialise the _IAPData array that holds these.
    /// </summary>
    [System.Serializable]
    public struct IAP
    {
        public bool enabled;
        public int SortID;
        public string ProductID;
        public string Name;
        public string Description;
        public string LongDescription;
        public string Footnote;
        public string Prerequisite;
    }

    /// <summary>
    /// Builds the store list in _IAPData: six fixed entries in slots 0 to 5, then at most one
    /// venue-unlock entry, and sets appcount to the number of slots filled. The slots left over out
    /// of 32 keep default values.
    /// </summary>
    public void CreateDefaultStoreData()
    {
        _IAPData = new IAP[32];

        // x is both the slot being filled and its SortID, so entries sort in the order they are
        // written.
        int x = 0;
        // Slot 0 is filled but disabled.
        _IAPData[x].enabled = false;
        _IAPData[x].SortID = x;
        _IAPData[x].ProductID = "FULLACCESS";
        _IAPData[x].Name = "Full Game";
        _IAPData[x].Description = "Gain league access and customisable practice mode";
        _IAPData[x].Footnote = string.Empty;
        _IAPData[x].Prerequisite = string.Empty;
        _IAPData[x].LongDescription =
            "Play fully customisable practice games and access the league system via the first venue.\n\n" +
            "Features:\n" +
            "- Fully customisable practice games\n" +
            "- Setup 6, 10, 15 Reds during practice\n" +
            "- Choose advanced AI difficulties\n" +
            "- Gain access to league play in the first location\n" +
            "\n" +
            "*Note: Additional venues in both practice and league play, are only accessable when unlocked. Unlocking can be achieved by reaching the target score during league play, or instant access via the store.";

        x++;
        _IAPData[x].enabled = true;
        _IAPData[x].SortID = x;
        _IAPData[x].ProductID = "AUTOCHALK";
        _IAPData[x].Name = "Auto Chalk";
        _IAPData[x].Description = "Never forget to chalk your cue again";
        _IAPData[x].Footnote = string.Empty;
        _IAPData[x].Prerequisite = string.Empty;
        _IAPData[x].LongDescription =
            "When playing Snooker, you must remember to chalk your cue periodically. " +
            "Failure to do so can result in miscues, giving catastrophic shot accuracy - and of course this is most likely to happen when all your focus is on winning a difficult frame!\n\n" + 
            "Auto-Chalk removes the need to remember to apply chalk, so you never have to hear the dreaded 'scratch' sound again...\n\n" +
            "Features:\n" +
            "- Sooths and Calms nerves at difficult times.";

        x++;
        _IAPData[x].enabled = true;
        _IAPData[x].SortID = x;
        _IAPData[x].ProductID = "GRAPHITECUE";
        _IAPData[x].Name = "Graphite Cue";
        _IAPData[x].Description = "Feel the power of Graphite";
        _IAPData[x].Footnote = string.Empty;
        _IAPData[x].Prerequisite = string.Empty;
        _IAPData[x].LongDescription =
            "The Graphite Cue is a must for any power player. " +
            "Offering up to a whopping 120% of max power it also gives more spin range for those tricky swerve shots.\n\n" +
            "Features:\n" +
            "- 120% Max Power over standard Cues\n" +
            "- Adds greater spin and swerve potential to shots.\n";

        x++;
        _IAPData[x].enabled = true;
        _IAPData[x].SortID = x;
        _IAPData[x].ProductID = "VINTAGEPROCUE";
        _IAPData[x].Name = "Vintage Pro Cue";
        _IAPData[x].Description = "The Ultimate Cue for the master";
        _IAPData[x].Footnote = string.Empty;
        _IAPData[x].Prerequisite = string.Empty;
        _IAPData[x].LongDescription =
            "The Vintage Pro Cue not only looks the part, but gives an unrivaled level of control for the more expert player. " +
            "Not only offering an increase in max power, it offers you huge spin and swerve potential. Essential for negoiating your way out of trouble.\n\n" +
            "Features:\n" +
            "- The maximum amount of spin and swerve possible.\n" +
            "- 110% Max Power over standard Cues";

        x++;
        _IAPData[x].enabled = true;
        _IAPData[x].SortID = x;
        _IAPData[x].ProductID = "PROGUIDES";
        _IAPData[x].Name = "Pro Guides";
        _IAPData[x].Description = "A must for building big breaks";
        _IAPData[x].Footnote = string.Empty;
        _IAPData[x].Prerequisite = string.Empty;
        _IAPData[x].LongDescription =
            "Pro Guides will transform your game, by allowing you to build bigger and better breaks. " +
            "Longer guides will mean you will be more precise with your long game, whilst cue ball zones will help you position the cue for that all important next shot.|\n\n" +
            "Features:\n" +
            "- Longer Guide length.\n" +
            "- Shows potential cue ball zones\n";

        x++;
        _IAPData[x].enabled = true;
        _IAPData[x].SortID = x;
        _IAPData[x].ProductID = "PROSTATS";
        _IAPData[x].Name = "Pro Stats";
        _IAPData[x].Description = "Enhanced Stats to help track your progress over time";
        _IAPData[x].Footnote = string.Empty;
        _IAPData[x].Prerequisite = string.Empty;
        _IAPData[x].LongDescription =
            "Mad on Stats? Then this is add-on for you. Pro Stats will give you more in-depth info about your play.\n\n" +
            "Features:\n" +
            "- Colourful Bar Graphs.\n" +
            "- Stats shown as both an obsolute value and percentage of best.\n" +
            "- Stats recorded over time so you can plot your improvement and follow the trends.\n";

        x++;

        // The venue entry advertises the first locked venue of two, three and four. For example,
        // locks {0, 0, 1, 1} give "VENUE3UNLOCK" with the third location name.
        if (LocationLocked[2] == 1 || LocationLocked[3] == 1)
        {
            _IAPData[x].enabled = true;
            _IAPData[x].SortID = x;
            if (LocationLocked[1] == 1) _IAPData[x].ProductID = "VENUE2UNLOCK";
            else if (LocationLocked[2] == 1) _IAPData[x].ProductID = "VENUE3UNLOCK";
            else _IAPData[x].ProductID = "VENUE4UNLOCK";
            _IAPData[x].Name = "Next Venue";
            if (LocationLocked[1] == 1) _IAPData[x].Description = "Unlock the " + LocationNames[1] + " now!";
            else if(LocationLocked[2] == 1) _IAPData[x].Description = "Unlock the " + LocationNames[2] + " now!";
            else _IAPData[x].Description = "Unlock the " + LocationNames[3] + " now!";
            _IAPData[x].Footnote = string.Empty;
            _IAPData[x].Prerequisite = string.Empty;
            if (LocationLocked[1] == 1) _IAPData[x].LongDescription = "Can't wait to play in the next venue? Then unlock it now! Get instant access to " + LocationNames[1] + " for both league play and practice.";
            else if (LocationLocked[2] == 1) _IAPData[x].LongDescription = "Can't wait to play in the next venue? Then unlock it now! Get instant access to " + LocationNames[2] + " for both league play and practice.";
            else _IAPData[x].LongDescription = "Can't wait to play in the next venue? Then unlock it now! Get instant access to " + LocationNames[3] + " for both league play and practice.";
            x++;
        }

        // 6 when no venue entry was added and 7 when one was.
        appcount = x;
    }


    /// <summary>
    /// Store entries built by CreateDefaultStoreData; null until that runs at the end of startup.
    /// </summary>
    public IAP[] _IAPData;
	/// <summary>
	/// This field, not Stats_HighestBreak, is what a master snapshot in UpdateProStats stores as
	/// its highest break.
	/// </summary>
	public int HighestBreak = 0;
	
	public int ChangeReason = 0;
	public int ChangeFlag = 0;
	public int ChangeValue = 0;
	public int appcount;
	/// <summary>
	/// Raised by MyPrefs_SetString when iCloudEnabled is true and cleared by Update once it bumps
	/// the version; MyPrefs_SetInt never raises it.
	/// </summary>
	private bool UpdateiCloudVersion = false;
	public int UpSell = 0;

    /// <summary>
    /// Bumps the version once per pending string write. It does so only when storage exists, is
    /// non-empty and its slot 0 still equals the local version, and it then writes the new number
    /// into both slot 0 and PlayerPrefs.
    /// </summary>
    void Update()
    {
		if (MyPrefs_IntStorage_iCloud != null && MyPrefs_IntStorage_iCloud.Length > 0 && MyPrefs_IntStorage_iCloud[0] == iCloudVersionNumber && UpdateiCloudVersion)
		{
			iCloudVersionNumber++;
			MyPrefs_IntStorage_iCloud[0] = iCloudVersionNumber;
			// Goes to PlayerPrefs directly rather than through MyPrefs_SetInt, so it does not
			// raise UpdateiCloudVersion again.
			PlayerPrefs.SetInt("iCloudVersionNumber", iCloudVersionNumber);
			UpdateiCloudVersion = false;
		}
    }
    
	/// <summary>
	/// Capacity of the registered-key table; registration past 512 keys prints an error and leaves
	/// the key out.
	/// </summary>
	const int KI = 512;
	/// <summary>
	/// Registered int key names; the position of each name is its index into
	/// MyPrefs_IntStorage_iCloud.
	/// </summary>
	private string[] MyPrefs_IntStringKeys = new string[KI];
	/// <summary>
	/// Number of registered keys, and the length new cloud storage is given.
	/// </summary>
	private int MyPrefs_IntStringKeysCount = 0;
	/// <summary>
	/// Cloud int storage parallel to the registered keys. -999 marks a slot with no value, and slot
	/// 0 holds the cloud version number.
	/// </summary>
	public int[] MyPrefs_IntStorage_iCloud;
	/// <summary>
	/// Reads a string straight from PlayerPrefs; unlike the int wrappers, it checks no
	/// registration.
	/// </summary>
	public string MyPrefs_GetString(string key)
	{
		if(iCloudEnabled == false) return PlayerPrefs.GetString(key);
		return PlayerPrefs.GetString(key);
	}
	/// <summary>
	/// Writes a string to PlayerPrefs. With iCloudEnabled it also marks the version for Update to
	/// bump.
	/// </summary>
	public void MyPrefs_SetString(string key, string s)
	{
		if(iCloudEnabled == false) PlayerPrefs.SetString(key, s);
		else
		{
			PlayerPrefs.SetString(key, s);
			UpdateiCloudVersion = true;
		}
	}
	/// <summary>
	/// Same as the one-argument form, returning def when the key is absent.
	/// </summary>
	public string MyPrefs_GetString(string key, string def)
	{
		if(iCloudEnabled == false) return PlayerPrefs.GetString(key, def);
		return PlayerPrefs.GetString(key, def);
	}
	public bool MyPrefs_HasKey(string key)
	{
		if(iCloudEnabled == false) return PlayerPrefs.HasKey(key);
		return PlayerPrefs.HasKey(key);
	}
	/// <summary>
	/// Appends key to the registry and sets its storage index. A full table or a duplicate name
	/// prints a message and leaves the registry unchanged, so a repeat registration keeps the first
	/// index.
	/// </summary>
	public void MyPrefs_AddIntKey(string key)
	{
		if(MyPrefs_IntStringKeysCount == KI)
		{
			print("*** ERROR: Unable to add key (" + key + "), increase buffer");
			return;
		}
		// Linear scan for duplicates, so registration cost grows with the number of keys already
		// held.
		for(int i = 0; i < MyPrefs_IntStringKeysCount; i++)
		{
			if(MyPrefs_IntStringKeys[i] == key)
			{
				print("Key (" + key + ") already exists");
				return;
			}
		}
		MyPrefs_IntStringKeys[MyPrefs_IntStringKeysCount] = key;
		MyPrefs_IntStringKeysCount++;
	}
	/// <summary>
	/// Returns the key's registry index, or -1 when it was never registered, by scanning from the
	/// start.
	/// </summary>
	public int MyPrefs_CheckIntKey(string key)
	{
		for(int i = 0; i < MyPrefs_IntStringKeysCount; i++)
		{
			if(MyPrefs_IntStringKeys[i] == key) return i;
		}
		return -1;
	}
	/// <summary>
	/// Loads the cloud int array from SaveData. When it is missing or empty, a fresh one is built
	/// with every slot -999 and slot 0 at 0. When versions are close, cloud values are copied into
	/// PlayerPrefs; when they are five or more apart on a real loaded array, nothing is copied and
	/// iCloudMismatch is raised along with a ChangedDataType. Start must register all keys and set
	/// SaveData first.
	/// </summary>
	private void MyPrefs_CreateIntStorage()
	{
		bool good = true;
		MyPrefs_IntStorage_iCloud = SaveData.GetIntArray("IntStorage");
		// A fresh array means nothing to compare against, so good becomes false and the mismatch
		// branch is skipped.
		if(MyPrefs_IntStorage_iCloud == null)
		{
			print("IntStorage NULL");
			MyPrefs_IntStorage_iCloud = new int[MyPrefs_IntStringKeysCount];
			for(int i = 0; i < MyPrefs_IntStringKeysCount; i++)
			{
				MyPrefs_IntStorage_iCloud[i] = -999;
			}
			// Slot 0 is the version number, so a fresh array starts at version 0 instead of the
			// -999 marker.
			MyPrefs_IntStorage_iCloud[0] = 0;
			good = false;
		}
		else if(MyPrefs_IntStorage_iCloud.Length == 0)
		{
			print("IntStorage zero length");
			MyPrefs_IntStorage_iCloud = new int[MyPrefs_IntStringKeysCount];
			for(int i = 0; i < MyPrefs_IntStringKeysCount; i++)
			{
				MyPrefs_IntStorage_iCloud[i] = -999;
			}
			MyPrefs_IntStorage_iCloud[0] = 0;
			good = false;
		}
		// A length that differs from the key count only prints a warning; loading carries on with
		// the array as it is.
		if(MyPrefs_IntStorage_iCloud.Length != MyPrefs_IntStringKeysCount)
		{
			print("*** WARNING: iCloud int storage, is not of expected length");
		}

		iCloudVersionNumber = 0;
		//  Read local version count for iCloud update check
        iCloudVersionNumber = MyPrefs_GetInt("iCloudVersionNumber", iCloudVersionNumber);

        iCloudMismatch = false;
        print("local version " + iCloudVersionNumber + "  icloud version: " + MyPrefs_IntStorage_iCloud[0]);
		// Mismatch needs a difference of 5 or more; local 10 against cloud 3 differ by 7 and
		// trigger it, while 10 against 6 differ by 4 and take the copy path.
		if(good == true && Math.Abs(iCloudVersionNumber - MyPrefs_IntStorage_iCloud[0]) > 4)//   resync when updating version differ by at least 5
		{
			int x;
			ChangedDataType = 5;
			for(int i = 0; i < 128; i++)
			{
				// A differing saved name sets ChangedDataType to 32 plus that opponent's index, so
				// the highest such index wins.
				if(PlayerPrefs.HasKey("Opponent_Name" + i) == true && MyPrefs_GetString("Opponent_Name" + i, string.Empty) != PlayerPrefs.GetString("Opponent_Name" + i, string.Empty))
				{
					ChangedDataType = 32 + i;
				}
			}
    		for(int i = 0; i < IAPNames.Length; i++)
    		{
    			x = MyPrefs_CheckIntKey("IAPGained" + i);
    			// A cloud value that is set (neither -999 nor 0) and differs from the local flag
    			// sets type 4.
    			if(x != -1 && MyPrefs_IntStorage_iCloud[x] != -999 && MyPrefs_IntStorage_iCloud[x] != 0 && MyPrefs_IntStorage_iCloud[x] != PlayerPrefs.GetInt("IAPGained" + i, 0))
    			{
        			print("IAP " + i + " differnt to icloud" + MyPrefs_IntStorage_iCloud[x] + ", local " + PlayerPrefs.GetInt("IAPGained" + i, 0));
    				// Type 4 means a purchase recorded in the cloud but not locally.
    				ChangedDataType = 4;//this will trigger appexit to purchase already bought items
    			}
    		}
			// The stats checks run last, so a difference in games played overrides one in balls
			// potted, which overrides one in shots taken. ChangeValue holds the cloud value of the
			// last one that differed.
			x = MyPrefs_CheckIntKey("Stats_ShotsTaken");
			if(x != -1 && MyPrefs_IntStorage_iCloud[x] != PlayerPrefs.GetInt("Stats_ShotsTaken" , 0)) {ChangedDataType = 0; ChangeValue = MyPrefs_IntStorage_iCloud[x];}
			x = MyPrefs_CheckIntKey("Stats_BallsPotted");
			if(x != -1 && MyPrefs_IntStorage_iCloud[x] != PlayerPrefs.GetInt("Stats_BallsPotted", 0)) {ChangedDataType = 1; ChangeValue = MyPrefs_IntStorage_iCloud[x];}
			x = MyPrefs_CheckIntKey("Stats_GamesPlayed");
			if(x != -1 && MyPrefs_IntStorage_iCloud[x] != PlayerPrefs.GetInt("Stats_GamesPlayed", 0)) {ChangedDataType = 2; ChangeValue = MyPrefs_IntStorage_iCloud[x];}
			iCloudMismatch = true;
		}
		else
		{
			//reset local prefs to icloud prefs
			for(int i = 0; i < MyPrefs_IntStringKeysCount; i++)
			{
				// Every slot holding a real value overwrites the local preference of the same key;
				// slots still at -999 leave local values as they are.
				if(MyPrefs_IntStorage_iCloud[i] != -999) PlayerPrefs.SetInt(MyPrefs_IntStringKeys[i], MyPrefs_IntStorage_iCloud[i]);
			}
			print("Done");
		}
	}
	/// <summary>
	/// Returns PlayerPrefs' value or val. With iCloudEnabled, an unregistered key prints a warning
	/// but is still read.
	/// </summary>
	public int MyPrefs_GetInt(string key, int val)
	{
		if(iCloudEnabled == false) return PlayerPrefs.GetInt(key, val);
		int x = MyPrefs_CheckIntKey(key);
		if(x == -1)
		{
			print("*** WARNING: " + key + " not registered!");
		}
		return PlayerPrefs.GetInt(key, val);
	}
	/// <summary>
	/// Like the two-argument form, but with PlayerPrefs' own default for an absent key.
	/// </summary>
	public int MyPrefs_GetInt(string key)
	{
		if(iCloudEnabled == false) return PlayerPrefs.GetInt(key);
		int x = MyPrefs_CheckIntKey(key);
		if(x == -1)
		{
			print("*** WARNING: " + key + " not registered!");
		}
		return PlayerPrefs.GetInt(key);
	}
	/// <summary>
	/// Writes through to PlayerPrefs. With iCloudEnabled, an unregistered key only prints a
	/// warning; the write still happens and the version is not marked.
	/// </summary>
	public void MyPrefs_SetInt(string key, int val)
	{
		if(iCloudEnabled == false) PlayerPrefs.SetInt(key, val);
		else
		{
			int x = MyPrefs_CheckIntKey(key);
			if(x == -1)
			{
				print("*** WARNING: " + key + " not registered!");
			}
			PlayerPrefs.SetInt(key, val);
		}
	}
	
	/// <summary>
	/// Restores built-in opponents, clears achievements and cumulative stats, empties the pro-stats
	/// history and writes all of it through the MyPrefs wrappers. League scores that are not -1 go
	/// to 0. Venue locks and purchases are left untouched.
	/// </summary>
	public void ResetAllData()
	{
		print("Reset ALL DATA!!!");
		//  Reset opponents
        OpponentNames[0] = "Owen Fairley";
        OpponentNames[1] = "Hugo Brandt";
        OpponentNames[2] = "Victor Penrose";
        OpponentNames[3] = "Nigel Ashby";
        OpponentNames[4] = "Wesley Carrow";
        OpponentNames[5] = "Roland Tisdale";
        OpponentNames[6] = "Gavin Merrow";
        OpponentNames[7] = "Quentin Hale";
        OpponentNames[8] = "Leon Partridge";
        OpponentNames[9] = "Miles Ferrier";
        OpponentNames[10] = "Oscar Langley";
        //11-15
        OpponentNames[11] = "Duncan Whitlow";
        OpponentNames[12] = "Rupert Gale";
        OpponentNames[13] = "Ivan Stroud";
        OpponentNames[14] = "Declan Marsh";
        OpponentNames[15] = "Felix Norbury";
        //16-21
        OpponentNames[16] = "Harvey Quill";
        OpponentNames[17] = "Glen Adderley";
        OpponentNames[18] = "Trevor Blakey";
        OpponentNames[19] = "Warren Cresswell";
        OpponentNames[20] = "Seth Holloway";
        OpponentNames[21] = "Vernon Pike";
        //22-31
        OpponentNames[22] = "Ralph Tanner";
        OpponentNames[23] = "Eric Lowther";
        OpponentNames[24] = "Nolan Brigg";
        OpponentNames[25] = "Perry Oakes";
        OpponentNames[26] = "Elliot Varney";
        OpponentNames[27] = "Graham Sutcliffe";
        OpponentNames[28] = "Ross Pemberton";
        OpponentNames[29] = "Stanley Goodwin";
        OpponentNames[30] = "Barney Voss";
        OpponentNames[31] = "Ray Fennick";

        //32-48
        OpponentNames[32] = "Lionel Ashdown";
        OpponentNames[33] = "Desmond Kray";
        OpponentNames[34] = "Terence Blyth";
        OpponentNames[35] = "Aaron Whitby";
        OpponentNames[36] = "Jason Orrell";
        OpponentNames[37] = "Colm Redfern";
        OpponentNames[38] = "Byron Keeley";
        OpponentNames[39] = "Kenneth Dray";
        OpponentNames[40] = "Louis Hartnell";
        OpponentNames[41] = "Piet Oorsel";
        OpponentNames[42] = "Damian Kettle";
        OpponentNames[43] = "Alistair Brodie";
        OpponentNames[44] = "Jakub Novaczek";
        OpponentNames[45] = "Gordon Rashby";
        OpponentNames[46] = "Lloyd Penney";
        OpponentNames[47] = "Henry Tsang";
        OpponentNames[48] = "Julius Wren";

        //49-56
        OpponentNames[49] = "Rex Thornbury";
        OpponentNames[50] = "Fabio Santelli";
        OpponentNames[51] = "Derek Moffat";
        OpponentNames[52] = "Clayton Birch";
        OpponentNames[53] = "Morgan Fletcher";
        OpponentNames[54] = "Reg Alder";
        OpponentNames[55] = "Sidney Crook";
        OpponentNames[56] = "Arne Lindqvist";

        //57-63
        OpponentNames[57] = "Walter Prynne";
        OpponentNames[58] = "Troy Haddon";
        OpponentNames[59] = "Lenny Corrigan";
        OpponentNames[60] = "Cecil Ashwell";
        OpponentNames[61] = "Gregor Dunmore";
        OpponentNames[62] = "Angus Rennie";
        OpponentNames[63] = "Maurice Eldon";

        //64-70
        OpponentNames[64] = "Timothy Carver";
        OpponentNames[65] = "Lars Hedlund";
        OpponentNames[66] = "Raymond Upton";
        OpponentNames[67] = "Callum Brisk";
        OpponentNames[68] = "Xavier Moulton";
        OpponentNames[69] = "Alfie Grange";
        OpponentNames[70] = "Kieran Stowe";

        //71-80
        OpponentNames[71] = "Dwayne Parfitt";
        OpponentNames[72] = "Ollie Hathaway";
        OpponentNames[73] = "Sam Ferris";
        OpponentNames[74] = "Nils Barlow";
        OpponentNames[75] = "Diego Marquez";
        OpponentNames[76] = "Wei Tan";
        OpponentNames[77] = "Kurt Ledger";
        OpponentNames[78] = "Enzo Tatum";
        OpponentNames[79] = "Harold Brenton";
        OpponentNames[80] = "Jake Ormsby";

        //81-88
        OpponentNames[81] = "Brett Saxby";
        OpponentNames[82] = "Curtis Denholm";
        OpponentNames[83] = "Rory Maitland";
        OpponentNames[84] = "Gene Pollard";
        OpponentNames[85] = "Imran Qadir";
        OpponentNames[86] = "Sean Mallory";
        OpponentNames[87] = "Dario Kemble";
        OpponentNames[88] = "Lance Mowbray";

        //89-96
        OpponentNames[89] = "Niall Garvey";
        OpponentNames[90] = "Lim Boon Keat";
        OpponentNames[91] = "Neville Orchard";
        OpponentNames[92] = "Roy Penfold";
        OpponentNames[93] = "Emre Yilmazer";
        OpponentNames[94] = "Tyler Brook";
        OpponentNames[95] = "Conor Fitzell";
        OpponentNames[96] = "Hamish Lyle";

        //97-105
        OpponentNames[97] = "Arthur Quince";
        OpponentNames[98] = "Ewan Gorse";
        OpponentNames[99] = "Jasper Holt";
        OpponentNames[100] = "Kit Haversham";
        OpponentNames[101] = "Nikos Andrakis";
        OpponentNames[102] = "Finn Aldous";
        OpponentNames[103] = "Gareth Cartwright";
        OpponentNames[104] = "Kelvin Yau";
        OpponentNames[105] = "Jed Sorrell";

        //106-112
        OpponentNames[106] = "Otto Brenner";
        OpponentNames[107] = "Bryn Halstead";
        OpponentNames[108] = "Isaac Melrose";
        OpponentNames[109] = "Ravi Doshi";
        OpponentNames[110] = "Gerald Pinner";
        OpponentNames[111] = "Dev Kingsley";
        OpponentNames[112] = "Clint Harrow";

        //113-121
        OpponentNames[113] = "Marcus Thorne";
        OpponentNames[114] = "Lucas Ferrand";
        OpponentNames[115] = "Reuben Dacre";
        OpponentNames[116] = "Sven Arkwright";
        OpponentNames[117] = "Archie Calloway";
        OpponentNames[118] = "Darius Lomax";
        OpponentNames[119] = "Benedict Rooke";
        OpponentNames[120] = "Wilf Ackroyd";
        OpponentNames[121] = "Percy Dunwell";

        //122-127
        OpponentNames[122] = "Vince Harland";
        OpponentNames[123] = "Abe Colfax";
        OpponentNames[124] = "Donald Mercer";
        OpponentNames[125] = "Cyril Bastow";
        OpponentNames[126] = "Gus Tremaine";
        OpponentNames[127] = "Monty Selwood";

        // Restores defaults for opponents 0 to 111, matching Start; entries 112 to 127 keep
        // whatever values they had.
        OpponentHighScores[0] = 47;
        OpponentHighScores[1] = 24;
        OpponentHighScores[2] = 56;
        OpponentHighScores[3] = 38;
        OpponentHighScores[4] = 29;
        OpponentHighScores[5] = 50;
        OpponentHighScores[6] = 22;
        OpponentHighScores[7] = 31;
        OpponentHighScores[8] = 44;
        OpponentHighScores[9] = 25;
        OpponentHighScores[10] = 46;
        OpponentHighScores[11] = 62;
        OpponentHighScores[12] = 29;
        OpponentHighScores[13] = 33;
        OpponentHighScores[14] = 57;
        OpponentHighScores[15] = 22;
        OpponentHighScores[16] = 85;
        OpponentHighScores[17] = 75;
        OpponentHighScores[18] = 87;
        OpponentHighScores[19] = 65;
        OpponentHighScores[20] = 91;
        OpponentHighScores[21] = 80;
        OpponentHighScores[22] = 101;
        OpponentHighScores[23] = 90;
        OpponentHighScores[24] = 67;
        OpponentHighScores[25] = 73;
        OpponentHighScores[26] = 96;
        OpponentHighScores[27] = 104;
        OpponentHighScores[28] = 97;
        OpponentHighScores[29] = 75;
        OpponentHighScores[30] = 88;
        OpponentHighScores[31] = 147;
        OpponentHighScores[32] = 147;
        OpponentHighScores[33] = 123;
        OpponentHighScores[34] = 137;
        OpponentHighScores[35] = 122;
        OpponentHighScores[36] = 115;
        OpponentHighScores[37] = 135;
        OpponentHighScores[38] = 137;
        OpponentHighScores[39] = 145;
        OpponentHighScores[40] = 116;
        OpponentHighScores[41] = 128;
        OpponentHighScores[42] = 119;
        OpponentHighScores[43] = 123;
        OpponentHighScores[44] = 117;
        OpponentHighScores[45] = 122;
        OpponentHighScores[46] = 115;
        OpponentHighScores[47] = 135;
        OpponentHighScores[48] = 137;
        OpponentHighScores[49] = 145;

        OpponentHighScores[50] = 116;
        OpponentHighScores[51] = 128;

        OpponentHighScores[52] = 119;
        OpponentHighScores[53] = 133;
        OpponentHighScores[54] = 117;
        OpponentHighScores[55] = 122;
        OpponentHighScores[56] = 115;
        OpponentHighScores[57] = 135;
        OpponentHighScores[58] = 137;
        OpponentHighScores[59] = 145;
        OpponentHighScores[60] = 136;
        OpponentHighScores[61] = 128;
        OpponentHighScores[62] = 119;
        OpponentHighScores[63] = 123;
        OpponentHighScores[64] = 117;
        OpponentHighScores[65] = 122;
        OpponentHighScores[66] = 145;
        OpponentHighScores[67] = 135;
        OpponentHighScores[68] = 137;
        OpponentHighScores[69] = 145;
        OpponentHighScores[70] = 116;
        OpponentHighScores[71] = 128;
        OpponentHighScores[72] = 139;
        OpponentHighScores[73] = 123;
        OpponentHighScores[74] = 117;
        OpponentHighScores[75] = 132;
        OpponentHighScores[76] = 115;
        OpponentHighScores[77] = 135;
        OpponentHighScores[78] = 137;
        OpponentHighScores[79] = 145;
        OpponentHighScores[80] = 136;
        OpponentHighScores[81] = 128;
        OpponentHighScores[82] = 119;
        OpponentHighScores[83] = 133;
        OpponentHighScores[84] = 137;
        OpponentHighScores[85] = 122;
        OpponentHighScores[86] = 115;
        OpponentHighScores[87] = 135;
        OpponentHighScores[88] = 137;
        OpponentHighScores[89] = 145;
        OpponentHighScores[90] = 141;
        OpponentHighScores[91] = 128;
        OpponentHighScores[92] = 119;
        OpponentHighScores[93] = 123;
        OpponentHighScores[94] = 117;
        OpponentHighScores[95] = 122;
        OpponentHighScores[96] = 115;
        OpponentHighScores[97] = 135;
        OpponentHighScores[98] = 137;
        OpponentHighScores[99] = 145;
        OpponentHighScores[100] = 116;
        OpponentHighScores[101] = 128;
        OpponentHighScores[102] = 139;
        OpponentHighScores[103] = 123;

        OpponentHighScores[104] = 137;
        OpponentHighScores[105] = 122;
        OpponentHighScores[106] = 125;
        OpponentHighScores[107] = 135;
        OpponentHighScores[108] = 142;

        OpponentHighScores[109] = 145;
        OpponentHighScores[110] = 136;
        OpponentHighScores[111] = 128;
        // Resets achievements to the marker value alone: bit 31 set and no achievement bits.
        OpponentHighScores[122] = Int32.MinValue;
        Stats_HighestBreak = 0;
        Stats_ShotsTaken = 0;
        Stats_BallsPotted = 0;
        Stats_GamesPlayed = 0;
        Stats_GameWon = 0;
        Stats_50Breaks = 0;
        Stats_100Breaks = 0;
        Stats_MaximumBreaks = 0;
        Stats_BreaksScoreTotal = 0;
        Stats_BreaksCount = 0;
        Stats_YellowsPotted = 0;
        Stats_GreensPotted = 0;
        Stats_BrownsPotted = 0;
        Stats_BluesPotted = 0;
        Stats_PinksPotted = 0;
        Stats_BlacksPotted = 0;
        Stats_FoulCount = 0;

        // Only counters are zeroed. Old slot contents stay in the arrays, but with sizes at 0 they
        // count as empty and are overwritten as new entries arrive.
        PS.MasterCurrentIndex = 0;
        PS.MasterCurrentSize = 0;
        for (int i = 0; i < 16; i++)
        {
            PS.PerLeagueCurrentIndex[i] = 0;
            PS.PerLeagueCurrentSize[i] = 0;
        }
        // Saves the emptied history so the next load also starts from empty.
        SaveProStats();

        MyPrefs_SetInt("Stats_HighestBreak", Stats_HighestBreak);
        MyPrefs_SetInt("Stats_ShotsTaken", Stats_ShotsTaken);
        MyPrefs_SetInt("Stats_BallsPotted", Stats_BallsPotted);
        MyPrefs_SetInt("Stats_GamesPlayed", Stats_GamesPlayed);
        MyPrefs_SetInt("Stats_GameWon", Stats_GameWon);
        MyPrefs_SetInt("Stats_50Breaks", Stats_50Breaks);
        MyPrefs_SetInt("Stats_100Breaks", Stats_100Breaks);
        MyPrefs_SetInt("Stats_MaximumBreaks", Stats_MaximumBreaks);
        MyPrefs_SetInt("Stats_BreaksScoreTotal", Stats_BreaksScoreTotal);
        MyPrefs_SetInt("Stats_BreaksCount", Stats_BreaksCount);
        MyPrefs_SetInt("Stats_YellowsPotted", Stats_YellowsPotted);
        MyPrefs_SetInt("Stats_GreensPotted", Stats_GreensPotted);
        MyPrefs_SetInt("Stats_BrownsPotted", Stats_BrownsPotted);
        MyPrefs_SetInt("Stats_BluesPotted", Stats_BluesPotted);
        MyPrefs_SetInt("Stats_PinksPotted", Stats_PinksPotted);
        MyPrefs_SetInt("Stats_BlacksPotted", Stats_BlacksPotted);
        MyPrefs_SetInt("Stats_FoulCount", Stats_FoulCount);
	    // Writes all 128 opponents back, including entry 122 with its cleared achievement bits.
	    for(int i = 0; i < 128; i++)
	    {
            MyPrefs_SetInt("Opponent_HS" + i, OpponentHighScores[i]);
            MyPrefs_SetString("Opponent_Name" + i, OpponentNames[i]);
	    }
	    // -1 for the current league level and 0 for GameStarted, as if no game had been started.
	    MyPrefs_SetInt("CurrentLeagueLevel", -1);
	    MyPrefs_SetInt("GameStarted", 0);//set flag for games saved, so use tutorial for cue colour
		
		for(int i = 0; i < 16; i++)
		{
			LeagueSaveName[i] = "LeagueScoreSaved" + (i+1);
			// Leagues that never had a saved value keep -1; all others go back to 0.
			if(LeaguePoints[i] != -1)LeaguePoints[i] = 0;	
			MyPrefs_SetInt(LeagueSaveName[i], LeaguePoints[i]);
		}
	}

    /// <summary>
    /// Requests the full-game upsell by setting UpSell to 1 for other code to act on. During a
    /// transition it logs and returns without changing UpSell.
    /// </summary>
    public void FullGameUpsell()
    {
        if (inTransition)
        {
            Debug.Log("Cancelling operation because: inTransition == true");
            return;
        }
		UpSell = 1;
		print("*** FULL GAME UPSELL!");
	}
}
