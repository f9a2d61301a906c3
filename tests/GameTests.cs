/*
 * Feeds commands through Program.Do, as a player would type them, and reads the results from scene
 * objects and PlayerPrefs. The engine, the input and the stored values are all static. The
 * constructor therefore resets them, and xUnit runs it again for each test. Helpers cover the
 * common moves: starting a game, reloading the game scene with one value changed, steering a bomb
 * onto the robot, and placing the robot at the exit.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Plays the game through the example's scenes and typed commands, frame by frame, one test for each thing the game does.
/// </summary>
public class GameTests
{
    public GameTests()
    {
        // A fixed seed makes UnityEngine.Random repeat its sequence, so the frame counts the tests
        // wait give the same results each run.
        UnityEngine.Random.InitState(1);
        // Without this, one test's health, fuel or parts would carry into the next.
        PlayerPrefs.DeleteAll();
        Scenes.Register();
        Engine.Load("Title");
    }

    static void Do(params string[] commands)
    {
        foreach (string command in commands) Program.Do(command);
    }

    static int Pref(string key) => PlayerPrefs.GetInt(key);

    static Transform Find(string name) => GameObject.Find(name)?.transform;

    /// <summary>
    /// The click's frame loads the game only at its end. The extra frame runs the new scene's Start
    /// methods.
    /// </summary>
    static void StartGame() => Do("click Start", "wait 1");

    // Stores a value, then loads the game scene again as the next level would.
    static void NextLevelWith(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
        // Load skips the end of a frame. The wait runs Start, so LandMaker records this level's
        // starting health and fuel.
        Engine.Load("Game");
        Do("wait 1");
    }

    // Drops the first bomb the enemies make onto the robot.
    static void BombTheRobot()
    {
        // Only copies count, since the bomb template is out of the scene. The wait is capped at
        // 600 frames.
        for (int i = 0; i < 600 && Find("Bomb") == null; i++) Do("wait 1");
        // The bomb is put 1.2 above the robot's centre, and 30 frames give it time to fall onto
        // it.
        Find("Bomb").position = Find("Guy").position + new Vector3(0, 1.2f);
        Do("wait 30");
    }

    // Puts the robot past the right edge.
    static void LeaveLevel()
    {
        Do("wait 1");
        // The ground's top is -4 and the robot is 1.02 tall, so a y of -3.49 just touches the
        // ground without being pushed out.
        Find("Guy").position = new Vector3(8.5f, -3.49f);
        Do("wait 1");
    }

    [Fact]
    public void TitleShowsInstructionsAndStartsAFreshGame()
    {
        Do("click Instructions");
        Assert.Equal("Instructions", Engine.scene);
        Do("click Back");
        Assert.Equal("Title", Engine.scene);
        StartGame();
        Assert.Equal("Game", Engine.scene);
        // The values are listed in the same order as the keys.
        Assert.Equal(new[] { 1, 10, 10, 1, 1, 1, 2, 0 }, new[] { "Level", "Health", "Fuel", "HasHead", "HasArm", "HasPack", "NumLegs", "Dying" }.Select(Pref));
        // One block is laid for each whole x from -9 to 9, which makes 19.
        Assert.Equal(19, Engine.objects.Count(o => o.name == "Land"));
        // Full health gives 0.8 times 10/10.
        Assert.Equal(0.8f, Find("Health").localScale.x, 3);
    }

    [Fact]
    public void TwoLegsWalkBothWays()
    {
        StartGame();
        HashSet<string> frames = new HashSet<string>();
        for (int i = 0; i < 30; i++)
        {
            // Each one-frame hold is a fresh press, so 30 of them must show all five walk sprites.
            Do("hold D 1");
            frames.Add(GameObject.Find("Guy").GetComponent<SpriteRenderer>().sprite.name);
        }
        Assert.True(Find("Guy").position.x > -7);
        Assert.Equal(1, GameObject.Find("Guy").GetComponent<GuyScript>().facing);
        Assert.Equal(new[] { "walk0", "walk1", "walk2", "walk3", "walk4" }, frames.OrderBy(f => f));
        Do("hold A 60");
        Assert.True(Find("Guy").position.x < -7.5f);
        // Facing left is a negative x scale, so 0.3 becomes -0.3.
        Assert.Equal(-0.3f, Find("Guy").localScale.x, 3);
    }

    [Fact]
    public void OneLegHopsFartherAndHigherThanNoLegsScoot()
    {
        StartGame();
        PlayerPrefs.SetInt("NumLegs", 1);
        Vector3 hop = Tap();
        PlayerPrefs.SetInt("NumLegs", 0);
        Vector3 scoot = Tap();
        Assert.True(scoot.x > 0 && scoot.y > 0);
        Assert.True(hop.x > scoot.x && hop.y > scoot.y);
    }

    // One press of D: how far the robot went, and how high it got.
    static Vector3 Tap()
    {
        Vector3 start = Find("Guy").position;
        float top = start.y;
        Do("press D");
        // 90 frames at the 1/60 step is 1.5 seconds, enough to land again.
        for (int i = 0; i < 90; i++)
        {
            Do("wait 1");
            top = Math.Max(top, Find("Guy").position.y);
        }
        return new Vector3(Find("Guy").position.x - start.x, top - start.y);
    }

    [Fact]
    public void JetLiftsAndSpendsFuelOnlyWithFuelAndPack()
    {
        StartGame();
        float ground = Find("Guy").position.y;
        Do("press W", "wait 10");
        Assert.True(Find("Guy").position.y > ground + 0.3f);
        // One press spends one unit of the 10.
        Assert.Equal(9, Pref("Fuel"));
        Assert.True(GameObject.Find("Cloud").GetComponent<SpriteRenderer>().color.a < 1);
        // After 190 more frames the cloud is gone and the robot is back at ground height.
        Do("wait 190");
        Assert.Null(Find("Cloud"));
        Assert.Equal(ground, Find("Guy").position.y, 2);

        PlayerPrefs.SetInt("Fuel", 0);
        Do("press W", "wait 10");
        Assert.Equal(ground, Find("Guy").position.y, 2);

        PlayerPrefs.SetInt("Fuel", 5);
        // The reload builds the level with HasPack at 0. The press must then neither lift the
        // robot nor spend the 5 fuel.
        NextLevelWith("HasPack", 0);
        Assert.Null(Find("JetPack"));
        Do("press W", "wait 10");
        Assert.Equal(ground, Find("Guy").position.y, 2);
        Assert.Equal(5, Pref("Fuel"));
    }

    [Fact]
    public void CheeseDropsBelowTheRobot()
    {
        StartGame();
        Do("press S");
        Assert.True(Find("Cheese").position.y < Find("Guy").position.y);
    }

    [Fact]
    public void ArmShootsTheDoorOpenAndNoArmCannotShoot()
    {
        StartGame();
        // mouse 1 aims at the right screen edge, on the door's side.
        Do("mouse 1", "press Fire1");
        Assert.True(GameObject.Find("Shot").GetComponent<Rigidbody2D>().velocity.x > 0);
        Do("wait 240");
        Assert.True(Find("Door").localScale.y < 1);
        Do("wait 60");
        Assert.Null(Find("Door"));

        // The arm is left out by reloading the level, and a Fire1 press must then make no shot.
        NextLevelWith("HasArm", 0);
        Assert.Null(Find("Arm"));
        Do("press Fire1");
        Assert.Null(Find("Shot"));
    }

    [Fact]
    public void NoHeadMovesOnItsOwn()
    {
        StartGame();
        NextLevelWith("HasHead", 0);
        Assert.Null(Find("Head"));
        Vector3 start = Find("Guy").position;
        Do("wait 300");
        Assert.NotEqual(start.x, Find("Guy").position.x);

        // A random cheese press drops one cheese, not one a frame while it is held.
        int cheeses = 0, droppedAt = -2;
        // droppedAt starts at -2, so a first drop even at i 0 passes. A rise on the frame right
        // after the last rise would mean one cheese a frame.
        for (int i = 0; i < 600; i++)
        {
            Do("wait 1");
            if (Engine.objects.Count(o => o.name == "Cheese") == cheeses) continue;
            Assert.NotEqual(i - 1, droppedAt);
            cheeses = Engine.objects.Count(o => o.name == "Cheese");
            droppedAt = i;
        }
        Assert.True(cheeses > 0);
    }

    [Fact]
    public void EnemiesDriftBombAndFallWhenShot()
    {
        StartGame();
        Transform enemy = Find("Enemy");
        Vector3 start = enemy.position;
        Do("wait 60");
        Assert.NotEqual(start.x, enemy.position.x);
        Assert.NotNull(Find("Bomb"));

        // Shot straight up into an enemy just above the arm.
        enemy.position = Find("Guy").position + new Vector3(0, 1);
        Do("mouse 0.5", "press Fire1");
        Assert.NotEqual(0, enemy.eulerAngles.z);
        Do("wait 120");
        // The ground's top at -4 plus half the enemy's 0.8 height gives -3.6.
        Assert.Equal(-3.6f, enemy.position.y, 3);
        Do("wait 80");
        Assert.Equal(0, enemy.eulerAngles.z);
        Assert.True(enemy.position.y > -3.5f);
    }

    [Fact]
    public void BlastsHurtTheRobotUntilItDies()
    {
        StartGame();
        // Waits until some blast has gone off below -4, then checks that it left health at 10.
        for (int i = 0; i < 600 && !Engine.objects.Any(o => o.name == "Blast" && o.transform.position.y < -4); i++) Do("wait 1");
        Assert.Equal(10, Pref("Health"));
        BombTheRobot();
        Assert.Equal(9, Pref("Health"));
        // 9/10 of 0.8 is 0.72.
        Assert.Equal(0.72f, Find("Health").localScale.x, 3);

        // At 1 health the next blast sets Dying. The scene must still be Game 140 frames later and
        // Death 40 frames after that.
        PlayerPrefs.SetInt("Health", 1);
        BombTheRobot();
        Assert.Equal(1, Pref("Dying"));
        Do("wait 140");
        Assert.Equal("Game", Engine.scene);
        Do("wait 40");
        Assert.Equal("Death", Engine.scene);
    }

    [Fact]
    public void DeathRetriesTheLevelOrResets()
    {
        StartGame();
        // The reload records 4 and 3 as the level's start, so Retry must bring them back rather
        // than the later values.
        PlayerPrefs.SetInt("Health", 4);
        NextLevelWith("Fuel", 3);
        PlayerPrefs.SetInt("Health", 0);
        PlayerPrefs.SetInt("Fuel", 1);
        PlayerPrefs.SetInt("Dying", 1);
        Engine.Load("Death");
        Do("click Retry");
        Assert.Equal("Game", Engine.scene);
        Assert.Equal(new[] { 4, 3, 0 }, new[] { "Health", "Fuel", "Dying" }.Select(Pref));

        PlayerPrefs.SetInt("Dying", 1);
        Engine.Load("Death");
        Do("click Reset");
        Assert.Equal("Game", Engine.scene);
        Assert.Equal(new[] { 10, 10, 0 }, new[] { "Health", "Fuel", "Dying" }.Select(Pref));
    }

    [Fact]
    public void EachLevelScrapsOnePartUntilVictory()
    {
        StartGame();
        LeaveLevel();
        Assert.Equal("ScrapChoice", Engine.scene);
        // Leaving level 1 raises Level to 2 before the choice.
        Assert.Equal(2, Pref("Level"));
        Do("click Arm", "wait 1");
        Assert.Equal(0, Pref("HasArm"));
        Assert.Null(Find("Arm"));

        LeaveLevel();
        Do("click Leg");
        Assert.Equal(1, Pref("NumLegs"));
        LeaveLevel();
        // The arm is already gone, so the choice scene stays open until another part is picked.
        Do("click Arm");
        Assert.Equal("ScrapChoice", Engine.scene);
        Assert.Equal(0, Pref("HasArm"));

        Do("click Head");
        // At level 5 the next exit leads to Victory.
        PlayerPrefs.SetInt("Level", 5);
        LeaveLevel();
        Assert.Equal("Victory", Engine.scene);
        Do("click Title");
        Assert.Equal("Title", Engine.scene);
    }

    [Fact]
    public void FuelBarEasesTowardFuel()
    {
        StartGame();
        Do("press W", "wait 1");
        float width = Find("Fuel").localScale.x;
        // After one frame the bar has only begun to ease from 0.8 toward 0.72, which is fuel 9.
        Assert.True(width < 0.8f && width > 0.75f);
        Do("wait 600");
        Assert.Equal(0.72f, Find("Fuel").localScale.x, 3);
    }

    [Fact]
    public void JetRequestPlaysItsSoundOnce()
    {
        // AudioSource prints played clips, so standard output is captured.
        StringWriter printed = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(printed);
        StartGame();
        Do("press W", "wait 1");
        // Restoring output before the asserts keeps a failed assert from leaving it redirected.
        Console.SetOut(console);
        Assert.Contains("sound: jet", printed.ToString());
        // SoundScript clears the flag when it plays the clip.
        Assert.Equal(0, Pref("NeedJetSound"));
    }
}
