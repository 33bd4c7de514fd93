/*
 * Spawns each configured prefab its set number of times at Start, scattered at random over a strip
 * in front of the origin.
 */
using UnityEngine;

public class GeneratorItemsMove : MonoBehaviour
{
    [SerializeField]
    MovingtItems[] movingItems;
    
    float x = 45f, y = -0.04f, z = 45f;

    // Start is called before the first frame update
    void Start()
    {
        GenerateItems();
    }


    private void GenerateItems()
    {
        for (int i = 0; i < movingItems.Length; i++)
        {
            for (int count = 0; count < movingItems[i].quantity; count++)
            {
                // Float Random.Range includes both ends, so x spans -45 to 45, z spans 35 to 45,
                // and the height stays at -0.04.
                Instantiate(movingItems[i].item, new Vector3(Random.Range(-x, x), y, Random.Range(z - 10f, z)), Quaternion.identity);
            }
        }
    }

    [System.Serializable]
    private struct MovingtItems
    {
        public GameObject item;
        public int quantity;
    }
}
