/*
 * Keeps one persistent game object that holds the run's player state, currencies and unlock
 * values, saves them through PlayerPrefs, and wraps Google Play Games sign-in and leaderboard
 * calls. The static instance property finds or creates the object, Awake keeps it across scene
 * loads, and Start activates Play Games and signs in. On success, sign-in reads the user name and
 * loads scores. Gem and gold counts exist only as encrypted Base64 strings behind properties.
 * LoadGameData and LoadGameItemObject read back what SaveGameData or SaveContinueData wrote, with
 * map arrays exchanged through ObjectInstance, while LoadBejererd and SaveBejewered handle the
 * currency and unlock keys, upgrading version 1 data once.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Security.Cryptography;
using System.Text;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.Monetization;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class SharData : MonoBehaviour
{
	/// <summary>
	/// Cached singleton; cleared in OnApplicationQuit so the next instance access looks it up
	/// again.
	/// </summary>
	private static SharData s_Instance = null;
    /// <summary>
    /// Picks which leaderboard span LoadScore requests next: false means all-time, true means
    /// weekly. The all-time callback flips it to true and chains the weekly load.
    /// </summary>
    private bool isWeekly = false;
	
    /// <summary>
    /// Filled from the authenticated user's name in OnPlayerConnected; stays empty when sign-in
    /// fails.
    /// </summary>
    string playerName = string.Empty;
	
    /// <summary>
    /// Set true by InitGameData and back to false by LoadGameData right after its reset, so true
    /// means the state is a fresh reset rather than loaded data.
    /// </summary>
    public bool isInitGame = false;
    public float ufoTime = 0;
    public float airPlaneTime = 0;
    public int introMovie = 1;
    public int atk = 0;
    public int ats = 0;
    public int def = 0;
    public int hpv = 0;
    public float backTimeScale = 1;
    public int swordLevel = 0;
    public int hpLevel = 0;
    public int axeLevel = 0;
    public int pickAxeLevel = 0;
    public int trapLevel = 0;
    public int mineLevel = 0;
    public int wallLevel = 0;
    public int fireLevle = 0;
    public int gunLevel = 0;
    public int gunLevel2 = 0;
    public int gunBullet = 0;
    public int gunBullet2 = 0;
    public int posionAtk = 0;
    public int posionDur = 0;
    public int trapDura = 0;
    public int wallDura = 0;
    public int treeCount = 0;
    public int ironCount = 0;
    public int meatCount = 0;
    public int keyCount = 0;
    public int lcoalCount = 0;
    public int coalCount = 0;
    public float playerHp = 0f;
    public int addItemNum = 0;
        //Korean default
    public bool isKorean = true;

    /// <summary>
    /// Encrypted Base64 text behind bejewrdCount and goldCount. While empty, Decrypt returns "0",
    /// so both counts read as 0. These strings, not the plain numbers, are what SaveBejewered
    /// persists.
    /// </summary>
    string sGem = string.Empty; 
    string sGold = string.Empty; 

    /// <summary>
    /// Each read decrypts and parses sGem, and each write encrypts the decimal text, so a compound
    /// update like += costs one decryption and one encryption. int.Parse throws if the decrypted
    /// text is not an integer.
    /// </summary>
    public int bejewrdCount { 
        get { return int.Parse(Decrypt(sGem, "12345678901234567890123456789012")); }
        set { sGem = Encrypt(value.ToString(), "12345678901234567890123456789012"); } 
    }

    /// <summary>
    /// Works like bejewrdCount, on sGold with the same key.
    /// </summary>
    public int goldCount {
        get { return int.Parse(Decrypt(sGold, "12345678901234567890123456789012")); }
        set { sGold = Encrypt(value.ToString(), "12345678901234567890123456789012"); }
    }

    public float moveSpeed = 1f;
    public int isRain = 0;
    public int day = 0;
    public float dayTime = 0;
    public int bestPoint = 0;
    public bool isGamePlaying = false;
    public float leftSensor = 1.0f;
    public float rightSensor = 1.0f;

    public int characterNum = 0;
    public int weaponNum = 0;
    public int characterLock = 1;
    public int weaponLock = 1;
    /// <summary>
    /// Persisted under the key "isgameLoadnew". The -1 stays only until a saved value exists, and
    /// the version 1 upgrade in LoadBejererd forces it to 0.
    /// </summary>
    public int isgameLoad = -1;

    /// <summary>
    /// Filled asynchronously by LoadScore callbacks from the player's own leaderboard entry:
    /// maxScore and maxRank from the all-time span, the w-prefixed pair from the weekly span.
    /// </summary>
    public long maxScore = 0;
    public long maxRank = 0;
    public long wmaxScore = 0;
    public long wmaxRank = 0;
    public float randomBoxTime = 0;
    public float randomBoxTime2 = 0;

    /// <summary>
    /// Returns bits 16 to 31 of Number as a value from 0 to 65535; for MAKEPARAM(5, 3) = 196613
    /// this gives 3.
    /// </summary>
    public int HiWord(int Number)
    {
        return ((Number >> 16) & 0xffff);
    }

    /// <summary>
    /// Returns the low 16 bits; LoWord(196613) is 5.
    /// </summary>
    public int LoWord(int Number)
    {
        return (Number & 0xffff);
    }

    /// <summary>
    /// Packs l into the low 16 bits and h into the high bits: MAKEPARAM(5, 3) = 5 | (3 &lt;&lt; 16)
    /// = 196613. Only l is masked, so bits of h above 15 are shifted out of the 32-bit int. An h of
    /// 32768 or more makes the result negative, and HiWord still returns h's low 16 bits.
    /// </summary>
    public int MAKEPARAM(int l, int h)
    {
        return ((l & 0xffff) | (h << 16));
    }
    public List<Vector2> objectList;

    /// <summary>
    /// Both sources are added and assigned by the instance property when it creates the object; the
    /// BGM source loops and the effect source does not.
    /// </summary>
    private AudioSource myBgmAudio;
    private AudioSource myEffectAudio;

    /// <summary>
    /// Back-up item and object arrays, set by SetBackData or loaded from the backobj keys; each
    /// entry is stored and loaded as four separate floats.
    /// </summary>
    public Vector4[] backobjItems;
    public Vector4[] backobjObjs;
    
    /// <summary>
    /// Encrypts the UTF-8 text with Rijndael in ECB mode with PKCS7 padding, using the UTF-8 bytes
    /// of key as the cipher key, and returns the ciphertext as Base64. ECB needs no IV, so Decrypt
    /// reverses it with the key alone. The key bytes must be a length Rijndael accepts, or setting
    /// Key throws.
    /// </summary>
    public static string Encrypt(string toEncrypt, string key)
    {
        byte[] keyArray = UTF8Encoding.UTF8.GetBytes(key);
        byte[] toEncryptArray = UTF8Encoding.UTF8.GetBytes(toEncrypt);

        RijndaelManaged rDel = new RijndaelManaged();
        rDel.Key = keyArray;
        rDel.Mode = CipherMode.ECB;
        rDel.Padding = PaddingMode.PKCS7;

        ICryptoTransform cTransform = rDel.CreateEncryptor();
        byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
        return Convert.ToBase64String(resultArray, 0, resultArray.Length);
    }

    /// <summary>
    /// Reverses Encrypt with the same settings. Null or empty input yields "0", which lets the
    /// currency getters read 0 before anything is stored. Text that is not Base64 makes
    /// FromBase64String throw, and data made with another key usually fails the padding check and
    /// throws.
    /// </summary>
    public static string Decrypt(string toDecrypt, string key)
    {
        if (toDecrypt == null)
            return "0";

        if (toDecrypt.CompareTo(string.Empty) == 0)
            return "0";

        byte[] keyArray = UTF8Encoding.UTF8.GetBytes(key);
        byte[] toEncryptArray = Convert.FromBase64String(toDecrypt);

        RijndaelManaged rDel = new RijndaelManaged();
        rDel.Key = keyArray;
        rDel.Mode = CipherMode.ECB;
        rDel.Padding = PaddingMode.PKCS7;
        ICryptoTransform cTransform = rDel.CreateDecryptor();
        byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);

        return UTF8Encoding.UTF8.GetString(resultArray);
    }
    /// <summary>
    /// Started by SignIn when authentication fails; it only waits for the end of the current frame
    /// and then ends.
    /// </summary>
    IEnumerator InitSharData()
    {
        yield return new WaitForEndOfFrame();
    }

	/// <summary>
	/// Builds a default Play Games configuration, then installs and activates the platform so
	/// Social calls go through Play Games. Only after that does it start sign-in, since SignIn
	/// authenticates through Social.
	/// </summary>
	void Start () {
      
		PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
			.Build();

        PlayGamesPlatform.InitializeInstance(config);
		// Activate the Google Play Games platform
		PlayGamesPlatform.Activate();
        
        SignIn();
        
    }

    /// <summary>
    /// Authenticates asynchronously. On success OnPlayerConnected records the name and loads
    /// scores; on failure the InitSharData coroutine runs.
    /// </summary>
    public void SignIn()
    {
            Social.localUser.Authenticate((bool success) => {
                if (success)
                {
                    OnPlayerConnected();
                }
                else
                {
                    StartCoroutine("InitSharData");
                }
            });
    }

    void OnDestroy()
    {
    }

    /// <summary>
    /// Requests two player-centered rows from the leaderboard. With isWeekly false it reads the
    /// all-time entry, sets isWeekly and calls itself, so one call fetches all-time and then weekly
    /// values. With isWeekly already true, only the weekly request runs and the flag stays true.
    /// </summary>
    void LoadScore()
    {
        if(isWeekly == true)
        {
            PlayGamesPlatform.Instance.LoadScores("LEADERBOARD_ID_PLACEHOLDER", LeaderboardStart.PlayerCentered, 2,
            LeaderboardCollection.Public,
            LeaderboardTimeSpan.Weekly,
            (data) => {
                wmaxScore = data.PlayerScore.value;
                wmaxRank = data.PlayerScore.rank;
        });
        }
        else
        {
            PlayGamesPlatform.Instance.LoadScores("LEADERBOARD_ID_PLACEHOLDER", LeaderboardStart.PlayerCentered, 2,
            LeaderboardCollection.Public,
            LeaderboardTimeSpan.AllTime,
            (data) => {
                maxScore = data.PlayerScore.value;
                maxRank = data.PlayerScore.rank;
                isWeekly = true;
            LoadScore();
        });
            
        }
            
        
    }
     /// <summary>
     /// If the user is not signed in, this starts authentication and shows the generic leaderboard
     /// UI once that succeeds. Without waiting for that callback, it then immediately asks Play
     /// Games to show the named leaderboard.
     /// </summary>
     public void OpenUI()
    {
        
        if (!Social.localUser.authenticated)
        {
            Social.localUser.Authenticate((bool success) =>
            {
                if (success)
                {
                    Social.ShowLeaderboardUI();
                }
                else
                {
                    
                }
            });
            
        }
        PlayGamesPlatform.Instance.ShowLeaderboardUI("LEADERBOARD_ID_PLACEHOLDER"); 

    }

    
    /// <summary>
    /// Reports score to the leaderboard. On success it resets isWeekly so LoadScore refreshes both
    /// the all-time and the weekly values; a failed report changes nothing.
    /// </summary>
    public void SubmitScore(int score)
    {
        PlayGamesPlatform.Instance.ReportScore(score, "LEADERBOARD_ID_PLACEHOLDER",(bool success) => {
            if (success)
            {
                isWeekly = false;
                LoadScore();
            
            }
            else
            {
            
            
            }

	});
    }

    /// <summary>
    /// Reached from the SignIn callback only after a successful authentication.
    /// </summary>
    void OnPlayerConnected()
    {

        playerName = Social.localUser.userName;

        LoadScore();
    }

    /// <summary>
    /// Tests bit count of data: GetBitData(5, 2) is true because 5 is binary 101. C# uses only the
    /// low five bits of an int shift count, so count 32 tests bit 0.
    /// </summary>
    public bool GetBitData(int data, int count)
    {
        if ((data & (1 << count)) != 0)
            return true;

        return false;
    }

    /// <summary>
    /// Returns data with bit count set or cleared and its other bits kept: SetBitData(5, 1, true)
    /// is 7 and SetBitData(5, 2, false) is 1. The caller must store the result, since data is
    /// passed by value.
    /// </summary>
    public int SetBitData(int data, int count, bool b)
    {
        if (b == true)
            return data | (1 << count);

        return data & (~(1 << count));
    }

    /// <summary>
    /// Loads currencies and unlock values. Zeroing both counts first puts the encrypted "0" into
    /// sGem and sGold, which then serve as defaults for missing keys, so a fresh install reads 0
    /// gems and 0 gold.
    /// </summary>
    public void LoadBejererd()
    {
        bejewrdCount = 0;
        goldCount = 0;
     
        sGem = PlayerPrefs.GetString("stringGem", sGem);
        sGold = PlayerPrefs.GetString("stringGold", sGold);
        characterLock = PlayerPrefs.GetInt("characterLock", characterLock);
        isgameLoad = PlayerPrefs.GetInt("isgameLoadnew", isgameLoad);
        weaponLock = PlayerPrefs.GetInt("weaponLock", weaponLock);
        introMovie = PlayerPrefs.GetInt("introMovie", introMovie);
    

        // A missing version key counts as 2, so only data marked as version 1 is upgraded. The
        // upgrade resets isgameLoad to 0, moves a positive plain bejewrdCount into the encrypted
        // gem value and adds 50 gold. SaveBejewered then writes version 2, so the upgrade runs
        // once.
        int v = PlayerPrefs.GetInt("version", 2);
        if (v == 1)
        {
            isgameLoad = 0;

            int plainGemCount = PlayerPrefs.GetInt("bejewrdCount", 0);
            if (plainGemCount > 0)
                bejewrdCount = plainGemCount;

            goldCount += 50;

            SaveBejewered();
        }
    }

    /// <summary>
    /// Rebuilds animals, items and objects from PlayerPrefs and hands them to ObjectInstance, then
    /// restores the back-up arrays here. Each array's size comes from its count key (0 when
    /// missing), and each component falls back to 0, the Vector4 default. ObjectInstance.instance
    /// and its playerObject must exist.
    /// </summary>
    public void LoadGameItemObject()
    {
        Vector4[] v4I = new Vector4[PlayerPrefs.GetInt("itemCount", 0)];
        Vector4[] v4O = new Vector4[PlayerPrefs.GetInt("objCount", 0)];
        Vector4[] v4A = new Vector4[PlayerPrefs.GetInt("animalCount", 0)];

        for (int i = 0; i < v4A.Length; ++i)
        {
            v4A[i].x = PlayerPrefs.GetFloat("objAnimX" + i, v4A[i].x);
            v4A[i].y = PlayerPrefs.GetFloat("objAnimY" + i, v4A[i].y);
            v4A[i].z = PlayerPrefs.GetFloat("objAnimZ" + i, v4A[i].z);
            v4A[i].w = PlayerPrefs.GetFloat("objAnimW" + i, v4A[i].w);
        }

        for (int i = 0; i < v4I.Length; ++i)
        {
            v4I[i].x = PlayerPrefs.GetFloat("objItemX" + i, v4I[i].x);
            v4I[i].y = PlayerPrefs.GetFloat("objItemY" + i, v4I[i].y);
            v4I[i].z = PlayerPrefs.GetFloat("objItemZ" + i, v4I[i].z);
            v4I[i].w = PlayerPrefs.GetFloat("objItemW" + i, v4I[i].w);
        }

        for (int i = 0; i < v4O.Length; ++i)
        {
            v4O[i].x = PlayerPrefs.GetFloat("objObjsX" + i, v4O[i].x);
            v4O[i].y = PlayerPrefs.GetFloat("objObjsY" + i, v4O[i].y);
            v4O[i].z = PlayerPrefs.GetFloat("objObjsZ" + i, v4O[i].z);
            v4O[i].w = PlayerPrefs.GetFloat("objObjsW" + i, v4O[i].w);
        }

        // Only the player's x position is saved, so y and z keep their current values.
        float pos = PlayerPrefs.GetFloat("playerPo", 0);
        Vector3 playerPos = ObjectInstance.instance.playerObject.transform.position;
        playerPos.x = pos;
        ObjectInstance.instance.playerObject.transform.position = playerPos;

        ObjectInstance.instance.SetMapAnimals(v4A);
        ObjectInstance.instance.SetMapItems(v4I);
        ObjectInstance.instance.SetMapObject(v4O);

        // Unlike the map arrays, these stay in this object for a later SaveContinueData or
        // SaveGameData instead of going to ObjectInstance.
        backobjItems = new Vector4[PlayerPrefs.GetInt("backitemCount", 0)];
        backobjObjs = new Vector4[PlayerPrefs.GetInt("backobjCount", 0)];
        for (int i = 0; i < backobjItems.Length; ++i)
        {
            backobjItems[i].x = PlayerPrefs.GetFloat("backobjItemX" + i, backobjItems[i].x);
            backobjItems[i].y = PlayerPrefs.GetFloat("backobjItemY" + i, backobjItems[i].y);
            backobjItems[i].z = PlayerPrefs.GetFloat("backobjItemZ" + i, backobjItems[i].z);
            backobjItems[i].w = PlayerPrefs.GetFloat("backobjItemW" + i, backobjItems[i].w);
        }

        for (int i = 0; i < backobjObjs.Length; ++i)
        {
            backobjObjs[i].x = PlayerPrefs.GetFloat("backobjObjsX" + i, backobjObjs[i].x);
            backobjObjs[i].y = PlayerPrefs.GetFloat("backobjObjsY" + i, backobjObjs[i].y);
            backobjObjs[i].z = PlayerPrefs.GetFloat("backobjObjsZ" + i, backobjObjs[i].z);
            backobjObjs[i].w = PlayerPrefs.GetFloat("backobjObjsW" + i, backobjObjs[i].w);
        }

    }

    /// <summary>
    /// Resets everything through InitGameData, then overwrites each field with its stored value.
    /// Every read defaults to the reset value, so a missing key leaves it in place, such as a fresh
    /// random ufoTime. moveSpeed and bestPoint are not stored and keep their reset values.
    /// </summary>
    public void LoadGameData()
    {

        InitGameData();
        // Clears the flag InitGameData just set, marking the state as loaded.
        isInitGame = false;

        swordLevel = PlayerPrefs.GetInt("swordLevel", swordLevel);
        hpLevel = PlayerPrefs.GetInt("hpLevel", hpLevel);
        axeLevel = PlayerPrefs.GetInt("axeLevel", axeLevel);
        pickAxeLevel = PlayerPrefs.GetInt("pickAxeLevel", pickAxeLevel);
        treeCount = PlayerPrefs.GetInt("treeCount", treeCount);
        ironCount = PlayerPrefs.GetInt("ironCount", ironCount);
        meatCount = PlayerPrefs.GetInt("meatCount", meatCount);
        keyCount = PlayerPrefs.GetInt("keyCount", keyCount);
        lcoalCount = PlayerPrefs.GetInt("lcoalCount", lcoalCount);
        isRain = PlayerPrefs.GetInt("isRain", isRain);
        day = PlayerPrefs.GetInt("day", day);
        dayTime = PlayerPrefs.GetFloat("dayTime", dayTime);
        playerHp = PlayerPrefs.GetFloat("playerHp", playerHp);
        coalCount = PlayerPrefs.GetInt("coalCount", coalCount);
        trapLevel = PlayerPrefs.GetInt("trapLevel", trapLevel);
        mineLevel = PlayerPrefs.GetInt("mineLevel", mineLevel);
        wallLevel = PlayerPrefs.GetInt("wallLevel", wallLevel);
        fireLevle = PlayerPrefs.GetInt("fireLevle", fireLevle);
        gunLevel = PlayerPrefs.GetInt("gunLevel", gunLevel);
        gunLevel2 = PlayerPrefs.GetInt("gunLevel2", gunLevel2);
        characterNum = PlayerPrefs.GetInt("characterNum", characterNum);
        weaponNum = PlayerPrefs.GetInt("weaponNum", weaponNum);
        gunBullet = PlayerPrefs.GetInt("gunBullet", gunBullet);
        gunBullet2 = PlayerPrefs.GetInt("gunBullet2", gunBullet2);
        trapDura = PlayerPrefs.GetInt("trapDura", trapDura);
        wallDura = PlayerPrefs.GetInt("wallDura", wallDura);
        ufoTime = PlayerPrefs.GetFloat("ufoTime", ufoTime);
        airPlaneTime = PlayerPrefs.GetFloat("airPlaneTime", airPlaneTime);
        randomBoxTime = PlayerPrefs.GetFloat("randomBoxTime", randomBoxTime);
        randomBoxTime2 = PlayerPrefs.GetFloat("randomBoxTime2", randomBoxTime2);
        posionAtk = PlayerPrefs.GetInt("posionAtk", posionAtk);
        posionDur = PlayerPrefs.GetInt("posionDur", posionDur);
    }

    /// <summary>
    /// Writes the version marker, the encrypted currency strings and the unlock values. Both save
    /// methods and the version 1 upgrade call it.
    /// </summary>
    public void SaveBejewered()
    {
        PlayerPrefs.SetInt("version", 2);
        PlayerPrefs.SetString("stringGem", sGem);
        PlayerPrefs.SetString("stringGold", sGold);
        PlayerPrefs.SetInt("characterLock", characterLock);
        PlayerPrefs.SetInt("isgameLoadnew", isgameLoad); 
        PlayerPrefs.SetInt("weaponLock", weaponLock);
        PlayerPrefs.SetInt("introMovie", introMovie);
       
    }

    /// <summary>
    /// Saves a resumable state with the same player fields as SaveGameData. The differences: both
    /// random box timers are stored as 0 and the map comes from the back-up arrays.
    /// </summary>
    public void SaveContinueData()
    {
        PlayerPrefs.SetInt("swordLevel", swordLevel);
        PlayerPrefs.SetInt("hpLevel", hpLevel);
        PlayerPrefs.SetInt("axeLevel", axeLevel);
        PlayerPrefs.SetInt("pickAxeLevel", pickAxeLevel);
        PlayerPrefs.SetInt("characterNum", characterNum);

        PlayerPrefs.SetInt("treeCount", treeCount);
        PlayerPrefs.SetInt("ironCount", ironCount);
        PlayerPrefs.SetInt("meatCount", meatCount);
        PlayerPrefs.SetInt("keyCount", keyCount);
        PlayerPrefs.SetInt("lcoalCount", lcoalCount);

        PlayerPrefs.SetInt("weaponNum", weaponNum);
        PlayerPrefs.SetInt("isRain", isRain);
        PlayerPrefs.SetFloat("playerHp", playerHp);
        PlayerPrefs.SetInt("day", day);
        PlayerPrefs.SetFloat("dayTime", dayTime);
        PlayerPrefs.SetInt("coalCount", coalCount);

 
        PlayerPrefs.SetInt("gunLevel", gunLevel);
        PlayerPrefs.SetInt("gunLevel2", gunLevel2);
        PlayerPrefs.SetFloat("playerPo", ObjectInstance.instance.playerObject.transform.position.x);

        PlayerPrefs.SetInt("gunBullet", gunBullet);
        PlayerPrefs.SetInt("gunBullet2", gunBullet2);
        PlayerPrefs.SetInt("wallDura", wallDura);
        PlayerPrefs.SetInt("trapDura", trapDura);
        PlayerPrefs.SetInt("trapLevel", trapLevel);
        PlayerPrefs.SetInt("wallLevel", wallLevel);
        PlayerPrefs.SetInt("mineLevel", mineLevel);
        PlayerPrefs.SetInt("fireLevle", fireLevle);
        PlayerPrefs.SetInt("posionAtk", posionAtk);
        PlayerPrefs.SetInt("posionDur", posionDur);
        PlayerPrefs.SetFloat("ufoTime", ufoTime);
        PlayerPrefs.SetFloat("airPlaneTime", airPlaneTime);

        // Stored as 0 whatever the current timers are, so LoadGameData restores 0 for both.
        PlayerPrefs.SetFloat("randomBoxTime", 0);
        PlayerPrefs.SetFloat("randomBoxTime2", 0);
  
        
        
        SaveBejewered();

        Vector4[] v4O, v4I, v4A;
        ObjectInstance.instance.GetMapItem(out v4I);
        ObjectInstance.instance.GetMapObject(out v4O);
        ObjectInstance.instance.GetMapAnimal(out v4A);
        // The animal count is saved as 0, so the next LoadGameItemObject passes an empty animal
        // array to ObjectInstance.
        PlayerPrefs.SetInt("animalCount", 0);

        // The back-up arrays are written under the live objItem and objObjs keys, so the next load
        // places the SetBackData snapshot on the map. Per-index keys past a count stay in
        // PlayerPrefs but are not read, because loads go by count.
        PlayerPrefs.SetInt("itemCount", backobjItems.Length);
        for (int i = 0; i < backobjItems.Length; ++i)
        {
            

            PlayerPrefs.SetFloat("objItemX" + i, backobjItems[i].x);
            PlayerPrefs.SetFloat("objItemY" + i, backobjItems[i].y);
            PlayerPrefs.SetFloat("objItemZ" + i, backobjItems[i].z);
            PlayerPrefs.SetFloat("objItemW" + i, backobjItems[i].w);
            
        }

        PlayerPrefs.SetInt("objCount", backobjObjs.Length);
        for (int i = 0; i < backobjObjs.Length; ++i)
        {
            PlayerPrefs.SetFloat("objObjsX" + i, backobjObjs[i].x);
            PlayerPrefs.SetFloat("objObjsY" + i, backobjObjs[i].y);
            PlayerPrefs.SetFloat("objObjsZ" + i, backobjObjs[i].z);
            PlayerPrefs.SetFloat("objObjsW" + i, backobjObjs[i].w);
        }
 
        // The same arrays also go under the backobj keys, so the snapshot remains the back-up
        // after loading.
        PlayerPrefs.SetInt("backitemCount", backobjItems.Length);
        for (int i = 0; i < backobjItems.Length; ++i)
        {
          PlayerPrefs.SetFloat("backobjItemX" + i, backobjItems[i].x);
            PlayerPrefs.SetFloat("backobjItemY" + i, backobjItems[i].y);
            PlayerPrefs.SetFloat("backobjItemZ" + i, backobjItems[i].z);
            PlayerPrefs.SetFloat("backobjItemW" + i, backobjItems[i].w);
        }

        PlayerPrefs.SetInt("backobjCount", backobjObjs.Length);
        for (int i = 0; i < backobjObjs.Length; ++i)
        {
            PlayerPrefs.SetFloat("backobjObjsX" + i, backobjObjs[i].x);
            PlayerPrefs.SetFloat("backobjObjsY" + i, backobjObjs[i].y);
            PlayerPrefs.SetFloat("backobjObjsZ" + i, backobjObjs[i].z);
            PlayerPrefs.SetFloat("backobjObjsW" + i, backobjObjs[i].w);
        }

    }
    /// <summary>
    /// Captures the item and object arrays ObjectInstance reports now as the back-up that
    /// SaveContinueData writes and SaveGameData keeps.
    /// </summary>
    public void SetBackData()
    {

        Vector4[] v4I, v4O;
        ObjectInstance.instance.GetMapItem(out v4I);
        ObjectInstance.instance.GetMapObject(out v4O);
        backobjItems = v4I;
        backobjObjs = v4O;

    }
    
  
    
    /// <summary>
    /// Saves the full current state: player fields, the current random box timers, currencies
    /// through SaveBejewered, and the live animal, item and object arrays from ObjectInstance.
    /// </summary>
    public void SaveGameData()
    {

        PlayerPrefs.SetInt("swordLevel", swordLevel);
        PlayerPrefs.SetInt("hpLevel", hpLevel);
        PlayerPrefs.SetInt("axeLevel", axeLevel);
        PlayerPrefs.SetInt("pickAxeLevel", pickAxeLevel);
        PlayerPrefs.SetInt("characterNum", characterNum);

        PlayerPrefs.SetInt("treeCount", treeCount);
        PlayerPrefs.SetInt("ironCount", ironCount);
        PlayerPrefs.SetInt("meatCount", meatCount);
        PlayerPrefs.SetInt("keyCount", keyCount);
        PlayerPrefs.SetInt("lcoalCount", lcoalCount);
        PlayerPrefs.SetFloat("playerHp", playerHp);
        PlayerPrefs.SetInt("day", day);
        PlayerPrefs.SetFloat("dayTime", dayTime);
        PlayerPrefs.SetInt("coalCount", coalCount);

        PlayerPrefs.SetInt("gunLevel", gunLevel);
        PlayerPrefs.SetInt("gunLevel2", gunLevel2);
        PlayerPrefs.SetFloat("playerPo", ObjectInstance.instance.playerObject.transform.position.x);

        PlayerPrefs.SetInt("gunBullet", gunBullet);
        PlayerPrefs.SetInt("gunBullet2", gunBullet2);
        PlayerPrefs.SetInt("wallDura", wallDura);
        PlayerPrefs.SetInt("trapDura", trapDura);
        PlayerPrefs.SetInt("weaponNum", weaponNum);
        PlayerPrefs.SetInt("isRain", isRain);
        PlayerPrefs.SetInt("trapLevel", trapLevel);
        PlayerPrefs.SetInt("wallLevel", wallLevel);
        PlayerPrefs.SetInt("mineLevel", mineLevel);
        PlayerPrefs.SetInt("fireLevle", fireLevle);
        PlayerPrefs.SetInt("posionAtk", posionAtk);
        PlayerPrefs.SetInt("posionDur", posionDur);
        PlayerPrefs.SetFloat("ufoTime", ufoTime);
        PlayerPrefs.SetFloat("airPlaneTime", airPlaneTime);

        PlayerPrefs.SetFloat("randomBoxTime", randomBoxTime);
        PlayerPrefs.SetFloat("randomBoxTime2", randomBoxTime2);

        SaveBejewered();

        Vector4[] v4O, v4I, v4A;
        ObjectInstance.instance.GetMapItem(out v4I);
        ObjectInstance.instance.GetMapObject(out v4O);
        ObjectInstance.instance.GetMapAnimal(out v4A);
        PlayerPrefs.SetInt("animalCount", v4A.Length);
        for (int i = 0; i < v4A.Length; ++i)
        {
            PlayerPrefs.SetFloat("objAnimX" + i, v4A[i].x);
            PlayerPrefs.SetFloat("objAnimY" + i, v4A[i].y);
            PlayerPrefs.SetFloat("objAnimZ" + i, v4A[i].z);
            PlayerPrefs.SetFloat("objAnimW" + i, v4A[i].w);
        }

        PlayerPrefs.SetInt("itemCount", v4I.Length);
        for (int i = 0; i < v4I.Length; ++i)
        {
            PlayerPrefs.SetFloat("objItemX" + i, v4I[i].x);
            PlayerPrefs.SetFloat("objItemY" + i, v4I[i].y);
            PlayerPrefs.SetFloat("objItemZ" + i, v4I[i].z);
            PlayerPrefs.SetFloat("objItemW" + i, v4I[i].w);
        }

        PlayerPrefs.SetInt("objCount", v4O.Length);
        for (int i = 0; i < v4O.Length; ++i)
        {
            PlayerPrefs.SetFloat("objObjsX" + i, v4O[i].x);
            PlayerPrefs.SetFloat("objObjsY" + i, v4O[i].y);
            PlayerPrefs.SetFloat("objObjsZ" + i, v4O[i].z);
            PlayerPrefs.SetFloat("objObjsW" + i, v4O[i].w);
        }

        // With no back-up captured, only backitemCount is set to 0, so the next load creates an
        // empty item back-up.
        if(backobjItems == null)
        {
            PlayerPrefs.SetInt("backitemCount", 0);
    }
        else
        {
            PlayerPrefs.SetInt("backitemCount", backobjItems.Length);
            for (int i = 0; i < backobjItems.Length; ++i)
            {
                PlayerPrefs.SetFloat("backobjItemX" + i, backobjItems[i].x);
                PlayerPrefs.SetFloat("backobjItemY" + i, backobjItems[i].y);
                PlayerPrefs.SetFloat("backobjItemZ" + i, backobjItems[i].z);
                PlayerPrefs.SetFloat("backobjItemW" + i, backobjItems[i].w);
            }

            PlayerPrefs.SetInt("backobjCount", backobjObjs.Length);
            for (int i = 0; i < backobjObjs.Length; ++i)
            {
                PlayerPrefs.SetFloat("backobjObjsX" + i, backobjObjs[i].x);
                PlayerPrefs.SetFloat("backobjObjsY" + i, backobjObjs[i].y);
                PlayerPrefs.SetFloat("backobjObjsZ" + i, backobjObjs[i].z);
                PlayerPrefs.SetFloat("backobjObjsW" + i, backobjObjs[i].w);
            }
        }

    }

    /// <summary>
    /// Resets the run to a new game and sets isInitGame; characterNum, weaponNum and the unlock
    /// values are left alone. ufoTime and airPlaneTime come from the integer Random.Range, whose
    /// upper bound is exclusive, giving 200 to 299 and 120 to 149.
    /// </summary>
    public void InitGameData()
    {
        lcoalCount = 0;
        treeCount = 0;
        ironCount = 0;
        meatCount = 0;
        keyCount = 0;

        playerHp = 0f;
        coalCount = 0;
        day = 0;
        dayTime = 0f;
        bestPoint = 0;
        trapLevel = 0;
        mineLevel = 0;
        wallLevel = 0;
        fireLevle = 0;
        swordLevel = 0;
        hpLevel = 0;
        axeLevel = 0;
        pickAxeLevel = 0;
        moveSpeed = 1f;
        trapDura = 0;
        wallDura = 0;
        gunBullet = 0;
        gunLevel = 0;
        gunLevel2 = 0;
        gunBullet2 = 0;
        posionAtk = 0;
        posionDur = 0;
        ufoTime = UnityEngine.Random.Range(200, 300);
        airPlaneTime = UnityEngine.Random.Range(120, 150);
        isRain = 0;
        isInitGame = true;
    }

    /// <summary>
    /// Replaces the clip on the looping BGM source and restarts playback.
    /// </summary>
    public void PlayeBgm(AudioClip a)
    {
        myBgmAudio.clip = a;
        myBgmAudio.Play();
    }

    /// <summary>
    /// Plays a clip once at volume scale v on the non-looping source, so effects can overlap
    /// without stopping the BGM.
    /// </summary>
    public void PlayEffect(AudioClip a, float v)
    {
        myEffectAudio.PlayOneShot(a, v);
    }

    /// <summary>
    /// Returns the cached instance, or else one found in the scene, or else a new SharData object.
    /// The two audio sources are attached and assigned only in that last branch.
    /// </summary>
    public static SharData instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(SharData)) as SharData;

				if (s_Instance == null)
				{
					GameObject obj = new GameObject("SharData");
					s_Instance = obj.AddComponent(typeof(SharData)) as SharData;

                    s_Instance.myBgmAudio = obj.AddComponent<AudioSource>();
                    s_Instance.myBgmAudio.loop = true;
                    s_Instance.myEffectAudio = obj.AddComponent<AudioSource>();
                    s_Instance.myEffectAudio.loop = false;

                }
			}

			return s_Instance;
		}
	}

    /// <summary>
    /// Clears the cache so the next access searches the scene again.
    /// </summary>
    void OnApplicationQuit()
	{
		s_Instance = null;
	}

    /// <summary>
    /// Marks this object to survive scene loads, so one instance carries the state between scenes.
    /// </summary>
    void Awake()
    {
        DontDestroyOnLoad(this);
    }
}
