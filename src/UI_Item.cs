using UnityEngine;

/// <summary>
/// Marks an object as an item: it can be picked up, broken or placed.
/// </summary>
public class UI_Item : MonoBehaviour
{
    public bool isMovable;
    public GameObject inv;

    private void Awake()
    {
        // A prefab cannot hold a scene reference, so the inventory is found when the item wakes.
        inv = FindObjectOfType<UI_Inventory>().gameObject;
    }
}
