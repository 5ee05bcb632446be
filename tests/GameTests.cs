/*
 * Drives the game through Program.Run using the same command lines as standard input, then checks
 * objects, PlayerPrefs, the time scale and the last sound clip. The scene manager, object list and
 * preferences are static and shared. For that reason the static constructor starts the host only
 * once, the constructor wipes preferences and restores the time scale before each test, and each
 * test loads its own scene first. Output captures what the commands print.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
    /// <summary>
    /// Runs once per process, because each call to Start subscribes another scene handler.
    /// </summary>
    static GameTests()
    {
        Program.Start();
    }

    /// <summary>
    /// xUnit creates an instance for each test, so this runs before every test; a pause would
    /// otherwise carry over from one test into the next.
    /// </summary>
    public GameTests()
    {
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1f;
    }

    /// <summary>
    /// Program.Run catches and prints failures, so a malformed line never fails a test by itself;
    /// only the assertions do.
    /// </summary>
    static void Run(params string[] lines)
    {
        foreach (string line in lines) Program.Run(line);
    }

    /// <summary>
    /// The first frame applies the load and builds the scene; the second lets the new objects run
    /// once before any assertion.
    /// </summary>
    static void Load(string scene)
    {
        Run("load " + scene, "frames 2");
    }

    /// <summary>
    /// Console.Out is restored in finally even if something throws; the result holds everything
    /// printed, including Run's error lines.
    /// </summary>
    static string Output(params string[] lines)
    {
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        try
        {
            Run(lines);
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    /// <summary>
    /// Unlike GameObject.Find, this also finds hidden objects; First throws when no object has the
    /// name.
    /// </summary>
    static GameObject Any(string name)
    {
        return GameObject.all.First(g => g.name == name);
    }

    static Rigidbody Ball()
    {
        return GameObject.Find("Ball").GetComponent<Rigidbody>();
    }

    /// <summary>
    /// Null when no texture is set, as for a locked level button.
    /// </summary>
    static string Texture(string name)
    {
        return Any(name).GetComponent<RawImage>().texture?.name;
    }

    static string Clip()
    {
        return GameObject.Find("Audio").GetComponent<AudioSource>().clip?.name;
    }

    [Fact]
    public void KeysPushTheBallAlongTheCameraJumpAndTurnTheCamera()
    {
        Load("Level01");
        Rigidbody ball = Ball();
        // For each key, the speed along its direction (x, z) must exceed 19 and the sideways part
        // must stay within 0.01; for example, D with (1, 0) checks velocity.x > 19 and velocity.z
        // near 0.
        foreach (var (key, x, z) in new[] { ("W", 0, 1), ("S", 0, -1), ("D", 1, 0), ("A", -1, 0) })
        {
            ball.velocity = Vector3.zero;
            Run("key " + key, "frames 5", "release " + key);
            Assert.True(ball.velocity.x * x + ball.velocity.z * z > 19f);
            Assert.InRange(ball.velocity.x * z + ball.velocity.z * x, -0.01f, 0.01f);
        }

        // Holding E turns the camera to 90 degrees, after which W pushes along +x; ten frames of Q
        // then turn it back 3 degrees, to 87.
        Run("key E", "frames 300", "release E");
        Assert.InRange(GameObject.Find("CamRotatePoint").transform.eulerAngles.y, 89.9f, 90.1f);
        ball.velocity = Vector3.zero;
        Run("key W", "frames 5", "release W");
        Assert.InRange(ball.velocity.x, 19f, 21f);
        Run("key Q", "frames 10", "release Q");
        Assert.InRange(GameObject.Find("CamRotatePoint").transform.eulerAngles.y, 86.9f, 87.1f);

        // A jump adds 49 to 50 to the vertical speed; a second Space in the air adds nothing, so
        // gravity lowers it.
        float before = ball.velocity.y;
        Run("key Space", "frames 1", "release Space");
        Assert.InRange(ball.velocity.y - before, 49f, 50f);
        before = ball.velocity.y;
        Run("key Space", "frames 1", "release Space");
        Assert.True(ball.velocity.y < before);
    }

    [Fact]
    public void JoystickDragPushesTheBallAndSpringsBack()
    {
        Load("Level01");
        Transform slider = GameObject.Find("Slider").transform;
        Assert.Equal(new Vector3(1680, 240, 0), slider.position);
        Assert.Equal(slider.position, GameObject.Find("JoystickBase").transform.position);
        Assert.Equal(new Vector3(120, 120, 0), GameObject.Find("Jump").transform.position);

        // A 60-pixel drag to the right moves the slider with the finger and pushes the ball toward
        // +x.
        Run("touch 0 1680 240 Began", "frames 1", "touch 0 1740 240 Moved", "frames 3");
        Assert.Equal(new Vector3(1740, 240, 0), slider.position);
        Assert.True(Ball().velocity.x > 1f);
        // On release the slider springs back and the push stops, so the x speed stays exactly the
        // same over three more frames.
        Run("touch 0 1740 240 Ended", "frames 1");
        Assert.Equal(new Vector3(1680, 240, 0), slider.position);
        float pushed = Ball().velocity.x;
        Run("frames 3");
        Assert.Equal(pushed, Ball().velocity.x);
    }

    [Fact]
    public void ArrowButtonsPushTheBallUntilTheFingerLifts()
    {
        Load("Level01");
        // jOff swaps the joystick for the arrows; Up at (1700, 400) then pushes toward +z, and
        // Left at (1600, 300) pushes toward -x without touching the z speed.
        Run("click Canvas jOff", "frames 1");
        Assert.Null(GameObject.Find("Slider"));
        Run("touch 0 1700 400 Began", "frames 3");
        Assert.True(Ball().velocity.z > 1f);
        Run("touch 0 1700 400 Ended", "frames 1");
        float pushed = Ball().velocity.z;
        Run("touch 0 1600 300 Began", "frames 3", "touch 0 1600 300 Ended", "frames 1");
        Assert.True(Ball().velocity.x < -1f);
        Assert.Equal(pushed, Ball().velocity.z);

        // Finger 0 holds Up while finger 1 taps Left and lifts; z must keep growing, so lifting
        // another finger does not stop the held arrow. The later line repeats this with Right held
        // and Down tapped.
        Run("touch 0 1700 400 Began", "frames 1", "touch 1 1600 300 Began", "frames 1", "touch 1 1600 300 Ended", "frames 1");
        pushed = Ball().velocity.z;
        Run("frames 1");
        Assert.True(Ball().velocity.z > pushed);
        Run("touch 0 1700 400 Ended", "frames 1", "touch 0 1800 300 Began", "frames 1", "touch 1 1700 200 Began", "frames 1", "touch 1 1700 200 Ended", "frames 1");
        pushed = Ball().velocity.x;
        Run("frames 1");
        Assert.True(Ball().velocity.x > pushed);
    }

    [Fact]
    public void JumpButtonMakesTheBallJump()
    {
        Load("Level01");
        float before = Ball().velocity.y;
        Run("touch 0 120 120 Began", "frames 2", "touch 0 120 120 Ended", "frames 1");
        Assert.True(Ball().velocity.y - before > 45f);
    }

    [Fact]
    public void CameraTurnsBySwipeUntilLockedThenByRotateButtons()
    {
        Load("Level01");
        Transform cam = GameObject.Find("CamRotatePoint").transform;
        // A 100-pixel swipe to the right turns the camera 30 degrees.
        string[] swipe = { "touch 0 400 600 Began", "frames 1", "touch 0 500 600 Moved", "frames 1", "touch 0 500 600 Ended", "frames 1" };
        Run(swipe);
        Assert.Equal(30f, cam.eulerAngles.y, 3);

        // cOn locks the camera: it resets to 0, shows RotLeft and CamOff, and swipes stop turning
        // it.
        Run("click Canvas cOn", "frames 1");
        Assert.Equal(0f, cam.eulerAngles.y);
        Assert.NotNull(GameObject.Find("RotLeft"));
        Assert.NotNull(GameObject.Find("CamOff"));
        Run(swipe);
        Assert.Equal(0f, cam.eulerAngles.y);
        Run("click Canvas rotRight");
        Assert.Equal(90f, cam.eulerAngles.y);
        // From 90, two left turns go to 0 and then to -90, which reads as 270; after cOff, the
        // next swipe adds 30 to reach 300.
        Run("click Canvas rotLeft", "click Canvas rotLeft");
        Assert.Equal(270f, cam.eulerAngles.y);

        Run("click Canvas cOff", "frames 1");
        Assert.Null(GameObject.Find("RotRight"));
        Run(swipe);
        Assert.Equal(300f, cam.eulerAngles.y, 3);
    }

    [Fact]
    public void GravityPullsLandingAllowsJumpAndVolumeSwapsGravityUntilTheBallLeavesIt()
    {
        Load("Level01");
        Rigidbody ball = Ball();
        float before = ball.velocity.y;
        Run("frames 1");
        Assert.True(ball.velocity.y < before);

        Run("key Space", "frames 1", "release Space");
        before = ball.velocity.y;
        // Contact with a Gold trigger does not count as ground, so Space adds nothing and the y
        // speed keeps dropping.
        Run("OnTriggerEnter Ball Gold", "key Space", "frames 1", "release Space");
        Assert.True(ball.velocity.y < before);
        before = ball.velocity.y;
        // A collision with Platform does count: the jump adds more than 45, and the controller's
        // child becomes StartPoint, which is Platform's child.
        Run("OnCollisionEnter Ball Platform", "key Space", "frames 1", "release Space");
        Assert.True(ball.velocity.y - before > 45f);
        Assert.Equal("StartPoint", ball.GetComponent<MainCharacterController>().child.name);

        // Inside the volume the y speed falls 0.01 per frame, still so after a Checkpoint trigger,
        // and it falls 0.06 per frame once the ball has left.
        Run("OnTriggerEnter Ball PhysicsVolume", "frames 10");
        before = ball.velocity.y;
        Run("frames 1");
        Assert.Equal(-0.01f, ball.velocity.y - before, 3);
        Run("OnTriggerEnter Ball Checkpoint", "frames 1");
        before = ball.velocity.y;
        Run("frames 1");
        Assert.Equal(-0.01f, ball.velocity.y - before, 3);
        Run("OnTriggerExit Ball PhysicsVolume", "frames 10");
        before = ball.velocity.y;
        Run("frames 1");
        Assert.Equal(-0.06f, ball.velocity.y - before, 3);
    }

    [Fact]
    public void GoldAndDiamondsAreCountedShownAndVanish()
    {
        Load("Level01");
        // The counts require the two Gold contacts to reach different pieces: 20 gold at 10 each,
        // 1 diamond, and one piece of each kind left out of three and two.
        Run("OnTriggerEnter Ball Gold", "OnTriggerEnter Ball Gold", "OnTriggerEnter Ball Diamond", "frames 1");
        Assert.Equal("20", GameObject.Find("GoldText").GetComponent<Text>().text);
        Assert.Equal("1", GameObject.Find("DiamondText").GetComponent<Text>().text);
        Assert.Equal(20, PlayerPrefs.GetInt("TotalGold"));
        Assert.Single(GameObject.all, g => g.name == "Gold");
        Assert.Single(GameObject.all, g => g.name == "Diamond");
    }

    [Fact]
    public void BelowTheDeathlineTheBallRespawnsStillAtTheLastCheckpoint()
    {
        Load("Level01");
        // Find returns the first active Checkpoint, so hiding it makes the second one findable;
        // the first is shown again before the fall.
        GameObject first = GameObject.Find("Checkpoint");
        Run("OnTriggerEnter Ball Checkpoint");
        Assert.Equal("check", Clip());
        first.SetActive(false);
        GameObject second = GameObject.Find("Checkpoint");
        Run("OnTriggerEnter Ball Checkpoint");
        first.SetActive(true);

        Transform ball = GameObject.Find("Ball").transform;
        // Below the deathline the ball is put at the last checkpoint reached, the second one, with
        // zero velocity and the respawn sound.
        ball.position = new Vector3(3, -25, 50);
        Run("frames 1");
        Assert.Equal(second.transform.position, ball.position);
        Assert.Equal(Vector3.zero, Ball().velocity);
        Assert.Equal("respawn", Clip());
    }

    [Fact]
    public void PassingTheSameCheckpointTwicePlaysItsSoundOnce()
    {
        Load("Level01");
        AudioSource audio = GameObject.Find("Audio").GetComponent<AudioSource>();
        GameObject first = GameObject.Find("Checkpoint");
        // Clearing the clip shows whether a second contact with the same checkpoint plays
        // anything; only a different checkpoint does.
        Run("OnTriggerEnter Ball Checkpoint");
        audio.clip = null;
        Run("OnTriggerEnter Ball Checkpoint");
        Assert.Null(audio.clip);
        first.SetActive(false);
        Run("OnTriggerEnter Ball Checkpoint");
        first.SetActive(true);
        Assert.Equal("check", audio.clip.name);
    }

    [Fact]
    public void InstantCheckpointIsBoughtThenMakesTheBallsPlaceItsRespawnPoint()
    {
        // With 1500 gold, one checkpoint costs 1000, leaving 500, and the shop text shows the
        // count 1.
        PlayerPrefs.SetInt("TotalGold", 1500);
        Load("Menulevel");
        Run("click InstantCheckpoint BuyInstantChekpoint", "frames 1");
        Assert.Equal(500, PlayerPrefs.GetInt("TotalGold"));
        Assert.Equal("1", Any("InstantCheckText").GetComponent<Text>().text);

        Load("Level01");
        Assert.NotNull(GameObject.Find("InstantButton"));
        Transform ball = GameObject.Find("Ball").transform;
        ball.position = new Vector3(4, 2, 40);
        // Using it plays its clip, spends it, hides the button and text, and makes (4, 2, 40) the
        // respawn point.
        Run("click InstantCheckpoint OnClickCheckpoint");
        Assert.Equal("chekcPoint", Clip());
        Assert.Equal(0, PlayerPrefs.GetInt("amountInstantCheckpoint"));
        Assert.Null(GameObject.Find("InstantButton"));
        Assert.Null(GameObject.Find("InstantCheckText"));
        ball.position = new Vector3(0, -30, 0);
        Run("frames 1");
        Assert.Equal(new Vector3(4, 2, 40), ball.position);
    }

    [Fact]
    public void CheckpointShopRefusesWithoutEnoughGoldOrWithFiveAndEmptyUseChangesNothing()
    {
        // The test expects exactly 1000 gold to be refused, and five owned to refuse a sixth even
        // with 5000 gold.
        PlayerPrefs.SetInt("TotalGold", 1000);
        Load("Menulevel");
        Run("click InstantCheckpoint BuyInstantChekpoint");
        Assert.Equal(1000, PlayerPrefs.GetInt("TotalGold"));
        Assert.Equal(0, PlayerPrefs.GetInt("amountInstantCheckpoint"));
        PlayerPrefs.SetInt("TotalGold", 5000);
        PlayerPrefs.SetInt("amountInstantCheckpoint", 5);
        Run("click InstantCheckpoint BuyInstantChekpoint");
        Assert.Equal(5000, PlayerPrefs.GetInt("TotalGold"));
        Assert.Equal(5, PlayerPrefs.GetInt("amountInstantCheckpoint"));

        // With none owned, the click changes nothing and the fall respawns at StartPoint's (0, 1,
        // 0).
        PlayerPrefs.SetInt("amountInstantCheckpoint", 0);
        Load("Level01");
        Transform ball = GameObject.Find("Ball").transform;
        ball.position = new Vector3(4, 2, 40);
        Run("click InstantCheckpoint OnClickCheckpoint");
        Assert.Equal(0, PlayerPrefs.GetInt("amountInstantCheckpoint"));
        ball.position = new Vector3(0, -30, 0);
        Run("frames 1");
        Assert.Equal(new Vector3(0, 1, 0), ball.position);
    }

    [Fact]
    public void FinishStopsTheBallShowsTheStarsUnlocksAndLeadsToTheNextLevel()
    {
        PlayerPrefs.SetInt("TotalDiamond", 2);
        PlayerPrefs.SetInt("TotalScore", 100);
        Load("Level01");
        Assert.Null(GameObject.Find("StarPlate"));
        Assert.NotNull(GameObject.Find("Controls"));
        Assert.Equal(0, PlayerPrefs.GetInt("sLevel1"));
        // One gold and one diamond, then the finish: a score of 520 added to 100 gives 620,
        // diamonds go from 2 to 3, one star shows plateTextures[0], and level 2 gets 7 (the value
        // the menu test stores for level 9) plus one star.
        Run("OnTriggerEnter Ball Gold", "OnTriggerEnter Ball Diamond", "OnTriggerEnter Ball Finish1", "frames 1");
        Assert.Equal("plateTextures[0]", Texture("StarPlate"));
        Assert.Equal("Total Score: 520", GameObject.Find("StarScore").GetComponent<Text>().text);
        Assert.NotNull(GameObject.Find("StarNext"));
        Assert.Null(GameObject.Find("Controls"));
        Assert.Equal(1, PlayerPrefs.GetInt("sLevel1"));
        Assert.Equal(7, PlayerPrefs.GetInt("Level2"));
        Assert.Equal(1, PlayerPrefs.GetInt("sLevel2"));
        Assert.Equal(3, PlayerPrefs.GetInt("TotalDiamond"));
        Assert.Equal(620, PlayerPrefs.GetInt("TotalScore"));

        // After the finish, holding W no longer changes the ball's speed, and Next loads Level02
        // with the time scale back at 1.
        float speed = Ball().velocity.z;
        Run("key W", "frames 3", "release W");
        Assert.Equal(speed, Ball().velocity.z);
        Run("click Canvas PauseButton", "click Canvas NextButton", "frames 1");
        Assert.Equal("Level02", SceneManager.GetActiveScene().name);
        Assert.Equal(1f, Time.timeScale);
        Assert.NotNull(GameObject.Find("Finish2"));
    }

    [Theory]
    [InlineData(999, 1)]
    [InlineData(1000, 2)]
    [InlineData(1999, 2)]
    [InlineData(2000, 3)]
    [InlineData(2999, 3)]
    [InlineData(3000, 4)]
    public void ScoreBoundariesGiveOneToFourStars(int gold, int stars)
    {
        Load("Level01");
        GameObject.Find("Ball").GetComponent<MainPlayer3D>().gAmount = gold;
        Run("OnTriggerEnter Ball Finish1", "frames 1");
        // n stars pick plateTextures[n - 1]; for example, 1999 gold gives 2 stars and
        // plateTextures[1], while 2000 gives 3.
        Assert.Equal("plateTextures[" + (stars - 1) + "]", Texture("StarPlate"));
        Assert.Equal(stars, PlayerPrefs.GetInt("sLevel1"));
    }

    [Fact]
    public void AWorseRunKeepsTheBestStars()
    {
        // A lower result must lower neither this level's stars nor the next level's.
        PlayerPrefs.SetInt("sLevel1", 3);
        PlayerPrefs.SetInt("sLevel2", 2);
        Load("Level01");
        Run("OnTriggerEnter Ball Finish1", "frames 1");
        Assert.Equal(3, PlayerPrefs.GetInt("sLevel1"));
        Assert.Equal(2, PlayerPrefs.GetInt("sLevel2"));
    }

    [Fact]
    public void LevelMenuShowsTheStarTextureOfUnlockedLevelsOnly()
    {
        PlayerPrefs.SetInt("sLevel1", 2);
        PlayerPrefs.SetInt("sLevel2", 3);
        PlayerPrefs.SetInt("Level9", 7);
        PlayerPrefs.SetInt("sLevel9", 4);
        Load("Menulevel");
        // Stars 2 and 3 pick indices 1 and 2, and level 9 stars 4 picks index 3; level 3, with
        // nothing stored, shows no texture.
        Assert.Equal("textLevel1[1]", Texture("Level1"));
        Assert.Equal("textLevel2[2]", Texture("Level2"));
        Assert.Equal("textLevel9[3]", Texture("Level  9"));
        Assert.Null(Texture("Level3"));
    }

    [Fact]
    public void MenuAndReplayButtonsLoadTheirScenes()
    {
        Load("Level01");
        GameObject ball = GameObject.Find("Ball");
        // Replay rebuilds the level, so Ball is a new object; both replay and the menu icon
        // restore a time scale of 1.
        Run("click Canvas PauseButton", "click Canvas replayButton", "frames 1");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("Level01", SceneManager.GetActiveScene().name);
        Assert.NotSame(ball, GameObject.Find("Ball"));
        Run("click Canvas PauseButton", "click Canvas MenuIcon", "frames 1");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("Menulevel", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void PauseSoundAndControlSwitchButtonsWork()
    {
        Load("Level01");
        Transform ball = GameObject.Find("Ball").transform;
        Vector3 place = ball.position;
        // While paused, the held W does not move the ball; after Play it does, and the Play button
        // is hidden again.
        Run("click Canvas PauseButton", "key W", "frames 5");
        Assert.Equal(place, ball.position);
        Assert.NotNull(GameObject.Find("Play"));
        Run("click Canvas PlayButton", "frames 5", "release W");
        Assert.True(ball.position.z > place.z);
        Assert.Null(GameObject.Find("Play"));

        Run("click Canvas VolumeOff");
        Assert.False(GameObject.Find("Song").GetComponent<AudioSource>().isPlaying);
        Run("click Canvas VolumeOn");
        Assert.True(GameObject.Find("Song").GetComponent<AudioSource>().isPlaying);

        // jOff shows the arrows and plays buttonPassive; jOn brings the joystick back, hides JoyOn
        // and plays buttonActive.
        Run("click Canvas jOff", "frames 1");
        Assert.Null(GameObject.Find("Slider"));
        Assert.NotNull(GameObject.Find("Up"));
        Assert.Equal("buttonPassive", Clip());
        Run("click Canvas jOn", "frames 1");
        Assert.NotNull(GameObject.Find("Slider"));
        Assert.Null(GameObject.Find("JoyOn"));
        Assert.Equal("buttonActive", Clip());
    }

    [Fact]
    public void VendingMachineTradesDiamondsForGold()
    {
        PlayerPrefs.SetInt("TotalDiamond", 3);
        Load("Menulevel");
        Assert.Null(GameObject.Find("Trade"));
        // TradeCall shows the panel; an input of 2 diamonds reads as 2000 gold, and the empty
        // input left by the trailing space reads as 0.
        Run("click VendingMachine TradeCall", "type DiamondInput 2", "frames 1");
        Assert.Equal("2000", GameObject.Find("GoldValue").GetComponent<Text>().text);
        Run("type DiamondInput ", "frames 1");
        Assert.Equal("0", GameObject.Find("GoldValue").GetComponent<Text>().text);
        // Trading turns 2 diamonds into 2000 gold and resets the input to "0"; CloseBut hides the
        // panel.
        Run("type DiamondInput 2", "frames 1", "click VendingMachine TradeBut");
        Assert.Equal(2000, PlayerPrefs.GetInt("TotalGold"));
        Assert.Equal(1, PlayerPrefs.GetInt("TotalDiamond"));
        Assert.Equal("0", GameObject.Find("DiamondInput").GetComponent<InputField>().text);
        Run("click VendingMachine CloseBut");
        Assert.Null(GameObject.Find("Trade"));
    }

    [Theory]
    [InlineData("4")]
    [InlineData("-1")]
    public void VendingMachineRefusesMoreThanOwnedAndNegative(string diamonds)
    {
        PlayerPrefs.SetInt("TotalDiamond", 3);
        Load("Menulevel");
        Run("click VendingMachine TradeCall", "type DiamondInput " + diamonds, "frames 1", "click VendingMachine TradeBut");
        Assert.Equal(0, PlayerPrefs.GetInt("TotalGold"));
        Assert.Equal(3, PlayerPrefs.GetInt("TotalDiamond"));
    }

    [Fact]
    public void AirFlyLiftsSideObjectChangesGravityAndFallenTriggerDropsTheBalls()
    {
        Load("Level01");
        Transform airFly = GameObject.Find("AirFly").transform;
        float turned = airFly.eulerAngles.y;
        Run("frames 1");
        // AirFly turns 2.4 degrees per frame, and staying in it adds 8 to the y speed.
        Assert.Equal(turned + 2.4f, airFly.eulerAngles.y, 3);
        float before = Ball().velocity.y;
        Run("OnTriggerStay Ball AirFly");
        Assert.Equal(before + 8f, Ball().velocity.y, 3);

        Run("OnTriggerEnter Ball SideObject");
        Assert.Equal(-50f, GameObject.Find("Ball").GetComponent<MainCharacterController>().Parameters.gravityVector.y);

        Assert.All(GameObject.all.Where(g => g.name == "FallenBall"), g => Assert.True(g.GetComponent<Rigidbody>().isKinematic));
        Run("OnTriggerEnter Ball FallenTrigger");
        Assert.All(GameObject.all.Where(g => g.name == "FallenBall"), g => Assert.False(g.GetComponent<Rigidbody>().isKinematic));

        // With an empty fallenBalls list, the frame and the trigger must print no text containing
        // Exception.
        Run("load Level01", "frames 1");
        GameObject.Find("Ball").GetComponent<FallKinematicScripts>().fallenBalls = new GameObject[0];
        Assert.DoesNotContain("Exception", Output("frames 1", "OnTriggerEnter Ball FallenTrigger"));
    }

    [Fact]
    public void GravityCutTunnelFloatsTheBallAndSendsItOn()
    {
        Load("Level01");
        GameObject ball = GameObject.Find("Ball");
        ControllerParameter3D gravity = ball.GetComponent<MainCharacterController>().Parameters;
        MainPlayer3D player = ball.GetComponent<MainPlayer3D>();
        // GravityCutEnter alone sets the gravity to -300; after GravityCutPre it sets 0, so the
        // order of the two contacts matters.
        Run("OnTriggerEnter Ball GravityCutEnter");
        Assert.Equal(-300f, gravity.gravityVector.y);

        Run("OnTriggerEnter Ball GravityCutPre", "OnTriggerEnter Ball GravityCutEnter");
        Assert.Equal(0f, gravity.gravityVector.y);
        Vector3 before = Ball().velocity;
        Run("OnTriggerStay Ball GravityCutMiddle");
        Assert.Equal(before.y + 5f, Ball().velocity.y, 3);
        Assert.Equal(before.z + 4f, Ball().velocity.z, 3);
        // Entering the end piece sets the grounded speed to -500000; leaving it sets 1000000 and a
        // gravity of -100.
        Run("OnTriggerEnter Ball GravityCutEnd");
        Assert.Equal(-500000f, player.defaultGroundedSpeed);
        Run("OnTriggerExit Ball GravityCutEnd");
        Assert.Equal(1000000f, player.defaultGroundedSpeed);
        Assert.Equal(-100f, gravity.gravityVector.y);
    }

    [Fact]
    public void CastleRisesWhileTheBallStandsOnItsFloor()
    {
        Load("Level01");
        Transform sup = GameObject.Find("Sup").transform, wall = GameObject.Find("Wall5").transform;
        // FlyCast, then standing on Floor, raises the castle 0.07 per frame: Sup ends at 2.7 and
        // Wall5 at -3.3 after ten frames, then leaving stops the rise and makes the parts
        // kinematic.
        Run("OnTriggerEnter Ball FlyCast", "OnCollisionStay Ball Floor", "frames 10");
        Assert.Equal(2.7f, sup.position.y, 3);
        Assert.Equal(-3.3f, wall.position.y, 3);
        Run("OnCollisionExit Ball Floor", "frames 5");
        Assert.Equal(2.7f, sup.position.y, 3);
        Assert.True(sup.GetComponent<Rigidbody>().isKinematic);
    }

    [Fact]
    public void PlatformsSwingBackAndForthAndObstaclesRoll()
    {
        Load("Level01");
        Transform swing = GameObject.Find("SwingPlatform").transform, roll = GameObject.Find("RollingObstacle").transform;
        float rolled = roll.eulerAngles.z, low = 0f, high = 0f;
        for (int i = 0; i < 300; i++)
        {
            Run("frames 1");
            // Angles above 180 are read as negative, so 315 counts as -45 and both sides of the
            // swing fall in one signed range.
            float z = swing.eulerAngles.z > 180f ? swing.eulerAngles.z - 360f : swing.eulerAngles.z;
            low = Math.Min(low, z);
            high = Math.Max(high, z);
        }
        Assert.InRange(high, 45f, 47f);
        Assert.InRange(low, -45f, -40f);
        Assert.Equal(rolled + 60f, roll.eulerAngles.z, 2);

        // Once the swing is between 45 and 50 degrees, a pause followed by ten frames of play must
        // find it between 30 and 45.
        for (int i = 0; i < 200 && (swing.eulerAngles.z < 45f || swing.eulerAngles.z > 50f); i++) Run("frames 1");
        Assert.InRange(swing.eulerAngles.z, 45f, 50f);
        Run("click Canvas PauseButton", "frames 1", "click Canvas PlayButton", "frames 10");
        Assert.InRange(swing.eulerAngles.z, 30f, 45f);
    }

    [Fact]
    public void DraggingTheControlButtonWithTheMouseMovesItAndLettingGoPutsItBack()
    {
        Load("Level01");
        Transform button = GameObject.Find("Control Button").transform;
        // With the button held, the pointer moves by (10, 5) and the control is expected at (330,
        // 815); moving back to (300, 800) returns it there, and releasing leaves it in place.
        Run("mouse 300 800", "frames 1", "mouse down", "mouse 310 805", "frames 1");
        Assert.Equal(new Vector3(330, 815, 0), button.position);
        Run("mouse 300 800", "frames 1");
        Assert.Equal(new Vector3(300, 800, 0), button.position);
        Run("mouse up", "frames 1");
        Assert.Equal(new Vector3(300, 800, 0), button.position);
    }

    [Fact]
    public void OpeningALevelRequestsTheGamesBannerAtTheTop()
    {
        // Opening a level prints the ads library's banner request with the game's ad unit id and
        // the top position.
        Assert.Contains("banner request for ad unit YOUR_BANNER_AD_UNIT_ID at Top", Output("load Level01", "frames 2"));
    }
}
