// Stand-in for Unity's first-person walker (UnityStandardAssets.Characters.FirstPerson): the host's
// move command walks the player while this is enabled.
using UnityEngine;

namespace UnityStandardAssets.Characters.FirstPerson
{
    public class FirstPersonController : MonoBehaviour
    {
    }
}
