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
        // Starts invisible and unpickable until fully grown.
        this.gameObject.transform.localScale = Vector3.zero;
        Debug.Log(this.gameObject.transform.localScale);
        this.gameObject.GetComponent<UI_Item>().enabled = false;
        StartCoroutine(GrowTimer());
    }

    IEnumerator GrowTimer()
    {
        // Grows 0.2 per step from zero, ending at 1.2 after six steps, about 60 seconds with the
        // default delay.
        while (this.gameObject.transform.localScale.x <= 1)
        {
            Debug.Log("Growing");
            yield return new WaitForSeconds(_delay);
            // The step is fixed at 0.2 and ignores _growCoeficient.
            this.gameObject.transform.localScale += new Vector3(0.2f, 0.2f, 0.2f);
            Debug.Log(this.gameObject.transform.localScale);
        }
        this.gameObject.GetComponent<UI_Item>().enabled = true;
    }
}
