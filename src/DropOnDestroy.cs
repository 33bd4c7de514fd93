using UnityEngine;

/// <summary>
/// Выпадение предмета из дерева или камня
/// </summary>
public class DropOnDestroy : MonoBehaviour
{
    #region Переменные в инспекторе
    /// <summary>
    /// Объекты для выпадения
    /// </summary>
    [SerializeField]
    private Loot[] _loot;
    /// <summary>
    /// Т.к. любой собирательстуесый объект будет имет скрипт на себе. Делаем 1 ссылку на него,
    /// чтобы не возиться с созданием для каждого типа
    /// </summary>
    private UI_Inventory _uiInventory;
    /// <summary>
    /// Структурка для хранения какой предмет и сколько
    /// </summary>
    [System.Serializable]
    public struct Loot
    {
        public GameObject item;
        public int quantity;
    }
    #endregion

    private void Start()
    {
        _uiInventory = FindObjectOfType<UI_Inventory>();
    }

    /// <summary>
    /// Loot is given when the object is broken, not when its scene unloads.
    /// </summary>
    private void OnDestroy()
    {
        if (!gameObject.scene.isLoaded) return;
        Debug.Log("Palm Destroyed");
        for (int i = 0; i < _loot.Length; i++)
        {
            // The upper bound of the integer Random.Range is exclusive, so this yields 1 to
            // quantity; a quantity of 3 gives 1, 2 or 3 items.
            int lootQuantity = Random.Range(1, _loot[i].quantity + 1);
            for (int q = 0; q < lootQuantity; q++)
            {
                _uiInventory.PickupItem(_loot[i].item);
            }
        }
    }
}
