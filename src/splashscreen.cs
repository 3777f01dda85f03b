/*
 * Fades the splash image in over 1.5 seconds and then out over 2.5 seconds, and loads the scene at
 * build index 0 after five seconds in all.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class splashscreen : MonoBehaviour
{
    public Image splashimage;
    public string loadlevel;
    // Use this for initialization
    IEnumerator Start()
    {
        // Starting fully transparent makes the fade-in begin from zero.
        splashimage.canvasRenderer.SetAlpha(0.0f);
        fadein();
        yield return new WaitForSeconds(2.5f);
        fadeout();
        yield return new WaitForSeconds(2.5f);
        SceneManager.LoadScene(0);
    }
    void fadein()
    {
        splashimage.CrossFadeAlpha(1.0f, 1.5f, false);
    }
    void fadeout()
    {
        splashimage.CrossFadeAlpha(0.0f, 2.5f, false);
    }
}
