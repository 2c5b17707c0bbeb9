/*
 * Shows and hides player 1's block, combo and fire buttons as player 1's gauge crosses set
 * fractions of its maximum. Each frame it also refills both characters' gauges, with player 2's
 * rate scaled by the map level. INIT finds the buttons by tag after Start, and Update then reads
 * the gauge ratios and toggles the buttons. Each button uses a pair of flags as a latch: a
 * SliderCheck flag allows it to be shown once, and a ButtonCheck flag allows it to be hidden once.
 * The hide coroutines re-arm the SliderCheck flags, so each button toggles once per threshold
 * crossing rather than every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ComboManager : MonoBehaviour
{
    public GameObject CFinputButtons;
    public Slider ComboSlider;

    /// <summary>
    /// SliderCheck* true means the button may be shown. ButtonCheck* true means it is currently
    /// shown and may be hidden.
    /// </summary>
    public bool SliderCheck;
    public bool SliderCheckFire;
    public bool SliderCheckBlock;
    public bool ButtonCheck;
    public bool ButtonCheckFire;
    public bool ButtonCheckBlock;

    /// <summary>
    /// Index of the combo button last shown by Combo, kept so DisableCombo hides that same button.
    /// </summary>
    int randomenumber;
    /// <summary>
    /// Set in Awake, so other scripts can reach the instance before any Start runs.
    /// </summary>
    public static ComboManager Share;

    float CurrentGauge;
    float CurrentGauge2;

    //FireButton
    public GameObject CFButtons;
    /// <summary>
    /// Filled by INIT from children named ComboButton, so the array needs enough slots for them.
    /// </summary>
    public GameObject[] ComboButtons;
    public GameObject Fire;
    public GameObject Block;
    /// <summary>
    /// Never reset, so each INIT run appends after the entries already written.
    /// </summary>
    int comboindex;

    public bool BlockCheck;
    private void Awake()
    {
        randomenumber = 5;
        Share = this;
    }
    // Use this for initialization
    void Start()
    {
        // Starting a coroutine by name means renaming INIT stops it from starting.
        StartCoroutine("INIT");
    }

    /// <summary>
    /// Finds the tagged objects and hides the first child of the fire and block objects. After 0.2
    /// seconds it deactivates every combo button.
    /// </summary>
    public IEnumerator INIT()
    {
        yield return new WaitForSeconds(0);
        ComboSlider.value = 0;
        CFinputButtons = GameObject.FindGameObjectWithTag("GameController");

        SliderCheck = true;
        ButtonCheck = false;

        ButtonCheckFire = false;
        ButtonCheckBlock = false;
        CFButtons = GameObject.FindGameObjectWithTag("ComboButton");
        Fire = GameObject.FindGameObjectWithTag("FireComboButton");
        Block = GameObject.FindGameObjectWithTag("BlockButton");
        // Only direct children of the ComboButton-tagged object are checked, in hierarchy order,
        // and the name must match exactly.
        foreach (Transform t in CFButtons.transform)
        {
            if (t.name == "ComboButton")
            {
                ComboButtons[comboindex] = t.gameObject;
                comboindex++;
            }
        }
        SliderCheckFire = true;
        SliderCheck = true;
        SliderCheckBlock = true;
        Fire.transform.GetChild(0).gameObject.SetActive(false);
        Block.transform.GetChild(0).gameObject.SetActive(false);
        yield return new WaitForSeconds(0.2f);
        foreach (GameObject t in ComboButtons)
        {
            t.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Ratios in the range 0 to 1 drive every threshold below. For example, 30 of 60 points
        // gives 0.5.
        CurrentGauge = UFE.config.player1Character.currentGaugePoints / UFE.config.player1Character.maxGaugePoints;
        CurrentGauge2 = UFE.config.player2Character.currentGaugePoints / UFE.config.player2Character.maxGaugePoints;
        // The player's refill runs every frame and stops on the maximum, where the ratio is 1.
        if (CurrentGauge != 1)
        {
            UFE.config.player1Character.currentGaugePoints = Mathf.Min(UFE.config.player1Character.currentGaugePoints + (GameConstants.PlayerStamina * Time.deltaTime), UFE.config.player1Character.maxGaugePoints);
        }
        // Picks player 2's base refill rate by level band; each band covers five levels. Level 12
        // falls in the 10 to 15 band and gets 10. For levels above 50 none of these branches runs,
        // so PlayerStamina2 keeps its earlier value.
        if (GameConstants.MapLevelNo <= 5)
        {
            GameConstants.PlayerStamina2 = 2f;
        }
        if (GameConstants.MapLevelNo <= 10 && GameConstants.MapLevelNo > 5)
        {
            GameConstants.PlayerStamina2 = 5f;
        }
        if (GameConstants.MapLevelNo <= 15 && GameConstants.MapLevelNo > 10)
        {
            GameConstants.PlayerStamina2 = 10f;
        }
        if (GameConstants.MapLevelNo <= 20 && GameConstants.MapLevelNo > 15)
        {
            GameConstants.PlayerStamina2 = 15f;
        }
        if (GameConstants.MapLevelNo <= 25 && GameConstants.MapLevelNo > 20)
        {
            GameConstants.PlayerStamina2 = 20f;
        }
        if (GameConstants.MapLevelNo <= 30 && GameConstants.MapLevelNo > 25)
        {
            GameConstants.PlayerStamina2 = 25f;
        }
        if (GameConstants.MapLevelNo <= 35 && GameConstants.MapLevelNo > 30)
        {
            GameConstants.PlayerStamina2 = 30f;
        }
        if (GameConstants.MapLevelNo <= 40 && GameConstants.MapLevelNo > 35)
        {
            GameConstants.PlayerStamina2 = 35f;
        }
        if (GameConstants.MapLevelNo <= 45 && GameConstants.MapLevelNo > 40)
        {
            GameConstants.PlayerStamina2 = 40f;
        }
        if (GameConstants.MapLevelNo <= 50 && GameConstants.MapLevelNo > 45)
        {
            GameConstants.PlayerStamina2 = 45f;
        }

        if (CurrentGauge2 != 1)
        {
            // The band rate is multiplied by the level number again. At level 12 this is 10 × 12 =
            // 120 points per second, capped at the maximum.
            UFE.config.player2Character.currentGaugePoints = Mathf.Min(UFE.config.player2Character.currentGaugePoints + (GameConstants.PlayerStamina2 * Time.deltaTime * GameConstants.MapLevelNo), UFE.config.player2Character.maxGaugePoints);
        }
        // Block appears above 20% gauge. Dropping to 20% or below hides it once, through
        // BlockButtonDisable.
        if (CurrentGauge > 0.2f)
        {
            if (SliderCheckBlock)
            {
                // On levels 1 to 3, block is shown when the tutorial has enabled it. Otherwise it
                // is shown when the level is above 3 or getCurrentPlayer() minus 26 is not 1.
                if ((GameConstants.MapLevelNo == 1 ||
                 GameConstants.MapLevelNo == 2 ||
                 GameConstants.MapLevelNo == 3) && TutorialManagerNew.Share.BlockEnable)
                {
                    BlockButtonEnable();
                    SliderCheckBlock = false;
                    ButtonCheckBlock = true;
                }
                else if ((GameConstants.MapLevelNo != 1 &&
                    GameConstants.MapLevelNo != 2 &&
                    GameConstants.MapLevelNo != 3) ||
                    GameConstants.getCurrentPlayer() - 26 != 1)
                {
                    BlockButtonEnable();
                   
                    SliderCheckBlock = false;
                    ButtonCheckBlock = true;
                }
            }
        }
        else if (ButtonCheckBlock)
        {
            StartCoroutine("BlockButtonDisable");
            ButtonCheckBlock = false;
        }

        // Combo needs at least 50%. On levels 1 and 3 the getCurrentPlayer() check also applies;
        // level 2 is exempt.
        if ((CurrentGauge >= 0.50f && GameConstants.MapLevelNo != 1 && GameConstants.MapLevelNo != 3)
            ||
             (CurrentGauge >= 0.50f && (GameConstants.MapLevelNo == 1 || GameConstants.MapLevelNo == 3) &&
               GameConstants.getCurrentPlayer() - 26 != 1))
        {
            if (SliderCheck)
            {
                // On tutorial levels where block is not yet enabled, the block button is hidden as
                // the combo appears.
                if ((GameConstants.MapLevelNo == 1 ||
                   GameConstants.MapLevelNo == 2 ||
                   GameConstants.MapLevelNo == 3) && !TutorialManagerNew.Share.BlockEnable)
                {
                    StartCoroutine("BlockButtonDisable");
                    ButtonCheckBlock = false;
                }

                 Combo();
                SliderCheck = false;
                ButtonCheck = true;
            }
        }
        else if (ButtonCheck)
        {
            StartCoroutine("DisableCombo");
            ButtonCheck = false;
        }
        // Fire needs at least 95%, with the getCurrentPlayer() check applied on levels 1 and 2.
        if ((CurrentGauge >= .95f && GameConstants.MapLevelNo != 1 && GameConstants.MapLevelNo != 2)
            || (CurrentGauge >= .95f &&
            (GameConstants.MapLevelNo == 1 || GameConstants.MapLevelNo == 2) &&
              GameConstants.getCurrentPlayer() - 26 != 1))
        {
            if (SliderCheckFire)
            {
                if ((GameConstants.MapLevelNo == 1 ||
                  GameConstants.MapLevelNo == 2 ||
                  GameConstants.MapLevelNo == 3) && !TutorialManagerNew.Share.BlockEnable)
                {
                    StartCoroutine("BlockButtonDisable");
                    ButtonCheckBlock = false;
                }
                    FireButtonEnable();
                SliderCheckFire = false;
                ButtonCheckFire = true;
            }
        }
        else if (ButtonCheckFire)
        {
            StartCoroutine("FireButtonDisable");
            ButtonCheckFire = false;
        }
    }
    //ComboButtons Activating
    public void Combo()
    {
       
            // The int overload excludes the upper bound, so only indices 0 to 3 are ever picked.
            randomenumber = Random.Range(0, 4);
            ComboButtons[randomenumber].SetActive(true);
        
    }
    public void FireButtonEnable()
    {
        
        Fire.transform.GetChild(0).gameObject.SetActive(true);
        
    }
    public void BlockButtonEnable()
    {
        
        Block.transform.GetChild(0).gameObject.SetActive(true);
        
    }
    /// <summary>
    /// Resets the slider, hides the remembered combo button and re-arms SliderCheck for the next
    /// crossing of 50%.
    /// </summary>
    public IEnumerator DisableCombo()
    {
        yield return new WaitForSeconds(0);
        ComboSlider.value = 0f;
        ComboButtons[randomenumber].SetActive(false);
        SliderCheck = true;

    }
    /// <summary>
    /// Hides the fire button and re-arms SliderCheckFire, so it can show again at 95%.
    /// </summary>
    public IEnumerator FireButtonDisable()
    {
        yield return new WaitForSeconds(0);
       
        Fire.transform.GetChild(0).gameObject.SetActive(false);
        SliderCheckFire = true;
    }
    /// <summary>
    /// Hides the block button and re-arms SliderCheckBlock, so it can show again above 20%.
    /// </summary>
    public IEnumerator BlockButtonDisable()
    {
        yield return new WaitForSeconds(0);
       
        Block.transform.GetChild(0).gameObject.SetActive(false);
        SliderCheckBlock = true;
    }



    private void FixedUpdate()
    {

    }
}
