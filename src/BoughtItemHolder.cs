/*
 * Marks weapons as owned when the scene starts. Each "BoughtItem0" to "BoughtItem5" PlayerPrefs
 * flag equal to 1 sets haveWeapon on the matching entry of items.
 */
using UnityEngine;

public class BoughtItemHolder : MonoBehaviour
{
    /// <summary>
    /// Needs at least six entries, and index i pairs with key "BoughtItem" + i. A missing key reads
    /// as 0, so that weapon keeps whatever haveWeapon it already had.
    /// </summary>
    public WeaponBehavior[] items;

    private void Awake()
    {


    }
    void Start()
    {
        if (PlayerPrefs.GetInt("BoughtItem0") == 1)
        {
            items[0].GetComponent<WeaponBehavior>().haveWeapon = true;
        }
        if (PlayerPrefs.GetInt("BoughtItem1") == 1)
        {
            items[1].GetComponent<WeaponBehavior>().haveWeapon = true;
        }
        if (PlayerPrefs.GetInt("BoughtItem2") == 1)
        {
            items[2].GetComponent<WeaponBehavior>().haveWeapon = true;
        }
        if (PlayerPrefs.GetInt("BoughtItem3") == 1)
        {
            items[3].GetComponent<WeaponBehavior>().haveWeapon = true;
        }
        if (PlayerPrefs.GetInt("BoughtItem4") == 1)
        {
            items[4].GetComponent<WeaponBehavior>().haveWeapon = true;
        }
        if (PlayerPrefs.GetInt("BoughtItem5") == 1)
        {
            items[5].GetComponent<WeaponBehavior>().haveWeapon = true;
        }
    }


    void Update()
    {

    }
}
