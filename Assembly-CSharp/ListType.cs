/*
 * Serializable holder for one name, which defaults to "test1".
 */
using System;

[System.Serializable]
public class ListType
{
	public string name;
	
	public ListType()
	{
		name = "test1";
	}
}
