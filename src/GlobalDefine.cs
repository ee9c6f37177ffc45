/*
 * Static unit constant of 0.001 and a single-string callback delegate.
 */
using UnityEngine;

public class GlobalDefine  {
    public static float OneUnit = 0.001f;
    public delegate void OnStringCallback(string newString);
}
