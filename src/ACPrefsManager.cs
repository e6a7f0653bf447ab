/// <summary>
/// Stores bonus bucks, scores, rider and bike stats, and purchase and ad flags in PlayerPrefs. Each
/// number is written through an offset-then-multiply encoding that its getter reverses with integer
/// division, and each flag is written as one of two distinct integers. Getters for bonus bucks and
/// scores first write zero when their key is missing, so they always decode a stored value; the
/// stat getters do not, and callers can check HasRiderStat or HasBikeStat first. Increment and
/// decrement read the decoded value, adjust it and write it back.
/// </summary>
public class ACPrefsManager
{
    public static bool IsDebugMode() {
        return false;
    }

    private static string bonusBucksKey = "30459812";
	public static int GetBonusBucks(){
		if (!UnityEngine.PlayerPrefs.HasKey(bonusBucksKey)){
			SetBonusBucks(0);
		}
		int returnValue = UnityEngine.PlayerPrefs.GetInt(bonusBucksKey);
        // This reverses SetBonusBucks: 10 is stored as (10+7)*23 = 391, and 391/23-7 gives 10. A
        // stored value not divisible by 23 is truncated by the division.
        returnValue = (returnValue / 23 - 7);
        return returnValue;
	}
    public static void SetBonusBucks(int bonusBucks)
    {
        bonusBucks = (bonusBucks + 7) * 23;
        UnityEngine.PlayerPrefs.SetInt(bonusBucksKey, bonusBucks);
    }
    public static void IncrementBonusBucks(int amount)
    {
        SetBonusBucks(GetBonusBucks() + amount);
    }
	public static void DecrementBonusBucks(int amount){
		SetBonusBucks(GetBonusBucks() - amount);
	}

    private static string scoreKey = "94839256";
	public static int GetScore(){
		if (!UnityEngine.PlayerPrefs.HasKey(scoreKey)){
			SetScore(0);
		}
		int returnValue = UnityEngine.PlayerPrefs.GetInt(scoreKey);
		returnValue = (returnValue / 7 - 23);
		return returnValue;
	}
    public static void SetScore(int score)
    {
        score = (score + 23) * 7;
        UnityEngine.PlayerPrefs.SetInt(scoreKey, score);
    }
    public static void IncrementScore(int amount)
    {
        SetScore(GetScore() + amount);
    }
	public static void DecrementScore(int amount){
		SetScore(GetScore() - amount);
	}

    private static string riderKey = "845";
    private static string riderStatKey = "023";
    public static bool HasRiderStat(int rider, int stat) {
        // The key joins the prefix, the rider number, the stat prefix and the stat number as text,
        // so rider 2 and stat 3 give "84520233".
        return UnityEngine.PlayerPrefs.HasKey(riderKey + rider + riderStatKey + stat);
    }
	public static void SetRiderStat(int rider, int stat, int val){
        val = (val + 5) * 37;
		UnityEngine.PlayerPrefs.SetInt(riderKey + rider + riderStatKey + stat, val);
	}
	public static int GetRiderStat(int rider, int stat){
        // With no stored key, GetInt yields 0, which decodes to 0/37-5 = -5.
        int returnValue = UnityEngine.PlayerPrefs.GetInt(riderKey + rider + riderStatKey + stat);
        returnValue = (returnValue / 37 - 5);
        return returnValue;
	}

    private static string bikeKey = "645";
    private static string bikeStatKey = "498";
    public static bool HasBikeStat(int rider, int bike, int stat)
    {
        return UnityEngine.PlayerPrefs.HasKey(riderKey + rider + bikeKey + bike + bikeStatKey + stat);
    }
	public static void SetBikeStat(int rider, int bike, int stat, int val){
        val = (val + 11) * 31;
		UnityEngine.PlayerPrefs.SetInt(riderKey + rider + bikeKey + bike + bikeStatKey + stat, val);
	}
	public static int GetBikeStat(int rider, int bike, int stat){
        int returnValue = UnityEngine.PlayerPrefs.GetInt(riderKey + rider + bikeKey + bike + bikeStatKey + stat);
        returnValue = (returnValue / 31 - 11);
        return returnValue;
	}

	private static string initialRiderBucksKey = "00332456";
	public static bool GetInitialRiderBucksAdded(){
		// A missing key falls back to 54, so the flag reads false until
		// SetInitialRiderBucksAdded(true) stores 98. Any other stored number also reads false.
		return (UnityEngine.PlayerPrefs.GetInt(initialRiderBucksKey, 54) == 98);
	}
	public static void SetInitialRiderBucksAdded(bool val){
		if (val){
			UnityEngine.PlayerPrefs.SetInt(initialRiderBucksKey, 98);
		}
		else {
			UnityEngine.PlayerPrefs.SetInt(initialRiderBucksKey, 54);
		}
	}
	private static string initialBikeBucksKey = "00432556";
	public static bool GetInitialBikeBucksAdded(){
		return (UnityEngine.PlayerPrefs.GetInt(initialBikeBucksKey, 35) == 79);
	}
	public static void SetInitialBikeBucksAdded(bool val){
		if (val){
			UnityEngine.PlayerPrefs.SetInt(initialBikeBucksKey, 79);
		}
		else {
			UnityEngine.PlayerPrefs.SetInt(initialBikeBucksKey, 35);
		}
	}
	
	
	private static string removeAdsKey = "70019283";
	public static bool GetRemoveAds(){
		// This returns false whatever is stored, so the banner paths in Globals always run. The
		// stored remove-ads flag is read only by GetRemoveFullAds.
		return false;
	}
	public static bool GetRemoveFullAds(){
		// True for the paid build or when 103 is stored; the default 97 means ads are not removed.
		return (Globals.isPaidVersion || UnityEngine.PlayerPrefs.GetInt(removeAdsKey, 97) == 103);
	}
	public static void SetRemoveAds(bool val){
		if (val){
			UnityEngine.PlayerPrefs.SetInt(removeAdsKey, 103);
		}
		else {
			UnityEngine.PlayerPrefs.SetInt(removeAdsKey, 97);
		}
	}
	
	private static string purchaseKeyPrefix = "50234950";
	public static bool GetItemPurchased(string purchaseKey){
		// Each item key is the prefix followed by the caller's purchase key, and only a stored 31
		// counts as purchased.
		return (UnityEngine.PlayerPrefs.GetInt(purchaseKeyPrefix+purchaseKey, 23) == 31);
	}
	public static void SetItemPurchased(string purchaseKey, bool val){
		if (val){
			UnityEngine.PlayerPrefs.SetInt(purchaseKeyPrefix+purchaseKey, 31);
		}
		else {
			UnityEngine.PlayerPrefs.SetInt(purchaseKeyPrefix+purchaseKey, 23);
		}		
	}
	private static string levelScoreKey = "23144567";
	public static int GetScore(int level){
		if (!UnityEngine.PlayerPrefs.HasKey(levelScoreKey+level)){
			SetScore(level, 0);
		}
		int returnValue = UnityEngine.PlayerPrefs.GetInt(levelScoreKey+level);
		// Per-level scores use one key per level and multiplier 11: a score of 50 is stored as
		// (50+23)*11 = 803.
		returnValue = returnValue/11 - 23;
		return returnValue;
	}
	public static void SetScore(int level, int score){
        score = (score + 23) * 11;
        UnityEngine.PlayerPrefs.SetInt(levelScoreKey + level, score);
    }	
}
