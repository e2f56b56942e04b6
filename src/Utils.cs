/*
 * Static helpers for randomness, Resources loading, time splitting, list shuffling, int/bool
 * conversion and screen classification. The device property classifies the screen once and caches
 * the result in dev, with checkSize marking that the check has run; both are public, so setting
 * checkSize back to false makes the next read classify again.
 */
using Veltafen.DataResources;
using System;
using System.Collections.Generic;
using UnityEngine;

public class Utils
{
	public static Device dev;
	
	private static System.Random random = new System.Random();

    public static System.Random Random
    {
        get
        {
            return random;
        }
    }

    public static bool checkSize = false;

    public static float RandBetween(float a, float b)
    {
        // UnityEngine.Random.value lies in [0, 1] inclusive, so b itself can come back; a = 2 and
        // b = 6 with a value of 0.5 give 4.
        return a + UnityEngine.Random.value * (b - a);
    }

    public static GameObject CreateObject(string resourceId)
    {
        GameObject go = Resources.Load(resourceId, typeof(GameObject)) as GameObject;

        if (go)
        {
            GameObject gameObject = GameObject.Instantiate(go) as GameObject;

            return gameObject;
        }
        else
        {
            Debug.Log("Prefab not exist: " + resourceId);
        }

        return null;
    }

    public static void LoadPrefab(ref GameObject prefab, string path)
    {
        // Loads only when the reference is null or a destroyed object, so repeated calls reuse the
        // loaded prefab.
        if (!prefab)
        {
            prefab = Resources.Load(path, typeof(GameObject)) as GameObject;
        }
    }

    public static void LoadTexture(ref Texture2D tex,string path)
    {
        if (tex == null)
        {
            tex = Resources.Load(path, typeof(Texture2D)) as Texture2D;
        }
    }

    public static void Sec2HMS(int secs, out int h, out int m, out int s)
    {
        // Hours is the hour part of the span, not total hours: 90061 s is 1 day 1 h 1 min 1 s,
        // giving h = 1 with the day dropped.
        TimeSpan ts = TimeSpan.FromSeconds(secs);
        h = ts.Hours;
        m = ts.Minutes;
        s = ts.Seconds;
    }

    public static List<T> Shuffle<T>(List<T> sourceList)
    {
        // Copies first, so the caller's list keeps its order; lists of 0 or 1 items come back as
        // plain copies.
        List<T> tempList = new List<T>();
        for (int i = 0; i < sourceList.Count; i++)
        {
            tempList.Add(sourceList[i]);
        }

        if (tempList.Count < 2)
        {
            return tempList;
        }

        for (int i = tempList.Count - 1; i > 0; i--)
        {
            // Fisher–Yates step: j is drawn from 0 to i inclusive, so an item may also swap with
            // itself.
            int j = random.Next(i + 1);
            T d = tempList[i];
            tempList[i] = tempList[j];
            tempList[j] = d;
        }

        return tempList;
    }

    public static bool int2bool(int i)
    {
        if (i != 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public static int bool2int(bool b)
    {
        if (b == true)
        {
            return 1;
        }
        else
        {
            return 0;
        }
    }


    	public static Device device
	{
		get
		{

            // The screen is measured on the first read only; later reads return the cached dev.
            if (!checkSize)
            {
                if(Screen.dpi == 0)
                {
                    // Without DPI information, it falls back to aspect ratio. A 4:3 screen gives
                    // 1.33, below 1.4, and counts as planchet.
                    if (((float)Screen.width / (float)Screen.height) < 1.4f)
                    {
                        dev = Device.planchet;
                    }
                    else
                    {
                        dev = Device.phone;
                    }
                }
                else
                {
                    // A screen wider than 5 inches counts as planchet. For example, 2048 px at 264 dpi
                    // is about 7.8.
                    if ((float)Screen.width / (float)Screen.dpi > 5)
                    {
                        dev = Device.planchet;

                    }
                    else
                    {
                        dev = Device.phone;
                    }
                }

                checkSize = true;

            }
		
			return dev;
		}
	}

}
