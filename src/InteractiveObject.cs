using UnityEngine;
using UnityEngine.Events;

[RequireComponent(typeof(Collider2D))]
public class InteractiveObject : MonoBehaviour
{
    /// <summary>
    /// Default prompt telling the player to press E to return to the hall.
    /// </summary>
    public string promptMessage = "按E传送回大厅"; // 交互提示语
    public KeyCode interactKey = KeyCode.E;       // 交互按键
    public UnityEvent onInteract;                 // 交互触发的事件
}
