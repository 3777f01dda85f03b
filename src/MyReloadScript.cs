/*
 * Cycles a UI icon through the WeaponsIcon sprites, starting at the first and moving one step each
 * time SwitchWeapon is called.
 */
using UnityEngine.UI;
using UnityEngine;

public class MyReloadScript : MonoBehaviour
{
    public Sprite[] WeaponsIcon;
    public GameObject icon;
    public int counter;

    void Start()
    {
        icon.GetComponent<Image>().sprite = WeaponsIcon[0];
        counter = 0;
    }
    public void SwitchWeapon()
    {
        counter++;
        // Wraps back to the first sprite, so with three sprites counter goes 1, 2, then 0.
        if (counter >= WeaponsIcon.Length)
        {
            counter = 0;
        }
        for (int i = 0; i < WeaponsIcon.Length; i++)
        {
            if (i == counter)
            {
                print("value is " + WeaponsIcon[i]);
                icon.GetComponent<Image>().sprite = WeaponsIcon[i];
            }
        }
    }
    void Update()
    {
    }
}
