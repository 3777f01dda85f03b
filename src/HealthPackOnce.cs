/*
 * Lets a bought health pack be used once. Start shows Packs[1] when "BoughtItem6" is 1 and
 * Packs[0] otherwise. GetHealth heals the player and spends the purchase.
 */
using UnityEngine;

public class HealthPackOnce : MonoBehaviour
{
    public GameObject Icon;

    public Sprite[] Packs;

    public bool OnceDone;

    void Start()
    {
        Icon = GameObject.FindGameObjectWithTag("HealthPack");

        if (PlayerPrefs.GetInt("BoughtItem6") == 1)
        {
            Icon.GetComponent<UnityEngine.UI.Image>().sprite = Packs[1];
        }
        else
        {
            Icon.GetComponent<UnityEngine.UI.Image>().sprite = Packs[0];
        }
    }

    void Update()
    {


    }

    public void GetHealth()
    {



        if (PlayerPrefs.GetInt("BoughtItem6") == 1)
        {


            // Healing only at 70 or below keeps the result at most 100: 70 + 30 = 100, and 71 is
            // refused.
            if (FindObjectOfType<FPSPlayer>().hitPoints <= 70)
            {
                if (!OnceDone)
                {
                    FindObjectOfType<FPSPlayer>().hitPoints += 30;
                    // OnceDone blocks reuse within this scene, and clearing BoughtItem6 below
                    // means a later scene starts with the empty icon until the pack is bought
                    // again.
                    OnceDone = true;
                    Icon.GetComponent<UnityEngine.UI.Image>().sprite = Packs[0];
                    if (PlayerPrefs.GetInt("BoughtItem6") == 1)
                    {
                        PlayerPrefs.SetInt("BoughtItem6", 0);
                    }
                }

            }
        }

    }

}
