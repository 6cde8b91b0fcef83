using UnityEngine;

public class EndgameTrigger : MonoBehaviour
{
    /// <summary>
    /// The collider of the right-hand portal.
    /// </summary>
    public Collider2D Collider; // 右侧传送门
}
