/*
 * Plays each user-facing job through the scene by running Host frames and taps, then checks what
 * the manager, its panels and PlayerPrefs show. Every test begins from Game.Start or Game.Round.
 * Both wipe prefs and seed Random with 1 before the scene is built, so the frames at which traffic
 * spawns and crashes repeat between runs. Tests that need a particular car use Game.Round to hold
 * the manager's own spawning back, then place the car with Game.Spawn. Tests that need a crash let
 * the seeded traffic run until game reaches 2.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One short test a job of ../shared/JOBS.md, played through the example's scene.</summary>
public class JobTests
{
    [Fact]
    public void PlayFromTheMenuStartsARound()
    {
        // A best of 7 gives the menu's best panel a value that differs from Start's default of 0.
        manager game = Game.Start(best: 7);
        Assert.True(game.Play.activeSelf && game.Best.activeSelf);
        Assert.Equal("7", Host.Panel("BestScoreBag"));

        Assert.True(Host.Tap("Play"));

        // game goes from 0 on the menu to 1 for a round, as the Home tests assert later.
        Assert.Equal(1, game.game);
        Assert.False(game.Play.activeSelf || game.SoundOn.activeSelf || game.SoundOff.activeSelf || game.Social.activeSelf);
        Assert.True(game.Pause.activeSelf);
        Assert.Equal("0", Host.Panel("ScoreBag"));
    }

    [Fact]
    public void TrafficComesFromSpawnersThatNameTheirCar()
    {
        manager game = Game.Start();
        Host.Tap("Play");
        // Spawning runs on the manager's own timer here, so up to 400 frames are allowed for num
        // to count three spawned cars.
        Game.Until(() => game.num == 3, 400);

        GameObject[] cars = GameObject.FindGameObjectsWithTag("Car");
        // Cars are named car0, car1 and so on in spawn order, and the pause test relies on this
        // when it looks up car0.
        Assert.Equal(new[] { "car0", "car1", "car2" }, cars.Select(c => c.name).OrderBy(n => n));
        Assert.All(cars, c => Assert.NotNull(c.GetComponent<CarS>()));
        // No object with a CarSpawner component is left, so each spawner is gone once it has put
        // out its car.
        Assert.DoesNotContain(Engine.objects, o => o.GetComponent<CarSpawner>() != null);
    }

    [Fact]
    public void AnInnerLaneCarTurnsAndIsRemovedAtTheExit()
    {
        manager game = Game.Round();
        // Game.Spawn seeds Random so that CarSpawn's roll falls in point 3's range.
        GameObject car = Game.Spawn(game, 3);
        CarS driver = car.GetComponent<CarS>();
        // rot starts at 1 for this car. The waits below need it to pass 5 and then reach 0, by
        // which time the car has no parent and faces 135 degrees.
        Assert.Equal(1, driver.rot);

        Game.Until(() => driver.rot == 5, 200);
        Game.Until(() => driver.rot == 0, 200);
        Assert.Null(car.transform.parent);
        Assert.Equal(135f, car.transform.eulerAngles.y, 0.01f);

        // Up to 400 more frames are allowed for the car to leave the road and be destroyed.
        Game.Until(() => !Game.Up(car.name), 400);
    }

    [Fact]
    public void TappingACarBrakesItAndTappingAgainLetsItGo()
    {
        manager game = Game.Round();
        CarS car = Game.Spawn(game, 4).GetComponent<CarS>();
        // own is the car's cruising speed, which the second tap must restore.
        float own = car.speed;

        Host.Tap(car.name);
        // Sixty frames let the car brake to a stop before its position is sampled. The next ten
        // frames show it stays put at speed 0.
        Host.Wait(60);
        Vector3 stopped = car.transform.position;
        Host.Wait(10);
        Assert.Equal(0f, car.speed);
        Assert.Equal(stopped, car.transform.position);

        Host.Tap(car.name);
        // 110 frames give the released car time to get back up to own.
        Host.Wait(110);
        Assert.Equal(own, car.speed);

        // A score above 10 widens Game.Spawn's model range to 75, and asking for a model of 70 or
        // more makes the spawner put out the police car.
        game.score = 11;
        CarS police = Game.Spawn(game, 8, model => model >= 70).GetComponent<CarS>();
        Assert.Equal("Police", police.gameObject.tag);
        own = police.speed;
        Host.Tap(police.name);
        Host.Wait(10);
        // A tap leaves a police car's speed unchanged.
        Assert.Equal(own, police.speed);
    }

    [Fact]
    public void EachCarThatCrossesScores()
    {
        manager game = Game.Round();
        // Cars from two different points each add one to score once they have crossed.
        Game.Spawn(game, 1);
        Game.Spawn(game, 7);

        Game.Until(() => game.score == 2, 300);
        // One more frame runs before ScoreBag is read, so the check does not depend on the panel
        // updating in the same frame that score changes.
        Host.Wait(1);
        Assert.Equal("2", Host.Panel("ScoreBag"));
    }

    [Fact]
    public void ACrashEndsTheRoundAndSavesANewBest()
    {
        manager game = Game.Start();
        Host.Tap("Play");
        // The seeded traffic runs unheld until a crash sets game to 2, and 2000 frames cover the
        // wait.
        Game.Until(() => game.game == 2, 2000);
        Host.Wait(1);

        // physics 1 marks a car that took part in the crash. Exactly two do, and each is moving
        // under its rigidbody and shows its hit particles.
        CarS[] crashed = GameObject.FindGameObjectsWithTag("Car").Select(c => c.GetComponent<CarS>()).Where(c => c.physics == 1).ToArray();
        Assert.Equal(2, crashed.Length);
        Assert.All(crashed, c => Assert.True(c.rb.velocity.magnitude > 0f && c.ParticleHit.activeSelf));
        Assert.True(game.PlayAgain.activeSelf && game.Best.activeSelf && !game.Pause.activeSelf);
        Assert.True(game.score > 0);
        // With a saved best of 0, any positive score is a new best, so it is stored in prefs and
        // drawn.
        Assert.Equal(game.score, PlayerPrefs.GetInt("Best"));
        Assert.Equal(game.score.ToString(), Host.Panel("BestScoreBag"));
        Assert.True(game.ShareBS.activeSelf);
        Assert.False(game.RateUs.activeSelf);
    }

    [Fact]
    public void PlayAgainClearsTheCarsAndHidesShareBS()
    {
        manager game = Game.Start();
        Host.Tap("Play");
        Game.Until(() => game.game == 2 && game.ShareBS.activeSelf, 2000);

        // A single tap, with no frame run, resets game and score, destroys every car and hides
        // ShareBS.
        Assert.True(Host.Tap("Play again"));

        Assert.Equal(1, game.game);
        Assert.Equal(0, game.score);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Car"));
        Assert.False(game.ShareBS.activeSelf);
    }

    [Fact]
    public void PauseFreezesPlayAndTheSecondTapCountsDown()
    {
        manager game = Game.Start();
        Host.Tap("Play");
        // Waiting for num to reach 1 makes sure car0 exists before it is looked up.
        Game.Until(() => game.num == 1, 100);
        GameObject car = GameObject.Find("car0");

        // The first Pause tap freezes play: across 100 frames car0 keeps its position and the
        // manager's time does not advance.
        Host.Tap("Pause");
        Vector3 frozen = car.transform.position;
        int time = game.time;
        Host.Wait(100);
        Assert.Equal(1, game.pause);
        Assert.True(game.Home.activeSelf && game.Best.activeSelf);
        Assert.Equal(frozen, car.transform.position);
        Assert.Equal(time, game.time);

        // The second tap sets pause to 2 and shows the No3 countdown. pause holds at 2 through 149
        // frames, drops to 0 on the 150th, and the car moves one frame later.
        Host.Tap("Pause");
        Assert.Equal(2, game.pause);
        Assert.True(Game.Up("No3(Clone)"));
        Host.Wait(149);
        Assert.Equal(2, game.pause);
        Host.Wait(1);
        Assert.Equal(0, game.pause);
        Host.Wait(1);
        Assert.NotEqual(frozen, car.transform.position);
    }

    [Fact]
    public void HomeFromPauseGoesToTheMenuAndSavesTheScore()
    {
        // A saved best of 0 means the single crossing car below makes a new best of 1 when Home is
        // tapped.
        manager game = Game.Round(best: 0);
        Game.Spawn(game, 2);
        Game.Until(() => game.score == 1, 300);
        // Pausing first brings up the Home button, which is then tapped.
        Host.Tap("Pause");

        Assert.True(Host.Tap("Home"));

        Assert.Equal(0, game.game);
        Assert.True(game.Play.activeSelf && !game.Pause.activeSelf);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Car"));
        Assert.Equal(1, PlayerPrefs.GetInt("Best"));
        Assert.Equal("1", Host.Panel("BestScoreBag"));
    }

    [Fact]
    public void TheSoundButtonsMuteAndUnmute()
    {
        Game.Start();
        AudioSource music = GameObject.Find("Music").GetComponent<AudioSource>();

        // Tapping On swaps it for Off, saves Sound as 1 and mutes the Music source. Off reverses
        // all three.
        Assert.True(Host.Tap("On"));
        Assert.True(Game.Up("Off") && !Game.Up("On"));
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
        Assert.True(music.mute);

        Assert.True(Host.Tap("Off"));
        Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
        Assert.False(music.mute);
    }

    [Fact]
    public void ASocialPageShowsItsMessageOnce()
    {
        Game.Start(best: 6);
        // Tapping IG saves Info as 1. IGPage is still up 151 frames later and is gone one frame
        // after that.
        Assert.True(Host.Tap("IG"));
        Assert.Equal(1, PlayerPrefs.GetInt("Info"));
        Host.Wait(151);
        Assert.True(Game.Up("IGPage(Clone)"));
        Host.Wait(1);
        Assert.False(Game.Up("IGPage(Clone)"));

        // A scene rebuilt with Info already saved as 1 shows neither social button, so the message
        // appears only once.
        Host.Build();
        Host.Wait(1);
        Assert.False(Game.Up("IG") || Game.Up("FB"));
    }

    [Fact]
    public void ShareBSBringsUpTheShareMessageUntilPlayAgain()
    {
        manager game = Game.Start();
        Host.Tap("Play");
        Game.Until(() => game.game == 2 && game.ShareBS.activeSelf, 2000);

        Assert.True(Host.Tap("ShareBS"));

        // The tap hides ShareBS and shows ShareBSSpawn, which Play again removes.
        Assert.False(game.ShareBS.activeSelf);
        Assert.True(Game.Up("ShareBSSpawn(Clone)"));
        Host.Tap("Play again");
        Assert.False(Game.Up("ShareBSSpawn(Clone)"));
    }

    [Fact]
    public void RateUsShowsAboveABestOf12UntilUsed()
    {
        // The saved best of 13 is above 12, and the wait below requires RateUs to be shown at game
        // over.
        manager game = Game.Start(best: 13);
        Host.Tap("Play");
        Game.Until(() => game.game == 2 && game.RateUs.activeSelf, 2000);

        // Console output is captured around the tap so that the OpenURL line written during it can
        // be checked. Standard output is restored afterwards so that later output still reaches
        // the console.
        var output = new System.IO.StringWriter();
        System.Console.SetOut(output);
        Assert.True(Host.Tap("RateUs"));
        System.Console.SetOut(new System.IO.StreamWriter(System.Console.OpenStandardOutput()) { AutoFlush = true });

        Assert.StartsWith("OpenURL market://details?id=", output.ToString());
        Assert.Equal(1, PlayerPrefs.GetInt("Rate"));
        Host.Wait(1);
        // One frame after the tap saves Rate as 1, RateUs is hidden.
        Assert.False(game.RateUs.activeSelf);
    }

    [Fact]
    public void TheIntroRunsOnTheFirstPlayAndEndsInARound()
    {
        // Tutorial 0 makes Play start the intro, which is game 3.
        manager game = Game.Start(tutorial: 0);
        Host.Tap("Play");
        Assert.Equal(3, game.game);
        var slides = new System.Collections.Generic.HashSet<string>();
        GameObject braked = null;
        int release = -1;
        for (int frame = 0; frame < 2000 && game.game == 3; frame++)
        {
            // Using slides.Add as a filter handles each slide only on the first frame it appears.
            foreach (string slide in new[] { "FSlide(Clone)", "SSlide(Clone)", "TSlide(Clone)", "FoSlide(Clone)" }.Where(Game.Up).Where(slides.Add))
            {
                // Each slide except FoSlide pauses play.
                if (slide != "FoSlide(Clone)")
                {
                    Assert.Equal(1, game.pause);
                    // A tap on a car brakes it and resumes play; it is let go again once the others are by.
                    braked = GameObject.FindGameObjectsWithTag("Car").OrderBy(c => c.transform.position.x).First();
                    Host.Tap(braked.name);
                    Assert.Equal(0, game.pause);
                    // The braked car is tapped again 130 frames later to let it go.
                    release = frame + 130;
                }
            }
            if (frame == release)
            {
                Host.Tap(braked.name);
            }
            Host.Wait(1);
        }

        // The intro ends in a normal round with all four slides seen and Tutorial saved as 1.
        Assert.Equal(4, slides.Count);
        Assert.Equal(1, game.game);
        Assert.Equal(1, PlayerPrefs.GetInt("Tutorial"));
        Assert.True(game.Pause.activeSelf);
    }

    [Fact]
    public void TheLightBlinksAndHoldsWhilePaused()
    {
        Game.Round();
        GameObject light = GameObject.Find("Light").GetComponent<Lights>().lights;
        // Past half a second the light is off, and 50 frames later it is on.
        Game.Until(() => Time.time > 0.5f, 50);
        Assert.False(light.activeSelf);
        Host.Wait(50);
        Assert.True(light.activeSelf);

        Host.Tap("Pause");
        // While paused, the light holds its state through 50 frames.
        Host.Wait(50);
        Assert.True(light.activeSelf);
    }
}
