using UnityEngine;

public class StadiumSelectMenu : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}

	public void fightButtonClicked()
	{
		UFEBridgeScript.instance.fightMenuCalled();

		// Destroys the whole menu hierarchy once the fight flow has been started.
		Destroy(transform.root.gameObject);
	}
}
