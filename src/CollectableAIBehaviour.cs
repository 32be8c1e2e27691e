/*
 * Picks a random point from a list of SVector3 positions and returns it as a Unity Vector3.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class CollectableAIBehaviour
{
	public List<SVector3> allBotPositionsForCollectable;

	public Vector3 GetRandomPosition()
	{
		// Integer Random.Range excludes its upper bound, so the index runs from 0 to Count-1 and
		// the list needs at least one entry.
		int rand = UnityEngine.Random.Range(0, allBotPositionsForCollectable.Count);

		return allBotPositionsForCollectable[rand].ToVector3();
	}
}

[Serializable]
public class SVector3
{

	public SVector3(float x, float y, float z)
	{
		this.x = x;
		this.y = y;
		this.z = z;
	}

	/* Use this method to convert this snazzy SVector into a normal one :) */
	public Vector3 ToVector3()
	{
		return new Vector3(x, y, z);
	}

	private float x;

	private float y;

	private float z;

}
