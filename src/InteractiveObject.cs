/*
 * Raises onInteract when the interact key is pressed while the player is inside this trigger.
 * Entry and exit events keep the flag current, and entry only logs the prompt.
 */
using UnityEngine;
using UnityEngine.Events;

[RequireComponent(typeof(Collider2D))]
public class InteractiveObject : MonoBehaviour
{
    public string promptMessage = "按E传送回大厅"; // 交互提示语
    public KeyCode interactKey = KeyCode.E;       // 交互按键
    public UnityEvent onInteract;                 // 交互触发的事件
    private bool playerInside;                    // 玩家是否在范围内

    void Update()
    {
        // GetKeyDown fires once per press, so holding the key does not repeat the event.
        if (playerInside && Input.GetKeyDown(interactKey))
            onInteract.Invoke();
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (!other.CompareTag("Player")) return;
        playerInside = true;
        Debug.Log(promptMessage);
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
            playerInside = false;
    }
}
