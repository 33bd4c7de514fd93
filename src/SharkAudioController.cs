using UnityEngine;

/// <summary>
/// Uses one AudioSource, so any new clip replaces whatever is still playing.
/// </summary>
public class SharkAudioController : MonoBehaviour
{
    #region Переменные в инспекторе
    /// <summary>
    /// Звук атаки
    /// </summary>
    [SerializeField]
    private AudioClip _clipAttack;
    /// <summary>
    /// Звук получения урона
    /// </summary>
    [SerializeField]
    private AudioClip _clipReceiveDamage;
    /// <summary>
    /// Звук смерти
    /// </summary>
    [SerializeField]
    private AudioClip _clipDie;
    #endregion
    #region Скрытие переменные
    private AudioSource _audioSource;
    #endregion
    #region Методы базового класса
    private void Start()
    {
        _audioSource = GetComponent<AudioSource>();
    }
    #endregion
    #region Методы
    /// <summary>
    /// Звук атаки
    /// </summary>
    public void Attack()
    {
        // Assigning a new clip and calling Play cuts off the previous sound.
        _audioSource.clip = _clipAttack;
        _audioSource.Play();
    }
    /// <summary>
    /// Звук получения урона
    /// </summary>
    public void ReceiveDamage()
    {
        _audioSource.clip = _clipReceiveDamage;
        _audioSource.Play();
    }
    /// <summary>
    /// Смерть акулы
    /// </summary>
    public void Die()
    {
        _audioSource.clip = _clipDie;
        _audioSource.Play();
    }
    #endregion
}
