/*
 * Plain value record of a character's name, level and base index; a default instance has a null
 * Name.
 */
using UnityEngine;

public struct CharacterSave
{
    public string Name;
    public int Level;
    public int CharacterBaseIndex;
}
