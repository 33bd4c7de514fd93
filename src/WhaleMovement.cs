using UnityEngine;

/// <summary>
/// Шарик двигается к персонажу игрока и атакует
/// </summary>
public class WhaleMovement : MonoBehaviour
{
    public static WhaleMovement Instance;

    [SerializeField]
    private Loot[] _loot;

    [System.Serializable]
    public struct Loot
    {
        public GameObject item;
        public int quantity;
    }

    #region Константы
    /// <summary>
    /// Погрешность доступного расстояния
    /// </summary>
    public const float UsableError = 0.5f;
    /// <summary>
    /// Погрешность дальности атаки. Примерно должны быть равны (перс перед шариком)
    /// </summary>
    public const float AttackRangeError = 0.1f;
    #endregion
    #region Скрытые переменные
    /// <summary>
    /// Гейм обжект игрока
    /// </summary>
    private GameObject _player;
    /// <summary>
    /// Точка конца
    /// </summary>
    private Transform _endPoint;
    /// <summary>
    /// Шаг (секунды * спешл)
    /// </summary>
    private float _step;
    /// <summary>
    /// Направление на цель
    /// </summary>
    private Vector3 _targetDir;
    /// <summary>
    /// Новое направление
    /// </summary>
    private Vector3 _newDir;
    /// <summary>
    /// Контроллер анимации
    /// </summary>
    private SharkAnimationController _animationWhale;
    /// <summary>
    /// Стейт машина
    /// </summary>
    private WhaleStateMachine _whaleStateMachine;
    /// <summary>
    /// Контроллер звуков
    /// </summary>
    private SharkAudioController _whaleAudioController;
    private UI_Inventory _uiInventory;
    /// <summary>
    /// Атакует ли
    /// </summary>
    private bool _isAttack;
    /// <summary>
    /// Максимальный размер коллайдера
    /// </summary>
    private float _whaleLength;
    /// <summary>
    /// Health set in the inspector, given back on every enable
    /// </summary>
    private float _maxHealth;
    #endregion
    #region Публичные поля
    /// <summary>
    /// Урон
    /// </summary>
    [SerializeField]
    private float _damage = 1f;
    /// <summary>
    /// Cкорость
    /// </summary>
    [SerializeField]
    private float _speed = 5f;
    /// <summary>
    /// Жизни
    /// </summary>
    [SerializeField]
    private float _health = 150f;

    #endregion
    #region Методы базового класса
    /// <summary>
    /// Инициализируем переменные
    /// </summary>
    private void Awake()
    {
        // Each Awake overwrites this static, so with several whales Instance refers to whichever
        // one woke last.
        Instance = this;
        _maxHealth = _health;
        // A separate target object is created here rather than a child, so moving the whale never
        // drags its own target along.
        _endPoint = new GameObject("ep1").transform;
        // Stopping distance is half the capsule height plus 0.5; for a height of 3 that gives 0.5
        // + 1.5 = 2 units.
        _whaleLength = UsableError + this.GetComponent<CapsuleCollider>().height / 2;//размер коллайдера
        _animationWhale = this.GetComponent<SharkAnimationController>();
        _whaleStateMachine = this.GetComponent<WhaleStateMachine>();
        _whaleAudioController = this.GetComponent<SharkAudioController>();
        _uiInventory = FindObjectOfType<UI_Inventory>();
    }
    private void OnEnable()
    {
        // Health is reset on every enable, so reactivating the object after death starts it again
        // at the inspector's value.
        _health = _maxHealth;
        Debug.Log("respawn");
    }
    /// <summary>
    /// Установка начальной точки и запуск движения
    /// </summary>
    private void Start()
    {
        RandomPointGenerator();
    }
    /// <summary>
    /// Логика движения
    /// </summary>
    private void Update()
    {
        MoveToTarget();
    }
    #endregion
    #region Методы
    /// <summary>
    /// Генерация рандомной точки и возрат позиции
    /// </summary>
    public Vector3 RandomPointGenerator()
    {
        _isAttack = false;
        // The target keeps the whale's current height, so wandering only happens in the horizontal
        // plane inside a 40 by 40 square around the origin.
        _endPoint.position = new Vector3(Random.Range(-20f, 20f), this.transform.position.y, Random.Range(-20f, 20f));

        return _endPoint.position;
    }
    /// <summary>
    /// Движение к точке
    /// </summary>
    private void MoveToTarget()
    {
        _step = _speed * Time.deltaTime;
        _targetDir = _endPoint.position - this.transform.position;
        // The same step bounds both the turn in radians and the distance moved, so a higher speed
        // also makes turns faster.
        _newDir = Vector3.RotateTowards(this.transform.forward, _targetDir, _step, 0f);
        this.transform.rotation = Quaternion.LookRotation(_newDir);
        //находится ли слишком близко к цели
        if (_isAttack && Vector3.Distance(this.transform.position, _endPoint.position) <= _whaleLength)
        {
            // While attacking, the whale stops once it is within its length of the target but
            // still turns to face it, so it holds position in front of the player.
            return;
        }
        this.transform.position = Vector3.MoveTowards(this.transform.position, _endPoint.position, _step);
        // A zero direction means the previous frame already reached the target, so a new random
        // point is picked only after arrival and only when not attacking.
        if (!_isAttack && _targetDir == Vector3.zero) RandomPointGenerator();
    }
    /// <summary>
    /// Режим атаки (следим за игроком)
    /// </summary>
    public void FollowPlayer(GameObject player)
    {
        // The target takes the player's x and z but the whale's own y, so chasing never changes
        // the whale's depth.
        _endPoint.position = new Vector3(player.transform.position.x, this.transform.position.y, player.transform.position.z);
    }
    /// <summary>
    /// атакует
    /// </summary>
    public void AttackPlayer(GameObject player)
    {
        // This flag stays set until RandomPointGenerator clears it.
        _isAttack = true;
        float distance = Vector3.Distance(this.transform.position, player.transform.position);
        // Bites only when within stopping distance plus 0.1; for a stop of 2 that means 2.1 units,
        // otherwise the swim animation plays.
        if (distance <= _whaleLength + AttackRangeError)//атакуем если дистанция атаки рядом
        {
            _animationWhale.Attack();
            // Damage is applied on every call that is in range, so the damage rate follows how
            // often this method is called.
            player.GetComponent<PlayerStats>().ReceiveDamage(_damage);
        }
        else
        {
            _animationWhale.Swim();
        }
    }
    #endregion
    #region Коллизии
    /// <summary>
    /// Колизия с играком
    /// </summary>
    private void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.tag == "Spear")
        {
            // Each spear collision takes off the spear's Damage value and plays the hurt sound.
            _health -= collision.collider.GetComponent<SpearAttack>().Damage;
            _whaleAudioController.ReceiveDamage();
            Debug.Log(_health);
            if (_health <= 0)
            {
                // Loot is handed out before the death state is entered.
                CollectLoot();
                _whaleStateMachine.DieRespawn();
            }
        }

        // Hitting anything other than the player or a spear sends a wandering whale to a new
        // random point; a whale that is attacking keeps its target.
        if (collision.collider.tag != "Player" && collision.collider.tag != "Spear" && !_isAttack)
            RandomPointGenerator();
    }
    #endregion

    private void CollectLoot()
    {
        // Each entry adds exactly quantity copies to the inventory; zero or a negative number adds
        // none.
        for (int i = 0; i < _loot.Length; i++)
        {
            for (int q = 0; q < _loot[i].quantity; q++)
            {
                _uiInventory.PickupItem(_loot[i].item);
            }
        }
    }
}
