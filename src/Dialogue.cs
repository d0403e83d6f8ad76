/*
 * Serializable speaker name plus sentence keys, indexed by quest step.
 */
using UnityEngine;

[System.Serializable]
public class Dialogue
{
    public string name;
    public string[] sentences;
}
