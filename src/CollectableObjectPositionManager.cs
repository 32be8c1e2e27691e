/*
 * Serializable record of an id, a three-float position and a used flag.
 */
using System;
using UnityEngine;

[Serializable]
public class CollectableObjectPositionManager
{
	public int id;
	public float m_position_x;
	public float m_position_y;
	public float m_position_z;
	public bool positionUsed;
}
