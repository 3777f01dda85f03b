/*
 * Holds a sprite array and a single sprite; Start and Update are empty.
 */
using UnityEngine;

public class MenuEffect : MonoBehaviour
{
    public Sprite[] imgs;
    public Sprite img;

    void Start()
    {

    }

    void Update()
    {

    }
}
