/*
 * When the application pauses, reads scr_Perm.pushnotstart and discards the value.
 */
using UnityEngine;

public class scr_Notification : MonoBehaviour
{
    private string title = "Clean the Beach!";
    private string content = "Clean the Beach and get rewarded!";

    private void Start()
    {
    }

    private void OnApplicationPause(bool isPause)
    {
        if (isPause)
        {
            _ = scr_Perm.pushnotstart;
        }
    }
}
