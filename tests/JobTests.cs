// One test a job of the game, played through the host's scenes.
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class JobTests
{
    [Fact]
    public void LaunchShowsMainWindowLevelBarStagesAndEnvironment()
    {
        string screen = Play.Start();
        Assert.Contains("windows: MAIN", screen);
        Assert.Contains("level: 1\n  level: 2", screen);
        Assert.Contains("coinText: 0", screen);
        Assert.Contains("level bar: [ ] [ ]", screen);
        Assert.DoesNotContain("giftBtn", screen);
        Assert.DoesNotContain("OnPrivate", screen);
        Assert.Equal(2, GameObject.Find("Stages").transform.childCount);
        Assert.Equal(24, Play.Balls().Length);
        Assert.Equal(scr_Perm.c_water, Play.Find<scr_Game>().mat_water.color);
    }

    [Fact]
    public void StartOffersASkinTrialThenSkipOrTryStartsTheRun()
    {
        Play.Start();
        string screen = Play.Do("tap startBtn");
        Assert.Contains("windows: MAIN, SKIN_TRIAL", screen);
        string offered = Play.Find<SkinTrialWindow>().skinName.text;
        screen = Play.Do("tap tryBtn", "wait 1");
        Assert.Contains("showRewardVideo", Play.Log.ToString());
        Assert.True(scr_Game.bl_start);
        Assert.Contains("windows: \n", screen);
        Assert.Equal(offered, Play.Skin());
        Assert.Equal(0, DataManager.Instance.SkinId);
        Assert.True(scr_Player.tr.position.z > 10);

        Play.Start();
        Play.Do("tap startBtn", "tap skipBtn");
        Assert.True(scr_Game.bl_start);
        Assert.Equal("默认", Play.Skin());
    }

    [Fact]
    public void SuperStartRunsWithTheVacuumOn()
    {
        Play.Start();
        Play.Do("tap superStartBtn", "wait 1.5");
        Assert.True(scr_Game.bl_start);
        Assert.True(scr_Player.tr_targetStaubsaugerS.gameObject.activeInHierarchy);
        Assert.Contains(Play.Balls(), b => System.Math.Abs(b.velocity.magnitude - 15) < 0.01f);
    }

    [Fact]
    public void DragSteersWithinTheStageAndTheTruckCarriesBalls()
    {
        Play.Start();
        CultureInfo culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        Play.Do("tap startBtn", "tap skipBtn", "press 360", "press 300.0", "wait 1");
        CultureInfo.CurrentCulture = culture;
        Assert.Equal(-7.5f, scr_Player.tr.position.x, 1);
        Assert.Equal("not a number: press 3OO\n", Program.Command("press 3OO"));
        Assert.Equal("not a number: wait\n", Program.Command("wait"));
        Play.Do("press 900", "wait 1");
        Assert.Equal(13.2f, scr_Player.tr.position.x, 1);
        Play.Do("release", "press 360", "press 360", "wait 2");
        Assert.Equal(13.2f, scr_Player.tr.position.x, 1);

        Play.Start();
        Play.Do("tap startBtn", "tap skipBtn", "wait 3");
        Assert.Contains(Play.Balls(), b => b.position.z > 100 && b.gameObject.layer == 0);
    }

    [Fact]
    public void ABombBlowsAwayTheBallsAndAWallRemovesThem()
    {
        Play.Start();
        Transform bomb = GameObject.Find("BOOM").transform;
        bomb.GetComponent<scr_BOOM>().speed = 0; // holds the bomb still, so the aim at it is exact
        Play.Do("tap startBtn", "tap skipBtn", "press 360", $"press {360 + 8 * bomb.position.x}", "wait 4");
        Assert.False(bomb.GetComponent<BoxCollider>().enabled, "bomb");
        Assert.Contains(Play.Balls(), b => b.velocity.magnitude > 0);

        Play.Start(level: 7);
        Transform wall = Object.FindObjectsOfType<scr_wall>().First().transform;
        Rigidbody ball = Play.Balls().First();
        int balls = Play.Balls().Length;
        ball.position = wall.position;
        Play.Do("wait 0.1");
        Assert.False(ball.gameObject.activeSelf);
        Assert.Equal(balls - 1, Play.Balls().Length);
    }

    [Fact]
    public void AStageEndsAtTheStopLineWithTheBallsInTheCup()
    {
        Play.Start();
        string screen = Play.Do("tap startBtn", "tap skipBtn", "wait 6");
        Assert.Contains("scoreOut: 12", screen);
        Assert.Contains("perfectText: 完美", screen);
        Assert.Contains("sizeText: 变大", screen);
        Assert.Contains("level bar: [x] [ ]", screen);
        Assert.Contains("stage 2 of 2", screen);
        Assert.Equal(1.8f * 1.125f, scr_Player.fl_scale, 3);
        Play.Do("wait 3");
        Assert.True(scr_Player.tr.position.z > 230);
    }

    [Fact]
    public void WinningALevelSavesTheNextLevel()
    {
        Play.Start();
        string screen = Play.Do("tap startBtn", "tap skipBtn", "wait 20");
        Assert.Contains("windows: WIN", screen);
        Assert.Contains("score: 分数 24", screen);
        Assert.Contains("highScore: 最高分 24", screen);
        Assert.True(File.Exists(Application.persistentDataPath + "/data2.dat"));
        Play.Restart();
        Assert.Equal(1, scr_Perm.i_level);
        Assert.Equal(24, scr_Game.i_best);
        screen = Play.Do("tap startBtn", "tap skipBtn", "wait 20", "tap nextBtn");
        Assert.Contains("level: 3\n  level: 4", screen);
        Assert.Contains("windows: MAIN", screen);
        Assert.Equal(3, GameObject.Find("Stages").transform.childCount);
    }

    [Fact]
    public void LosingShowsTheFailWindowWithItsReward()
    {
        Play.Start();
        string screen = Play.Do("tap startBtn", "tap skipBtn", "press 360", "press 900", "wait 12");
        Assert.Contains("windows: FAIL", screen);
        Assert.Contains("score: 分数 0", screen);
        int reward = scr_Perm.i_gems;
        Assert.InRange(reward, 10, 29);
        Assert.Contains("coinValue: +" + reward, screen);
        screen = Play.Do("tap claimx2Btn");
        Assert.Equal(2 * reward, scr_Perm.i_gems);
        Assert.Contains("coinValue: +" + 2 * reward, screen);
        Assert.DoesNotContain("claimx2Btn", screen);
        Assert.Contains("windows: FAIL, COIN", Play.Do("tap coinBtn"));
        Assert.Contains("windows: MAIN", Play.Do("tap skipBtn", "tap continueBtn"));
        Assert.False(scr_Game.bl_start);
    }

    [Fact]
    public void TheCoinWindowsVideoGives500()
    {
        Play.Start();
        string screen = Play.Do("tap coinBtn", "tap claimBtn");
        Assert.Equal(500, scr_Perm.i_gems);
        Assert.Contains("toastText: 钻石 +500", screen);
        screen = Play.Do("tap skipBtn");
        Assert.Contains("windows: MAIN\n", screen);
        Assert.Contains("coinText: 500", screen);
    }

    [Fact]
    public void TheShopSellsSkinsForGemsAndKeepsTheChoice()
    {
        Play.Start();
        string screen = Play.Do("tap shopBtn", "tap skin1");
        Assert.Contains("toastText: 金币不足", screen);
        Assert.Contains("windows: MAIN, SKIN, COIN", screen);
        scr_Perm.i_gems = 150;
        screen = Play.Do("tap skipBtn", "tap skin1");
        Assert.Equal(50, scr_Perm.i_gems);
        Assert.Equal("消防车", Play.Skin());
        Assert.Contains("costText: 消防车\n  used: 使用中", screen);
        Play.Restart();
        Assert.Equal("消防车", Play.Skin());
        Assert.Equal(50, scr_Perm.i_gems);
        Play.Do("tap shopBtn", "tap skin0", "tap skin1");
        Assert.Equal(50, scr_Perm.i_gems);
    }

    [Fact]
    public void TheMapSellsItsObjectsThenShowsTheMaximum()
    {
        Play.Start();
        string screen = Play.Do("tap mapBtn", "tap but_Buy");
        Assert.Contains("txt_cost: 25", screen);
        Assert.Contains("toastText: 金币不足", screen);
        Assert.Contains("windows: COIN", screen);
        scr_Perm.i_gems = 430;
        Assert.Contains("txt_cost: 100", Play.Do("tap skipBtn", "tap but_Buy"));
        Assert.Contains("txt_cost: 300", Play.Do("tap but_Buy"));
        screen = Play.Do("tap but_Buy", "tap but_Buy");
        Assert.Contains("txt_cost: 最大值", screen);
        Assert.Contains("coins: 5", screen);
        Assert.True(GameObject.Find("Lighthouse").activeSelf);
        Assert.Contains("windows: MAIN", Play.Do("tap backBtn"));
        Play.Restart();
        Assert.Equal(3, scr_Map.index);
    }

    [Fact]
    public void SoundOffIsKeptInMainAndMap()
    {
        Play.Start();
        Play.Do("tap soundBtn");
        Assert.False(AudioManager.instance.GetSound());
        Play.Restart();
        Assert.False(AudioManager.instance.GetSound());
        Play.Do("tap mapBtn", "tap sound_btn");
        Assert.True(AudioManager.instance.GetSound());
    }

    [Fact]
    public void HuaweiPaymentsCreditOnlyWhenPaid()
    {
        Play.Start("huawei");
        Assert.Contains("reissue", Play.Log.ToString());
        string screen = Play.Do("tap giftBtn", "tap pay001");
        Assert.Contains("windows: MAIN, HW_IAP", screen);
        Assert.Equal(0, scr_Perm.i_gems);
        AndroidJavaObject.ApprovePayments(true);
        Play.Do("tap pay001");
        Assert.Equal(200, scr_Perm.i_gems);
        Play.Do("tap pay002");
        Assert.Equal(2200, scr_Perm.i_gems);
        Assert.Contains("windows: MAIN\n", Play.Do("tap closeBtn"));
    }

    [Fact]
    public void OppoPrivacyPanelOpensAndClosesAndMiniGameJumps()
    {
        Play.Start("oppo");
        Assert.Contains("policy: 隐私政策", Play.Do("tap OnPrivate"));
        Assert.DoesNotContain("policy:", Play.Do("tap ConfirmButton"));
        Play.Do("tap oppoMiniGame");
        Assert.Contains("jump(3)", Play.Log.ToString());
    }

    [Fact]
    public void PrivacyConsentIsKept()
    {
        Play.Start();
        Play.Do("tap policyBtn");
        Assert.Contains("[OpenURL]", Play.Log.ToString());
        Assert.DoesNotContain("acceptBtn", Play.Do("tap acceptBtn"));
        Play.Restart();
        Assert.True(scr_Perm.accept);
        Assert.DoesNotContain("acceptBtn", Program.Show());
    }
}
