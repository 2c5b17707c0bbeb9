using UnityEngine;
using UnityEngine.UI;

public class NoVideoAlertDialogManager : MonoBehaviour
{

	// Use this for initialization
	void Start()
	{
		description.text = descriptionText;
	}

	// Update is called once per frame
	void Update()
	{

	}

	public void okButtonClicked()
	{
		Destroy(transform.root.gameObject);
	}


	/// <summary>
	/// Set this before instantiating the dialog. Start copies it into the label.
	/// </summary>
	public static string descriptionText;

	public Text description;
}
