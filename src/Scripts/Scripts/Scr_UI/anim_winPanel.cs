/*
 * While win is set, cycles the image hue through the full circle every 12 seconds (360 at 30 per
 * second), at half saturation and 0.75 alpha.
 */
using UnityEngine;
using UnityEngine.UI;

public class anim_winPanel : MonoBehaviour {

	public bool win;
	private float f;
    private Color c;
    private Image img;

    private void OnEnable()
    {
		img = GetComponent<Image>();
		// Applies the current hue at once on enable, before win is checked.
		c = Color.HSVToRGB (f / 360, 0.5f, 1, false);
		c.a = 0.75f;
		img.color = c;
	}

    private void LateUpdate()
    {
		if (win) {
			f += Time.deltaTime * 30f;
			if(f >= 360){
				f = 0;
			}
			c = Color.HSVToRGB (f / 360, 0.5f, 1, false);
			c.a = 0.75f;
			img.color = c;
		}
    }
}
