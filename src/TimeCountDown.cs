/*
 * Runs a once-per-second mission clock in which currCountdownValue counts down while countup
 * counts up, and shows both as minutes and seconds. When the countdown reaches zero it activates
 * the bomb object. Every frame it also shows the kill and headshot totals read from PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TimeCountDown : MonoBehaviour
{
    public int currCountdownValue;
    public int countup;
    public Text timerText;
    public Text MissionTimetext;
    public Text totalkills;
    public Text headshots;

    public GameObject bomb;


    void Start()
    {
        timerText = GameObject.FindGameObjectWithTag("Timer").GetComponent<Text>();

        StartCoroutine(StartCountdown());
    }
    void Update()
    {
        totalkills.text = PlayerPrefs.GetInt("EnemiesCounter").ToString();
        headshots.text = PlayerPrefs.GetInt("TotalHeadShots").ToString();
    }

    public IEnumerator StartCountdown()
    {
        while (currCountdownValue >= 0)
        {
            // These use integer division and remainder, so 125 shows as 02 : 05.
            float minutes = (currCountdownValue / 60);
            float seconds = (currCountdownValue % 60);

            timerText.text = minutes.ToString("00") + " : " + seconds.ToString("00");
            float missionMinutes = (countup / 60);
            float missionSeconds = (countup % 60);
            MissionTimetext.text = missionMinutes.ToString("00") + " : " + missionSeconds.ToString("00");
            yield return new WaitForSeconds(1.0f);

            currCountdownValue--;
            countup++;
            // This fires at 0 and again at -1, and then the loop ends.
            if (currCountdownValue < 1)
            {
                bomb.SetActive(true);
            }
        }
   
    }
    
}
