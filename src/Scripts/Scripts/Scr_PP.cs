/*
 * Hides the privacy prompt at start once consent is stored; Accept records and saves consent, and
 * PrivacyPolicy opens the policy page.
 */
using UnityEngine;

public class Scr_PP : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if(scr_Perm.accept)
        {
			Accept();
        }
	}

    public void Accept()
    {
		gameObject.SetActive(false);
		scr_Perm.accept = true;
		scr_Perm.Save();
    }

	public void PrivacyPolicy()
    {
		Application.OpenURL("https://privacy.example/policy");
    }
}
