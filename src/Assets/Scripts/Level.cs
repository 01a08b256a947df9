/*
 * Plain data describing one level's layout: player and destination positions, plus lists of
 * positions for walls, fragile tiles, several platform and teleporter kinds, power buttons,
 * obstacles, diamonds and tutorial spots. Alongside the position lists, isPowerButtonsOn holds
 * bools, obstacleBlockPositionIds holds ints and tutorialTexts holds strings. Each list is created
 * empty, so a level without a given feature can leave that list unfilled.
 */
using System.Collections.Generic;
using UnityEngine;

public class Level{

    public string name;
    public Vector3 playerPosition;
    public Vector3 destinationPosition;
    public List<Vector3> walls = new List<Vector3>();
    public List<Vector3> fragiles = new List<Vector3>();
    public List<Vector3> platformPoints1 = new List<Vector3>();
    public List<Vector3> platformPoints2 = new List<Vector3>();
    public List<Vector3> onewayPlatformPoint1 = new List<Vector3>();
    public List<Vector3> onewayPlatformPoint2 = new List<Vector3>();
    public List<Vector3> fragilePlatformsPoint1 = new List<Vector3>();
    public List<Vector3> fragilePlatformsPoint2 = new List<Vector3>();
    public List<Vector3> teleporters1 = new List<Vector3>();
    public List<Vector3> teleporters2 = new List<Vector3>();
    public List<Vector3> selfTeleporters = new List<Vector3>();
    public List<Vector3> selfTeleportersPoint1 = new List<Vector3>();
    public List<Vector3> selfTeleportersPoint2 = new List<Vector3>();
    public List<Vector3> powerButtons = new List<Vector3>();
    public List<bool> isPowerButtonsOn = new List<bool>();
    public List<Vector3> obstacles = new List<Vector3>();
    public List<int> obstacleBlockPositionIds = new List<int>();
    public List<Vector3> diamonds = new List<Vector3>();
    public List<Vector3> tutorialPositions = new List<Vector3>();
    public List<string> tutorialTexts = new List<string>();
}
