/*
 * Builds a profile from a Hashtable by reading its alias and playerId keys as strings. Any missing
 * key leaves that field null.
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class AGSProfile
{
	public string alias;

	public string playerId;

	public static AGSProfile fromHashtable(Hashtable ht)
	{
		AGSProfile profile = new AGSProfile();
		profile.alias = getStringValue (ht, "alias");
		profile.playerId = getStringValue (ht, "playerId");
		return profile;
	}
	
	static string getStringValue (Hashtable ht, string key)
	{
		if (ht.Contains(key))
		{
			return ht[key].ToString();
		}
		
		return null;
	}

	/// <summary>
	/// Null fields format as empty text, as in "alias: , playerId: ".
	/// </summary>
	public override string ToString()
	{
		return string.Format("alias: {0}, playerId: {1}", alias, playerId);
	}
}
