/*
 * Waits WaitTime seconds after start, then loads the scene named ScenceName.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadScence : MonoBehaviour
{
    [SerializeField]
    private float WaitTime;
    [SerializeField]
    private string ScenceName;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(Load());
    }

    private IEnumerator Load()
    {
        // WaitForSeconds counts scaled time, so a timeScale of zero holds the load.
        yield return new WaitForSeconds(WaitTime);
        SceneManager.LoadScene(ScenceName);
    }
}
