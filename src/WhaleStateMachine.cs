/*
 * Switches a whale between dead and live states, driving its animation and sounds through
 * SharkAnimationController. DieRespawn plays the death clip, disables WhaleMovement, the whale's
 * own collider and the water object's collider and controller, then calls
 * GeneratorEnemies.RespawnProcess. Respawn reverses these steps at a random point and activates
 * the object.
 */
using UnityEngine;

/// <summary>
/// Машина состояний шарика
/// </summary>
public class WhaleStateMachine : MonoBehaviour, IEnemy
{
    #region Переменные в инспекторе
    [SerializeField]
    private float _delayToRespawn = 10f;
    #endregion
    #region Скрытые переменные
    /// <summary>
    /// Аниматор
    /// </summary>
    private SharkAnimationController _whaleAnimationController;
    /// <summary>
    /// Движение
    /// </summary>
    private WhaleMovement _whaleMovement;
    /// <summary>
    /// Коллайдер воды
    /// </summary>
    private WaterColliderController _waterColliderController;
    /// <summary>
    /// Колайдер акулы
    /// </summary>
    private Collider _collider;
    /// <summary>
    /// Генератор респавна акул
    /// </summary>
    private GeneratorEnemies _generatorEnemies;
    #endregion

    #region Методы базового класса
    private void Start()
    {
        _whaleAnimationController = GetComponent<SharkAnimationController>();
        _whaleMovement = GetComponent<WhaleMovement>();
        _waterColliderController = FindObjectOfType<WaterColliderController>();
        _collider = GetComponent<Collider>();
        _generatorEnemies = FindObjectOfType<GeneratorEnemies>();

        // Hides the whale right after caching references, and it appears only when Respawn runs.
        this.gameObject.SetActive(false);
    }
    #endregion
    #region Методы
    /// <summary>
    /// Смерть с последующим респавном
    /// </summary>
    public void DieRespawn()
    {
        _whaleAnimationController.Die();
        // With WhaleMovement disabled its Update stops, so the body stays where it died.
        _whaleMovement.enabled = false;
        _waterColliderController.gameObject.GetComponent<Collider>().enabled = false;
        _waterColliderController.enabled = false;
        _collider.enabled = false;

        _generatorEnemies.RespawnProcess();
    }
    /// <summary>
    /// Возрождение акулы
    /// </summary>
    public void Respawn()
    {
        _whaleAnimationController.Swim();
        _whaleMovement.enabled = true;
        // The returned point is also WhaleMovement's new target, with attack mode cleared. The
        // whale therefore begins at its target and picks another random point on its next move.
        this.gameObject.transform.position = _whaleMovement.RandomPointGenerator();
        _collider.enabled = true;
        _waterColliderController.gameObject.GetComponent<Collider>().enabled = true;
        _waterColliderController.enabled = true;

        this.gameObject.SetActive(true);
    }
    #endregion
}
