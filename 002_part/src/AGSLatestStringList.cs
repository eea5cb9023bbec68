/*
 * Wraps an Android Java object by passing it unchanged to the base constructor.
 */
using UnityEngine;

public class AGSLatestStringList : AGSSyncableStringList
{
	public AGSLatestStringList(AndroidJavaObject javaObject)
		:base(javaObject)
	{
		
	}
}
