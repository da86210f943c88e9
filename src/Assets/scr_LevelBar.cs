using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lays out one icon per stage in a row centred on x = 0, with the first and last level markers
/// just outside it.
/// </summary>
public class scr_LevelBar : MonoBehaviour
{

    // Indicates the images of both ends of the level bar.
    public Image img_first, img_last;

    /// <summary>
    /// Indicates the prefab that spawns the stage number icon.
    /// </summary>
    public GameObject pref_levelImg;

    // The array with the images.
    private Image[] img_level;

    /// <summary>
    /// Allows to access img_level from other scripts.
    /// </summary>
    public static Image[] img_levelS;

    /// <summary>
    /// Spawns the stage number icons and locates both ends.
    /// </summary>
    private void LevelUI()
    {
        

        img_level = new Image[scr_Perm.i_stages];
        float f_offset = 40f;

        // even amount of level before and after current level
        if (scr_Perm.i_stages % 2 == 0)
        {
            int i = scr_Perm.i_stages / 2;
            float f_start = -f_offset * i + f_offset / 2;

            for (int j=0; j< scr_Perm.i_stages; j++)
            {
                Transform tr_instance = Instantiate(pref_levelImg).transform;
                img_level[j] = tr_instance.GetComponent<Image>();
                tr_instance.SetParent(transform, false);
                tr_instance.localPosition = new Vector3(f_start + f_offset * j, 0, 0);
            }
        }
        // uneven 
        else
        {
            int i = scr_Perm.i_stages / 2;
            float f_start = -f_offset * i;

            for (int j = 0; j < scr_Perm.i_stages; j++)
            {
                Transform tr_instance = Instantiate(pref_levelImg).transform;
                img_level[j] = tr_instance.GetComponent<Image>();
                tr_instance.SetParent(transform, false);
                tr_instance.localPosition = new Vector3(f_start + f_offset * j, 0, 0);
            }
        }

        // locate the images that show the current level and the next one
        img_last.transform.SetParent(transform, false);
        // Each end marker sits half a spacing plus half its own width beyond the outermost icon.
        float f = img_level[img_level.Length - 1].transform.localPosition.x + f_offset / 2 + img_last.GetComponent<RectTransform>().sizeDelta.x / 2;
        img_last.transform.localPosition = new Vector3(f, 0, 0);

        img_first.transform.SetParent(transform, false);
        f = img_level[0].transform.localPosition.x - f_offset / 2 - img_first.GetComponent<RectTransform>().sizeDelta.x / 2;
        img_first.transform.localPosition = new Vector3(f, 0, 0);

        img_levelS = img_level;
    }

    private void Start()
    {
        LevelUI();
        //last level
        if ((scr_Perm.i_level + 1) % 5 == 0 && scr_Perm.i_level != 0)
        {
            img_last.transform.GetChild(0).GetComponent<Text>().text = "新地图";
            img_last.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = "新地图";
        }
        else
        {
            // i_level counts from 0, so the current level is shown as +1 and the next as +2.
            img_last.transform.GetChild(0).GetComponent<Text>().text = (scr_Perm.i_level + 2).ToString();
            img_last.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = (scr_Perm.i_level + 2).ToString();
        }
        img_first.transform.GetChild(0).GetComponent<Text>().text = (scr_Perm.i_level + 1).ToString(); // shadow
        img_first.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = (scr_Perm.i_level + 1).ToString();
    }

    // makes the image checkmark sprite visible
    /// <summary>
    /// Control the sprites from the level bar. Depending of the stage in the game, it controls the visibility of the checkmark sprite.
    /// </summary>
    public static void ChangeStageColor()
    {
        // stageNow must be at least 1. The icon ticked is the one for the stage just finished.
        img_levelS[scr_Game.stageNow - 1].transform.GetChild(0).gameObject.SetActive(true);
    }
}
