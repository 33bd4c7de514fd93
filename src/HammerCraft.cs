using UnityEngine;

public class HammerCraft : MonoBehaviour
{
    private GameCanvas gameCanvas;
    // Start is called before the first frame update
    void Start()
    {
        gameCanvas = FindObjectOfType<GameCanvas>();
    }

    // Update is called once per frame
    void Update()
    {
        // Uses the same button as the hook and spear, so one press can also throw.
        if (CnControls.CnInputManager.GetButtonDown("MyButton"))
        {
            gameCanvas.ButtonPanelCraft();
        }
    }
}
