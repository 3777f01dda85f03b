/*
 * Tracks enemy kills in the EnemiesCounter PlayerPrefs key, which Start resets to zero, and shows
 * the Headshot object only while headshotbool is true.
 */
using UnityEngine;

public class ZombieCounter : MonoBehaviour
{

    public GameObject Headshot;

    public bool headshotbool;

    public int counter;
    void Start()
    {
        headshotbool = false;
        // Tag lookup finds only active objects, so Headshot is found first and hidden after.
        Headshot = GameObject.FindGameObjectWithTag("Headshot");
        Headshot.SetActive(false);
        counter = 0;
        PlayerPrefs.SetInt("EnemiesCounter", counter);
    }

    // Update is called once per frame
    void Update()
    {
        if (headshotbool == true)
        {
            Headshot.SetActive(true);
        }
        else {
            Headshot.SetActive(false);
        }
    }
    public void zombiecounter()
    {
        PlayerPrefs.SetInt("EnemiesCounter", PlayerPrefs.GetInt("EnemiesCounter") + 1);
    }
}
