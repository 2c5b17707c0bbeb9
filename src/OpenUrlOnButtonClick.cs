using UnityEngine;

public class OpenUrlOnButtonClick : MonoBehaviour {


	/// <summary>
	/// <!----- This script is used to open our Google play market link on user's device on "Upgrade" button press --->
	/// </summary>
	/// 
	public string appleId;
	public string androidURL;			//	Store the url as string and open it in OnClick event

	void OnClick(){

		// androidURL is appended as the package id, not as a full link.
		Application.OpenURL("https://play.google.com/store/apps/details?id="+androidURL);

	}
}
