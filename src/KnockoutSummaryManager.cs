/*
 * Shows a summary text on a panel that closes itself; descriptionText must be set before the panel
 * is created, since Awake copies it only once.
 */
using UnityEngine;
using UnityEngine.UI;


public class KnockoutSummaryManager : MonoBehaviour {

	public static string descriptionText;
	public Text descriptionLabel;

	void Awake () {
		descriptionLabel.text = descriptionText;
	}

	public void closeButtonClicked () {
	}

	public void okButtonClicked () {
		Destroy(transform.root.gameObject);
	}

}
