/*
 * Plays the pre-fight intro. It swaps in a random stage and skybox, flies one camera through a
 * tunnel, and then uses a second camera to show each fighter in turn before the match starts. The
 * coroutines Delay and WarmupPlayer2 place the cameras at start points and raise the check flags
 * in order, and Update moves whichever camera is active toward that phase's target. StartGame
 * hands off to the fight or to story mode and destroys the intro along with both players.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class WarmUpPlayersMenuListener : MonoBehaviour {

    public GameObject player1;
    public GameObject Cam1;
    public GameObject Cam2;
    public GameObject player2;
   
    public Transform Player1Position;
    public Transform GroundPosition;
    public Transform Helicopter;
    public Transform Helicopter2;
    public Transform Player2Position;
    public Transform GroundPosition2;
    public Text player1Name;
    public Text player2Name;
    public GameObject playerStage;

    /// <summary>
    /// Set in Awake to the instance that woke most recently.
    /// </summary>
    public static WarmUpPlayersMenuListener Share;
    public Material[] Skyboxes;
    private Camera mainCamera;
	// Tunnel Full animation
    public GameObject StartTunnelPos;
    public GameObject EndTunnelPos;
    public GameObject LookAtTunnelPos1;
    public GameObject LookAtTunnelPos2;
    public GameObject movePoint1;
    public GameObject movePoint2;
    public GameObject movePoint3;
    public GameObject movePoint4;
    public GameObject movePoint5;
    public GameObject movePoint6;
    public GameObject movePoint7;
    public GameObject movePoint8;

    public GameObject PlayerFace1;
    public GameObject PlayerFace2;
    public float speed = 10.0f;

    /// <summary>
    /// Each flag selects one camera phase in Update; the coroutines leave at most one of them set
    /// whenever Update runs.
    /// </summary>
    public bool check1 = false;
    public bool check2 = false;
    public bool check3 = false;
    public bool check4 = false;
    public bool check5 = false;

    public int StageNumber = 0;

    void Awake()
    {
        Debug.Log("Awake warm up");
        Share = this;
        // Removes any existing object tagged Stage before Start loads a new one.
        GameObject oldStage = GameObject.FindGameObjectWithTag("Stage");
        if (oldStage != null)
        {
            Destroy(oldStage);
        }

    }

    /// <summary> 
    /// Called at the start of the scene.
    /// </summary>
    void Start() 
	{
		player1 = GameObject.FindGameObjectWithTag ( "Player1" );
		player2 = GameObject.FindGameObjectWithTag("Player2");
        mainCamera = GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<Camera>();
        Cam2.SetActive(false);
        player1Name.gameObject.transform.parent.gameObject.SetActive(false);
        player2Name.gameObject.transform.parent.gameObject.SetActive(false);
        UFEBridgeScript.instance.HeaderMenu.SetActive(false);
        BackgroundMusicController.instance.gameObject.GetComponent<AudioSource>().Stop();
        // The int overload excludes 4, so the stage is 1 to 3; the same number indexes Skyboxes,
        // which therefore needs at least four entries.
        int randomNumber = Random.Range(1, 4);
        StageNumber = randomNumber;
        playerStage = Instantiate(Resources.Load("Patch/Stage" + randomNumber)) as GameObject;
        RenderSettings.skybox = Skyboxes[randomNumber];
		
		// Delay runs up to its first yield at once, hiding the players and placing Cam1 before the
		// crowd clip starts.
		StartCoroutine (Delay ());
		
        BackgroundMusicController.instance.gameObject.GetComponent<AudioSource>().clip = BackgroundMusicController.instance.CrowedSound;
        BackgroundMusicController.instance.play();
    }
	
    /// <summary>
    /// Delay camera switch
    /// </summary>
    /// <returns>The delay.</returns>
    IEnumerator Delay()
    {   
        // Parks both players at y = -50 during the tunnel shots.
        player1.transform.position = new Vector3(0.0f, -50f, 0.0f);
        player2.transform.position = new Vector3(0.0f, -50f, 0.0f);
        Cam1.transform.position = StartTunnelPos.transform.position;
        check1 = true;
        // The phases last 4, 4.5 and 6 seconds of scaled time, then 4 more on player 1, so player
        // 2 appears about 18.5 seconds in.
        yield return new WaitForSeconds(4.0f);
        Cam1.transform.position = movePoint3.transform.position;
        check2 = true;
        check1 = false;        
        yield return new WaitForSeconds(4.5f);
        Cam1.transform.position = movePoint1.transform.position;
        check2 = false;
        check3 = true;
        yield return new WaitForSeconds(6.0f);
        Cam1.SetActive(false);
        check3 = false;

        // Player 1 is scaled by 4.4 and parented to GroundPosition with a zeroed local position,
        // so it stands exactly on that marker.
        player1.transform.localScale = Vector3.one * 4.4f;
        player1.transform.parent = GroundPosition;
        player1.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        player1.transform.localRotation = Quaternion.Euler(0.0f, -90.0f, 0.0f);
        
        player2.transform.localScale = Vector3.one * 4.4f;
        player2.gameObject.SetActive(false);

        player1Name.text = GameConstants.getPlayerName();

        player1Name.gameObject.transform.parent.gameObject.SetActive(true);
        player2Name.gameObject.transform.parent.gameObject.SetActive(false);

        Cam2.SetActive(true);
        Cam2.transform.position = movePoint5.transform.position;
        check4 = true;

        Animator animator = player1.GetComponent<Animator>();
        // Adds an Animator when none exists, so Play has a component to call.
        if (animator == null)
            animator = player1.AddComponent<Animator>();

        animator.Play ("Jump");

        yield return new WaitForSeconds(4.0f);
        check4 = false;

        StartCoroutine(WarmupPlayer2());
    }

    IEnumerator WarmupPlayer2() {
        // Yields once before player 2 is shown.
        yield return new WaitForSeconds ( 0.0f );
        player2.gameObject.SetActive(true);
        player1Name.gameObject.transform.parent.gameObject.SetActive(false);
        player2Name.gameObject.transform.parent.gameObject.SetActive(true);

        player2Name.text = UFEBridgeScript.instance.enemyName;
        player2.transform.parent = GroundPosition2;
        player2.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        // A yaw of 270 degrees equals the -90 used for player 1, so both face the same way
        // relative to their ground markers.
        player2.transform.localRotation = Quaternion.Euler(0.0f, 270.0f, 0.0f);
        Cam2.transform.position = movePoint7.transform.position;
        check5 = true;

        Animator animator = player2.GetComponent<Animator>();
        if (animator == null)
            animator = player2.AddComponent<Animator>();
        animator.Play("Jump1");

        // StartGame runs 5 seconds later, about 23.5 seconds after the intro began.
        Invoke("StartGame", 5); 
    }
    /// <summary>
    /// Update is called every frame, if the MonoBehaviour is enabled.
    /// </summary>
    void Update() 
	{
        if (check1)
        {
            // Distance moved = time * speed.
            float distance = speed * Time.deltaTime;
            // MoveTowards never overshoots, so with speed 10 and factor 4 the camera moves up to
            // 40 units per second and stops at the tunnel end.
            Cam1.transform.position = Vector3.MoveTowards(Cam1.transform.position, EndTunnelPos.transform.position, distance * 4f);
        }
        if(check2)
        {
            Cam1.transform.LookAt(LookAtTunnelPos2.transform);
            // Distance moved = time * speed.
            float distance = speed * Time.deltaTime;
            // Factor 3 here and in the next phase gives 30 units per second; the player close-ups
            // below use factor 1, which is 10 units per second.
            Cam1.transform.position = Vector3.MoveTowards(Cam1.transform.position, movePoint4.transform.position, distance * 3f);
        }
        if (check3)
        {
            Cam1.transform.LookAt(LookAtTunnelPos1.transform);
            // Distance moved = time * speed.
            float distance = speed * Time.deltaTime;
            Cam1.transform.position = Vector3.MoveTowards(Cam1.transform.position, movePoint2.transform.position, distance * 3f);
        }
        if (check4)
        {
            Cam2.transform.LookAt(PlayerFace1.transform);

            // Distance moved = time * speed.
            float distance = speed * Time.deltaTime;
            Cam2.transform.position = Vector3.MoveTowards(Cam2.transform.position, movePoint6.transform.position, distance*1);
            
        }
        if(check5)
        {
            Cam2.transform.LookAt(PlayerFace2.transform);

            // Distance moved = time * speed.
            float distance = speed * Time.deltaTime;
            Cam2.transform.position = Vector3.MoveTowards(Cam2.transform.position, movePoint8.transform.position, distance*1);
        }
	}

    public void StartGame() {
        check5 = false;
        // This branch needs an object tagged UI to exist, while the ad state change below runs
        // only if one does.
        if (AdConstants.shouldBannerShowInMatch == 1)
        {
            GameObject UIGameObject = GameObject.FindGameObjectWithTag("UI");
            UIGameObject.GetComponent<AdController>().HideBannerAd();
        }
        GameObject uiObject = GameObject.FindGameObjectWithTag("UI");
        if (uiObject != null)
        {
            AdConstants.currentState = AdConstants.States.OnPlaying;
            GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ChangeState();
        }
        // Outside story mode the enemy is selected before the fight menu opens; story mode goes to
        // its opening screen instead.
        if(UFE.gameMode != GameMode.StoryMode)
        {
            UFEBridgeScript.instance.selectEnemy();
            UFEBridgeScript.instance.fightMenuCalled();
        
        } else
        {
            UFE.StartStoryModeOpeningScreen();
        }
        // Sets the main camera's field of view and near plane for the fight.
        mainCamera.fieldOfView = 30;
        mainCamera.nearClipPlane = 1;   
        
        Destroy(transform.root.gameObject);
        Destroy(player1);
        Destroy(player2);
    }
	/// <summary>
	/// A depth-first search that checks each node before its children, returning the first
	/// transform whose name matches, or null when none does.
	/// </summary>
	private Transform SearchHierarchyForBone(Transform current, string name) {
		if (current.name == name)
			return current;
		
		for (int i = 0; i < current.childCount; ++i) {
			Transform found = SearchHierarchyForBone(current.GetChild(i), name);
			if (found != null)
				return found;
		}
		
		return null;
	}

}
