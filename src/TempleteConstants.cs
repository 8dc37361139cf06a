/*
 * Holds the flag that decides whether Play Games activates and authenticates at launch.
 */
using UnityEngine;

public static class TempleteConstants
{
    public static bool CheckGameCenterActivationAtLaunch = true;
	
}
