// Stand-in for the FPS controller package the game builds on: only the members the scripts use.
// Its own code (shooting, damage, weapon switching) is not here; the host sets these fields.
using UnityEngine;

public class FPSPlayer : MonoBehaviour
{
    public static bool mydiebool;

    public float hitPoints = 100;

    // A new player starts alive.
    public FPSPlayer() => mydiebool = false;
}

public class WeaponBehavior : MonoBehaviour
{
    public bool haveWeapon;
    public int weaponIndex;
}
