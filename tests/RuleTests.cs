/*
 * Single rules checked alone: A* on small hand-made grids, collision separation of two orcs, the
 * InputManager's per-frame key states, the slider's mapping between mouse X, value and percentage,
 * loot counts, the map layers MapBuilder builds, and how difficulty sets base enemy stats. Some
 * objects are built directly; others need a loaded game, so tests begin with Start() or just read
 * TestGame.Game and discard it.
 */
using System.Collections.Generic;
using System.Linq;
using AStarSharp;
using SFML.System;
using SFML.Window;
using Xunit;
using static TestGame;

public class RuleTests
{
    /// <summary>
    /// Turns a path into (row, col) cells by dividing each node's pixel Y and X by Node.NODE_SIZE;
    /// with a size of 64 a node at (224, 160) is row 2, col 3.
    /// </summary>
    static List<(int row, int col)> Cells(Stack<Node> path) =>
        path.Select(node => ((int)node.Position.Y / Node.NODE_SIZE, (int)node.Position.X / Node.NODE_SIZE)).ToList();

    [Fact]
    public void AStarGoesAroundWallsWithoutCuttingCorners()
    {
        int[,] map =
        {
            { 0, 0, 0, 0 },
            { 0, 1, 1, 0 },
            { 0, 0, 1, 0 },
            { 0, 0, 0, 0 },
        };
        // The grid is indexed [row, col] and 1 marks a blocked cell, as the path check below
        // requires.
        AStar aStar = new AStar(map);
        // From row 2, col 3 to row 0, col 0: the wall forces the way round, never diagonally past it.
        var path = Cells(aStar.FindPath(new Vector2f(3 * 64 + 32, 2 * 64 + 32), new Vector2f(32, 32)));
        Assert.Equal((0, 0), path.Last());
        Assert.DoesNotContain(path, cell => map[cell.row, cell.col] == 1);
        // Prepending the start cell makes the first step checked too; for each step both cells
        // sharing the step's row or column must be open, so from (3, 2) to (2, 1) is refused
        // because map[2, 2] is 1.
        var steps = new[] { (2, 3) }.Concat(path).ToList();
        for (int i = 1; i < steps.Count; i++)
        {
            var (r0, c0) = steps[i - 1];
            var (r1, c1) = steps[i];
            Assert.True(map[r0, c1] == 0 && map[r1, c0] == 0, "cut the corner at " + steps[i]);
        }

        // A goal at (96, 96) lies in the blocked cell (1, 1) and gives null, while a goal at (40,
        // 50) is in the start cell itself and gives an empty path rather than null.
        Assert.Null(aStar.FindPath(new Vector2f(32, 32), new Vector2f(64 + 32, 64 + 32)));
        Assert.Empty(aStar.FindPath(new Vector2f(32, 32), new Vector2f(40, 50)));

        // The shortest way round the wall to row 3, col 2 takes four steps.
        AStar shortest = new AStar(new int[,]
        {
            { 0, 0, 0 },
            { 0, 1, 0 },
            { 0, 0, 0 },
            { 1, 0, 0 },
        });
        // One four-step way is (1, 0), (2, 0), (2, 1), (3, 2): corner cuts past (1, 1) and (3, 0)
        // are refused, and the count of 4 leaves out the start cell.
        Assert.Equal(4, shortest.FindPath(new Vector2f(32, 32), new Vector2f(2 * 64 + 32, 3 * 64 + 32)).Count);
    }

    [Fact]
    public void ResolveCollisionMovesOnlyTheObjectAgainstAWallAndBothOtherwise()
    {
        Start();
        Orc first = new Orc(50, 50, 10, 100, false, true, false, new Vector2f(1000, 1000));
        Orc second = new Orc(50, 50, 10, 100, false, true, false, new Vector2f(1030, 1005));
        first.Initialize();
        second.Initialize();

        // The orcs overlap by 10 px along X: with true the first alone moves the whole 10 px left,
        // with false each moves 5 px apart, and Y stays as it was.
        Utils.ResolveCollision(first, second, true);
        Assert.Equal(new Vector2f(990, 1000), first.Position);
        Assert.Equal(new Vector2f(1030, 1005), second.Position);
        Assert.False(first.collisionRect.Intersects(second.collisionRect));

        first.Position = new Vector2f(1000, 1000);
        Utils.ResolveCollision(first, second, false);
        Assert.Equal(new Vector2f(995, 1000), first.Position);
        Assert.Equal(new Vector2f(1035, 1005), second.Position);
    }

    [Fact]
    public void InputManagerReportsAPressForOneFrameIgnoresRepeatsAndRejectsUntrackedKeys()
    {
        _ = TestGame.Game;
        InputManager input = InputManager.Instance;
        // A Press is reported as down until the next Update, then as held; a second Press while
        // held is not a new down, and Release gives an up and ends the held state.
        Press(Keyboard.Key.F);
        Assert.True(input.GetKeyDown(Keyboard.Key.F));
        input.Update(0);
        Assert.False(input.GetKeyDown(Keyboard.Key.F));
        Assert.True(input.GetKeyPressed(Keyboard.Key.F));
        Press(Keyboard.Key.F);
        Assert.False(input.GetKeyDown(Keyboard.Key.F));
        Release(Keyboard.Key.F);
        Assert.True(input.GetKeyUp(Keyboard.Key.F));
        Assert.False(input.GetKeyPressed(Keyboard.Key.F));
        input.Update(0);
        // Key 10 is not among the keys the manager follows, so asking about it throws.
        Assert.Throws<KeyNotFoundException>(() => input.GetKeyPressed((Keyboard.Key)10));
    }

    [Fact]
    public void SliderValueFollowsTheMouseAndPercentagesAreClamped()
    {
        _ = TestGame.Game;
        // A 100 x 10 track scaled to 200 x 20 around x = 400, with a 20 px handle.
        Slider slider = new Slider(new Vector2f(400, 300), 200, 20, 0, 100);
        // The track spans X 300 to 500 and the 20 px handle keeps its centre in 310 to 490: X 400
        // gives value 50, X 1000 is clamped to 100 with the handle at 490, and 25 % maps to 310 +
        // 0.25 * 180 = 355.
        slider.Update(400);
        Assert.Equal(50, slider.Value, 3);
        slider.Update(1000);
        Assert.Equal(100, slider.Value, 3);
        Assert.Equal(490, slider.sliderHandle.Position.X, 3);
        Assert.Equal(310, slider.GetPositionFromPercentage(-20), 3);
        Assert.Equal(490, slider.GetPositionFromPercentage(150), 3);
        Assert.Equal(355, slider.GetPositionFromPercentage(25), 3);
    }

    [Fact]
    public void LootDropsStayWithinTheirBoundsAtADifficulty()
    {
        Game game = Start();
        game.difficulty = 1.5f;
        // Thirty draws must each give 3 to 7 coins; the bounds 2 and 5 times 1.5 are 3 and 7.5.
        for (int i = 0; i < 30; i++)
        {
            LootSpawner.Instance.spawnedLoot.Clear();
            LootSpawner.Instance.SpawnLoot(new Vector2f(0, 0), 2, 5);
            Assert.InRange(LootSpawner.Instance.spawnedLoot.Count, 3, 7);
        }
        // Back to 1 so the game Start() returned doesn't keep 1.5.
        game.difficulty = 1;
    }

    [Fact]
    public void MapLayersMarkBlockedCellsWallsAndShootOverTiles()
    {
        Game game = Start();
        int[,] cells = game.mapBuilder.pathfindingTiles;
        // Cells are indexed [row, col]: the plain wall at column 194 and the shoot-over tile at
        // 186 both block pathing, while cell (165, 190) between them is open.
        Assert.Equal(1, cells[165, 194]);
        Assert.Equal(1, cells[165, 186]);
        Assert.Equal(1, cells[169, 190]);
        Assert.Equal(0, cells[165, 190]);
        // 11 collidable tiles but only 8 walls, and of two walls in row 165 only the one at column
        // 186 can be shot over.
        Assert.Equal(11, game.mapBuilder.collidableTiles.Count);
        Assert.Equal(8, game.walls.Count);
        MapBuilder.Tile Wall(int col) => game.walls.Single(tile => tile.Position.X == col * 64 && tile.Position.Y == 165 * 64);
        Assert.True(Wall(186).canShootOver);
        Assert.False(Wall(194).canShootOver);
        Assert.Equal(32, game.mapBuilder.spawnableTiles.Count);

        game = Start(true);
        // Infinity mode adds the 80 ring tiles to the 8 walls, 88 in all, each blocking arrows;
        // cell (155, 190) lies on the ring.
        Assert.Equal(88, game.walls.Count);
        Assert.Equal(1, game.mapBuilder.pathfindingTiles[155, 190]);
        Assert.All(game.mapBuilder.infinityModeTiles, tile => Assert.False(tile.canShootOver));
    }

    [Fact]
    public void BaseStatsScaleWithDifficultyBigOrcsIncluded()
    {
        Game game = TestGame.Game;
        game.difficulty = 2;
        game.hud.currentMenu = HUD.Menus.NoMenuOpen;
        // The bases are rebuilt at difficulty 2, and going back to 1 right after leaves their
        // stats as built, so the asserts read the difficulty-2 values.
        game.ResetGame(false);
        game.difficulty = 1;
        List<Orc> orcs = game.enemyBases[0].spawnedEnemies.Cast<Orc>().ToList();
        Assert.All(orcs.Where(orc => orc.isBigOrc), orc => Assert.Equal((300, 300, 20), (orc.health, orc.maxHealth, orc.damage)));
        Assert.All(orcs.Where(orc => !orc.isBigOrc), orc => Assert.Equal((100, 100, 40), (orc.health, orc.maxHealth, orc.damage)));
        Assert.All(game.enemyBases[1].spawnedEnemies, necromancer => Assert.Equal(100, necromancer.health));
    }
}
