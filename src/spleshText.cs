/*
 * Creates the splash text and asks its PanelMover for two moves, each lasting t. The first goes
 * from (0, -1200) up to the centre and the second goes from the centre out to (-1200, 0), all at
 * depth -201.
 */
using UnityEngine;

public class spleshText : MonoBehaviour
{
    private static int moveTime;

    private static Vector3 position = new Vector3(0f, -1200f, -201f);
    private static Vector3 stopPosition = new Vector3(0f, 0f, -201f);
    private static Vector3 endPosition = new Vector3(-1200f, 0f, -201f);

    public static void LoadSpleshScreen(int t)
    {
        GameObject splashText = Utils.CreateObject("SplashScreen/Text");
        splashText.transform.localPosition = position;
        moveTime = t;

        splashText.GetComponent<PanelMover>().MovePanel(position, stopPosition, moveTime);
        splashText.GetComponent<PanelMover>().MovePanel(stopPosition, endPosition, moveTime);
    }

}
