/*
 * Test panel with one button that asks the XCODE singleton to play the video named "test video".
 */
using UnityEngine;

public class VideoTest : BaseTest
{
    private void PlayVideo(string nm)
    {
        XCODE.GetSingleton().PlayVideoWithName(nm);
    }
    public override void OnGUI()
    {
        button(new Rect(10, 10, 200, 50), "Play video", () =>
        {
            PlayVideo("test video");
        });
    }
}
