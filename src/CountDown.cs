/*
 * Counts timer down by each frame's scaled elapsed time and prints it.
 */
using UnityEngine;

public class CountDown : MonoBehaviour
{
    public float timer;

    void Start()
    {

    }

    void Update()
    {
        timer -= Time.deltaTime;
        print( timer );
    }
}
