/*
 * Serializable level layout: rows of string cells, grid width and height, a Y rotation, a platform
 * position, and die and finish counts.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class LevelDO
{
	public int levelNumber;
	public List<LevelRowDO> level;
	public int width;
	public int height;
	public float rotationY;
	public PlatformPosition position;

	public int dieCount;
	public int finishCount;
}

[System.Serializable]
public class LevelRowDO
{
	public List<string> row = new List<string>();
	
	/// <summary>
	/// Reads and writes the same list as the public row field.
	/// </summary>
	public List<string> Row
	{
		get {return row;}
		set {row = value;}
	}
}

[System.Serializable]
public class PlatformPosition
{
	public float x;
	public float y;
	public float z;
}
