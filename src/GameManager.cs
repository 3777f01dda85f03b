/*
 * Runs one level of play. Start places the player at the spawn point for the stored
 * "SelectedLevel", turns on only that level's object, resets the per-level counters in PlayerPrefs
 * and finds the HUD elements by tag. Update copies the coin, headshot, level and enemy counts from
 * PlayerPrefs into text every frame and fills the health bar from the player's hit points.
 * Complete, fail and pause freeze the game through Time.timeScale and show a panel. Restart, next
 * and main menu start the loading coroutine, and other scripts reach this object through the
 * static instance.
 */
using System.Timers;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class GameManager : MonoBehaviour
{
    #region Variables

    /// <summary>
    /// Assigned in Awake, so it holds the most recently woken GameManager; MineTrigger reads
    /// CompleteOnce through it.
    /// </summary>
    public static GameManager instance;

    public GameObject[] enemies;

    public GameObject completepanel;
    public GameObject pausepanel;
    public GameObject failedpanel;

    public Text enemytxt;
    public Text timetext;
    public Text TotalCoinsText;
    public Text LevelNumberText;
    public Text HeadShotsText;

    public float StartTime;
    public float t;

    string sec;
    string min;

    public Image HealthBar;

    public int TotalZombiesToKill;
    public int currentlevel;
    public int currCountdownValue;

    public bool CompleteOnce;
    public bool menubool;

    public Sprite[] weaponIcons;
    int weaponIndex;
    public Image weaponIconImg;

    public GameObject Player;
    public GameObject UIs;

    // make an array with all the levels you have in your game
    public GameObject[] Levels;
    /// <summary>
    /// Indexed by SelectedLevel - 1, so level 1 spawns at InstantiatePoint[0]; this assumes
    /// SelectedLevel is at least 1.
    /// </summary>
    public Transform[] InstantiatePoint;

    public GameObject Splash;
    public GameObject loadingpanel;
    public Image loadingimg;


    #endregion
    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        menubool = false;
        Player.transform.position = InstantiatePoint[PlayerPrefs.GetInt("SelectedLevel") - 1].transform.position;
        weaponIcons = Resources.LoadAll<Sprite>("Images/");


        // Time.timeScale is global and survives scene loads, so a reload started from a frozen
        // panel would otherwise begin with time stopped.
        Time.timeScale = 1;

        // Zeroes the headshot and enemy counters so the HUD shows only this level's counts.
        PlayerPrefs.SetInt("TotalHeadShots", 0);
        PlayerPrefs.SetInt("EnemiesCounter", 0);
        CompleteOnce = false;

        pausepanel.SetActive(false);

        completepanel.SetActive(false);

        failedpanel.SetActive(false);

        Splash.SetActive(true);
        // Invoke runs on scaled time, so the splash hides after one second of unpaused play.
        Invoke("HideSplash", 1);

        TotalCoinsText = GameObject.FindGameObjectWithTag("TotalCoin").GetComponent<Text>();
        LevelNumberText = GameObject.FindGameObjectWithTag("LevelNumber").GetComponent<Text>();
        HeadShotsText = GameObject.FindGameObjectWithTag("TotalHeadShot").GetComponent<Text>();
        HealthBar = GameObject.FindGameObjectWithTag("HealthBar").GetComponent<Image>();
        weaponIconImg = GameObject.FindGameObjectWithTag("WeaponIcon").GetComponent<Image>();



        // Taken once at Start, so enemies created later are not in this array.
        enemies = GameObject.FindGameObjectsWithTag("Enemy");



        currentlevel = PlayerPrefs.GetInt("SelectedLevel");

        // The bound is a fixed 24, so Levels needs at least 24 entries. Exactly one stays active;
        // for example, SelectedLevel 3 turns on Levels[2].
        for (int i = 0; i < 24; i++)
        {
            if (i == currentlevel - 1)
            {
                Levels[i].SetActive(true);
                print(i);
            }
            else
            {
                print(i);
                Levels[i].SetActive(false);
            }
        }
    }

    void Update()
    {

        TotalCoinsText.text = PlayerPrefs.GetInt("TotalCoins").ToString();
        HeadShotsText.text = PlayerPrefs.GetInt("TotalHeadShots").ToString();
        LevelNumberText.text = PlayerPrefs.GetInt("SelectedLevel").ToString();

        // Dividing by 100 maps 0 to 100 hit points onto a 0 to 1 fill; for example, 45 hit points
        // gives 0.45.
        HealthBar.fillAmount = FindObjectOfType<FPSPlayer>().hitPoints / 100f;

        enemytxt.text = PlayerPrefs.GetInt("EnemiesCounter").ToString();

        // mydiebool is static and checked every frame, so the failed panel marks the fail as
        // handled and this branch runs once.
        if (FPSPlayer.mydiebool && !failedpanel.activeSelf)
        {
            MissionFailed();
        }
    }

    /// <summary>
    /// CompleteOnce stops MineTrigger from completing the level twice. UnlockMission advances only
    /// when the level just finished is the highest unlocked one. For example, with UnlockMission at
    /// 4, finishing level 4 sets it to 5, while replaying level 2 leaves it at 4.
    /// </summary>
    public void MissionComplete()
    {
        print("广告1");
        completepanel.SetActive(true);
        CompleteOnce = true;
        //广告
        CallAndroidUtil.GetInstance.CallAndroid("chaping");
        Time.timeScale = 0;
        if (PlayerPrefs.GetInt("SelectedLevel") == PlayerPrefs.GetInt("UnlockMission"))
        {
            PlayerPrefs.SetInt("UnlockMission", PlayerPrefs.GetInt("UnlockMission") + 1);
            print("unlock");
        }
    }

    /// <summary>
    /// Reached from Update once the player's static death flag is set; opening the failed panel
    /// stops it from running again.
    /// </summary>
    void MissionFailed()
    {
        print("广告2");
        failedpanel.SetActive(true);

        Time.timeScale = 0;

        //广告
        CallAndroidUtil.GetInstance.CallAndroid("chaping");
    }

    public void pause()
    {
        print("广告3");
        Time.timeScale = 0;

        pausepanel.SetActive(true);

        //广告
        CallAndroidUtil.GetInstance.CallAndroid("chaping");
    }

    public void restart()
    {
        // menubool stays false here, so loading reloads scene 1, and GameManager.Start picks up
        // the unchanged SelectedLevel.
        StartCoroutine(loading());
    }

    public void mainmenu()
    {
        print("广告4");

        // Makes loading choose scene 0 instead of scene 1.
        menubool = true;
        StartCoroutine(loading());
    }

    public void resume()
    {
        Time.timeScale = 1;

        pausepanel.SetActive(false);
    }

    public void next()
    {
        // The increment is stored before loading, so the reloaded scene's Start activates the
        // following level.
        PlayerPrefs.SetInt("SelectedLevel", PlayerPrefs.GetInt("SelectedLevel") + 1);
        StartCoroutine(loading());

    }

    public void WeaponIconSwitcher()
    {
        // Takes weaponIndex from whichever WeaponBehavior FindObjectOfType returns. If that index
        // is outside weaponIcons, the loop never matches and the sprite stays as it was.
        weaponIndex = FindObjectOfType<WeaponBehavior>().weaponIndex;

        for (int i = 0; i < weaponIcons.Length; i++)
        {
            if (i == weaponIndex)
            {
                weaponIconImg.sprite = weaponIcons[i];
            }
        }

    }
    void HideSplash()
    {
        Splash.SetActive(false);
    }
    /// <summary>
    /// LoadSceneAsync reports progress up to 0.9 while loading, so dividing by 0.9 stretches that
    /// range to a full bar; for example, 0.45 gives 0.5. Coroutines that yield null keep running
    /// while timeScale is 0, so this also works from a frozen panel.
    /// </summary>
    IEnumerator loading()
    {
      


        AsyncOperation operation;
        if (menubool)
        {
            operation = SceneManager.LoadSceneAsync(0);
            loadingpanel.SetActive(true);
            while (!operation.isDone)
            {
                float progress = Mathf.Clamp01(operation.progress / 0.9f);
                loadingimg.fillAmount = progress;
                yield return null;
            }
        }
        else
        {
            operation = SceneManager.LoadSceneAsync(1);
            loadingpanel.SetActive(true);
            while (!operation.isDone)
            {
                float progress = Mathf.Clamp01(operation.progress / 0.9f);
                loadingimg.fillAmount = progress;
                yield return null;
            }
        }
    }
}
