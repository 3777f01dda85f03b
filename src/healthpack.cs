/*
 * Spends up to three bought health packs in a fixed order. BoughtItem5 heals 10, BoughtItem6 heals
 * 20 and BoughtItem7 heals 40, each at most once per scene. Start picks the icon and the starting
 * counter from the flags. Each GetHealth call heals only in the region whose counter value
 * matches, then advances counter. No region can leave counter at the value the next region needs,
 * so one call heals at most once.
 */
using UnityEngine;
using UnityEngine.UI;

public class healthpack : MonoBehaviour
{
    /// <summary>
    /// Not looked up in Start, so it must be assigned beforehand. Packs needs at least four
    /// sprites.
    /// </summary>
    public GameObject Icon;
    public Sprite[] Packs;

    public bool OnceDonePack1;
    public bool OnceDonePack2;
    public bool OnceDonePack3;

    public int counter;

    void Start()
    {
        counter = 0;
        OnceDonePack1 = false;
        OnceDonePack2 = false;
        OnceDonePack3 = false;

        // Later assignments win, so the icon priority is BoughtItem5, then BoughtItem6, then
        // BoughtItem7.
        if (PlayerPrefs.GetInt("BoughtItem7") == 1)
        {
            Icon.GetComponent<Image>().sprite = Packs[3];
            print("3");
        }
        if (PlayerPrefs.GetInt("BoughtItem6") == 1)
        {
            Icon.GetComponent<Image>().sprite = Packs[2];
            print("2");
        }
        if (PlayerPrefs.GetInt("BoughtItem5") == 1)
        {
            Icon.GetComponent<Image>().sprite = Packs[1];
            print("1");
        }


        // Starts at the first pack actually owned. If only BoughtItem7 is set, counter starts at
        // 2; if only BoughtItem6, it starts at 1; otherwise it stays 0. With all three owned,
        // calls heal 10, then 20, then 40.
        if (PlayerPrefs.GetInt("BoughtItem7") == 1 && PlayerPrefs.GetInt("BoughtItem6") == 0 && PlayerPrefs.GetInt("BoughtItem5") == 0)
        {
            counter = 2;
        }
        else if (PlayerPrefs.GetInt("BoughtItem6") == 1 && PlayerPrefs.GetInt("BoughtItem7") == 0 && PlayerPrefs.GetInt("BoughtItem5") == 0)
        {
            counter = 1;
        }

    }


    void Update()
    {




    }

    public void GetHealth()
    {


        #region 1
        {
            if (PlayerPrefs.GetInt("BoughtItem5") == 1 )
            {
                if ( counter == 0)
                {
                    // The limit is tested before adding, so 95 hit points become 105 here.
                    if (FindObjectOfType<FPSPlayer>().hitPoints <= 100 )
                    {
                        if (!OnceDonePack1)
                        {
                            FindObjectOfType<FPSPlayer>().hitPoints += 10;
                            print(FindObjectOfType<FPSPlayer>().hitPoints);
                            OnceDonePack1 = true;
                            // When the 20 pack is not owned but the 40 pack is, counter is set to
                            // 1 so the increment at the end makes it 2, and the next call reaches
                            // the 40 pack. For example, with packs 5 and 7 owned, the calls heal
                            // 10 and then 40.
                            if (PlayerPrefs.GetInt("BoughtItem6") == 0 && PlayerPrefs.GetInt("BoughtItem7") == 1)
                            {
                                Icon.GetComponent<Image>().sprite = Packs[3];

                                counter = 1;
                            }
                            else
                            {
                                Icon.GetComponent<Image>().sprite = Packs[2];

                            }

                        }
                    }

                }



            }
        }

        #endregion


        #region 2
        {
            if (PlayerPrefs.GetInt("BoughtItem6") == 1)
            {
                if (counter == 1)
                {
                    if (FindObjectOfType<FPSPlayer>().hitPoints <= 100)
                    {
                        if (!OnceDonePack2)
                        {
                            FindObjectOfType<FPSPlayer>().hitPoints += 20;
                            print(FindObjectOfType<FPSPlayer>().hitPoints);
                            Icon.GetComponent<Image>().sprite = Packs[3];

                            OnceDonePack2 = true;

                        }
                    }
                }
            }
        }

        #endregion


        #region 3
        {
            if (PlayerPrefs.GetInt("BoughtItem7") == 1)
            {
                if (counter == 2)
                {
                    if (FindObjectOfType<FPSPlayer>().hitPoints <= 100)
                    {
                        if (!OnceDonePack3)
                        {
                            FindObjectOfType<FPSPlayer>().hitPoints += 40;
                            print(FindObjectOfType<FPSPlayer>().hitPoints);
                            // Packs[0] is the icon shown once every pack has been used.
                            Icon.GetComponent<Image>().sprite = Packs[0];

                            OnceDonePack3 = true;

                        }
                    }
                }
            }
        }

        #endregion

        // Runs on every call, even when nothing healed, so a call made before reaching the current
        // pack skips past it.
        counter++;

    }



}
