using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A message with a confirm button. Set the static fields before instantiating the dialog; Start
/// copies them in. Confirming raises AlertDialogConfirmButtonClicked; closing drops its handlers.
/// </summary>
public class AlertDialogManager : MonoBehaviour
{
	public static string descriptionText;
	public static bool enableCloseButton;
	public static bool shouldShowCoinWidget;
	public static event System.Action AlertDialogConfirmButtonClicked;

	public Text description;
	public GameObject closeButton;
	public GameObject coinWidget;

	void Start()
	{
		description.text = descriptionText;
		closeButton.SetActive(enableCloseButton);
		coinWidget.SetActive(shouldShowCoinWidget);
	}

	public void confirmButtonClicked()
	{
		if (AlertDialogConfirmButtonClicked != null)
		{
			AlertDialogConfirmButtonClicked();
		}
		Destroy(transform.root.gameObject);
	}

	// A closed question is answered: its pending confirm handlers are dropped.
	public void closeButtonClicked()
	{
		AlertDialogConfirmButtonClicked = null;
		Destroy(transform.root.gameObject);
	}
}
