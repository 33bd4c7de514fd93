using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// user's stats controller
/// damage, heal, fill the progress bar
/// </summary>
public class PlayerStats : MonoBehaviour
{
    //Serialize Fields
    [SerializeField]
    public Image barHealth;
    [SerializeField]
    public Image barHunger;
    [SerializeField]
    public Image barThirst;
    [SerializeField]
    public GameObject panelDie;

    [Header("Max stats items")]
    public float maxHealth = 100f;
    public float maxHunger = 100f;
    public float maxThirst = 100f;

    [Header("Sec per")]
    public float autoHeal = 1f;
    public float autoHunger = 0.5f;
    public float autoThirst = 1f;
    public float autoDelay = 2f;

    private float _currentHealth;
    private float _currentHunger;
    private float _currentThirst;

    void Start()
    {
        //current Health equals max HP
        _currentHealth = maxHealth;
        _currentHunger = maxHunger;
        _currentThirst = maxThirst;
        //sarting automatic stats
        StartCoroutine(AutomaticBars());
    }
    /// <summary>
    /// Damage and minus each 3 stats, like Health, Hunger, Thrist
    /// </summary>
    /// <param name="damage">Magniture of damage for players health</param>
    /// <param name="hunger">Hunger minus; a bite leaves it out</param>
    /// <param name="thirst">Thirst minus; a bite leaves it out</param>
    public void ReceiveDamage(float damage, float hunger = 0, float thirst = 0)
    {
        //minus 
        _currentHealth -= damage;
        _currentHunger -= hunger;
        _currentThirst -= thirst;
        //update UI
        StatusBarsUpdate();
        //write in console
        Debug.Log("Cur.health: " + _currentHealth + " Cur.hunger: " + _currentHunger+ " Cur.thirst: "+ _currentThirst);
        //check death
        if (_currentHealth <= 0 || _currentHunger <=0 || _currentThirst <= 0)
        {
            Die();
        }
    }
    /// <summary>
    /// Restore Stats, each is present for HP, Hunger,Thirst
    /// </summary>
    /// <param name="damage">Magnitude of HP bonus</param>
    /// <param name="hunger">Hunger bonus</param>
    /// <param name="thirst">Thirst Bonus</param>
    public void Heal(float damage, float hunger, float thirst)
    {
        _currentHealth += damage;
        _currentHunger += hunger;
        _currentThirst += thirst;
        // Only the upper bound is clamped. ReceiveDamage lets stats go below zero.
        if (_currentHealth > maxHealth) _currentHealth = maxHealth;
        if (_currentHunger > maxHunger) _currentHunger = maxHunger;
        if (_currentThirst > maxThirst) _currentThirst = maxThirst;
        //update UI
        StatusBarsUpdate();
    }
    /// <summary>
    /// UI Updates
    /// Changes UI images and fill by calculating
    /// </summary>
    void StatusBarsUpdate()
    {
        // All max values must be non-zero. Image.fillAmount clamps to 0..1, so a negative stat
        // shows as an empty bar.
        barHealth.fillAmount = _currentHealth / maxHealth;
        barHunger.fillAmount = _currentHunger / maxHunger;
        barThirst.fillAmount = _currentThirst / maxThirst;
    }
    /// <summary>
    /// when player's dead, panel and revive buttons is activating
    /// </summary>
    private void Die()
    {
        panelDie.SetActive(true);
        // This needs a FirstPersonController on the same object.
        GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>().enabled = false;
    }
    /// <summary>
    /// revives the player, restores stats and shows ads
    /// </summary>
    public void Revive()
    {
        panelDie.SetActive(false); // buttons
        GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>().enabled = true; // controll
        this.gameObject.transform.position = new Vector3(1, 1, 1); // tp to 1 1 1
        // recover 
        _currentHealth = maxHealth;
        _currentHunger = maxHunger;
        _currentThirst = maxThirst;

        // The player is already revived before the ad is shown and does not depend on it.
        ShowAds();
    }

    /// <summary>
    /// Cycle for automatic bars fill/minus
    /// as the function with receive damage, the method minus stats with each 2 seconds
    /// after the cycle complete, as it'll recived damage, hunger, thrist
    /// </summary>
    /// <returns></returns>
    IEnumerator AutomaticBars()
    {
        // Damage is applied before the heal, so the death check sees health before it is restored.
        // With the defaults, thirst drops 1 per 2-second tick and reaches 0 on tick 100, about 198
        // seconds in.
        ReceiveDamage(0, autoHunger, autoThirst);
        Heal(autoHeal, 0, 0);
        yield return new WaitForSeconds(autoDelay);
        // The loop never stops, even on death. Die runs again on every tick while any stat stays
        // at or below zero.
        StartCoroutine(AutomaticBars());
    }
    /// <summary>
    /// Show Ads Function
    /// When player revive by watching a video
    /// </summary>
    void ShowAds()
    {
        AdsInitialize.instance.Show();
        Analytics.instance.LogEvent("ShowAds", "Revive");
    }
}
