// The game played through the host, one test a feature, then the rules each rests on.
using System.Linq;
using Xunit;

/// <summary>
/// Each test gets a fresh instance, and so its own temporary prefs file from Play, which Dispose
/// deletes. Play turns off parallel runs because Capture swaps the process-wide Console.Out and
/// every test drives the same host.
/// </summary>
public class GameTests : Play
{
    // A saved level keeps a later launch on the main screen.
    [Theory]
    [InlineData("", "Tutorial")]
    [InlineData("level=1", "Main")]
    public void BootStartsTheControllerAndSendsANewPlayerToTheTutorial(string saved, string scene)
    {
        // Boot's return value is everything the host printed while starting, and the last assert
        // reads it for the tutorial's scene load.
        string output = Boot(saved);

        Assert.Equal(scene, Scene);
        Assert.Contains("GameController (playing)", Seen("GameController"));
        // Booting alone leaves the controller's level at -1; only the menu's level buttons set it.
        Assert.Equal(-1, UnityEngine.GameObject.Find("GameController").GetComponent<GameControllerScript>().level);
        Assert.Equal(scene == "Tutorial", output.Contains("Loaded scene 2"));
    }

    [Theory]
    [InlineData("call MainMenu StartButtonPressed", "Menu")]
    [InlineData("click StartButton", "Menu")]
    [InlineData("call MainMenu AboutButtonPressed", "Tutorial")]
    public void MainMenuOpensTheMenuOrTheTutorial(string command, string scene)
    {
        // With a saved level the boot lands on Main, the only scene where the MainMenu object
        // exists.
        Boot("level=1");

        Run(command);

        Assert.Equal(scene, Scene);
        Assert.NotNull(Seen("GameController"));
    }

    [Fact]
    public void TutorialPagesWrapAndItsButtonsOpenTheMenu()
    {
        Boot();

        // The tutorial has three pages, and each call shows only the next one: Page1, then Page2,
        // Page3, back to Page1 and then Page2 again.
        Run("call Canvas loadNextTutoral");
        Assert.Null(Seen("Canvas/Page1"));
        Assert.NotNull(Seen("Canvas/Page2"));
        Run("call Canvas loadNextTutoral", "call Canvas loadNextTutoral");
        Assert.NotNull(Seen("Canvas/Page1"));
        Assert.Null(Seen("Canvas/Page3"));
        Run("call Canvas loadNextTutoral");
        Assert.NotNull(Seen("Canvas/Page2"));

        Run("call Canvas goHome");
        Assert.Equal("Menu", Scene);
        // The ChangeScene check boots again so that it starts from the Tutorial scene and not from
        // the Menu the previous step left.
        Boot();
        Run("call ChangeScene FooBar 0");
        Assert.Equal("Menu", Scene);
    }

    // The second click turns the cell back.
    [Fact]
    public void ToggleGridShowsAndHidesTheCellsCube()
    {
        Boot();

        // An empty save boots into the Tutorial scene. Clicking Grid/5 lights Cell12 and gives
        // Cube12 full scale, while the neighbouring Cell11 stays black.
        Run("click Grid/5");
        Assert.Contains("RGBA(1, 1, 1, 1)", Seen("Grid/Cell12"));
        Assert.Contains("scale=(1.00, 1.00, 1.00)", Seen("Cube12"));
        Assert.Contains("RGBA(0, 0, 0, 1)", Seen("Grid/Cell11"));

        Run("click Grid/5");
        Assert.Contains("RGBA(0, 0, 0, 1)", Seen("Grid/Cell12"));
        Assert.Contains("scale=(0.00, 0.00, 0.00)", Seen("Cube12"));
    }

    // The buttons stop at the last level; names have three digits.
    [Fact]
    public void LevelMenuShowsUnlockedLevelsWithNamesAndStarsAndLoadsOne()
    {
        // Buttons are listed in reverse: child 0 is the third level and shows "003", and child 2
        // is the first level and shows "001". So score_0=3 gives child 2 three stars, and
        // score_1=1 gives child 1 one star.
        Boot("level=7 score_0=3 score_1=1");
        Run("call MainMenu StartButtonPressed");

        Assert.Equal(3, Count("Canvas/MenuPanel", "MenuLevelButton(Clone)"));
        Assert.Equal(new[] { "0", "0", "3" }, new[] { 0, 1, 2 }.Select(d => Sprite("Canvas/MenuPanel/0/LevelName/" + d)));
        Assert.Equal(new[] { "0", "0", "1" }, new[] { 0, 1, 2 }.Select(d => Sprite("Canvas/MenuPanel/2/LevelName/" + d)));
        string[] noStars = { "Star2" }, oneStar = { "Star1", "Star3" }, threeStars = { "Star1", "Star3", "Trophy1", "Trophy2" };
        Assert.Equal(noStars, Shown("Canvas/MenuPanel/0"));
        Assert.Equal(oneStar, Shown("Canvas/MenuPanel/1"));
        Assert.Equal(threeStars, Shown("Canvas/MenuPanel/2"));

        Run("call Canvas/MenuPanel/1 clicked");
        Assert.Equal("Level_0", Scene);
        Assert.Equal(6, Count("Target(Clone)", "TargetCube(Clone)"));
    }

    /// <summary>
    /// Returns the word after "sprite=" in the object's show line. The object must be shown,
    /// because Seen returns null otherwise.
    /// </summary>
    static string Sprite(string path)
    {
        return Seen(path).Split("sprite=")[1].Split(' ')[0];
    }

    /// <summary>
    /// Keeps the five star and trophy names in their fixed order, so callers can compare against
    /// ordered arrays.
    /// </summary>
    static string[] Shown(string button)
    {
        return new[] { "Star1", "Star2", "Star3", "Trophy1", "Trophy2" }.Where(s => Seen(button + "/" + s) != null).ToArray();
    }

    [Fact]
    public void LevelStartShowsTheTargetFromTheTableAndItsTimerAndDragTurnsIt()
    {
        Enter(0);

        // Only lines naming TargetCube are kept, and each one's material word is cut out. Level
        // 0's target is red, red, green.
        string[] cubes = Run("show Target(Clone)").Split('\n').Where(l => l.Contains("TargetCube")).ToArray();
        Assert.Equal(new[] { "red", "red", "green" }, cubes.Select(l => l.Split("material=")[1].Split(' ')[0]));
        Assert.NotNull(Seen("Canvas/BuildButton"));
        // Before Build only the start timer runs; TimerBuild appears only after
        // BuildButtonPressed.
        Assert.Null(Seen("Canvas/TimerBuild"));
        Run("wait 2");
        Assert.Equal("2", Sprite("Canvas/TimerStart/Second1"));

        // The target starts at tilt 325 and yaw 315. Each horizontal drag unit turns the yaw by
        // -10, so a drag of 3 gives 315 - 30 = 285.
        Run("drag 3 0");
        Assert.Contains("rot=(325.00, 285.00, 0.00)", Seen("Target(Clone)"));
    }

    // The tilt is held within 315..360.
    [Fact]
    public void DragTiltStopsAt315And360()
    {
        Enter(0);

        // Each vertical unit adds 10 to the tilt. From 325, a drag of -3 would give 295, which is
        // held at 315. A drag of 2 then gives 335, and a drag of 5 would give 385, which is held
        // at 360 and printed as 0.00.
        Run("drag 0 -3");
        Assert.Contains("rot=(315.00, 315.00", Seen("Target(Clone)"));
        Run("drag 0 2");
        Assert.Contains("rot=(335.00, 315.00", Seen("Target(Clone)"));
        Run("drag 0 5", "drag 0 1");
        Assert.Contains("rot=(0.00, 315.00", Seen("Target(Clone)"));
    }

    [Theory]
    [InlineData("call Canvas BuildButtonPressed")]
    [InlineData("click Target(Clone)/BuildButton")]
    public void BuildShowsTheModelGridsBuildTimerAndTimesLooked(string command)
    {
        Enter(0);

        Run(command);

        Assert.Null(Seen("Target(Clone)"));
        Assert.NotNull(Seen("Current(Clone)/Guide(Clone)"));
        Assert.Equal(1, Count("Blueprint(Clone)", "Grid(Clone)"));
        // The blueprint holds one main Grid and nine MainPlane clones, one for each cell of a 3×3
        // layer.
        Assert.Equal(9, Count("Blueprint(Clone)", "MainPlane(Clone)"));
        Assert.NotNull(Seen("Canvas/TimerBuild"));
        Assert.NotNull(Seen("Canvas/TimesLooked"));
        Assert.Null(Seen("Canvas/TimerStart"));
        Assert.Null(Seen("Canvas/Menu"));
    }

    // Each layer grid stands apart, with its overlay over it; overlays of missing layers are hidden.
    [Theory]
    [InlineData(0, "GC0")]
    [InlineData(1, "GC0 GC1")]
    [InlineData(2, "GC0 GC1 GC2")]
    public void LayerOverlaysSitOverTheLevelsGrids(int level, string overlays)
    {
        // Level n has n + 1 layers. Each one gets its own overlay GC0..GCn and its own layer grid,
        // Blueprint(Clone)/1 to n+1.
        Enter(level);
        Run("call Canvas BuildButtonPressed");

        Assert.Equal(overlays, string.Join(" ", new[] { "GC0", "GC1", "GC2" }.Where(g => Seen("Canvas/" + g) != null)));
        // Comparing only the text after "pos=" means two grids count as apart only when their
        // printed positions differ.
        string[] grids = Enumerable.Range(1, level + 1).Select(i => Seen("Blueprint(Clone)/" + i).Split("pos=")[1]).ToArray();
        Assert.Equal(level + 1, grids.Distinct().Count());
        Assert.Contains("pos=(196.00, -64.00, 10.00)", Seen("Canvas/GC0"));
    }

    // The colour cycle wraps at numColors.
    [Fact]
    public void EditingCyclesACellsColourAndLayerGridsSwitchTheShownLayer()
    {
        Enter(1);
        // Blueprint(Clone)/0 is the main editing grid, and it starts on the top layer. On level 1
        // that is layer 1, so cell 4 is cube current13 (1 * 9 + 4), and layer grid 2 mirrors it.
        Run("call Canvas BuildButtonPressed", "click Blueprint(Clone)/0/4");
        Assert.Contains("material=red", Seen("Blueprint(Clone)/0/4"));
        Assert.Contains("material=red", Seen("Current(Clone)/current13"));
        Assert.Contains("material=red", Seen("Blueprint(Clone)/2/4"));
        // Clicks cycle red, green, empty and back to red. The empty state removes the cube instead
        // of only recolouring it.
        Run("click Blueprint(Clone)/0/4");
        Assert.Contains("material=green", Seen("Current(Clone)/current13"));
        Run("click Blueprint(Clone)/0/4");
        Assert.Contains("material=empty", Seen("Blueprint(Clone)/0/4"));
        Assert.Null(Seen("Current(Clone)/current13"));
        Run("click Blueprint(Clone)/0/4");
        string guide = Seen("Current(Clone)/Guide(Clone)");

        // Clicking layer grid 1 switches the main grid to layer 0. Layer 1's grid stays red but is
        // marked off, and the guide moves to the new layer.
        Run("click Blueprint(Clone)/1");
        Assert.Contains("material=empty", Seen("Blueprint(Clone)/0/4"));
        Assert.Contains("material=red off", Seen("Blueprint(Clone)/2/4"));
        Assert.Contains("material=empty ", Seen("Blueprint(Clone)/1/4"));
        Assert.NotEqual(guide, Seen("Current(Clone)/Guide(Clone)"));
        Run("click Blueprint(Clone)/0/4");
        // On layer 0 the same cell 4 becomes cube current4.
        Assert.NotNull(Seen("Current(Clone)/current4"));

        // The built model turns like the target: a drag of 2 takes the yaw from 315 to 295.
        Run("drag 2 0");
        Assert.Contains("rot=(325.00, 295.00", Seen("Current(Clone)"));
    }

    // Clear-all keeps the shown layer.
    [Fact]
    public void ClearEmptiesTheShownLayerAndClearAllEveryLayer()
    {
        Enter(1);
        // Build ends on the top layer. It switches to layer 0 for cell 0 and back to layer 1 for
        // cell 9, so the first clear empties only layer 1.
        Build(new[] { 1, 0, 0, 0, 0, 0, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 0 });

        Run("call Canvas clearGridButtonPressed");
        Assert.Null(Seen("Current(Clone)/current9"));
        Assert.NotNull(Seen("Current(Clone)/current0"));
        Run("click Blueprint(Clone)/1", "call Canvas clearAllGridsButtonPressed");
        Assert.Null(Seen("Current(Clone)/current0"));
        Assert.Contains("material=empty", Seen("Blueprint(Clone)/1/0"));

        // Layer 0 is still the one shown after clear-all, so the click lands in layer 0 and
        // recreates current0, not current9.
        Run("click Blueprint(Clone)/0/0");
        Assert.NotNull(Seen("Current(Clone)/current0"));
        Assert.Null(Seen("Current(Clone)/current9"));
    }

    // A build a quarter turn off and one cell wrong stays in Check, the target turned to it.
    [Fact]
    public void CheckShowsTheTargetTurnedBesideAWrongBuildAndBuildAgainCountsALook()
    {
        Enter(0);
        // The cells are level 0's three layer-0 cells, one of them given the wrong colour count.
        Build(new[] { 0, 2, 1, 0, 0, 1, 0, 0, 1 });

        Run("call Canvas checkButtonPressed");
        Assert.NotNull(Seen("Canvas/CheckWin/CheckWinButton"));
        Assert.Null(Seen("Canvas/CheckButton"));
        // The yaw of 225 is the default 315 minus a quarter turn of 90, matching the build's
        // orientation.
        Assert.Contains("rot=(325.00, 225.00", Seen("Target(Clone)"));
        Assert.Null(Seen("Blueprint(Clone)"));

        Run("call Canvas BuildAgainButtonPressed");
        Assert.Null(Seen("Target(Clone)"));
        Assert.NotNull(Seen("Blueprint(Clone)"));
        // Going back to build after one check shows a times-looked count of 1. A wrong build never
        // shows Continue.
        Assert.Equal("1", Sprite("Canvas/TimesLooked/Ones"));
        Assert.Null(Seen("Canvas/Continue"));
    }

    // The target's own buttons check the build and go back to building.
    [Fact]
    public void TargetButtonsCheckAndBuildAgain()
    {
        Enter(0);
        Run("click Target(Clone)/CheckWinButton");
        Assert.NotNull(Seen("Canvas/CheckWin"));
        // The target's check button works straight from the Start screen and moves the target down
        // to (0, -4.3, 15).
        Assert.Contains("pos=(0.00, -4.30, 15.00)", Seen("Target(Clone)"));

        Enter(0);
        Run("call Canvas BuildButtonPressed", "call Canvas checkButtonPressed", "click Target(Clone)/BuildAgainButton");
        Assert.NotNull(Seen("Canvas/TimerBuild"));
        Assert.NotNull(Seen("Blueprint(Clone)"));
        Assert.Null(Seen("Canvas/CheckWin"));
    }

    // The tens digit of times-looked appears at 10.
    [Fact]
    public void TimesLookedShowsATensDigitFromTen()
    {
        Enter(0);
        Run("call Canvas BuildButtonPressed");
        // Nine check and build-again cycles leave the count at 9, which still fits in the ones
        // digit.
        for (int i = 0; i < 9; i++)
            Run("call Canvas checkButtonPressed", "call Canvas BuildAgainButtonPressed");
        Assert.Null(Seen("Canvas/TimesLooked/Tens"));

        Run("call Canvas checkButtonPressed", "call Canvas BuildAgainButtonPressed");
        Assert.NotNull(Seen("Canvas/TimesLooked/Tens"));
        // The eleventh cycle shows 11 as ones 1 and tens 1.
        Run("call Canvas checkButtonPressed", "call Canvas BuildAgainButtonPressed");
        Assert.Equal("1", Sprite("Canvas/TimesLooked/Ones"));
        Assert.Equal("1", Sprite("Canvas/TimesLooked/Tens"));
    }

    [Fact]
    public void WinningEndsTheLevelWithStarsSavesProgressAndContinueOpensTheMenu()
    {
        // With an empty save, Enter boots into the Tutorial and reaches the menu through goHome.
        // Progress starts from nothing, so the win writes both keys.
        Enter(0, "");
        Build(Target(0));

        Run("call Canvas checkButtonPressed", "wait 3");

        Assert.NotNull(Seen("Canvas/Continue"));
        Assert.Null(Seen("Canvas/CheckWin/CheckWinButton"));
        Assert.Null(Seen("Target(Clone)"));
        Assert.Equal(3, Count("", "Star(Clone)"));
        // The saved lines are sorted because the order of the prefs file is not fixed. After the
        // win, level=1 unlocks a second menu button.
        Assert.Equal(new[] { "level=1", "score_0=3" }, Saved.Split('\n').Where(l => l != "").OrderBy(l => l));
        Run("call Canvas ContinueButtonPressed");
        Assert.Equal("Menu", Scene);
        Assert.Equal(2, Count("Canvas/MenuPanel", "MenuLevelButton(Clone)"));
    }

    // A build equal to the target in each of the four orientations wins.
    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    [InlineData(2)]
    [InlineData(3)]
    public void EachOrientationOfTheTargetWins(int quarterTurns)
    {
        Enter(2);
        int[] cells = Target(2);
        for (int turn = 0; turn < quarterTurns; turn++)
            cells = cells.Select((_, i) => cells[i / 9 * 9 + (2 - i % 3) * 3 + i % 9 / 3]).ToArray();
        Build(cells);

        Run("call Canvas checkButtonPressed", "wait 3");

        Assert.NotNull(Seen("Canvas/Continue"));
    }

    // Stars: above 0.7 of the perfect score three, above 0.4 two, else one.
    [Theory]
    [InlineData(0, 0, 3)]
    [InlineData(40, 0, 2)]
    [InlineData(60, 0, 1)]
    [InlineData(30, 3, 1)]
    public void StarsFollowTimeAndChecks(int seconds, int checks, int stars)
    {
        Enter(0, "");
        Build(Target(0));
        // Each BuildAgainButtonPressed during building counts as one more check against the score.
        for (int i = 0; i < checks; i++)
            Run("call Canvas BuildAgainButtonPressed");

        // The wait comes before the check, so the build time is the given number of seconds. Three
        // checks at 30 seconds bring the stars down to one.
        Run("wait " + seconds, "call Canvas checkButtonPressed", "wait 3");

        Assert.Equal(stars, Count("", "Star(Clone)"));
        Assert.Contains("score_0=" + stars, Saved);
    }

    // Only the first win unlocks the next level; a later, worse win keeps the best stars.
    [Theory]
    [InlineData("", 60, "level=1 score_0=1")]
    [InlineData("level=1 score_0=3", 60, "level=1 score_0=3")]
    [InlineData("level=2 score_0=1", 0, "level=2 score_0=3")]
    public void WinsUnlockOnceAndKeepTheBestStars(string saved, int seconds, string after)
    {
        // Taking the rows in turn: an empty save won in 60 seconds writes level=1 with one star.
        // An existing three-star save keeps its three. A one-star save won at once rises to three,
        // and level=2 stays level=2.
        Enter(0, saved);
        Build(Target(0));

        Run("wait " + seconds, "call Canvas checkButtonPressed", "wait 3");

        Assert.Equal(after.Split(' '), Saved.Split('\n').Where(l => l != "").OrderBy(l => l));
    }

    [Fact]
    public void InLevelMenuOpensClosesRestartsAndExits()
    {
        Enter(1);
        Run("call Canvas BuildButtonPressed", "call Canvas MenuButtonPressed");
        Assert.NotNull(Seen("Canvas/Menu"));
        Run("call Canvas MenuButtonPressed");
        Assert.Null(Seen("Canvas/Menu"));

        // Restart reloads the level's scene (scene 3) and rebuilds the six-cube target of level 1.
        // The button on the target does the same.
        Assert.Contains("Loaded scene 3", Run("call Canvas RestartLevelButtonPressed"));
        Assert.Equal(6, Count("Target(Clone)", "TargetCube(Clone)"));
        Assert.Contains("Loaded scene 3", Run("click Target(Clone)/RestartButton"));
        Assert.Equal(6, Count("Target(Clone)", "TargetCube(Clone)"));

        Run("call Canvas ExitLevelButtonPressed");
        Assert.Equal("Menu", Scene);
    }

    [Fact]
    public void TimerShowsMinutesAndSecondsSinceTheLevelLoaded()
    {
        Enter(0);

        // 754 seconds is 12 minutes 34 seconds, read from the digits as "1234".
        Run("wait 754");

        Assert.Equal("1234", Timer("TimerStart"));
    }

    /// <summary>
    /// Joins the four digit sprites, two for minutes then two for seconds, under the named timer.
    /// </summary>
    string Timer(string timer)
    {
        return string.Concat(new[] { "Minute0", "Minute1", "Second0", "Second1" }.Select(d => Sprite("Canvas/" + timer + "/" + d)));
    }

    // Minutes wrap at 60.
    [Fact]
    public void TimerMinutesWrapAtAnHour()
    {
        Enter(0);

        // 3605 seconds is 60 minutes 5 seconds; the minutes wrap to 00, giving "0005".
        Run("wait 3605");

        Assert.Equal("0005", Timer("TimerStart"));
    }

    // The timer stops at Gameover.
    [Fact]
    public void TimerFreezesAtGameover()
    {
        Enter(0);
        Build(Target(0));

        // Build starts the build timer. Two seconds pass before the winning check, and the eight
        // seconds after Gameover do not advance it.
        Run("wait 2", "call Canvas checkButtonPressed", "wait 8");

        Assert.Equal("0002", Timer("TimerBuild"));
    }

    // Only the Player reaching the goal completes the level.
    [Theory]
    [InlineData("Player", "Menu")]
    [InlineData("Goal", "Level_0")]
    public void ReachingTheGoalCompletesTheLevel(string other, string scene)
    {
        Enter(0);

        // A collision between Goal and Goal stays in Level_0, while Player reaching Goal returns
        // to the menu.
        Run("collide Goal " + other);

        Assert.Equal(scene, Scene);
    }
}
