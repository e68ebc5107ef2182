/*
 * End-to-end tests that play the game through the static TestGame helpers: clicks at screen
 * points, key presses and releases, mouse aiming, and Frames to advance updates. Each test then
 * reads game state such as the open menu, player position, enemies, bases and the wave spawner.
 * Tests that take TestGame.Game directly first set the menu (and gameStarted) so their clicks land
 * on a known screen; the others begin from Start(). Click points are offsets from the screen
 * centre, so they follow each menu's button layout.
 */
using System.Linq;
using SFML.System;
using SFML.Window;
using Xunit;
using static TestGame;

public class JobTests
{
    [Fact]
    public void MainMenuLeadsThroughEveryMenuAndTheStoryStartsAGame()
    {
        // Starts on the main menu with no game running, so the first click meets the main menu's
        // buttons.
        Game game = TestGame.Game;
        game.hud.currentMenu = HUD.Menus.MainMenu;
        game.gameStarted = false;
        Frames(1);
        float x = Width / 2, y = Height / 2;

        // The settings button at y+60 and its back button at y+120, then the impressum at y+120
        // and its back button at y+100, each lead back to the main menu before y-60 opens the
        // difficulty menu.
        Click(x, y + 60);
        Assert.Equal(HUD.Menus.SettingsMenu, game.hud.currentMenu);
        Click(x, y + 120);
        Assert.Equal(HUD.Menus.MainMenu, game.hud.currentMenu);
        Click(x, y + 120);
        Assert.Equal(HUD.Menus.ImpressumMenu, game.hud.currentMenu);
        Click(x, y + 100);
        Assert.Equal(HUD.Menus.MainMenu, game.hud.currentMenu);
        Click(x, y - 60);
        Assert.Equal(HUD.Menus.DifficultyMenu, game.hud.currentMenu);
        Click(x, y + 150);
        Assert.Equal(HUD.Menus.StoryMenu, game.hud.currentMenu);
        // A click near the top-left corner at (100, 50) leads from the story menu back to the
        // difficulty menu.
        Click(100, 50);
        Assert.Equal(HUD.Menus.DifficultyMenu, game.hud.currentMenu);
        Click(x, y + 150);
        // On the story menu, x+250 steps forward and x-250 steps back; after a net two steps
        // forward the story menu is still open, and the forward click that follows closes it and
        // starts the game.
        Click(x + 250, y);
        Click(x - 250, y);
        Click(x + 250, y);
        Click(x + 250, y);
        Assert.Equal(HUD.Menus.StoryMenu, game.hud.currentMenu);

        Click(x + 250, y);
        Assert.Equal(HUD.Menus.NoMenuOpen, game.hud.currentMenu);
        Assert.True(game.gameStarted);
        // 22 orcs plus 17 necromancers make 39, so at the start the game's enemy list holds just
        // the enemies of the two bases.
        Assert.Equal(2, game.enemyBases.Count);
        Assert.Equal(22, game.enemyBases[0].spawnedEnemies.OfType<Orc>().Count());
        Assert.Equal(6, game.enemyBases[0].spawnedEnemies.OfType<Orc>().Count(orc => orc.isBigOrc));
        Assert.Equal(17, game.enemyBases[1].spawnedEnemies.OfType<Necromancer>().Count());
        Assert.Equal(39, game.enemies.Count);
        Assert.True(Utils.Distance(game.player.Position, game.crystal.Position) < 200);
    }

    [Fact]
    public void InfinityModeStartsBehindTheRingOfWalls()
    {
        Game game = TestGame.Game;
        game.hud.currentMenu = HUD.Menus.MainMenu;
        Frames(1);
        Click(Width / 2, Height / 2);

        Assert.True(game.gameStarted && game.infinityMode);
        Assert.Equal(80, game.mapBuilder.infinityModeTiles.Count);
        Assert.All(game.mapBuilder.infinityModeTiles, tile => Assert.Contains(tile, game.walls));
        // No path leads out through the ring, from the crystal to the outside.
        Assert.Null(game.aStar.FindPath(game.crystal.Position, new Vector2f(178 * 64, 165 * 64)));
    }

    [Fact]
    public void WasdMovesThePlayerAndAWallStopsIt()
    {
        Game game = Start();
        Vector2f start = game.player.Position;
        // Ten frames of W must lift the player more than 40 px; ten frames of S must bring it back
        // to the start Y to one decimal place, so both directions move equally far.
        Press(Keyboard.Key.W);
        Frames(10);
        Release(Keyboard.Key.W);
        Assert.True(game.player.Position.Y < start.Y - 40);
        Press(Keyboard.Key.S);
        Frames(10);
        Release(Keyboard.Key.S);
        Assert.Equal(start.Y, game.player.Position.Y, 1);

        // The wall column 194 stands two tiles right of the start.
        Press(Keyboard.Key.D);
        // At more than 4 px a frame, as the W check shows, sixty frames would carry the player
        // well past two tiles; stopping at X between 194 * 64 - 47 and 194 * 64 - 46 (12369 to
        // 12370) shows the wall held it.
        Frames(60);
        Release(Keyboard.Key.D);
        Assert.InRange(game.player.Position.X, 194 * 64 - 31 - 16, 194 * 64 - 31 - 15);
        Press(Keyboard.Key.A);
        Frames(10);
        Release(Keyboard.Key.A);
        // Ten frames of A move it at least 25 px back from the wall, so contact with the wall does
        // not hold the player in place.
        Assert.True(game.player.Position.X < 194 * 64 - 31 - 40);
    }

    /// <summary>
    /// Aims at the target, holds the left button for chargeFrames frames, releases to fire, then
    /// runs flightFrames frames so the arrow can fly and hit or stop.
    /// </summary>
    static void Shoot(Vector2f target, int chargeFrames, int flightFrames = 30)
    {
        AimAt(target);
        PressLeft();
        Frames(chargeFrames);
        ReleaseLeft();
        Frames(flightFrames);
    }

    [Fact]
    public void AReleasedChargeFiresAnArrowThatWallsStopAndEnemiesAndBuildingsTake()
    {
        Game game = Start();
        // The plain wall column 194 stops an arrow; the shoot-over tiles of column 186 let it through.
        Shoot(game.player.Position + new Vector2f(200, 0), 1, 10);
        // Ten frames were enough for the arrow aimed right to be removed at the wall, while the
        // arrow aimed left is still flying after forty.
        Assert.Empty(game.player.arrows);
        Shoot(game.player.Position - new Vector2f(200, 0), 1, 40);
        Assert.Single(game.player.arrows);

        // A small orc placed 200 px below the player takes a 30-frame charged shot, which must
        // cost it 25 to 35 health and use up the arrow.
        Enemy orc = game.enemies.OfType<Orc>().First(o => !o.isBigOrc);
        orc.Position = game.player.Position + new Vector2f(0, 200);
        int health = orc.health;
        Shoot(orc.Position, 30);
        Assert.InRange(health - orc.health, 25, 35);
        Assert.Empty(game.player.arrows);

        EnemyBuilding building = game.enemyBases[1].buildings[0];
        // With the enemy list emptied only the building can take the arrow; the frame after the
        // move lets the player settle at its new position before aiming, and a one-frame charge
        // must leave the building at 90.
        game.enemies.Clear();
        game.player.Position = building.Position + new Vector2f(0, -400);
        Frames(1);
        Shoot(building.Position, 1);
        Assert.Equal(90, building.health);
    }

    [Fact]
    public void AKilledEnemyDropsCoinsThatThePlayerPicksUp()
    {
        Game game = Start();
        Enemy orc = game.enemies.First();
        orc.Position = game.player.Position + new Vector2f(0, 300);
        // Health is brought to zero in one call; two frames later the orc is gone and 1 to 3 coins
        // are out, but the player, 300 px away, has none yet.
        orc.TakeDamage(orc.health);
        Frames(2);
        int drop = LootSpawner.Instance.spawnedLoot.Count;
        Assert.InRange(drop, 1, 3);
        Assert.DoesNotContain(orc, game.enemies);
        Assert.Equal(0, game.player.coins);

        Frames(40);
        // After forty frames for the coins to land, standing on each landing point for one frame
        // collects it; the loop walks a copy because collected coins leave spawnedLoot, which must
        // end empty with the coin count equal to the drop.
        foreach (Coin coin in LootSpawner.Instance.spawnedLoot.ToList())
        {
            game.player.Position = coin.landingLocation;
            Frames(1);
        }
        Assert.Equal(drop, game.player.coins);
        Assert.Empty(LootSpawner.Instance.spawnedLoot);
    }

    [Fact]
    public void EnemiesFindTheirWayAroundWallsToHurtThePlayerAndTheCrystal()
    {
        Game game = Start();
        // Behind the wall column 194, four tiles from the player.
        Enemy orc = game.enemies.OfType<Orc>().First();
        orc.Position = new Vector2f(196 * 64, 165 * 64);
        // Runs up to 400 frames and stops at the first damage, which the orc must have dealt from
        // within its attack range after going around the wall.
        for (int i = 0; i < 400 && game.player.health == game.player.maxHealth; i++)
            Frames(1);
        Assert.True(game.player.health < game.player.maxHealth);
        Assert.True(Utils.Distance(orc.Position, game.player.Position) <= orc.attackRange);

        // With the player 1500 px away and the spawn cooldown zeroed, the next wave's enemies get
        // up to 600 frames to damage the crystal.
        game.player.Position += new Vector2f(1500, 0);
        game.crystal.waveSpawner.currentSpawnCooldown = 0;
        for (int i = 0; i < 600 && game.crystal.health == game.crystal.maxHealth; i++)
            Frames(1);
        Assert.True(game.crystal.health < game.crystal.maxHealth);
    }

    [Fact]
    public void TheCountdownSpawnsWavesAndFStartsOneEarly()
    {
        Game game = Start();
        WaveSpawner spawner = game.crystal.waveSpawner;
        // The second Frames argument adds up as time here: after 58 the countdown text is still
        // hidden, after 3 more it shows, and no wave has started yet.
        Frames(1, 58);
        Assert.False(game.hud.displayMainText);
        Frames(1, 3);
        Assert.True(game.hud.displayMainText);
        Assert.False(spawner.currentWaveBeingPlayed);

        game.player.Position = game.crystal.Position + new Vector2f(60, 0);
        // Holding F 60 px from the crystal starts the wave between a summed 4.98 and 5.03, with 4
        // enemies each within 20 px of a spawnable tile.
        Press(Keyboard.Key.F);
        Frames(1, 4.98f);
        Release(Keyboard.Key.F);
        Assert.False(spawner.currentWaveBeingPlayed);
        Frames(1, 0.05f);
        Assert.True(spawner.currentWaveBeingPlayed);
        Assert.Equal(4, spawner.spawnedEnemies.Count);
        Assert.All(spawner.spawnedEnemies, enemy => Assert.Contains(game.mapBuilder.spawnableTiles, tile => Utils.Distance(tile.Position, enemy.Position) < 20));

        // Iterates a copy so TakeDamage may change the spawner's list during the loop.
        foreach (Enemy enemy in spawner.spawnedEnemies.ToList())
            enemy.TakeDamage(enemy.health);
        Frames(2);
        // Once every wave enemy is dead, two frames end the wave, advance currentWave to 1 and
        // reset the cooldown to 120 at whole-number precision.
        Assert.False(spawner.currentWaveBeingPlayed);
        Assert.Equal(1, spawner.currentWave);
        Assert.Equal(120, spawner.currentSpawnCooldown, 0);

        // With the mage base down the orc base sends twice the wave's orcs, and the table stays.
        foreach (EnemyBuilding building in game.enemyBases[1].buildings)
            building.TakeDamage(building.health);
        Frames(1);
        spawner.currentSpawnCooldown = 0;
        Frames(1);
        // 6 is the 2 small and 1 big orcs of wave 1 doubled, while waveSettings[1] still reads (2,
        // 1).
        Assert.Equal(6, spawner.spawnedEnemies.Count);
        Assert.Equal((2, 1), (spawner.waveSettings[1].smallOrcCount, spawner.waveSettings[1].bigOrcCount));
    }

    [Fact]
    public void DestroyedBasesWinTheStoryAndAFallenCrystalLosesIt()
    {
        Game game = Start();
        // Destroying every building of base 0 deactivates that base alone and play goes on with no
        // menu; once base 1 also falls, the win menu opens and gameStarted is cleared.
        foreach (EnemyBuilding building in game.enemyBases[0].buildings)
            building.TakeDamage(building.health);
        Frames(1);
        Assert.False(game.enemyBases[0].isActive);
        Assert.True(game.enemyBases[1].isActive);
        Assert.Equal(HUD.Menus.NoMenuOpen, game.hud.currentMenu);

        foreach (EnemyBuilding building in game.enemyBases[1].buildings)
            building.TakeDamage(building.health);
        Frames(1);
        Assert.Equal(HUD.Menus.GameWonMenu, game.hud.currentMenu);
        Assert.False(game.gameStarted);
        Click(Width / 2, Height / 2);
        Assert.Equal(HUD.Menus.MainMenu, game.hud.currentMenu);

        // Start() after a won game gives active base-0 buildings again; bringing the crystal to
        // zero health then opens the game-over menu and stops the game.
        game = Start();
        Assert.All(game.enemyBases[0].buildings, building => Assert.True(building.isActive));
        game.crystal.TakeDamage(game.crystal.health);
        Frames(1);
        Assert.Equal(HUD.Menus.GameOverMenu, game.hud.currentMenu);
        Assert.False(game.gameStarted);
    }

    [Fact]
    public void EscapePausesAndResumeGoesOn()
    {
        Game game = Start();
        // Escape opens the settings menu, and while it is open five frames of D leave the player
        // where it was.
        Press(Keyboard.Key.Escape);
        Frames(1);
        Release(Keyboard.Key.Escape);
        Assert.Equal(HUD.Menus.SettingsMenu, game.hud.currentMenu);

        Vector2f position = game.player.Position;
        Press(Keyboard.Key.D);
        Frames(5);
        Assert.Equal(position, game.player.Position);

        // y+120 on this menu resumes play; D is still held, so five more frames must carry the
        // player right.
        Click(Width / 2, Height / 2 + 120);
        Assert.Equal(HUD.Menus.NoMenuOpen, game.hud.currentMenu);
        Assert.True(game.gameStarted);
        Frames(5);
        Release(Keyboard.Key.D);
        Assert.True(game.player.Position.X > position.X);
    }
}
