/*
 * Shows the current enemy character in a short warm-up intro before a fight, then hands control
 * back to the battle. Start hides the GameController-tagged controls, the resume button and the
 * victories display. The Delay coroutine then spawns and animates the enemy model and schedules
 * either StartGame or StratGameonAdd with Invoke. StartGame and ResumePlay both undo the hiding
 * and destroy this menu's root.
 */
using UnityEngine;
using System.Collections;

public class MiniWarmUpMenuListener : MonoBehaviour {
 
	public GameObject Player;
	public GameObject PlayerPosition;
	public GameObject ParticlePosition;
	public GameObject ResumeButton;
	public GameObject ParticleEffect;
	public static  MiniWarmUpMenuListener Share;
	public string EnemyPrefabName;
	private Camera mainCamera;
  

	void Awake()
	{
		
	}

	void Start () {
		if (GameObject.FindGameObjectWithTag ("GameController") != null) {
			// The found object is kept in GameConstants.CFButtons so StartGame and ResumePlay can
			// re-enable it; when none exists, they skip it.
			GameConstants.CFButtons = GameObject.FindGameObjectWithTag ("GameController");
			GameConstants.CFButtons.SetActive (false);
		}
					
		ResumeButton.SetActive (false);
		DefaultBattleGUI.Share.victories.SetActive (false);

		StartCoroutine(Delay());
		
	}
	void Update(){
		
	}
	IEnumerator Delay() {

		yield return new WaitForSeconds(0.3f);
		// A prefab with the enemy character prefab's name must exist under Resources/Players for
		// Instantiate to get an object.
		EnemyPrefabName = UFE.config.characters [UFEBridgeScript.instance.enemyIndex].characterPrefab.name;

		this.Player = Instantiate (Resources.Load ("Players/" + EnemyPrefabName)) as GameObject;

		Debug.Log("mini warm up................."+UFEBridgeScript.instance.enemyIndex);

		this.Player.transform.parent = PlayerPosition.transform;
		this.Player.transform.localPosition = new Vector3 (0, 0, 0);
		this.Player.transform.localRotation = Quaternion.Euler (0, 5, 0);

		iTween.MoveTo ( Player.gameObject,iTween.Hash("y",0f,"time",0.8f));

		Animator Anim = Player.GetComponent<Animator> ();
		Anim.runtimeAnimatorController= Resources.Load ("Players/Karatte") as RuntimeAnimatorController;

		Anim.Play("Entry");

		// Win counts of 0, 3, 6 and so on take the ad path after 3.5 s, while 4 or 5 wins start
		// the game after 4.0 s; both delays run on scaled time.
		if (GameConstants.Totalwins % 3 == 0) {
			Invoke("StratGameonAdd",3.5f);
		}else{
			Invoke ("StartGame",4.0f);
		}
   

	}
	void StartGame(){


		Destroy(this.Player);
		if (GameConstants.CFButtons != null) {
			GameConstants.CFButtons.SetActive (true);
		}
					
		DefaultBattleGUI.Share.victories.SetActive (true);
		Destroy (this.transform.root.gameObject);
	}
	public  void ResumePlay()	{
		
		Time.timeScale=1;
		Destroy(this.Player);
		if (GameConstants.CFButtons != null) {
			GameConstants.CFButtons.SetActive (true);
		}

		DefaultBattleGUI.Share.victories.SetActive (true);
		Destroy (this.transform.root.gameObject);
	}
	void StratGameonAdd(){
		ResumeButton.SetActive (true);
		// Play stays frozen until ResumePlay sets timeScale back to 1.
		Time.timeScale = 0;

		GameObject ui = GameObject.FindGameObjectWithTag ("UI");
		if (ui != null) {
			AdConstants.currentState = AdConstants.States.OnHalfSummaryMenu;
			GameObject.FindGameObjectWithTag ("UI").GetComponent<AdController> ().ChangeState ();
		}
	}
} 
