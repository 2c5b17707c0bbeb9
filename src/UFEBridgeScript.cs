/*
 * Keeps one persistent object that drives the game's menu flow and character preview on top of the
 * fighting framework. Awake keeps the first instance across scene loads, spawns the bridge prefab
 * and opens either the main menu or the profile menu. Most menu methods first make sure the bridge
 * object exists, then call one of its screen components or load a menu prefab from Resources. The
 * versus-menu methods cycle an enemy index through 0 to 4 and respawn an animated preview of that
 * character. The static state field records which menu was last entered.
 */
using UnityEngine;
using System.Collections;

public class UFEBridgeScript : MonoBehaviour
{

    public enum MenuState
    {
        MAIN_MENU,
        VERSUS_MENU,
        STAGE_MENU,
        FIGHT_MENU,
        MAP_MENU,
        NONE
    }
    /// <summary>
    /// Static, so every instance sees the same value; Awake resets it to MAIN_MENU, even on a copy
    /// that is about to be destroyed.
    /// </summary>
    public static MenuState state = MenuState.MAIN_MENU;

    [HideInInspector]
    public int enemyIndex;
    [HideInInspector]
    public string enemyName;
    [HideInInspector]
    public string enemyCountry;
    [HideInInspector]
    public string Category;
    /// <summary>
    /// Entry from the bridge's selectable list for the current enemyIndex; InstantiateEnemy sets it
    /// and reads its name.
    /// </summary>
    CharacterInfoEditor.CharacterInfo character;
    /// <summary>
    /// Main camera position taken in Awake; mainMenuCalled puts the camera back here and setCamera
    /// moves this object to it.
    /// </summary>
    Vector3 initCam;
    [HideInInspector]
    public string winnerName;
    [HideInInspector]
    public string looserName;
    GameObject UFEBridge;
    public GameObject enemyPrefab;
    public GameObject HeaderMenu;

    public float player1TotalLifePoints;
    public float player2TotalLifePoints;

    public float player1LifePoints;
    public float player2LifePoints;

    public int player1WonRounds;
    public int player2WonRounds;

    /// <summary>
    /// Set by the first Awake only; later copies destroy themselves, so the property below keeps
    /// returning the first object.
    /// </summary>
    private static UFEBridgeScript bInstance = null;

    public static UFEBridgeScript instance
    {
        get { return bInstance; }
    }

    public void Awake()
    {
        state = MenuState.MAIN_MENU;

        // Read before the duplicate check, so Awake needs a camera tagged MainCamera even on a
        // copy that is destroyed.
        initCam = Camera.main.transform.position;
        // The first instance survives scene loads; later copies are destroyed and open nothing.
        if (bInstance == null)
        {
            bInstance = this;
            DontDestroyOnLoad(this.gameObject);
        }else
        {
            Destroy(this.gameObject);
            return;
        }

        InstantiateUFEBridge();
        
        
        
            // A stored player name sends the player straight to the main menu; otherwise the
            // profile menu opens and the FirstPlay flag is saved as 1.
            if (GameConstants.getTempPlayerName() != string.Empty)
            {
                instance.mainMenuCalled();
            }
            else
            {
            Instantiate(Resources.Load("Menus/PlayerProfileMenu"));
            PlayerPrefs.SetInt("FirstPlay", 1);
            PlayerPrefs.Save();

            }
        
    }
    void Start()
    {
        enemyIndex = 0;
        
    }

    /// <summary>
    /// Moves and rotates this object, not the camera, then setCamera repeats the rotation and field
    /// of view one second later.
    /// </summary>
    public void setCameraToInitialPosition()
    {
        transform.position = new Vector3(0, 8, -32f);
        transform.rotation = Quaternion.Euler(7, 0, 0);
        Camera.main.fieldOfView = 16f;
        StartCoroutine(setCamera());

    }
    IEnumerator setCamera()
    {
        yield return new WaitForSeconds(1.0f);
        transform.rotation = Quaternion.Euler(7, 0, 0);
        Camera.main.fieldOfView = 16f;
        // With t at 1, Lerp returns initCam exactly, so this is a direct jump rather than a smooth
        // move.
        transform.position = Vector3.Lerp(transform.position, initCam, 1f);
    }

    void Update()
    {

    }

    void InstantiateUFEBridge()
    {
        UFEBridge = Instantiate(Resources.Load("Prefabs/UFE Bridge")) as GameObject;
    }

    /////start menu//////
    public void mainMenuCalled()
    {
        // The bridge is destroyed and rebuilt, so each return to the main menu starts from a fresh
        // prefab copy.
        state = MenuState.MAIN_MENU;
        Camera.main.transform.position = initCam;
        if (UFEBridge != null)
        {
            Destroy(UFEBridge);
            InstantiateUFEBridge();
        }
        else
        {
            InstantiateUFEBridge();
        }
        Instantiate(Resources.Load("Menus/MainMenu"));
    }

    public void versusMenuCalled()
    {
        state = MenuState.VERSUS_MENU;
        UFE.StartPlayerVersusCpu();
    }

    public void GoToKnockoutModeScreen()
    {

        if (UFEBridge != null)
        {
            Destroy(UFEBridge);
            InstantiateUFEBridge();
        }
        else
        {
            InstantiateUFEBridge();
        }
        // Player 1 is set as human and player 2 as CPU before the mode and the saved knockout
        // match number are applied.
        UFE.SetCPU(1, false);
        UFE.SetCPU(2, true);

        UFE.gameMode = GameMode.KnockoutMode;
        enemyIndex = UFEGameConstants.getKnockoutMatchNumber();
        Instantiate(Resources.Load("Menus/SuddenDeathTournament"));
    }

    public void GoToMapModeScreen()
    {
        if (UFEBridge != null)
        {
            Destroy(UFEBridge);
            InstantiateUFEBridge();
        }
        else
        {
            InstantiateUFEBridge();
        }
        UFE.SetCPU(1, false);
        UFE.SetCPU(2, true);

        UFE.gameMode = GameMode.MapMode;
        // A map menu prefab held by the music controller takes precedence; the Resources copy is
        // loaded only when that field is null.
        if (BackgroundMusicController.instance.MapMenus != null)
        {
            Instantiate(BackgroundMusicController.instance.MapMenus); 
        }
        else
        {
            Instantiate(Resources.Load("Menus/MapMenu"));
        }
        
    }

    public void fightMenuCalled()
    {
        state = MenuState.FIGHT_MENU;
        if (UFEBridge != null)
        {
            
        }
        else
        {
            InstantiateUFEBridge();
        }
        // Creates the bridge if it is missing, then lets its stage selection component choose the
        // stage.
        UFEBridge.GetComponent<StageSelectionScreen>().TrySelectStage();
    }

    public void knockOutMenuCalled()
    {
        if (UFEBridge != null)
        {

        }
        else
        {
            InstantiateUFEBridge();
        }
        Instantiate(Resources.Load("SubMenus/KnockoutDialog"));
    }

    ////versus menu/////

    public void enemyChangeIndexUp()
    {
        // Wraps over five slots, 0 to 4: from 4 the next step goes to 0, and stepping down from 0
        // goes to 4.
        if (enemyIndex < 4)
        {
            enemyIndex++;
        }
        else
        {
            enemyIndex = 0;
        }
        if (UFEBridge != null)
        {
           
        }
        else
        {
            InstantiateUFEBridge();
        }
        InstantiateEnemy();
        
    }

    public void enemyChangeIndexDown()
    {
        if (enemyIndex > 0)
        {
            enemyIndex--;
        }
        else
        {
            enemyIndex = 4;
        }
        if (UFEBridge != null)
        {

        }
        else
        {
            InstantiateUFEBridge();
        }
        InstantiateEnemy();
        
    }

    public void InstantiateEnemy()
    {
        Debug.Log("///////////////////////robin " + enemyIndex);
       // If the enemy slot holds the same prefab as the current player's slot, the index is
       // replaced with 26 so a different character is shown.
       if (UFEBridge.GetComponent<CharacterSelectionScreen>().selectableCharacters[enemyIndex].characterPrefab == UFEBridge.GetComponent<CharacterSelectionScreen>().selectableCharacters[GameConstants.getCurrentPlayer()].characterPrefab)
        {
            Debug.Log("///////////////////////robin1 " + enemyIndex);
            enemyIndex = 26;
            if (enemyIndex == 0)
            {
                enemyIndex = 5;
            }
        }
        // The name comes from the bridge's selectable list, but the prefab and animations come
        // from UFE.config.characters at the same index, so both lists must line up.
        character = UFEBridge.GetComponent<CharacterSelectionScreen>().selectableCharacters[enemyIndex];
        enemyName = character.characterName;

        // Only one preview exists at a time: the previous enemy model is destroyed before the new
        // one is spawned.
        Destroy(enemyPrefab);
        CharacterInfoEditor.CharacterInfo c = UFE.config.characters[enemyIndex];
        enemyPrefab = Instantiate(c.characterPrefab) as GameObject;

        // Uses the character's selection animation if set, and otherwise the first idle clip of
        // its first move set.
        AnimationClip cl = c.selectionAnimation != null ? c.selectionAnimation : c.moves[0].basicMoves.idle.clip1;

        if (c.animationType == CharacterInfoEditor.AnimationType.Legacy)
        {
            Animation anim = enemyPrefab.GetComponent<Animation>();
            if (anim == null)
            {
                anim = enemyPrefab.AddComponent<Animation>();
            }

            // Legacy characters get the clip registered as Idle and looped; they keep the prefab's
            // own position, rotation and tag.
            anim.AddClip(cl, "Idle");
            anim.wrapMode = WrapMode.Loop;
            anim.Play("Idle");
        }
        else
        {
            Animator anim = enemyPrefab.GetComponent<Animator>();
            if (anim == null)
            {
                anim = enemyPrefab.AddComponent<Animator>();
            }

            // Mecanim characters share the MC_Controller asset, with its versus1 clip swapped for
            // this character's clip.
            AnimatorOverrideController overrideController = new AnimatorOverrideController();
            overrideController.runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>("MC_Controller");
            overrideController["versus1"] = cl;

            anim.avatar = c.avatar;
            anim.applyRootMotion = c.applyRootMotion;
            anim.runtimeAnimatorController = overrideController;
            anim.Play("versus1");
            
            // Tag and fixed preview position, rotation and scale are applied only in the Animator
            // branch.
            enemyPrefab.tag = "Player2";

            enemyPrefab.transform.localPosition = new Vector3(0.53f, 0.99f, -10.1f);
            enemyPrefab.transform.localRotation = Quaternion.Euler(0, 177, 0);
            enemyPrefab.transform.localScale = new Vector3(0.65f, 0.65f, 0.65f);
        }
    }

    public void selectEnemy()
    {
        if (UFEBridge != null)
        {
            
        }
        else
        {
            InstantiateUFEBridge();
        }
        // Confirms the enemy at the current index, then hides the bridge; enableUFEBridge shows it
        // again.
        UFEBridge.GetComponent<CharacterSelectionScreen>().TrySelectCharacter(enemyIndex);
        disableUFEBridge();
    }

    public void selectMyPlayer()
    {
        if (UFEBridge != null)
        {

        }
        else
        {
            InstantiateUFEBridge();
        }
        Debug.Log(".................GameConstants.getCurrentPlayer()  "  +   GameConstants.getCurrentPlayer());
        // The player is selected against the current list first; only after that is the list
        // replaced with the versus-mode characters, which later enemy lookups use.
        UFEBridge.GetComponent<CharacterSelectionScreen>().TrySelectCharacter(GameConstants.getCurrentPlayer());
        UFEBridge.GetComponent<CharacterSelectionScreen>().selectableCharacters = UFE.GetVersusModeSelectableCharacters();
    }
    
    public void enableUFEBridge()
    {
        UFEBridge.SetActive(true);
    }

    public void disableUFEBridge()
    {
        UFEBridge.SetActive(false);
    }

    /// <summary>
    /// Debug buttons wired to the same menu methods; Versus Menu here starts the match without
    /// changing state.
    /// </summary>
    public void OnGUIss()
    {

        if (GUILayout.Button("Main Menu"))
        {
            mainMenuCalled();
        }
        if (GUILayout.Button("Versus Menu"))
        {
            UFE.StartPlayerVersusCpu();
        }
        if (GUILayout.Button("<"))
        {
            enemyChangeIndexDown();
        }
        if (GUILayout.Button(">"))
        {
            enemyChangeIndexUp();
        }
        if (GUILayout.Button("Fight"))
        {
            selectEnemy();
        }
    }
}
