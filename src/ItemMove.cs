using UnityEngine;

/// <summary>
/// logic for items which are going to falling from sky
/// check collisions, random coordinates
/// when collides with hook - items adds to player
/// </summary>
public class ItemMove : MonoBehaviour
{
    private float x = 45f;
    private float y = -0.04f;
    private float z = 35f;
    /// <summary>
    /// Translate uses local space by default, so the item moves one unit per second along its own
    /// back axis.
    /// </summary>
    Vector3 movementDirection = Vector3.back;
    void Update()
    {
        transform.Translate(movementDirection * Time.deltaTime);
    }
    private void OnTriggerEnter(Collider other)
    {
        //new item generation
        if (other.tag == "Hook" || other.tag == "Stop")
        {
            // Both Hook and Stop hand the item to the inventory.
            NewItem();
        }
        //respawning
        else if (other.tag == "Border")
        {
            // The item respawns at x from -45 to 45, a fixed height of -0.04, and z from 25 to 35.
            transform.position = new Vector3(Random.Range(-x, x), y, (Random.Range(z-10, z)));
        }
    }

    private void NewItem()
    {
        // This needs a UI_Item on this object whose inv has a UI_Inventory.
        GetComponent<UI_Item>().inv.GetComponent<UI_Inventory>().PickupItem(gameObject);
    }
}
