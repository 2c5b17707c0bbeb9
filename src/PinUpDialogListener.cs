/*
 * Runs a countdown meter for the pin-up dialog while game time is paused. StandUp sets the shared
 * flags that stop the countdown and asks the ad controller for a rewarded ad, and an empty meter
 * starts CloseButton by name.
 */
using UnityEngine;
using UnityEngine.UI;

public class PinUpDialogListener : MonoBehaviour {
	
	private GameObject Player1;
	private GameObject Player2;
	public Image meter;
	public bool check;
	
	public static PinUpDialogListener Share;
	
	public float num = 1;
	
	void Awake(){
		Share = this;
	}
	
    void Start()
    {
        // Setting timeScale to 0 halts game time, but Update still runs every frame.
        Time.timeScale = 0;
        meter.fillAmount = num;
        meter.enabled = true;
        Player1 = GameObject.Find("Player1");
        GameConstants.isPinUp = false;
        GameConstants.PinUpButtonClick = false;
        GameConstants.PinUpCheck = false;

	}
    void Update()
    {
        if (!GameConstants.PinUpButtonClick && !GameConstants.PinUpCheck)
        {
            // The meter drops by a fixed amount per frame rather than per second, so a full meter
            // empties after about 286 frames.
            meter.fillAmount = num - 0.0035f;
            num = meter.fillAmount;
        }
		if(check){
			meter.enabled = false;
		}
		
		// && binds tighter than ||, so an exactly empty meter starts CloseButton even after check
		// is set.
		if(meter.fillAmount == 0f || meter.fillAmount < 0f && !check){
			StartCoroutine("CloseButton");
		}

	}

	public void StandUp(){
		AnalyticsManager.Instance.rewarded_watch(AnalyticsManager.rewardedstate.EXTRA_LIFE);
        AdConstants.currentState = AdConstants.States.OnRewarded;
        GameConstants.PinUpButtonClick = true;
        GameConstants.PinUpCheck = true;
        GameConstants.PinUpCheckOneTime = false;
		GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ChangeState();
		check = true;
	}

    public void CloseButton(){
        ControlsScript.Share1.DontPinUp();
        Destroy(transform.root.gameObject);

    }

	public void GlobalClose(){
        GameConstants.PinUpButtonClick = false;
        GameConstants.PinUpCheck = false;
        Destroy(transform.root.gameObject);
	}
}
