/*
 * Serializable pairing of a Transform with min and max values.
 */
using UnityEngine;
using System;


[Serializable]
public class AngleLimitNode {
	public Transform Transform;
	public float min;
	public float max;
}
