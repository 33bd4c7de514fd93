/*
 * Throws a spear on a button press and brings it back to its start point on the next press or on
 * any trigger or collision contact. _isThrown holds the state. Throwing launches the rigidbody,
 * and returning re-parents the spear, kinematic, at the start point with its collider off. The
 * player animator's isThrown flag follows the state and is cleared on disable.
 */
using UnityEngine;

public class SpearAttack : MonoBehaviour
{
    public GameObject startPoint;
    public Animator playerAnimator;
    
    [SerializeField]
    private float _damage = 10f;
    private AudioSource _audioSource;

    /// <summary>
    /// Damage is read-only from outside; its amount is set in the Inspector.
    /// </summary>
    public float Damage { get => _damage; }
    private bool _isThrown;

    // Start is called before the first frame update
    void Start()
    {
        _isThrown = false;
        transform.rotation = startPoint.transform.rotation;
        transform.position = startPoint.transform.position;
        _audioSource = GetComponent<AudioSource>();

    }

    private void OnEnable()
    {
        SetPlayerAnimator(_isThrown);
    }

    private void OnDisable()
    {
        SetPlayerAnimator(false);
    }

    private void SetPlayerAnimator(bool state)
    {
        playerAnimator.SetBool("isThrown", state);
        Debug.Log("Animator " + state);
    }


    // Update is called once per frame
    void Update()
    {
        if (CnControls.CnInputManager.GetButtonDown("MyButton"))
        {
            Throw();
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        // Any hit returns the spear at once, so it never rests where it lands, and the next press
        // throws it again.
        ReturnSpear();
        _isThrown = false;
    }

    private void OnCollisionEnter(Collision collision)
    {
        ReturnSpear();
        _isThrown = false;
    }

    public void Throw()
    {
        if (_isThrown == false)
        {
            GetComponent<Rigidbody>().isKinematic = false;
            // Launch speed is fixed at 10 units per second along the spear's local +X axis.
            GetComponent<Rigidbody>().velocity = transform.right * 10;
            GetComponent<Collider>().enabled = true;
            transform.parent = null;
            _audioSource.Play();
            SetPlayerAnimator(true);
        }
        else
        {
            ReturnSpear();
        }
        // The flip applies to both branches: a throw sets it true, and a manual return sets it
        // false.
        _isThrown = !_isThrown;

    }

    private void ReturnSpear()
    {
        GetComponent<Rigidbody>().isKinematic = true;
        transform.parent = startPoint.transform;
        transform.position = startPoint.transform.position;
        transform.rotation = startPoint.transform.rotation;
        transform.localScale = Vector3.one;
        GetComponent<Collider>().enabled = false;
        SetPlayerAnimator(false);
    }


}
