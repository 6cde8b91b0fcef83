/*
 * Marker that RoomObject reads to decide whether a point may get an enemy, gold or either.
 */
using UnityEngine;

public class SpawnPoint : MonoBehaviour
{
    public enum SpawnType { Enemy, Gold, Any } // 生成内容类型
    public SpawnType type = SpawnType.Any;
}
