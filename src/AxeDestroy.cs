using UnityEngine;

using CnControls;

public class AxeDestroy : MonoBehaviour
{
    public float weaponRange = 5f;                 // Distance in Unity units over which the player can fire

    private Camera _fpsCam;                         // Holds a reference to the first person camera    
    private AudioSource _audioSource;               // Holds a reference to the hit sound source

    private void Start()
    {
        // The camera is looked up on this object or its parents, so the axe must sit under the
        // first person camera.
        _fpsCam = GetComponentInParent<Camera>();
        _audioSource = GetComponent<AudioSource>();
    }

    /// <summary>
    /// Attack input
    /// </summary>
    private void Update()
    {
        if (CnInputManager.GetButtonDown("MyButton"))
        {
            DestroyItem();
        }
    }

    /// <summary>
    /// Item destroy on hit
    /// </summary>
    private void DestroyItem()
    {
        // Perform the raycast and if it hits an item...
        var rayOrigin = _fpsCam.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, 0));
        RaycastHit hitInfo;
        // Only objects with an enabled UI_Item and no ItemMove are destroyed; an item that is
        // being moved is never broken.
        if (Physics.Raycast(rayOrigin, _fpsCam.transform.forward, out hitInfo, weaponRange) == true &&
            hitInfo.collider.gameObject.GetComponent<UI_Item>() != null &&
            hitInfo.collider.gameObject.GetComponent<UI_Item>().enabled == true &&
            !hitInfo.collider.gameObject.GetComponent<ItemMove>())
        {
            // The hit sound plays only when something is actually destroyed.
            _audioSource.Play();
            // ... destroy it
            Destroy(hitInfo.collider.gameObject);
        }
    }
}
