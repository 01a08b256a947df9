/*
 * A plain data holder for the player's settings, tutorial flag, last unlocked level and per-level
 * completion values.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameData{
    public string name;
    public float musicVolume;
    public float soundVolume;
    public bool isTutorialOn;
    public int lastUnlockedLevel;
    public List<int> isLevelsCompleted = new List<int>();
}
