/*
 * Drives a full-screen fade image. When a scene starts it fades out from opaque; SetScene makes it
 * fade back in and then load the given scene index. Because bl_aktiv is static, the next scene's
 * instance fades out again.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Scr_Fade : MonoBehaviour
{
	private Image img;
	private Color col;
	private bool bl_forward;
	private static bool bl_aktiv = true;
	private static int s;

	void Start()
	{
		img = GetComponent<Image>();
		col = img.color;
		col.a = 1;
	}

	public static void SetScene(int scene)
	{
		s = scene;
		bl_aktiv = true;
	}

	void Update()
	{
		if (bl_aktiv)
		{
			if (bl_forward)
			{
				// At 5 alpha per second each fade lasts about 0.2 seconds.
				col.a += 5f * Time.deltaTime;
				if (col.a >= 1f)
				{
					bl_forward = false;
					SceneManager.LoadScene(s);
				}
			}
			else
			{
				col.a -= 5f * Time.deltaTime;
				if (col.a <= 0f)
				{					
					bl_aktiv = false;
					bl_forward = true;
					col.a = 0f;
					// Once clear, the image stops blocking clicks.
					img.raycastTarget = false;
				}
			}
			img.color = col;
		}
	}
}
