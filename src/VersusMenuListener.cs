/*
 * Sets up the pre-fight versus screen. It picks the enemy for the current game mode, creates both
 * fighters, sets their health and gauge values, shows them as fill bars and starts the background
 * music. Awake also toggles two tutorials by moving UI objects onto or off the tutorial image,
 * driven by the FirstPlay preference and GameConstants.LostMatchTutorial. Button handlers let the
 * player go back, change enemy, buy health or power with coins, or continue to the warm-up menu.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class VersusMenuListener : MonoBehaviour {
		
	public Text player1Name;
	public Text player2Name;	
	
	public GameObject instruction;
	public Text instructionText;
	public CharacterInfoEditor.CharacterInfo myInfo;
    public Image ownhealth, enemyHealth, ownGauge, enemyGauge;
    public  Image TutorialImage, VersusImage, PointArrow, PointArrow1;

	public GameObject FightButton, SkipButton;
	public  GameObject Player, Opponent, Canvas,PlayerBars;
	public Text TutorialMessage;

	public static VersusMenuListener Share;  

	// Use this for initialization
	void Awake () {

		// FirstPlay 2 marks the first-play tutorial as finished, since nextMatchButtonClicked
		// stores it, so these elements move back under Canvas and the tutorial image and arrow are
		// hidden.
		if( PlayerPrefs.GetInt("FirstPlay") == 2)
		{
			FightButton.transform.SetParent(Canvas.transform);
			this.Player.transform.SetParent(Canvas.transform);
			Opponent.transform.SetParent(Canvas.transform);
			VersusImage.transform.SetParent (Canvas.transform);
			TutorialImage.enabled  = false;
			PointArrow.enabled = false;
		}
		// The lost-match tutorial shows when the counter is a multiple of 3, such as 0 or 3; under
		// TutorialImage the skip button and bars draw on top of it, because uGUI children render
		// after their parent.
		if (GameConstants.LostMatchTutorial % 3==0)  {
			TutorialImage.enabled = true;
			SkipButton.SetActive(true);
			SkipButton.transform.SetParent (TutorialImage.transform);
			PlayerBars.transform.SetParent (TutorialImage.transform);
			PointArrow1.enabled = true;
			StartCoroutine ("WaitForSometime");
			    
		}

		if (GameConstants.LostMatchTutorial % 3 != 0) {
			PointArrow1.enabled = false;
			SkipButton.transform.SetParent (Canvas.transform);
			PlayerBars.transform.SetParent (Canvas.transform);
			TutorialMessage.text = " ";
			TutorialMessage.enabled = false;
			SkipButton.SetActive (false);
			TutorialImage.enabled = false;
		}

		Share = this;
		
		player1Name.text 								= GameConstants.getPlayerName ();
		UFEBridgeScript.instance.setCameraToInitialPosition ();
		UFEBridgeScript.state 							= UFEBridgeScript.MenuState.VERSUS_MENU;

		if(UFE.gameMode == GameMode.KnockoutMode)  {
			UFEBridgeScript.instance.enemyIndex = UFEBridgeScript.instance.enemyIndex;
		}else if(UFE.gameMode == GameMode.MapMode)  {
			// Map levels wrap every 22: level 23 gives enemy 1, and levels 22 or 44 give 0, which
			// is replaced by 5.
			UFEBridgeScript.instance.enemyIndex = GameConstants.MapLevelNo%22;
			if(UFEBridgeScript.instance.enemyIndex == 0)	{
				UFEBridgeScript.instance.enemyIndex = 5;
			}
			Debug.Log("Enemy Index:"+UFEBridgeScript.instance.enemyIndex);
		}else			{
			UFEBridgeScript.instance.enemyIndex =1;
		}

		// Both slots are cleared before selectMyPlayer and InstantiateEnemy run, and the health
		// assignment below reads player1Character, so selectMyPlayer must have set it.
		UFE.config.player1Character = null;
		UFE.config.player2Character = null;
		UFEBridgeScript.instance.selectMyPlayer ();
		UFEBridgeScript.instance.InstantiateEnemy();

		player2Name.text=UFEBridgeScript.instance.enemyName;
        
		UFE.config.player1Character.lifePoints = GameConstants.getHealth(GameConstants.getCurrentPlayer());
		GameConstants.PlayerStamina =GameConstants.getStamina(GameConstants.getCurrentPlayer());
		
		if(UFE.gameMode == GameMode.KnockoutMode)  {
		}else if(UFE.gameMode == GameMode.MapMode)  {
		}else {
			instructionText.text = "VERSUS MENU";
		}
		myInfo					= UFE.config.player1Character;
		UFE.config.player1Character = myInfo;
		
		// Bars scale health against 5000 and stamina against 100, so 2500 life points fill half
		// the bar.
		ownhealth.fillAmount=myInfo.lifePoints/5000f;
		ownGauge.fillAmount=GameConstants.PlayerStamina/100f;

		if(UFE.gameMode == GameMode.MapMode)  {
			// Enemy stats grow with the map level: level 10 gives 900 life points and 300 gauge
			// points, shown as 0.18 and 0.15 of their bars.
			UFE.config.characters [UFEBridgeScript.instance.enemyIndex].lifePoints=500+40*GameConstants.MapLevelNo;
			UFE.config.characters [UFEBridgeScript.instance.enemyIndex].maxGaugePoints= 100+20*GameConstants.MapLevelNo;
		}else if(UFE.gameMode == GameMode.KnockoutMode)  {
			// Knockout match 0 gives 600 life points and match 2 gives 800; the gauge is not
			// changed here.
			UFE.config.characters [UFEBridgeScript.instance.enemyIndex].lifePoints=500+100*(UFEGameConstants.getKnockoutMatchNumber()+1);
		}

		enemyHealth.fillAmount=UFE.config.characters [UFEBridgeScript.instance.enemyIndex].lifePoints/5000f;
		enemyGauge.fillAmount=UFE.config.characters [UFEBridgeScript.instance.enemyIndex].maxGaugePoints/2000f;

		//Assign BMSound to Music clip
		BackgroundMusicController.instance.gameObject.GetComponent <AudioSource> ().clip = BackgroundMusicController.instance.BMSound;

		BackgroundMusicController.instance.play();

		// FirstPlay 1 puts the fighters, the versus image and the fight button under
		// TutorialImage, so they draw above it while the first-play tutorial is shown.
		if (PlayerPrefs.GetInt ("FirstPlay") == 1) {
			TutorialImage.enabled = true ;
			PointArrow.enabled = true;
			this.Player.transform.SetParent (TutorialImage.transform);
			Opponent.transform.SetParent (TutorialImage.transform);
			VersusImage.transform.SetParent (TutorialImage.transform);
			FightButton.transform.SetParent (TutorialImage.transform);




		} 


	}  

	public void OnSkipLostTutorial()
	{	
		PointArrow1.enabled = false;
		SkipButton.transform.SetParent (Canvas.transform);
		PlayerBars.transform.SetParent (Canvas.transform);
		TutorialMessage.text = " ";
		TutorialMessage.enabled = false;
		TutorialImage.enabled = false;
		SkipButton.SetActive (false);
		// Raising the counter by one, say from 0 to 1, keeps the lost-match tutorial hidden until
		// the counter reaches the next multiple of 3.
		GameConstants.LostMatchTutorial = GameConstants.LostMatchTutorial+1;

	}

	/// <summary>
	/// Started by name from Awake; it changes the tutorial message after 1 s and again 4 s later.
	/// </summary>
	public IEnumerator WaitForSometime()
	{
		yield return new WaitForSeconds(1.0f);
		TutorialMessage.text = "Opponent giving tough time?" ;
		yield return new WaitForSeconds(4.0f);
		TutorialMessage.text = "Why don't you upgrade your Health and power?" ;

	}

	public void backButtonClicked() {
		Debug.Log("/////////////////////backButtonClicked");
		// Each mode returns to its own screen and removes both fighter objects by tag before this
		// menu's root is destroyed.
		if(UFE.gameMode == GameMode.VersusMode)  {
			UFEBridgeScript.instance.mainMenuCalled();
			Destroy(GameObject.FindGameObjectWithTag("Player1"));
			Destroy(GameObject.FindGameObjectWithTag("Player2"));
		}else if(UFE.gameMode == GameMode.KnockoutMode)  {
			UFEBridgeScript.instance.GoToKnockoutModeScreen();
			Destroy(GameObject.FindGameObjectWithTag("Player1"));
			Destroy(GameObject.FindGameObjectWithTag("Player2"));
		}else if(UFE.gameMode == GameMode.MapMode)  {
			UFEBridgeScript.instance.GoToMapModeScreen();
			Destroy(GameObject.FindGameObjectWithTag("Player1"));
			Destroy(GameObject.FindGameObjectWithTag("Player2"));
		}

		Destroy(this.transform.root.gameObject);
	}


	public void nextMatchButtonClicked() {

		PlayerPrefs.SetInt("FirstPlay",2);
		PlayerPrefs.Save ();

		Instantiate(Resources.Load("SubMenus/WarmUpPlayersMenu"));

		Destroy(this.transform.root.gameObject);
	}
	public void changeEnemyIndexUp(){
		UFEBridgeScript.instance.enemyChangeIndexUp();
		player2Name.text=UFEBridgeScript.instance.enemyName;
	}
	public void changeEnemyIndexDown(){
		UFEBridgeScript.instance.enemyChangeIndexDown();
		player2Name.text=UFEBridgeScript.instance.enemyName;
	}

	 void randomEnemyCountry() {
		
		int randomInteger = Random.Range (1,ControllerScript.getArrayOfTeams().Length);	
		

	}

//****** Updation of Health Function***********************//
	public void addHealth()
	{
		// Buying needs at least 50 coins and under 5000 life points; each purchase adds 50 points,
		// so at 2500 points the bar goes from 0.5 to 0.51.
		if (ownhealth.fillAmount < 1)
		{
			if(GameConstants.getCoins() >= 50 &&UFE.config.player1Character.lifePoints<5000)
			{
				UFE.config.player1Character.lifePoints+= 50;
				
				GameConstants.setHealth(GameConstants.getCurrentPlayer (),UFE.config.player1Character.lifePoints);
                
				GameConstants.updateCoins(GameConstants.getCoins() - 50);

                GameObject.FindGameObjectWithTag("Header").GetComponent<HeaderMenuListener>().updateCoins();

                ownhealth.fillAmount=myInfo.lifePoints/5000f;
				
				AlertDialogManager.descriptionText = "Health Increased! 50 coins deducted.";
				Instantiate(Resources.Load("SubMenus/AlertDialog"));
			}
			else
			{
				Instantiate(Resources.Load("SubMenus/CoinsAlertDialog"));			
				// The dialog is given the shortfall, so with 30 coins it shows 20 required.
				CoinsAlertDialog.requiredCoins = 50 - GameConstants.getCoins();
			}
            
        }
    }

	//****** Updation of Power Status Function***********************//
	public void addPower()
	{
		if (ownGauge.fillAmount < 1)
		{
			// Power costs 100 coins for 2 stamina points, so a stamina of 50 becomes 52 and the
			// bar shows 0.52.
			if(GameConstants.getCoins() >= 100 && GameConstants.PlayerStamina<100)
			{
				GameConstants.PlayerStamina +=2;
				Debug.Log("/////////////////////maxGaugePoints   "+GameConstants.PlayerStamina);
				
				GameConstants.setStamina(GameConstants.getCurrentPlayer (),GameConstants.PlayerStamina);
				GameConstants.updateCoins (GameConstants.getCoins() - 100);

                GameObject.FindGameObjectWithTag("Header").GetComponent<HeaderMenuListener>().updateCoins();

                ownGauge.fillAmount=GameConstants.PlayerStamina/100f;
				
				AlertDialogManager.descriptionText = "Power Increased! 100 coins deducted.";
				Instantiate(Resources.Load("SubMenus/AlertDialog"));
				
			}
			else
			{
				
				Instantiate(Resources.Load("SubMenus/CoinsAlertDialog"));			
				CoinsAlertDialog.requiredCoins = 100 - GameConstants.getCoins();
			}
            
        }
    }
}
