/*
 * Grants a one-time random coin bonus and shows its size.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class Rewards : MonoBehaviour {

    public Text rewardstxt;
    public int value;
    public bool once;
    public void Rewardftn()
    {
        if (once == false)
        {
            // The integer overload excludes the upper bound, so the bonus is 50 to 99.
            value = UnityEngine.Random.Range(50, 100);
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + value);
            rewardstxt.text = value.ToString();
            once = true;
        }
        

    }

}
