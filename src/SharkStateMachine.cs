/*
 * Switches a shark between dead and live states. DieRespawn plays the death animation, turns off
 * movement, the shark's own collider and the water object's collider and controller, then calls
 * GeneratorEnemies.RespawnProcess. Respawn undoes each of these, places the shark at a random
 * point and activates the object.
 */
using UnityEngine;

/// <summary>
/// Машина состояний шарика
/// </summary>
public class SharkStateMachine : MonoBehaviour, IEnemy
{
    #region Переменные в инспекторе
    [SerializeField]
    private float _delayToRespawn = 10f;
    #endregion
    #region Скрытые переменные
    /// <summary>
    /// Аниматор
    /// </summary>
    private SharkAnimationController _sharkAnimationController;
    /// <summary>
    /// Движение
    /// </summary>
    private SharkMovement _sharkMovement;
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
        _sharkAnimationController = GetComponent<SharkAnimationController>();
        _sharkMovement = GetComponent<SharkMovement>();
        _waterColliderController = FindObjectOfType<WaterColliderController>();
        _collider = GetComponent<Collider>();
        _generatorEnemies = FindObjectOfType<GeneratorEnemies>();

        // Deactivates the shark once its references are cached, so it stays hidden until Respawn
        // is called.
        this.gameObject.SetActive(false);
    }
    #endregion
    #region Методы
    /// <summary>
    /// Смерть с последующим респавном
    /// </summary>
    public void DieRespawn()
    {
        _sharkAnimationController.Die();
        _sharkMovement.enabled = false;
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
        _sharkAnimationController.Swim();
        _sharkMovement.enabled = true;
        // RandomPointGenerator also clears attack mode and makes the point the movement target.
        // The shark therefore starts on its own target and picks a fresh point on its next move.
        this.gameObject.transform.position = _sharkMovement.RandomPointGenerator();
        _collider.enabled = true;
        _waterColliderController.gameObject.GetComponent<Collider>().enabled = true;
        _waterColliderController.enabled = true;

        this.gameObject.SetActive(true);
    }
    #endregion
}
