/*
 * Scene-wide singleton that holds a room count, a list of room objects and a distance value.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoomManager : MonoSingleton<RoomManager>
{
    public int roomSum;
    public List<GameObject> rooms;
    public int distance;
}
