using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keeps what the player picks up, counted by item name, and owns the inventory panel.
/// </summary>
public class UI_Inventory : MonoBehaviour
{
    [SerializeField]
    private GameObject _panelInventory;
    [SerializeField]
    private Text _textItems;

    private readonly Dictionary<string, int> _items = new Dictionary<string, int>();

    public void PickupItem(GameObject item)
    {
        // A clone counts as its original.
        string itemName = item.name.Replace("(Clone)", "");
        _items.TryGetValue(itemName, out int count);
        _items[itemName] = count + 1;
        Debug.Log("Picked up " + itemName);
        _textItems.text = string.Join(", ", _items.Select(pair => pair.Key + " x" + pair.Value));
        // A floating item leaves the water; a prefab handed in as loot is only counted.
        if (item.GetComponent<ItemMove>())
        {
            Destroy(item);
        }
    }

    public void ToggleInventoryPanel()
    {
        _panelInventory.SetActive(!_panelInventory.activeSelf);
    }

    public void ToggleIn(bool state)
    {
        _panelInventory.SetActive(state);
    }
}
