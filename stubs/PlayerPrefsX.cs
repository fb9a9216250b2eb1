// Replacement for the PlayerPrefsX script: an int array kept in PlayerPrefs as a comma-separated string;
// a missing key gives an empty array.
using System;
using UnityEngine;

public static class PlayerPrefsX
{
	public static int[] GetIntArray (string key) {
		string stored = PlayerPrefs.GetString (key);
		return stored == "" ? new int[0] : Array.ConvertAll (stored.Split (','), int.Parse);
	}

	public static void SetIntArray (string key, int[] intArray) {
		PlayerPrefs.SetString (key, string.Join (",", intArray));
	}
}
