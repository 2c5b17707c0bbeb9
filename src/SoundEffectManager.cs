/*
 * Plays match sound effects through one shared instance: crowd ambience, victory cheering, a
 * heartbeat and one-shot bell and death clips. Every play method checks ControllerScript.isSoundOn
 * first, but the stop methods do not, so sounds can still be stopped after sound is turned off. On
 * Start it stops the background music and starts the crowd ambience.
 */
using UnityEngine;

public class SoundEffectManager : MonoBehaviour {

    private static SoundEffectManager mInstance = null;

    public static SoundEffectManager instance {
        get {
            return mInstance;
        }
    }

    public AudioSource crowdSoundBG;
    public AudioSource crowdCheeringVictory;
    public AudioSource heartBeatSound;
    public AudioClip bellSoundClip;
    public AudioClip[] deathSoundClip;

    public void Awake() {
        // The first instance registers itself, and any later one destroys its whole GameObject.
        if (mInstance == null) {
            mInstance = this;
        }
        else {
			Debug.Log("DESTROY");
            Destroy(gameObject);
        }
    }
    // Use this for initialization
    void Start () {
		BackgroundMusicController.instance.stop();
		playCrowdSoundBG();
    }
	
	// Update is called once per frame
	void Update () {
	
	}

	public void playCrowdSoundBG() {
		if (ControllerScript.isSoundOn()) {
			crowdSoundBG.Play ();
		}
	}

	public void stopCrowdSoundBG() {
		crowdSoundBG.Stop();
	}

	public void playBellSoundClip() {
		if (ControllerScript.isSoundOn()) {
			GetComponent<AudioSource>().PlayOneShot(bellSoundClip);
		}
	}

	public void playCrowdCheeringVictory() {
		if (ControllerScript.isSoundOn()) {
			crowdCheeringVictory.Play ();
		}
	}

	public void playHeartBeatSound() {
		if (ControllerScript.isSoundOn()) {
			heartBeatSound.Play ();
		}
	}

	public void stopHeartBeatSound() {
		heartBeatSound.Stop ();
	}

	public void playPlayerDeathSound() {
		if (ControllerScript.isSoundOn()) {
            playCrowdCheeringSound();

            // Random.Range with ints excludes the upper bound, so three clips give an index of 0,
            // 1 or 2.
            int clipIndex = Random.Range(0, deathSoundClip.Length);
			GetComponent<AudioSource>().PlayOneShot(deathSoundClip[clipIndex]);
		}
	}

	private void playCrowdCheeringSound() {
		if (ControllerScript.isSoundOn()) {			
			crowdCheeringVictory.Play ();

		}
	}
}
