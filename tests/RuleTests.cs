/*
 * Checks the manager's rules beneath the jobs by calling its methods or writing its fields, then
 * running a frame or two of Host. Fields such as lastC, score, game, rot, time and timeS are set
 * beforehand to force a branch. The results are read back from those fields, from the panels or
 * from the tagged cars.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Random = UnityEngine.Random;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests
{
    [Fact]
    public void ThePanelsDrawEachDigitAndTheBestPanelWidens()
    {
        manager game = Game.Start();
        foreach (int number in new[] { 0, 345, 12345 })
        {
            game.BestScore(number);
            game.ScoreShow(number);
            Assert.Equal(number.ToString(), Host.Panel("BestScoreBag"));
            Assert.Equal(number.ToString(), Host.Panel("ScoreBag"));
        }
        // The best panel's x scale, checked after the five-digit 12345 is drawn, comes out at 6.8
        // plus 1.8.
        Assert.Equal(6.8f + 1.8f, GameObject.Find("BestScoreBag").transform.localScale.x, 0.001f);
    }

    [Fact]
    public void CarSpawnNeverRepeatsAPointAndFallsBackFrom10To12On1To3()
    {
        manager game = Game.Round();
        var points = new Vector3[13];
        for (int point = 1; point <= 12; point++)
        {
            // lastC 0 matches none of points 1 to 12, so this first pass records where each point
            // puts its car.
            game.lastC = 0;
            points[point] = Game.Spawn(game, point).transform.position;
        }
        for (int point = 1; point <= 12; point++)
        {
            // With lastC set to the rolled point, CarSpawn picks another one. For points 10, 11
            // and 12 it falls back to 1, 2 and 3; for example, point 10 gives lastC 1 and car 1's
            // recorded position.
            game.lastC = point;
            int spawned = game.num;
            Vector3 position = Game.Spawn(game, point).transform.position;
            Assert.Equal(spawned + 1, game.num);
            Assert.NotEqual(point, game.lastC);
            if (point >= 10)
            {
                Assert.Equal(point - 9, game.lastC);
                Assert.Equal(points[point - 9], position);
            }
        }
    }

    [Fact]
    public void OnlyAbove10OrInTheIntrosPoliceStageComesThePoliceCar()
    {
        manager game = Game.Round();
        // Instantiates 60 spawners one at a time, reads the single car or police car each one
        // makes, destroys it, and returns the distinct tags.
        string[] Tags()
        {
            return Enumerable.Range(0, 60).Select(_ =>
            {
                Object.Instantiate(game.CarSpawner, new Vector3(0f, 0.1f, 30f), Quaternion.identity);
                Host.Wait(1);
                GameObject car = GameObject.FindGameObjectsWithTag("Car").Concat(GameObject.FindGameObjectsWithTag("Police")).Single();
                Object.Destroy(car);
                Host.Wait(1);
                return car.tag;
            }).Distinct().ToArray();
        }
        // A score of 10 yields only Car, and 11 yields Police among the tags. In the intro, game 3
        // with rot 1 yields only Police.
        game.score = 10;
        Assert.Equal(new[] { "Car" }, Tags());
        game.score = 11;
        Assert.Contains("Police", Tags());
        game.game = 3;
        game.score = 5;
        game.rot = 1;
        Assert.Equal(new[] { "Police" }, Tags());
    }

    [Fact]
    public void TheSpawnGapShrinksOnlyBetweenScores11And64()
    {
        manager game = Game.Start();
        Host.Tap("Play");
        game.score = 30;
        // Pushing time past timeS forces one spawn step. At score 30 this sets timeSs to 38, with
        // timeS between 38 and 44, and at 65 timeSs stays at 38.
        game.time = game.timeS + 1;
        Host.Wait(1);
        Assert.Equal(38, game.timeSs);
        Assert.InRange(game.timeS, 38, 44);

        game.score = 65;
        game.time = game.timeS + 1;
        Host.Wait(1);
        Assert.Equal(38, game.timeSs);
    }

    [Fact]
    public void ATapOnEmptyRoadResumesOnlyWhileCarsAreOut()
    {
        manager game = Game.Round();
        Host.Tap("Pause");
        // With no cars out, a tap on empty road leaves pause at 1. Once one car is out, the same
        // tap resumes play.
        Host.Tap(Game.EmptyRoad);
        Assert.Equal(1, game.pause);

        Game.Spawn(game, 5);
        Host.Tap(Game.EmptyRoad);
        Assert.Equal(0, game.pause);
    }

    [Fact]
    public void HomeFromGameOverHidesPlayAgain()
    {
        manager game = Game.Start();
        Host.Tap("Play");
        Game.Until(() => game.game == 2, 2000);

        // Home from game over returns to the menu, hides PlayAgain and clears the cars.
        Assert.True(Host.Tap("Home"));

        Assert.Equal(0, game.game);
        Assert.True(game.Play.activeSelf);
        Assert.False(game.PlayAgain.activeSelf);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Car"));
    }

    [Fact]
    public void ACrashInTheIntroRestartsIt()
    {
        manager game = Game.Start(tutorial: 0);
        Host.Tap("Play");
        // Slides that pause play are dismissed by tapping empty road until the intro's cars crash,
        // which sets score to -1.
        for (int frame = 0; frame < 1000 && game.score != -1; frame++)
        {
            if (game.pause == 1)
            {
                Host.Tap(Game.EmptyRoad);
            }
            Host.Wait(1);
        }

        // After the crash game stays at 3. One frame later the cars are gone and score is back to
        // 0, and two frames after that a car is out again.
        Assert.Equal(-1, game.score);
        Assert.Equal(3, game.game);
        Host.Wait(1);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Car"));
        Assert.Equal(0, game.score);
        Host.Wait(2);
        Assert.Single(GameObject.FindGameObjectsWithTag("Car"));
    }
}
