/*
 * Drives the main menu. It switches panels between the menu, mode selection, the two level lists
 * and the store, and runs a store browser over parallel item, price and name arrays. It also
 * spends coins, toggles sound, and selects levels by storing "SelectedLevel" and loading scene 1.
 * Progress lives in PlayerPrefs: "UnlockMission" is the highest unlocked level, "TotalCoins" is
 * the balance, and "BoughtItem" plus an index marks ownership. These are the same keys the level
 * scene reads. LateUpdate keeps the store arrows in step with currentitem.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenuScript : MonoBehaviour
{
    public GameObject menupanel;
    public GameObject Mode1Levels;
    public GameObject Mode2Levels;
    /// <summary>
    /// Hidden in Start once UnlockMission exceeds 12, meaning level 13 is unlocked.
    /// </summary>
    public GameObject Mode2locker;

    public GameObject soundbtn;
    public GameObject modes;
    public GameObject store;
    public GameObject loadingimg;
    public GameObject StoreNextBtn;
    public GameObject StorePreBtn;
    public GameObject BuyBtn;
    public GameObject SelectBtn;

    public Sprite OnSound;
    public Sprite OffSound;

    /// <summary>
    /// StoreItems, ItemPower, ItemPrices and GunNames are all indexed by currentitem, so their
    /// lengths must match.
    /// </summary>
    public GameObject[] StoreItems;
    public GameObject[] ItemPower;
    public GameObject[] lockedlevels;

    public AudioSource audioSource;
    public AudioClip clickSound;
    public Image loadingbar;

    /// <summary>
    /// Moved one step at a time by changeitem. It stays in range only because LateUpdate disables
    /// the arrow at each end.
    /// </summary>
    public int currentitem;

    public int[] ItemPrices;
    public Text TotalCoins;
    public Text CurrentItemPrice;
    public Text GunNamesText;
    public string[] GunNames;

    public GameObject iapMenu;
    public Text mainMenuCoinsText;
    public int totalCoins;
    
    public GameObject jinbiPalne;
    void Start()
    {
        // Runs before the first-launch block, so on a fresh install UnlockMission reads 0 here and
        // the mode 2 lock stays visible.
        if (PlayerPrefs.GetInt("UnlockMission") > 12)
        {
            Mode2locker.SetActive(false);
        }

        //全部武器解锁
        unlockallweapons();

        // Time.timeScale carries over from a level scene that was left with a frozen panel.
        Time.timeScale = 1;

        SelectBtn.SetActive(false);

        // firstStart defaults to 0 only when the key is absent; any nonzero value afterwards skips
        // this block. Setting UnlockMission to 1 opens level 1.
        if (PlayerPrefs.GetInt("firstStart", 0) == 0)
        {
            PlayerPrefs.SetInt("UnlockMission", 1);
            PlayerPrefs.SetInt("firstStart", 5);

        }

        PlayerPrefs.SetInt("BoughtItem0", 1);

        currentitem = 0;

        TotalCoinsToShow();

        store.SetActive(false);
        CurrentItemPrice.text = ItemPrices[0].ToString();


        StoreItems[currentitem].SetActive(true);
        ItemPower[currentitem].SetActive(true);


        // HasKey tests only whether the key exists, so a key stored as 0 still hides Buy here.
        if (PlayerPrefs.HasKey("BoughtItem" + currentitem))
        {
            BuyBtn.SetActive(false);

        }
        else
        {
            BuyBtn.SetActive(true);

        }

        // lockedlevels[i] covers level i + 1. With UnlockMission 3, locks 0 to 2 are hidden and
        // the rest are shown.
        for (int i = 0; i < lockedlevels.Length; i++)
        {
            if (i < PlayerPrefs.GetInt("UnlockMission"))
            {
                lockedlevels[i].SetActive(false);

            }
            else
            {
                lockedlevels[i].SetActive(true);
            }
        }
    }

    /// <summary>
    /// DeleteAll also removes firstStart, so the next Start treats the game as a first launch.
    /// </summary>
    public void reset()
    {
        PlayerPrefs.DeleteAll();
        print("reset");
    }
    void LateUpdate()
    {
        // Greys out the next arrow on the last item and the previous arrow on the first, which
        // keeps currentitem inside the arrays.
        if (currentitem == StoreItems.Length - 1)
        {
            StoreNextBtn.GetComponent<Button>().interactable = false;

        }
        else
        {
            StoreNextBtn.GetComponent<Button>().interactable = true;

        }

        if (currentitem == 0)
        {
            StorePreBtn.GetComponent<Button>().interactable = false;
            // The name for item 0 is set here each frame; changeitem sets it for every other
            // index.
            GunNamesText.text = GunNames[currentitem];
        }

        else
        {
            StorePreBtn.GetComponent<Button>().interactable = true;

        }

        // HealthPackOnce sets BoughtItem6 to 0 after use but leaves the key in place, so HasKey
        // alone would keep Buy hidden. This value check shows Buy again for item 6 and leaves
        // Select as it is.
        if (currentitem == 6 && PlayerPrefs.GetInt("BoughtItem6" ) == 0)
        {
            BuyBtn.SetActive(true);

        }

    }

    public void play()
    {
        audioSource.PlayOneShot(clickSound);
        modes.SetActive(true);

        menupanel.SetActive(false);

        ////广告
        CallAndroidUtil.GetInstance.CallAndroid("chaping");
    }

    public void Store()
    {
        audioSource.PlayOneShot(clickSound);
        modes.SetActive(false);

        menupanel.SetActive(false);
        store.SetActive(true);

        ////广告
        CallAndroidUtil.GetInstance.CallAndroid("chaping");

    }

    public void freemode()
    {
        audioSource.PlayOneShot(clickSound);
        menupanel.SetActive(false);
        // Loads scene 11 directly, without writing SelectedLevel.
        SceneManager.LoadScene(11);
    }

    public void Mode1()
    {

        audioSource.PlayOneShot(clickSound);
        Mode1Levels.SetActive(true);

        Mode2Levels.SetActive(false);

        menupanel.SetActive(false);
        modes.SetActive(false);

        ////广告
        CallAndroidUtil.GetInstance.CallAndroid("chaping");
    }

    public void Mode2()
    {

        audioSource.PlayOneShot(clickSound);
        Mode1Levels.SetActive(false);
        Mode2Levels.SetActive(true);



        menupanel.SetActive(false);
        modes.SetActive(false);

        ////广告
        CallAndroidUtil.GetInstance.CallAndroid("chaping");
    }


    /// <summary>
    /// Action must be "nextitem" or "previousitem"; any other string does nothing. Each step
    /// activates only the current index's item and power objects, updates price and name, and then
    /// shows Buy or Select depending on whether the ownership key exists.
    /// </summary>
    public void changeitem(string Action)
    {
        if (Action == "nextitem")
        {
            currentitem++;

            for (int i = 0; i < StoreItems.Length; i++)
            {
                if (i == currentitem)
                {
                    StoreItems[i].SetActive(true);
                    ItemPower[i].SetActive(true);
                    CurrentItemPrice.text = ItemPrices[i].ToString();
                    GunNamesText.text = GunNames[currentitem];


                }
                else
                {
                    StoreItems[i].SetActive(false);
                    ItemPower[i].SetActive(false);


                }

            }

            if (PlayerPrefs.HasKey("BoughtItem" + currentitem))
            {
                BuyBtn.SetActive(false);
                SelectBtn.SetActive(true);

            }
            else
            {
                BuyBtn.SetActive(true);
                SelectBtn.SetActive(false);

            }
        }

        else if (Action == "previousitem")
        {
            currentitem--;

            for (int i = 0; i < StoreItems.Length; i++)
            {
                if (i == currentitem)
                {
                    StoreItems[i].SetActive(true);
                    ItemPower[i].SetActive(true);
                    CurrentItemPrice.text = ItemPrices[i].ToString();
                    GunNamesText.text = GunNames[currentitem];
                    print(i);
                }
                else
                {
                    print(i);
                    StoreItems[i].SetActive(false);

                    ItemPower[i].SetActive(false);
                }

            }

            if (PlayerPrefs.HasKey("BoughtItem" + currentitem))
            {
                BuyBtn.SetActive(false);
                SelectBtn.SetActive(true);

            }
            else
            {
                BuyBtn.SetActive(true);
                SelectBtn.SetActive(false);


            }
            print(currentitem);

        }

    }

    /// <summary>
    /// Marks all seven store items as owned; Start calls this on every launch.
    /// </summary>
    public void unlockallweapons()
    {
        PlayerPrefs.SetInt("BoughtItem0", 1);
        PlayerPrefs.SetInt("BoughtItem1", 1);
        PlayerPrefs.SetInt("BoughtItem2", 1);
        PlayerPrefs.SetInt("BoughtItem3", 1);
        PlayerPrefs.SetInt("BoughtItem4", 1);
        PlayerPrefs.SetInt("BoughtItem5", 1);
        PlayerPrefs.SetInt("BoughtItem6", 1);
    }

    /// <summary>
    /// Succeeds when the balance covers the price of currentitem. For example, 500 coins and a
    /// price of 300 leave 200, and the ownership flag is then set for indices 0 to 6. Otherwise the
    /// insufficient-coins panel opens.
    /// </summary>
    public void Buy()
    {
        if (PlayerPrefs.GetInt("TotalCoins") >= ItemPrices[currentitem])
        {
            print("乌拉");
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - ItemPrices[currentitem]);
            TotalCoins.text = PlayerPrefs.GetInt("TotalCoins").ToString();
            print(ItemPrices[currentitem]);

            if (currentitem == 0)
            {
                PlayerPrefs.SetInt("BoughtItem0", 1);
                BuyBtn.SetActive(false);
                SelectBtn.SetActive(true);


            }
            else if (currentitem == 1)
            {
                PlayerPrefs.SetInt("BoughtItem1", 1);
                print("乌拉11111");
                BuyBtn.SetActive(false);
                SelectBtn.SetActive(true);



            }
            else if (currentitem == 2)
            {
                PlayerPrefs.SetInt("BoughtItem2", 1);
                BuyBtn.SetActive(false);
                SelectBtn.SetActive(true);




            }
            else if (currentitem == 3)
            {
                PlayerPrefs.SetInt("BoughtItem3", 1);
                BuyBtn.SetActive(false);
                SelectBtn.SetActive(true);




            }
            else if (currentitem == 4)
            {
                PlayerPrefs.SetInt("BoughtItem4", 1);
                BuyBtn.SetActive(false);
                SelectBtn.SetActive(true);




            }
            else if (currentitem == 5)
            {
                PlayerPrefs.SetInt("BoughtItem5", 1);
                BuyBtn.SetActive(false);
                SelectBtn.SetActive(true);

            }
            else if (currentitem == 6)
            {
                PlayerPrefs.SetInt("BoughtItem6", 1);
                BuyBtn.SetActive(false);
                SelectBtn.SetActive(true);

            }
        }
        else
        {

            jinbiPalne.SetActive(true);
            print("金币不足");

        }

    }

    /// <summary>
    /// The stored "volume" value is the next action, not the current state. A missing key or 0
    /// mutes and stores 1, and 1 unmutes and stores 0, so a stored 1 means the game is muted.
    /// AudioListener.volume affects all audio.
    /// </summary>
    public void sounds()
    {
        if (PlayerPrefs.GetInt("volume") == 0)
        {
            soundbtn.GetComponent<Image>().sprite = OffSound;
            AudioListener.volume = 0;
            PlayerPrefs.SetInt("volume", 1);
        }

        else if (PlayerPrefs.GetInt("volume") == 1)
        {
            soundbtn.GetComponent<Image>().sprite = OnSound;
            AudioListener.volume = 1;
            PlayerPrefs.SetInt("volume", 0);
        }
    }

    public void quit()
    {
        audioSource.PlayOneShot(clickSound);

        Application.Quit();
    }

    public void Rateus()
    {
        // Opens the app's store page through the market scheme, using this app's own identifier.
        Application.OpenURL("market://details?id=" + Application.identifier);
    }

    /// <summary>
    /// "Menu" returns to the main panel from modes, the first level list or the store. "Mode" goes
    /// from the first level list back to modes, and "MM" returns from the second level list. The
    /// click sound and the call below run for every Action, even an unknown one.
    /// </summary>
    public void back(string Action)
    {

        if (Action == "Menu")
        {
            menupanel.SetActive(true);
            Mode1Levels.SetActive(false);
            modes.SetActive(false);
            store.SetActive(false);

        }
        else if (Action == "Mode")
        {
            menupanel.SetActive(false);
            Mode1Levels.SetActive(false);
            modes.SetActive(true);
        }
        else if (Action == "MM")
        {
            menupanel.SetActive(true);
            Mode2Levels.SetActive(false);
            modes.SetActive(false);
            store.SetActive(false);

        }

        audioSource.PlayOneShot(clickSound);

        ////广告
        CallAndroidUtil.GetInstance.CallAndroid("chaping");

    }

    /// <summary>
    /// LevelNumber is 1-based, because GameManager.Start uses SelectedLevel - 1 as the array index.
    /// </summary>
    public void selectlevel(int LevelNumber)
    {

        print("广告6");
        audioSource.PlayOneShot(clickSound);
        PlayerPrefs.SetInt("SelectedLevel", LevelNumber);
        StartCoroutine(loading());
        ////广告
        CallAndroidUtil.GetInstance.CallAndroid("chaping");

    }

    /// <summary>
    /// Uses the same 0.9 scaling as GameManager.loading, so a reported progress of 0.9 fills the
    /// bar.
    /// </summary>
    IEnumerator loading()
    {

        AsyncOperation operation = SceneManager.LoadSceneAsync(1);
        loadingimg.SetActive(true);

        while (!operation.isDone)
        {
            float progress = Mathf.Clamp01(operation.progress / 0.9f);
            loadingbar.fillAmount = progress;
            yield return null;
        }

    }

    /// <summary>
    /// Toggles iapMenu, hiding the current store item while it is open and showing it again on
    /// close. The loop only ever touches StoreItems[currentitem].
    /// </summary>
    public void IAPMenu()
    {
        if (iapMenu.activeInHierarchy == false)
        {
            iapMenu.SetActive(true);

            for (int i = 0; i < StoreItems.Length; i++)
            {
                if (i == currentitem)
                {
                    StoreItems[i].SetActive(false);

                }

            }

        }
        else
        {
            iapMenu.SetActive(false);

            for (int i = 0; i < StoreItems.Length; i++)
            {
                if (i == currentitem)
                {
                    StoreItems[i].SetActive(true);

                }

            }

        }
    }

    /// <summary>
    /// Updates both coin labels. Buy refreshes only TotalCoins, so mainMenuCoinsText can lag until
    /// this runs again.
    /// </summary>
    public void TotalCoinsToShow()
    {
        totalCoins = PlayerPrefs.GetInt("TotalCoins");
        TotalCoins.text = totalCoins.ToString();
        mainMenuCoinsText.text = totalCoins.ToString();
    }
    /// <summary>
    /// Adds one coin to the stored balance. The labels are not refreshed here.
    /// </summary>
    public void myrewardvideo()
    {
        Debug.Log("金币是" + PlayerPrefs.GetInt("TotalCoins"));
        PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + 1);
    }

}
