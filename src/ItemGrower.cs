/*
 * Grows an object from zero scale in timed steps, keeping its UI_Item disabled until growth ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ItemGrower : MonoBehaviour
{

    [SerializeField]
    private float _growCoeficient = 0.2f;
    [SerializeField]
    private float _delay = 10f;

    void Start()
    {
        this.gameObject.transform.localScale = Vector3.zero;
        Debug.Log(this.gameObject.transform.localScale);
        this.gameObject.GetComponent<UI_Item>().enabled = false;
        StartCoroutine(GrowTimer());
    }

    IEnumerator GrowTimer()
    {
        // Grows by _growCoeficient per step from zero until it passes full size.
        while (this.gameObject.transform.localScale.x <= 1)
        {
            Debug.Log("Growing");
            yield return new WaitForSeconds(_delay);
            // Each pass waits _delay seconds before growing, so with the defaults the object gains
            // 0.2 on every axis each 10 seconds, and UI_Item is re-enabled once x exceeds 1.
            this.gameObject.transform.localScale += new Vector3(_growCoeficient, _growCoeficient, _growCoeficient);
            Debug.Log(this.gameObject.transform.localScale);
        }
        this.gameObject.GetComponent<UI_Item>().enabled = true;
    }
}
