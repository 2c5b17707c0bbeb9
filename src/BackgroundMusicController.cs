using UnityEngine;

/// <summary>
/// Plays the menu music on this object's AudioSource, and holds the menus that take priority over
/// their Resources copies. Play checks the sound setting first, as SoundEffectManager does.
/// </summary>
public class BackgroundMusicController : MonoBehaviour
{
	public static BackgroundMusicController instance;

	public GameObject PlayerProfileMenu;
	public GameObject MapMenus;
	public AudioClip BMSound;
	public AudioClip CrowedSound;

	void Awake()
	{
		instance = this;
	}

	public void play()
	{
		if (ControllerScript.isSoundOn())
		{
			GetComponent<AudioSource>().Play();
		}
	}

	public void stop()
	{
		GetComponent<AudioSource>().Stop();
	}
}
