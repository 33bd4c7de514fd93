/*
 * While the player stays inside this trigger, the shark chases and attacks them if it is active,
 * and otherwise the whale does; leaving sends that same creature back to picking random points.
 */
using UnityEngine;

public class WaterColliderController : MonoBehaviour
{
    SharkMovement _shark;
    WhaleMovement _whale;
    // Start is called before the first frame update
    void Start()
    {
        // Both singletons are cached once at Start; activeSelf later decides between them, so an
        // inactive shark hands every call to the whale.
        _shark = SharkMovement.Instance;
        _whale = WhaleMovement.Instance;
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            if (_shark.gameObject.activeSelf)
            {
                _shark.FollowPlayer(other.gameObject);
                _shark.AttackPlayer(other.gameObject);
            }
            else
            {
                _whale.FollowPlayer(other.gameObject);
                _whale.AttackPlayer(other.gameObject);
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            if (_shark.gameObject.activeSelf)
            {
                _shark.RandomPointGenerator();
            }
            else
            {
                _whale.RandomPointGenerator();
            }
        }
    }


}
