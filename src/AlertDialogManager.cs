using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A message with a confirm button. Set the static fields before instantiating the dialog; Start
/// copies them in. Confirming raises AlertDialogConfirmButtonClicked.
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

	public void closeButtonClicked()
	{
		Destroy(transform.root.gameObject);
	}
}
