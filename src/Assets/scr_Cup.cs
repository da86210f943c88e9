using System.Collections.Generic;
using UnityEngine;

public class scr_Cup : MonoBehaviour
{
    /// <summary>
    /// The side walls and the stop line of this stage.
    /// </summary>
    public Transform tr_L, tr_R, stop;

    /// <summary>
    /// The last stage before a new map: it always passes.
    /// </summary>
    public bool bl_bonusLine;

    /// <summary>
    /// Set when the truck reached the stop line.
    /// </summary>
    public bool bl_check;

    private int i_balls;
    private List<Collider> ar_inCup = new List<Collider>();
    private float fl_waitTime;

    // the number of balls spawned for this stage
    public void Init(int balls)
    {
        i_balls = balls;
        if (scr_Game.scr_cup[0] == this)
        {
            SetRand();
        }
    }

    // how far the truck may steer on this stage
    private void SetRand()
    {
        scr_Player.rand = stop.localScale.x / 2 - scr_Player.fl_scale;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Ball" && !ar_inCup.Contains(other))
        {
            ar_inCup.Add(other);
            scr_Game.i_score += 1;
            scr_Game.scoreBounceAnim = true;
        }
    }

    private void Update()
    {
        if (!bl_check)
        {
            return;
        }
        // wait for the pushed balls
        fl_waitTime += Time.deltaTime;
        if (fl_waitTime < 1.5f)
        {
            return;
        }
        bl_check = false;

        if (bl_bonusLine || ar_inCup.Count >= (i_balls + 1) / 2)
        {
            Pass();
        }
        else
        {
            scr_Game.won = false;
            scr_Game.bl_waitEnd = true;
        }
    }

    private void Pass()
    {
        scr_Game.stageNow += 1;
        scr_LevelBar.ChangeStageColor();
        scr_Player.perfect = ar_inCup.Count >= i_balls;
        if (bl_bonusLine)
        {
            scr_Game.obj_bonusTextS.SetActive(true);
        }
        else
        {
            scr_Game.ChangePerfectText(scr_Player.perfect);
        }
        scr_Material.bl_staranim = scr_Player.perfect;

        // last stage
        if (scr_Game.stageNow == scr_Perm.i_stages)
        {
            scr_Player.done = true;
            scr_Game.won = true;
            scr_Game.bl_waitEnd = true;
        }
        // the truck grows for the wider next stage
        else
        {
            scr_Player.fl_scale *= 1.125f;
            scr_Player.fl_camScale *= 1.125f;
            scr_Player.box.enabled = true;
            scr_Game.obj_sizeTextS.SetActive(true);
            scr_Player.bl_sizeUp = true;
            scr_Game.scr_cup[scr_Game.stageNow].SetRand();
        }
    }
}
