/*
 * Swaps the active weapon from a UI button: hides every weapon, shows the one at weaponId and sets
 * its sprite on the action button.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelWeapon : MonoBehaviour
{
    [SerializeField] 
    private Image _imageButtonAction;
    [SerializeField]
    private WeaponButtons[] _weaponButtons;

    [System.Serializable]
    public struct WeaponButtons
    {
        public GameObject weaponGameObject;
        
        public Sprite spriteButton;
    }

    public void ButtonTakeWeapon(int weaponId)
    {
        // Disabling all first leaves exactly one weapon active, even when the same id is chosen
        // twice.
        DisableAllWeapons();
        _weaponButtons[weaponId].weaponGameObject.SetActive(true);
        _imageButtonAction.sprite = _weaponButtons[weaponId].spriteButton;
    }

    private void DisableAllWeapons()
    {
        for (int i = 0; i < _weaponButtons.Length; i++)
        {
            _weaponButtons[i].weaponGameObject.SetActive(false);
        }

    }

}
