/*
 * Sets the Animator's attack and die bools and plays the matching sound through the
 * SharkAudioController on the same object. Swim clears both bools rather than setting a separate
 * swim state.
 */
using UnityEngine;

/// <summary>
/// Контроллер анимации шарк
/// </summary>
[RequireComponent(typeof(Animator))]
public class SharkAnimationController : MonoBehaviour
{
    private Animator _animator;
    private SharkAudioController _sharkAudioController;

    /// <summary>
    /// Components are cached in Awake, so Attack, Die and Swim find them even when called before
    /// Start.
    /// </summary>
    private void Awake()
    {
        _animator = GetComponent<Animator>();
        _sharkAudioController = GetComponent<SharkAudioController>();
    }
    /// <summary>
    /// Атака
    /// </summary>
    public void Attack()
    {
        _sharkAudioController.Attack();
        _animator.SetBool("attack", true);
    }
    /// <summary>
    /// Смерть
    /// </summary>
    public void Die()
    {
        _sharkAudioController.Die();
        _animator.SetBool("die", true);
    }
    /// <summary>
    /// Плывет
    /// </summary>
    public void Swim()
    {
        _animator.SetBool("die", false);
        _animator.SetBool("attack", false);
    }
}
