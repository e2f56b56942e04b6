/*
 * Keeps one persistent object that captures the screen to a numbered PNG. While the capture runs,
 * a fullscreen collider panel is shown; after a fixed wait the controller reads the file back and,
 * if no other window is open, shows it in a ScreenshotPanel.
 */
using System.Collections;
using System.IO;
using UnityEngine;

public class ScreenShotController : Singleton<ScreenShotController>
{
    /// <summary>
    /// Because this flag is static, the first instance survives scene loads and any later instance
    /// destroys itself in Awake.
    /// </summary>
    private static bool started = false;
    void Awake()
    {
        if (!started)
        {
            started = true;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
            return;
        }
    }

    /// <summary>
    /// The name uses the stored previous number plus one, so the first shot is "ScreenShot0.png".
    /// This method does not store the number; CorTakeScreenShot does that after capturing.
    /// </summary>
    private string GetNewScreenShotFileName()
    {
        const string key = "PREV_SCREEN_SHOT_NUMBER";
        var num = SaveManager.GetInt(key, -1);
        return "ScreenShot" + (num + 1).ToString() + ".png";
    }


    public void TakeScreenShot()
    {
        StartCoroutine(CorTakeScreenShot());
    }

    private IEnumerator CorTakeScreenShot()
    {
        GameObject wait = ObjectUtils.CreateGameObject(PrefabsHolder.GetFullscreenColliderPrefab(), 0f, 0f, -100f);
        wait.GetComponent<FullscreenColliderPanel>().Show(null);

        var screenShotFileName = GetNewScreenShotFileName();
        // The name is relative and the image is written later, not within this call. That is why
        // the code waits and then looks for the file under persistentDataPath.
        Application.CaptureScreenshot(screenShotFileName);

        SaveManager.SetInt("PREV_SCREEN_SHOT_NUMBER", SaveManager.GetInt("PREV_SCREEN_SHOT_NUMBER", -1) + 1);

        // Four seconds is the only allowance for the file to appear; if it is still missing after
        // that, no panel is shown.
        yield return new WaitForSeconds(4f);

        string fullPath = Path.Combine(Application.persistentDataPath, screenShotFileName);

        if (!File.Exists(fullPath))
        {
            wait.GetComponent<FullscreenColliderPanel>().Hide(null);
        }
        else
        {
            byte[] bytes = File.ReadAllBytes(fullPath);
            // LoadImage replaces the 512x512 size with the image's own dimensions.
            Texture2D scrTexture = new Texture2D(512, 512);
            scrTexture.LoadImage(bytes);
            wait.GetComponentInChildren<FullscreenColliderPanel>().Hide(t1 =>
            {
                // This check runs when the hide finishes, so a window opened during the wait
                // suppresses the panel.
                if (!Game.GetWindowState().ExistWindows())
                {
                    var data = new ScreenshotPanel.Data()
                    {
                        screenBytes = bytes,
                        screenshotTexture = scrTexture
                    };
                    ScreenshotPanel.Create(data);
                }
            });
        }
    }
}
