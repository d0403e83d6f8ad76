/*
 * Serializable record of a name with position and rotation arrays.
 */
using System;

[Serializable]
public class Info
{
	public string name;

	public float[] pos;

	public float[] rot;
}
