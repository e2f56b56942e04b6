/*
 * Holds splash-screen timing and earth positions as static values, and LoadSplash only constructs
 * a GameController with new, keeping no reference to it.
 */
using UnityEngine;

public class SpleshScreenController : MonoBehaviour
{
    public SpleshScreenController()
    {
    }

    static float time = 1.5f;
    static bool ifSpleshScreanStop = false;

    static Vector3 earthStartPosition = new Vector3(0f, 0f, -202f);

    static Vector3 endEarthPosition = new Vector3(0f, 0f, -202f);

    static Vector3 stopEarthPosition = new Vector3(0f, 0f, -202f);

    static float stopTime = 2f;

    public void LoadSplash()
    {
        GameController localGameController = new GameController();
    }
}
