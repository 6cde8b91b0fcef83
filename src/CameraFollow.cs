/*
 * Eases the camera toward the target plus offset. LateUpdate runs after movement updates, and
 * velocity carries SmoothDamp's state between frames.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    public Transform target;     // 跟随目标（玩家）
    public float smoothTime = 0.3f; // 镜头平滑时间
    public Vector3 offset;       // 镜头偏移
    private Vector3 velocity;    // SmoothDamp 使用的当前速度

    void LateUpdate()
    {
        if (target == null) return;
        transform.position = Vector3.SmoothDamp(transform.position, target.position + offset, ref velocity, smoothTime);
    }
}
