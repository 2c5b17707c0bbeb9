/*
 * Runs a scripted tutorial for map levels 1 to 3 as a small state machine whose state is the
 * string ButtonName. Each frame Update polls input, gauges and fighter sub-states and starts the
 * coroutine for the current step. Each coroutine shows or hides button children and prompt texts,
 * then writes the next step into ButtonName. On tutorial levels INIT looks up the buttons and
 * fighters the steps use, and other levels run ActiveFalse instead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TutorialManagerNew : MonoBehaviour
{

    public GameObject Opponent;
    public GameObject Player;
    public GameObject StaminaMsgBg;

    public float timeOfFirstButton;
    public float CurrentGauge;
    public bool firstButtonPressed;
    public bool reset;

    public bool BlockEnable;
    public GameObject CFButtons;
    public GameObject[] ComboButtons;
    public GameObject Fire;
    public GameObject Block;
    public GameObject joystick;

    public GameObject[] BasicButtons;

    public GameObject RadialProgress1;
    public GameObject RadialProgress2;

    public GameObject ArrowSet;

    /// <summary>
    /// Set in Awake; with several instances the last one to wake wins.
    /// </summary>
    public static TutorialManagerNew Share;

    public Image arrowUp;
    public Image arrowDown;
   
    public Image arrowLeft;
    public Image arrowRight;
    /// <summary>
    /// Next free slot in ComboButtons, advanced by INIT and never reset.
    /// </summary>
    private int comboindex = 0;

    /// <summary>
    /// Current step: either a fixed label such as "Double1", "Block" or "Finish", or the name of
    /// one of BasicButtons[1] to BasicButtons[4].
    /// </summary>
    public string ButtonName;

    public Text[] TutorialButtonText;

    void Awake()
    {
        Share = this;
    }

    private void Start()
    {

        ArrowSet.SetActive(false);
        // TutorialButtonText needs at least 8 entries: 0 to 3 prompt the four buttons, 4 blocking,
        // 5 the combo gauge, 6 the fire gauge and 7 the joystick arrows.
        for (int i = 0; i < 8; i++)
        {
            TutorialButtonText[i].enabled = false;
        }
        // Subtracting 26 and comparing with 1 means getCurrentPlayer() must return 27.
        if ((GameConstants.MapLevelNo == 3 || GameConstants.MapLevelNo == 2 || GameConstants.MapLevelNo == 1)
            && UFE.gameMode == GameMode.MapMode && (GameConstants.getCurrentPlayer() - 26) == 1)
        {
            StartCoroutine("INIT");
        }
        else
        {
            StartCoroutine("ActiveFalse");
        }
        // The level 1 sequence starts by waiting for the four joystick directions.
        ButtonName = "joystick";


    }


    private void Update()
    {


        // The steps run only in map mode, as the tutorial does. Level 3 teaches the fire gauge.
        if (UFE.gameMode != GameMode.MapMode)
        {
            return;
        }
        if (GameConstants.MapLevelNo == 3 && (GameConstants.getCurrentPlayer() - 26) == 1)
        {
            // The check repeats every frame while the gauge is this full, so FireGauge may be
            // started many times.
            if (DefaultBattleGUI.Share.player1GUI.gaugeMeter.fillAmount >= 0.95f)
            {
                BlockEnable = false;
                StartCoroutine("FireGauge");

            }

            if (ButtonName == "FirePress")
            {
                // Either a stunned or a blocking opponent ends this step.
                if (Opponent.transform.GetComponent<ControlsScript>().currentSubState == SubStates.Stunned || Opponent.transform.GetComponent<ControlsScript>().currentSubState == SubStates.Blocking)
                {
                    StartCoroutine("FinishOpponent");

                }

            }
        }

        if (GameConstants.MapLevelNo == 2 && (GameConstants.getCurrentPlayer() - 26) == 1)
        {
            // Level 2 follows the same pattern with the second gauge meter and the combo step.
            if (DefaultBattleGUI.Share.player1GUI.gaugeMeter2.fillAmount >= 0.95f)
            {
                BlockEnable = false;
                StartCoroutine("ComboGauge");

            }

            if (ButtonName == "ComboPress")
            {
                if (Opponent.transform.GetComponent<ControlsScript>().currentSubState == SubStates.Stunned || Opponent.transform.GetComponent<ControlsScript>().currentSubState == SubStates.Blocking)
                {
                    StartCoroutine("FinishOpponent");

                }

            }
        }

        if (GameConstants.MapLevelNo == 1 && (GameConstants.getCurrentPlayer() - 26) == 1)
        {
            // Only a full deflection counts: the axis must equal exactly 1 or -1, so a value of
            // 0.8 leaves the arrow shown.
            if (ControlFreak2.CF2Input.GetAxis("P1KeyboardHorizontal") == 1)
            {
                arrowRight.enabled = false;
            }
            if (ControlFreak2.CF2Input.GetAxis("P1KeyboardHorizontal") == -1)
            {
                arrowLeft.enabled = false;
            }
            if (ControlFreak2.CF2Input.GetAxis("P1KeyboardVertical") == 1)
            {
                arrowUp.enabled = false;
            }
            if (ControlFreak2.CF2Input.GetAxis("P1KeyboardVertical") == -1)
            {
                arrowDown.enabled = false;
            }
            // The arrows stay hidden once cleared, so the ButtonName check stops this from
            // rewinding a later step back to button 1.
            if (arrowUp.enabled == false && arrowDown.enabled == false && arrowLeft.enabled == false && arrowRight.enabled == false)
            {
                if (ButtonName == "joystick")
                {
                    ButtonName = BasicButtons[1].name;
                }

            }


            // This fires on every frame the name matches, so Button1 may start more than once, and
            // each run makes the same changes.
            if (ButtonName == BasicButtons[1].name)
            {
                StartCoroutine("Button1");

            }



            // Double1 and the button 2 to 4 steps advance only while the opponent's sub-state is
            // Stunned.
            if (Opponent != null)
            {
                if (ButtonName == "Double1" && Opponent.transform.GetComponent<ControlsScript>().currentSubState == SubStates.Stunned)
                {
                    StartCoroutine("ButtonDouble1");

                }

                if (ButtonName == BasicButtons[2].name && Opponent.transform.GetComponent<ControlsScript>().currentSubState == SubStates.Stunned)
                {
                    StartCoroutine("Button2");

                }

                if (ButtonName == BasicButtons[3].name && Opponent.transform.GetComponent<ControlsScript>().currentSubState == SubStates.Stunned)
                {
                    StartCoroutine("Button3");

                }

                if (ButtonName == BasicButtons[4].name && Opponent.transform.GetComponent<ControlsScript>().currentSubState == SubStates.Stunned)
                {
                    StartCoroutine("Button4");

                }


            }



            // BlockedOpponent hands player 2 back to the CPU and moves the step on to "Finish".
            if (ButtonName == "Block")
            {
                StartCoroutine("BlockedOpponent");

            }
            // The last level 1 step completes when the player, not the opponent, is Blocking.
            if (ButtonName == "Finish" && Player.transform.GetComponent<ControlsScript>().currentSubState == SubStates.Blocking)
            {
                StartCoroutine("FinishOpponent");

            }
        }
    }



    public IEnumerator Button1()
    {

        TutorialButtonText[7].enabled = false;
        // Even a zero wait defers the rest to a later frame.
        yield return new WaitForSeconds(0f);
        BasicButtons[1].transform.GetChild(0).gameObject.SetActive(true);
        TutorialButtonText[0].enabled = true;
        // Double1 is an extra step that waits for another stun before button 2 is shown.
        ButtonName = "Double1";
    }

    public IEnumerator ButtonDouble1()
    {
        yield return new WaitForSeconds(0f);
        ButtonName = BasicButtons[2].name;
    }

    public IEnumerator Button2()
    {
        BasicButtons[2].transform.GetChild(0).gameObject.SetActive(true);
        TutorialButtonText[1].enabled = true;
        // Returns the previous button to unit scale and hides its first child and prompt, while
        // this button's are shown.
        BasicButtons[1].transform.localScale = new Vector3(1f, 1f, 1f);
        BasicButtons[1].transform.GetChild(0).gameObject.SetActive(false);
        TutorialButtonText[0].enabled = false;
        // The next button is offered only after a one-second pause.
        yield return new WaitForSeconds(1f);
        ButtonName = BasicButtons[3].name;
    }


    public IEnumerator Button3()
    {
        BasicButtons[3].transform.GetChild(0).gameObject.SetActive(true);
        TutorialButtonText[2].enabled = true;
        BasicButtons[2].transform.localScale = new Vector3(1f, 1f, 1f);
        BasicButtons[2].transform.GetChild(0).gameObject.SetActive(false);
        TutorialButtonText[1].enabled = false;
        yield return new WaitForSeconds(1f);
        // A stun held over many frames starts this step on each of them; only the first advances.
        if (ButtonName == BasicButtons[3].name)
        {
            ButtonName = BasicButtons[4].name;
        }
    }


    public IEnumerator Button4()
    {
        BasicButtons[4].transform.GetChild(0).gameObject.SetActive(true);
        TutorialButtonText[3].enabled = true;
        BasicButtons[3].transform.localScale = new Vector3(1f, 1f, 1f);
        BasicButtons[3].transform.GetChild(0).gameObject.SetActive(false);
        TutorialButtonText[2].enabled = false;
        yield return new WaitForSeconds(0f);
        // After the fourth button the sequence moves on to blocking.
        ButtonName = "Block";
    }


    public IEnumerator BlockedOpponent()
    {
        // Handing player 2 back to the CPU lets the opponent act on its own again while blocking
        // is taught.
        StartCoroutine("OpponentStart");
        
        Block.transform.GetChild(0).gameObject.SetActive(true);

        TutorialButtonText[4].enabled = true;


        BlockEnable = true;
        yield return new WaitForSeconds(0f);
        // Every basic button returns to unit scale with its first child shown, and all four button
        // prompts are hidden.
        BasicButtons[1].transform.localScale = new Vector3(1f, 1f, 1f);
        BasicButtons[1].transform.GetChild(0).gameObject.SetActive(true);
        TutorialButtonText[0].enabled = false;
        BasicButtons[2].transform.localScale = new Vector3(1f, 1f, 1f);
        BasicButtons[2].transform.GetChild(0).gameObject.SetActive(true);
        TutorialButtonText[1].enabled = false;
        BasicButtons[3].transform.localScale = new Vector3(1f, 1f, 1f);
        BasicButtons[3].transform.GetChild(0).gameObject.SetActive(true);
        TutorialButtonText[2].enabled = false;
        BasicButtons[4].transform.localScale = new Vector3(1f, 1f, 1f);
        BasicButtons[4].transform.GetChild(0).gameObject.SetActive(true);
        TutorialButtonText[3].enabled = false;

        ButtonName = "Finish";
    }

    public IEnumerator FinishOpponent()
    {
        
        // Clears the block and gauge prompts and shows the first child of every basic button
        // again.
        TutorialButtonText[4].enabled = false;
        TutorialButtonText[5].enabled = false;
        TutorialButtonText[6].enabled = false;
        BlockEnable = true;
        BasicButtons[1].transform.GetChild(0).gameObject.SetActive(true);
        BasicButtons[2].transform.GetChild(0).gameObject.SetActive(true);
        BasicButtons[3].transform.GetChild(0).gameObject.SetActive(true);
        BasicButtons[4].transform.GetChild(0).gameObject.SetActive(true);
        yield return new WaitForSeconds(1f);
       
        // On level 1 the opponent was already handed to the CPU in BlockedOpponent, so only the
        // gauge levels do it here.
        if (GameConstants.MapLevelNo == 2 || GameConstants.MapLevelNo == 3)
        {
            StartCoroutine("OpponentStart");
        }
    }



    public IEnumerator ComboGauge()
    {

        TutorialButtonText[5].enabled = true;
        yield return new WaitForSeconds(0f);
        BlockEnable = false;
        // The first child of each basic button stays hidden while the combo prompt is shown.
        BasicButtons[1].transform.GetChild(0).gameObject.SetActive(false);
        BasicButtons[2].transform.GetChild(0).gameObject.SetActive(false);
        BasicButtons[3].transform.GetChild(0).gameObject.SetActive(false);
        BasicButtons[4].transform.GetChild(0).gameObject.SetActive(false);
        ButtonName = "ComboPress";
    }

    public IEnumerator FireGauge()
    {

        TutorialButtonText[6].enabled = true;
        yield return new WaitForSeconds(0f);
        BlockEnable = false;
        BasicButtons[1].transform.GetChild(0).gameObject.SetActive(false);
        BasicButtons[2].transform.GetChild(0).gameObject.SetActive(false);
        BasicButtons[3].transform.GetChild(0).gameObject.SetActive(false);
        BasicButtons[4].transform.GetChild(0).gameObject.SetActive(false);
        ButtonName = "FirePress";
    }




    public void ActiveFalse()
    {
        // Outside the tutorial, the controls are looked up by tag, and each basic button shows its
        // first child and hides its second.
        CFButtons = GameObject.FindGameObjectWithTag("ComboButton");
        Fire = GameObject.FindGameObjectWithTag("FireComboButton");
        Block = GameObject.FindGameObjectWithTag("BlockButton");
        // Slot 0 of BasicButtons is left untouched, and slots 1 to 4 are filled from the tags
        // Button1 to Button4.
        for (int i = 1; i < 5; i++)
        {
            BasicButtons[i] = GameObject.FindGameObjectWithTag("Button" + i);
            BasicButtons[i].transform.GetChild(0).gameObject.SetActive(true);
            BasicButtons[i].transform.GetChild(1).gameObject.SetActive(false);
        }

        TutorialButtonText[4].enabled = false;
        TutorialButtonText[5].enabled = false;
        TutorialButtonText[6].enabled = false;
    }

    public IEnumerator INIT()
    {
        // The 0.4 s wait comes before any tag lookup, so the tagged controls must exist by then.
        yield return new WaitForSeconds(0.4f);
        CFButtons = GameObject.FindGameObjectWithTag("ComboButton");
        Fire = GameObject.FindGameObjectWithTag("FireComboButton");
        Block = GameObject.FindGameObjectWithTag("BlockButton");
        for (int i = 1; i < 5; i++)
        {
            BasicButtons[i] = GameObject.FindGameObjectWithTag("Button" + i);
            BasicButtons[i].transform.GetChild(0).gameObject.SetActive(true);

        }



        // The fighters are found by object name, and Update and the steps read their
        // ControlsScript sub-states.
        Opponent = GameObject.Find("Player2");
        Player = GameObject.Find("Player1");

        // Pauses the round timer and calls SetCPU(2, false), which OpponentStart later reverses.
        UFE.PauseTimer();
        UFE.SetCPU(2, false);

        // Level 2 shows the second radial progress, level 3 the first, and level 1 neither.
        if (GameConstants.MapLevelNo == 2)
        {
            RadialProgress1.SetActive(false);
            RadialProgress2.SetActive(true);
        }
        if (GameConstants.MapLevelNo == 3)
        {
            RadialProgress1.SetActive(true);
            RadialProgress2.SetActive(false);
        }
        if (GameConstants.MapLevelNo == 1)
        {
            RadialProgress1.SetActive(false);
            RadialProgress2.SetActive(false);



            joystick = GameObject.FindGameObjectWithTag("joystick");
            joystick.transform.GetChild(0).gameObject.SetActive(false);
            for (int i = 1; i < 5; i++)
            {
                BasicButtons[i].transform.GetChild(0).gameObject.SetActive(false);
            }




            CFButtons = GameObject.FindGameObjectWithTag("ComboButton");

            // Only direct children named "ComboButton" are stored, so ComboButtons must have at
            // least that many slots.
            foreach (Transform p in CFButtons.transform)
            {
                if (p.name == "ComboButton")
                {

                    ComboButtons[comboindex] = p.gameObject;
                    ComboButtons[comboindex].SetActive(false);
                    comboindex = comboindex + 1;

                }
            }

            // After two seconds the timer is paused again, and the joystick prompt, arrows and
            // joystick child reappear.
            yield return new WaitForSeconds(2f);

            UFE.PauseTimer();
            TutorialButtonText[7].enabled = true;
            ArrowSet.SetActive(true);
            joystick.transform.GetChild(0).gameObject.SetActive(true);

        }
        // BasicButtons needs at least six slots, since slot 5 holds the pause button on every
        // tutorial level.
        BasicButtons[5] = GameObject.FindGameObjectWithTag("pauseButton");
        BasicButtons[5].transform.GetChild(0).gameObject.SetActive(true);


    }



    public void OpponentStart()
    {
        // Turns the CPU back on for player 2, undoing the call in INIT. It runs once blocking
        // starts on level 1 and after a finish on levels 2 and 3.
        UFE.SetCPU(2, true);
    }
}
