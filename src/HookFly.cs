/*
 * Toggles a hook between thrown and held on each button press: a throw frees it from the start
 * point and launches it, and the next press snaps it back. isThrown tracks the state and is
 * mirrored into the player animator's isThrown flag, which is cleared whenever the component is
 * disabled.
 */
using UnityEngine;

public class HookFly : MonoBehaviour
{
    public GameObject startPoint;
    public Animator playerAnimator;
    private AudioSource _audioSource;

    private bool isThrown;
    // Start is called before the first frame update
    void Start()
    {
        isThrown = false;
        transform.rotation = startPoint.transform.rotation;
        transform.position = startPoint.transform.position;
        _audioSource = GetComponent<AudioSource>();

    }

    // Update is called once per frame
    void Update()
    {
        if (CnControls.CnInputManager.GetButtonDown("MyButton"))
        {
            Throwhook();
        }
    }

    private void OnEnable()
    {
        SetPlayerAnimator(isThrown);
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

    private void OnTriggerEnter(Collider other)
    {
        // Turning kinematic on water contact stops the hook where it landed until the next press
        // reels it in.
        if (other.tag == "Water")
        {
            GetComponent<Rigidbody>().isKinematic = true;
        }
    }

    public void Throwhook()
    {
        if (isThrown == false)
        {
            GetComponent<Rigidbody>().isKinematic = false;
            GetComponent<Rigidbody>().velocity = transform.right * 10;
            GetComponent<Collider>().enabled = true;
            transform.parent = null;
            _audioSource.Play();
            // !isThrown is read before the flip below, so a throw sets the animator flag true and
            // a reel-in sets it false.
            SetPlayerAnimator(!isThrown);
        }
        else
        {
            GetComponent<Rigidbody>().isKinematic = true;
            transform.parent = startPoint.transform;
            transform.position = startPoint.transform.position;
            transform.rotation = startPoint.transform.rotation;
            transform.localScale = Vector3.one;
            GetComponent<Collider>().enabled = false;
            SetPlayerAnimator(!isThrown);
        }
        isThrown = !isThrown;
    }
}
