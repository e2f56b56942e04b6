/*
 * Two static logging methods taking any object; as written, both do nothing.
 */
using System;
using UnityEngine;

public static class RDebug
{

    public static void RLog(System.Object obj)
    {
    }

    public static void RLogError(System.Object obj)
    {
    }
}
