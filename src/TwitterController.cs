using System;
using UnityEngine;

/// <summary>
/// Posts to Twitter through its web page: the message opens in the post form of the browser.
/// </summary>
public class TwitterController : Singleton<TwitterController>
{
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    private const string POST_URL = "https://twitter.com/intent/tweet?text=";

    public void PostMessage(string message)
    {
        Application.OpenURL(POST_URL + Uri.EscapeDataString(message));
    }
}
