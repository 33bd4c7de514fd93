/*
 * Drives the in-game UI: it opens and closes panels, keeps touchpad sensitivity and sea-sound mute
 * in step with their controls, and returns to scene 0 with an ad. Crafting runs in two steps.
 * ButtonCraft spawns a prefab under craftPoint and hides the menus through StartCrafting.
 * ButtonPlace, from the button or the Q key, then sets the item's height and rotation by its tag,
 * detaches it, and restores the menus through EndCrafting. For some tags it also shows an ad. At
 * start, a PlayerPrefs flag decides whether the present or objectsOnScene is kept.
 */
using UnityEngine;
using CnControls;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameCanvas : MonoBehaviour
{
    public GameObject player;
    public GameObject panelBackToMenu;
	public GameObject panelAll;
	public GameObject panelOptions;
    public GameObject panelLeft;
    public GameObject buttonPlace;
	public GameObject panelDie;
    public GameObject panelCraft;
    public GameObject present;
    public GameObject objectsOnScene;

    public UI_Inventory uiInventory;

    public Touchpad touchPad;

	public Text textSensivity;
	public Slider sliderLookSensivity;

    public GameObject[] craftItems;
    public GameObject craftPoint;
    public Camera fpsCam;
    private float craftRange = 5f;

    public AudioSource seaSounds;

	public Toggle toggleSeaSounds;

    /// <summary>
    /// Set by ButtonPlace for the Bed, Cooking Station, Water Cleaner and Pot tags, then read and
    /// cleared later in the same call.
    /// </summary>
    bool _adsAfterCraft;
    string _constructionName;

	void Start()
	{
		// The slider takes its value from the touchpad, so the UI shows the current sensitivity
		// before the player changes anything.
		sliderLookSensivity.value = touchPad.Sensivity;
		textSensivity.text = sliderLookSensivity.value.ToString();
		// The mute state is the inverse of the toggle: when the toggle is on, the sea sounds play.
		seaSounds.mute = !toggleSeaSounds.isOn;
        _adsAfterCraft = false;
        InitializePresent();
	}

    void Update()
    {
        // Q places only while something is being crafted.
        if (Input.GetKeyDown(KeyCode.Q) && craftPoint.transform.childCount > 0)
        {
            ButtonPlace();
        }
    }
    
    // Buttons

    public void ButtonInventory()
    {
		panelAll.SetActive(!panelAll.activeSelf);
		uiInventory.ToggleInventoryPanel();
    }

    public void ButtonPanelCraft()
    {
        panelCraft.SetActive(!panelCraft.activeSelf);
        // panelLeft takes the opposite of panelCraft's new state, so only one of the two is
        // visible; ToggleIn also gets the new craft state.
        panelLeft.SetActive(!panelCraft.activeSelf);
        uiInventory.ToggleIn(panelCraft.activeSelf);
    }

	public void ButtonOptionsOpenClose()
	{
		panelOptions.SetActive(!panelOptions.activeSelf);
	}

	public void SliderSensitivityChange()
	{
		textSensivity.text = sliderLookSensivity.value.ToString();
		touchPad.Sensivity = sliderLookSensivity.value;
	}
    
    public void ButtonBackToMenu()
    {
		panelBackToMenu.SetActive(true);
    }

	public void ButtonConfirmBack()
	{
        Analytics.instance.LogEvent("ShowAds", "BackMenu");
        AdsInitialize.instance.Show();
        SceneManager.LoadScene(0);
	}

	public void ButtonCancelBack()
	{
		panelBackToMenu.SetActive(false);
	}
	
    public void ButtonCraft(int index)
    {
        // The item stays under craftPoint, following the player, until ButtonPlace detaches it.
        GameObject craftItem = Instantiate(craftItems[index], craftPoint.transform);
        // The spawned item is snapped onto craftPoint itself, whatever offset the prefab has.
        craftItem.transform.localPosition = Vector3.zero;
        StartCrafting();
    }

    public void ButtonPlace()
    {
        // This fallback height is used only by the final else branch; every matched case
        // overwrites it.
        float height = 0.06f;
        // A movable item keeps its current height and is made non-kinematic, so physics moves it
        // once it is detached.
        if (craftPoint.transform.GetChild(0).GetComponent<UI_Item>().isMovable)
        {
            height = craftPoint.transform.GetChild(0).transform.position.y;
            craftPoint.transform.GetChild(0).GetComponent<Rigidbody>().isKinematic = false;
        }
        else if(craftPoint.transform.GetChild(0).tag == "Chair")
        {
            height = 0.575f;
            // A chair keeps its x and y angles, and its z angle is forced to 180.
            craftPoint.transform.GetChild(0).rotation = Quaternion.Euler(new Vector3(craftPoint.transform.GetChild(0).rotation.eulerAngles.x, craftPoint.transform.GetChild(0).rotation.eulerAngles.y, 180));
        }
        else if (craftPoint.transform.GetChild(0).tag == "Table")
        {
            height = 0.284f;
            // A table is pitched to -90 on x, and its yaw and roll are kept.
            craftPoint.transform.GetChild(0).rotation = Quaternion.Euler(new Vector3(-90, craftPoint.transform.GetChild(0).rotation.eulerAngles.y, craftPoint.transform.GetChild(0).rotation.eulerAngles.z));
        }
        else if (craftPoint.transform.GetChild(0).tag == "Drawer")
        {
            height = 1.023f;
            craftPoint.transform.GetChild(0).rotation = Quaternion.Euler(new Vector3(0, craftPoint.transform.GetChild(0).rotation.eulerAngles.y, craftPoint.transform.GetChild(0).rotation.eulerAngles.z));
        }
        else if (craftPoint.transform.GetChild(0).tag == "Wardrobe")
        {
            height = 1.288f;
            craftPoint.transform.GetChild(0).rotation = Quaternion.Euler(new Vector3(0, craftPoint.transform.GetChild(0).rotation.eulerAngles.y, craftPoint.transform.GetChild(0).rotation.eulerAngles.z));
        }
        else if (craftPoint.transform.GetChild(0).tag == "Bed")
        {
            height = 0.825f;
            craftPoint.transform.GetChild(0).rotation = Quaternion.Euler(new Vector3(0, craftPoint.transform.GetChild(0).rotation.eulerAngles.y, craftPoint.transform.GetChild(0).rotation.eulerAngles.z));
            _adsAfterCraft = true;
        }
        else if (craftPoint.transform.GetChild(0).tag == "Cooking Station")
        {
            height = 0.77f;
            craftPoint.transform.GetChild(0).rotation = Quaternion.Euler(new Vector3(0, craftPoint.transform.GetChild(0).rotation.eulerAngles.y, craftPoint.transform.GetChild(0).rotation.eulerAngles.z));
            _adsAfterCraft = true;
        }
        else if (craftPoint.transform.GetChild(0).tag == "Water Cleaner")
        {
            height = 0.44f;
            craftPoint.transform.GetChild(0).rotation = Quaternion.Euler(new Vector3(-90, craftPoint.transform.GetChild(0).rotation.eulerAngles.y, craftPoint.transform.GetChild(0).rotation.eulerAngles.z));
            _adsAfterCraft = true;
        }
        else if (craftPoint.transform.GetChild(0).tag == "Pot")
        {
            height = 0.3f;
            // A pot loses all rotation, including the yaw the player gave it.
            craftPoint.transform.GetChild(0).rotation = Quaternion.Euler(new Vector3(0,0,0));
            _adsAfterCraft = true;
        }
        else if (craftPoint.transform.GetChild(0).tag == "Second Floor")
        {
            height = 4.6f;
            craftPoint.transform.GetChild(0).rotation = Quaternion.Euler(new Vector3(0, craftPoint.transform.GetChild(0).rotation.eulerAngles.y, craftPoint.transform.GetChild(0).rotation.eulerAngles.z));
        }
        else
        {
            craftPoint.transform.GetChild(0).rotation = Quaternion.Euler(0, 0, 0);
        }
        // The tag is read while the item is still child 0; it names the analytics event, for
        // example "Bed built".
        _constructionName = craftPoint.transform.GetChild(0).tag;
        // Only y is replaced. For example, a Wardrobe held at (3, 1.7, -2) lands at (3, 1.288,
        // -2).
        craftPoint.transform.GetChild(0).transform.position = new Vector3(craftPoint.transform.GetChild(0).transform.position.x, height, craftPoint.transform.GetChild(0).transform.position.z);

        // Detaching must come last, because afterwards GetChild(0) no longer refers to this item,
        // and the item stops following craftPoint.
        craftPoint.transform.GetChild(0).parent = null;
        EndCrafting();
        if (_adsAfterCraft)
        {
            ShowAds();
            Analytics.instance.LogEvent("ShowAds", _constructionName + " built");
            // The flag is cleared so the next placement does not show an ad unless its own tag
            // sets it again.
            _adsAfterCraft = false;
        }
    }

    public void ButtonEndGameRevive()
    {
        Analytics.instance.LogEvent("ShowAds", "Revive");
        ShowAds();
        // The death panel is hidden only after the ad call has been made.
        panelDie.SetActive(false);
    }

    public void ButtonEndGameBack()
    {
        SceneManager.LoadScene(0);
    }

	public void ButtonRate()
	{
		Application.OpenURL("market://details?id=" + Application.identifier);
		Analytics.instance.LogEvent("Rate", "DeathScreen");
	}

	public void ToggleSeaSounds()
	{
		seaSounds.mute = !toggleSeaSounds.isOn;
	}
	
	// Menus
	public void StartCrafting() {
		// Every menu is hidden and only the place button is shown, so the player sees just the
		// held item until it is placed.
		panelAll.SetActive(false);
		panelLeft.SetActive(false);
		panelOptions.SetActive(false);
		buttonPlace.SetActive(true);
		panelCraft.SetActive(false);
	}

	public void EndCrafting()
    {
		// Only panelAll and panelLeft come back; the options and craft panels stay closed after
		// placing.
		panelAll.SetActive(true);
		panelLeft.SetActive(true);
		buttonPlace.SetActive(false);
	}

    private void ShowAds()
    {
        AdsInitialize.instance.Show();
    }

    private void InitializePresent()
    {
        // GetInt returns 0 when the key is missing, so by default the present is destroyed and
        // objectsOnScene stays.
        if(PlayerPrefs.GetInt("presentActivation") == 1)
        {
            present.SetActive(true);
            Destroy(objectsOnScene);
            Analytics.instance.LogEvent("Present", "HomeActivated");
        }
        else
        {
            Destroy(present);
            Analytics.instance.LogEvent("Present", "HomeDeactivated");
        }
    }
}
