/*
 * On every enable, hides go and shows it again two seconds later.
 */
using UnityEngine;

public class AppearAfter : MonoBehaviour {
    public GameObject go;
	void OnEnable () {
        go.gameObject.SetActive(false);
        Invoke("Show", 2f);
    }
    void Show()
    {
         go.gameObject.SetActive(true);
    }

}
