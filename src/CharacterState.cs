/*
 * Declares a serializable enum with three values: inboating, standby and turning.
 */
using UnityEngine;

[System.Serializable]
public enum CharacterState
{
    inboating,
    standby,
    turning,
}
