/*
 * Logs a marker when this object's collider touches one named wooden bucket.
 */
using UnityEngine;

public class CollectHook : MonoBehaviour
{
    private void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.name == "wooden bucket")
        {
            Debug.Log("1");
        }
    }

}
