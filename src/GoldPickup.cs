using UnityEngine;

[RequireComponent(typeof(Collider2D))]
public class GoldPickup : MonoBehaviour
{
    /// <summary>
    /// Range of gold a single pickup grants, from minGold to maxGold.
    /// </summary>
    public int minGold = 5;
    public int maxGold = 15;
}
