/*
 * Keypad keys 1 to 4 open the summary, fuel, assistance and damaged-ticket screens through the GUI
 * controller.
 */
using UnityEngine;

public class City2017GUITest : MonoBehaviour {

    [SerializeField]
    private City2017GUIController guiController;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

        // GetKeyDown fires once per press, so holding a key doesn't reopen a screen every frame.
        if (Input.GetKeyDown(KeyCode.Keypad1)) {

            guiController.ShowSummary(true);
        }

        if (Input.GetKeyDown(KeyCode.Keypad2)) {

            guiController.ShowFuel(true);
        }

        if (Input.GetKeyDown(KeyCode.Keypad3)) {
            guiController.ShowAssistance();
        }

        if (Input.GetKeyDown(KeyCode.Keypad4)) {

            guiController.ShowFailTicket(City2017FailType.Damaged);
        }
    }
}
