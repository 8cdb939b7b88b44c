/*
 * Treats CLJoy as a modifier button. While it is held, the two skill buttons step the score gate
 * down or up and the shot-down button toggles the tutorial, showing its symbols; releasing CLJoy
 * hides all three symbols. Button names come from the player's ControlsSettings, found through
 * MainGameLoop.
 */
using UnityEngine;
using UnityEngine.UI;

public class PadOfPowerControl : MonoBehaviour
{
    private ControlsSettings settings;
    public GameObject padOfControlSymbol;
    public GameObject tutDisenableSymbol;
    public GameObject tutSymbol;

    // Start is called before the first frame update
    void Start()
    {
        settings = GetComponent<MainGameLoop>().player.GetComponent<ControlsSettings>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetButtonDown("CLJoy"))
        {
            print("in");
            padOfControlSymbol.SetActive(true);
        }
        else
        if

            (Input.GetButtonUp("CLJoy"))
        {
            padOfControlSymbol.SetActive(false);
            tutDisenableSymbol.SetActive(false);
            tutSymbol.SetActive(false);
        }
        if (Input.GetButton("CLJoy"))
        {
            // skill1C lowers the gate by one and skill2C raises it by one; both can fire in the
            // same frame.
            if (Input.GetButtonDown(settings.skill1C))
            {
                GetComponent<ScoreBoard>().ChangeScoreGate(-1);
            }
            if (Input.GetButtonDown(settings.skill2C))
            {
                GetComponent<ScoreBoard>().ChangeScoreGate(1);
            }
            if (Input.GetButtonDown(settings.shotDownC))
            {
                // The stored "tut" flag sets the direction: 1 turns the tutorial off, and any
                // other value resets it and turns it on. tutSymbol is shown either way, and
                // tutDisenableSymbol marks the off case.
                if (PlayerPrefs.GetInt("tut") == 1)
                {
                    tutDisenableSymbol.SetActive(true);
                    GetComponent<MainGameLoop>().tutorial.EnableTut(false);
                }
                else
                {
                    tutDisenableSymbol.SetActive(false);
                    GetComponent<MainGameLoop>().tutorial.ResetTutorial();
                    GetComponent<MainGameLoop>().tutorial.EnableTut(true);

                }
                tutSymbol.SetActive(true);
            }
        }
    }
}
