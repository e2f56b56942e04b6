/*
 * Keeps one pending social post, made of an action kind, a message, a key and optional image
 * bytes. The Post methods overwrite these fields, and PostData logs the pending kind and switches
 * on it. ClearData returns everything to NONE with empty values.
 */
using UnityEngine;
using System;
using Veltafen.DataResources;

public class FacebookController : Singleton<FacebookController>
{
	public const string APP_ID = "YOUR_FACEBOOK_APP_ID";
	public enum SocialAction
	{
		POST_MESSAGE,
		POST_IMAGE,
		NONE,
		SHARE_WISHLIST
	};

	/// <summary>
	/// NONE means no post is pending; ClearData restores it.
	/// </summary>
	private SocialAction socialAction = SocialAction.NONE;
	
	private Action<string, object> completeAction;

	private string currentMessage = string.Empty;
	private string currentKey = string.Empty;
	private byte[] currentBytes = null;

	private string AUTH_STATE = "FIRST";

	private static bool started = false;
	private void Awake()
	{
	}

	private void PostData()
	{
		Debug.Log(socialAction.ToString());

		switch(socialAction)
		{
		case SocialAction.POST_MESSAGE:

			break;
		case SocialAction.SHARE_WISHLIST:

			break;
		case SocialAction.POST_IMAGE:

			break;
		}
	}

	/// <summary>
	/// Clears the image bytes together with the text so an old image is not carried into the next
	/// post.
	/// </summary>
	private void ClearData()
	{
		currentMessage = string.Empty;
		currentKey = string.Empty;
		currentBytes = null;
		socialAction = SocialAction.NONE;
	}

	private bool fbInitialized = false;

	private void LoginWithReadPermissions()
	{
		if (!fbInitialized)
		{
			fbInitialized = true;
		}

		string[] permissions = new string[] { "user_games_activity" };
	}

	public void PostMessageWithKey(string msg, string key)
	{
		currentMessage = msg;
		currentKey = key;
		socialAction = SocialAction.POST_MESSAGE;			
	}

	public void PostWishlistWithKey(string msg, string key)
	{
		currentMessage = msg;
		currentKey = key;
		socialAction = SocialAction.SHARE_WISHLIST;			
	}

	/// <summary>
	/// Any earlier pending request is replaced, because each field holds only one value.
	/// </summary>
	public void PostImage(byte[] bytes, string msg, string key)
	{
		currentBytes = bytes;
		currentMessage = msg;
		currentKey = key;
		socialAction = SocialAction.POST_IMAGE;			
	}

	private void RequestMe()
	{
	}
}
