// The rules that the jobs rest on: the cup, the level's stages, environment and enemies,
// the difficulty, and the save.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests
{
    [Theory]
    [InlineData(6, true, false)]
    [InlineData(5, false, false)]
    [InlineData(12, true, true)]
    public void ACupPassesWithHalfItsBallsAndIsPerfectWithAll(int inCup, bool pass, bool perfect)
    {
        Play.Start();
        scr_Cup cup = scr_Game.scr_cup[0];
        foreach (Rigidbody ball in Play.Balls().Take(inCup))
        {
            // Each ball is sent twice, and the score must still equal the ball count, so a ball
            // counts only once.
            cup.gameObject.SendMessage("OnTriggerEnter", ball.GetComponent<Collider>());
            cup.gameObject.SendMessage("OnTriggerEnter", ball.GetComponent<Collider>());
        }
        Assert.Equal(inCup, scr_Game.i_score);
        // Sets the cup to check now. The 1.6 second wait lets the result show.
        cup.bl_check = true;
        string screen = Play.Do("wait 1.6");
        Assert.Equal(pass ? 1 : 0, scr_Game.stageNow);
        Assert.Equal(pass, screen.Contains("level bar: [x] [ ]"));
        Assert.Equal(!pass, screen.Contains("windows: MAIN, FAIL"));
        Assert.Equal(pass, screen.Contains("perfectText: "));
        if (pass) Assert.Equal(perfect, scr_Player.perfect);
    }

    [Fact]
    public void TheBonusLineBeforeANewMapPassesWithoutBalls()
    {
        string screen = Play.Start(level: 4);
        Assert.Contains("level: 新地图", screen);
        scr_Cup last = scr_Game.scr_cup[3];
        Assert.True(last.bl_bonusLine);
        // No ball lies within 220 units before the bonus cup, so passing it cannot depend on
        // balls.
        Assert.DoesNotContain(Play.Balls(), b => b.position.z > last.transform.position.z - 220);
        // Makes the bonus cup the current stage before it is checked.
        scr_Game.stageNow = 3;
        last.bl_check = true;
        screen = Play.Do("wait 1.6");
        Assert.Contains("bonusText: 奖励关", screen);
        Assert.True(scr_Game.won);
        Assert.Contains("windows: MAIN, WIN", Play.Do("wait 1.1"));
    }

    [Theory]
    [InlineData(1, 2, 0, 10f / 16f)]
    [InlineData(3, 3, 0, 10f / 16f)]
    [InlineData(5, 4, 1, 230f / 360f)]
    [InlineData(7, 5, 1, 230f / 360f)]
    [InlineData(31, 5, 0, 10f / 16f)]
    public void StagesAndEnvironmentFollowTheLevel(int level, int stages, int environment, float waterHue)
    {
        string screen = Play.Start(level: level);
        Assert.Equal(stages, GameObject.Find("Stages").transform.childCount);
        Assert.Contains("level bar: " + string.Join(" ", Enumerable.Repeat("[ ]", stages)), screen);
        Assert.Equal(environment, scr_Perm.environment);
        Assert.Equal(Color.HSVToRGB(waterHue, 1, 1), Play.Find<scr_Game>().mat_water.color);
    }

    [Theory]
    [InlineData(0, new string[0])]
    [InlineData(4, new string[0])]
    [InlineData(7, new[] { "Enemy2" })]
    [InlineData(10, new[] { "Enemy3" })]
    [InlineData(17, new[] { "Enemy1", "Enemy2" })]
    public void EnemiesComeByLevel(int level, string[] eachStage)
    {
        Play.Start(level: level);
        string[] active = Object.FindObjectsOfType<Transform>().Where(t => t.tag == "Enemy").Select(t => t.name).ToArray();
        // Every stage gets the same enemy set. For example, 2 stages with { "Enemy2" } give two
        // Enemy2 objects.
        Assert.Equal(Enumerable.Repeat(eachStage, scr_Perm.i_stages).SelectMany(e => e).Order(), active.Order());
    }

    /// <summary>
    /// Speed is 50 plus the clamped difficulty: 15 becomes 10 for 60, -3 becomes 0 for 50, and 4
    /// gives 54.
    /// </summary>
    [Theory]
    [InlineData(15, 60)]
    [InlineData(-3, 50)]
    [InlineData(4, 54)]
    public void DifficultyStaysBetween0And10(int difficulty, float speed)
    {
        Play.Start();
        scr_Perm.difficulty = difficulty;
        Play.Do("tap mapBtn", "tap backBtn");
        Assert.Equal(speed, scr_Player.playerSpeed);
    }

    [Fact]
    public void SaveThenLoadKeepsTheProgress()
    {
        Play.Start();
        scr_Perm.i_level = 3;
        scr_Game.i_best = 40;
        scr_Perm.i_gems = 77;
        scr_Map.index = 2;
        scr_Perm.skins.Add(2);
        scr_Perm.accept = true;
        scr_Perm.Save();
        Play.Restart();
        Assert.Equal((3, 40, 77, 2, true), (scr_Perm.i_level, scr_Game.i_best, scr_Perm.i_gems, scr_Map.index, scr_Perm.accept));
        Assert.Equal(new[] { 2 }, scr_Perm.skins);

        string file = Application.persistentDataPath + "/data2.dat";
        // Cuts the save to 100 bytes. Loading must then keep the level's own stages and
        // environment and still reach the main window.
        File.WriteAllBytes(file, File.ReadAllBytes(file)[..100]);
        Play.Restart(level: 5);
        Assert.Equal((5, 4, 1), (scr_Perm.i_level, scr_Perm.i_stages, scr_Perm.environment));
        Assert.Contains("windows: MAIN", Program.Show());
    }
}
