/*
 * Runs a repeating cycle of countdown, wave, and wait. While no wave is active, Update lowers
 * currentSpawnCooldown by t, warns at the halfway point, and at zero spawns enemies from the
 * current WaveSetting, scaled by troopBoost and Game difficulty. A wave ends when spawnedEnemies
 * is empty. Entries leave that list through the backward pruning of inactive enemies at the end of
 * each Update. The countdown then resets and currentWave advances. Near the crystal, the player
 * may press F once per break to shorten the countdown. Initialize must fill waveSettings before
 * the first spawn, because spawning indexes into it.
 */
using System;
using System.Collections.Generic;
using SFML.Audio;
using SFML.Graphics;
using SFML.System;
using SFML.Window;

public class WaveSpawner : GameObject
{
    /// <summary>
    /// This indexes waveSettings. Past the last entry, the last setting is reused.
    /// </summary>
    public int currentWave;
    public bool currentWaveBeingPlayed = false;
    bool warningSent = false;

    Vector2f spawnCenter;

    public List<Enemy> spawnedEnemies = new List<Enemy>();

    /// <summary>
    /// Counts in the same units as the t passed to Update. spawnCooldown is the reset value, and
    /// currentSpawnCooldown is the live countdown.
    /// </summary>
    public float spawnCooldown = 120f;
    public float currentSpawnCooldown = 120f;

    /// <summary>
    /// Allows one F skip per break. It is set back to true when a wave is defeated.
    /// </summary>
    bool canSkipWave = true;

    /// <summary>
    /// Multiplies every stat passed to spawned enemies. Difficulty multiplies all of them except
    /// the last numeric one.
    /// </summary>
    public float troopBoost = 1f;

    public List<WaveSetting> waveSettings = new List<WaveSetting>();

    public WaveSpawner(float cooldown, Vector2f center)
    {
        spawnCooldown = cooldown;
        currentSpawnCooldown = cooldown;
        spawnCenter = center;
        currentWave = 0;
    }

    public override void Initialize()
    {
        // Arguments are small orcs, big orcs and necromancers for waves 0 to 5.
        waveSettings.Add(new WaveSetting(1, 1, 2));
        waveSettings.Add(new WaveSetting(2, 1, 3));
        waveSettings.Add(new WaveSetting(4, 2, 4));
        waveSettings.Add(new WaveSetting(6, 3, 5));
        waveSettings.Add(new WaveSetting(7, 4, 5));
        waveSettings.Add(new WaveSetting(9, 5, 6));
    }

    public override void Update(float t)
    {
        // The player must be within 100 pixels of the crystal to skip the wait.
        if (Utils.Distance(Game.Instance.crystal.Position, Game.Instance.player.Position) <= 100)
        {
            if (!currentWaveBeingPlayed && canSkipWave)
            {
                if (InputManager.Instance.GetKeyDown(Keyboard.Key.F))
                {
                    canSkipWave = false;
                    // With spawnCooldown 120, 5 is at or below the halfway mark of 60. If the
                    // warning has not fired yet, it fires on the next frame and reads (int)4.98 +
                    // 1 = 5 seconds.
                    currentSpawnCooldown = 5;
                }
            }
        }

        if (!currentWaveBeingPlayed)
        {
            currentSpawnCooldown -= t;
            if (currentSpawnCooldown <= 0)
            {
                if (Game.Instance.hud != null)
                {
                    Game.Instance.hud.DisplayMainText("WAVE SPAWNING!", "", 5f, SFML.Graphics.Color.Red, SFML.Graphics.Color.Black);
                }
                Sound sound = new Sound(AssetManager.Instance.sounds["WaveStartSound"]);
                sound.Volume = AssetManager.Instance.soundVolume;
                Game.Instance.playingSounds.Add(sound);
                sound.Play();
                float diff = Game.Instance.difficulty;
                int wave = currentWave;
                // With six settings, for example, wave 8 uses index 5, which is 9 small orcs, 5
                // big orcs and 6 necromancers.
                if(wave >= waveSettings.Count)
                {
                    wave = waveSettings.Count - 1;
                }

                // Index 0 is taken as the orc base and index 1 as the necromancer base.
                // A lone base sends twice its troops; the stored settings stay as they are.
                int troopMultiplier = 1;
                if(Game.Instance.enemyBases[0].isActive)
                {
                    if(!Game.Instance.enemyBases[1].isActive)
                    {
                        troopMultiplier = 2;
                    }
                    // Wave 2 with only the orc base active spawns 4 * 2 = 8 small orcs and 2 * 2 =
                    // 4 big orcs.
                    for(int i = 0; i < waveSettings[wave].smallOrcCount * troopMultiplier; i++)
                    {
                        // With troopBoost 1 and difficulty 1.5, 50 becomes 75 and 10 becomes 15,
                        // while the last value stays 100. The int cast truncates.
                        SpawnEnemy(new Orc((int)(50 * troopBoost * diff), (int)(50 * troopBoost * diff), (int)(10 * troopBoost * diff),
                            (int)(100 * troopBoost), false, true, false, new Vector2f(0, 0)));
                    }
                    for (int i = 0; i < waveSettings[wave].bigOrcCount * troopMultiplier; i++)
                    {
                        SpawnEnemy(new Orc((int)(150 * troopBoost * diff), (int)(150 * troopBoost * diff), (int)(5 * troopBoost * diff), 
                            (int)(75 * troopBoost), true, true, false, new Vector2f(0, 0)));
                    }
                }
                // With both bases active the multiplier stays 1. With neither active nothing
                // spawns, spawnedEnemies stays empty, and the next Update ends the wave at once.
                if (Game.Instance.enemyBases[1].isActive)
                {
                    if (!Game.Instance.enemyBases[0].isActive)
                    {
                        troopMultiplier = 2;
                    }
                    for (int i = 0; i < waveSettings[wave].necromancerCount * troopMultiplier; i++)
                    {
                        SpawnEnemy(new Necromancer((int)(50 * troopBoost * diff), (int)(50 * troopBoost * diff), (int)(100 * troopBoost), true, true, 
                            new Vector2f(0, 0)));
                    }
                }

                currentWaveBeingPlayed = true;
            }
            else if (currentSpawnCooldown <= (int)(spawnCooldown / 2) && warningSent == false)
            {
                warningSent = true;
                if (Game.Instance.hud != null)
                {
                    Game.Instance.hud.DisplayMainText("CAREFUL!", "New wave spawning in " + ((int)currentSpawnCooldown + 1).ToString() + " seconds.",
                        5f, SFML.Graphics.Color.Red, SFML.Graphics.Color.White);
                }
            }
        }
        else
        {
            // Emptiness depends on the pruning loop below, which removes enemies that are no
            // longer active.
            if (spawnedEnemies.Count == 0)
            {
                currentWaveBeingPlayed = false;
                currentSpawnCooldown = spawnCooldown;
                Sound sound = new Sound(AssetManager.Instance.sounds["BaseDestroyedSound"]);
                sound.Volume = AssetManager.Instance.soundVolume;
                Game.Instance.playingSounds.Add(sound);
                sound.Play();
                if (Game.Instance.hud != null)
                {
                    Game.Instance.hud.DisplayMainText("WAVE DEFEATED!", "New wave coming in " + spawnCooldown.ToString() + " seconds.", 
                        5f, SFML.Graphics.Color.Green, SFML.Graphics.Color.White);
                }
                canSkipWave = true;
                warningSent = false;
                currentWave++;
            }
        }

        // Walks backwards so that removing an entry does not skip the one after it.
        for(int i = spawnedEnemies.Count - 1; i >= 0; i--)
        {
            if(!spawnedEnemies[i].isActive)
            {
                spawnedEnemies.Remove(spawnedEnemies[i]);
            }
        }
    }

    public override void Draw(RenderWindow window)
    {
        // Uses the same conditions as the F skip in Update, so the prompt shows only when F would
        // work.
        if (Utils.Distance(Game.Instance.crystal.Position, Game.Instance.player.Position) <= 100 && !currentWaveBeingPlayed && canSkipWave)
        {
            if (Game.Instance.hud != null)
            {
                Game.Instance.hud.DisplayText(window, "Press F to spawn new wave NOW.",
                    20, new Vector2f(window.Size.X / 2, 10), SFML.Graphics.Color.White, 1);
            }
        }
    }

    /// <summary>
    /// Spawns enemy on a random spawnable tile of the map.
    /// </summary>
    private void SpawnEnemy(Enemy enemyToSpawn)
    {
        // Tries random spawnable tiles until CheckCollisions passes. With no spawnable tiles,
        // Next(0, 0) returns 0 and the indexing throws.
        do
        {
            Random random = new();
            int selectedTile = random.Next(0, Game.Instance.mapBuilder.spawnableTiles.Count);
            enemyToSpawn.Position = new Vector2f(Game.Instance.mapBuilder.spawnableTiles[selectedTile].Position.X, Game.Instance.mapBuilder.spawnableTiles[selectedTile].Position.Y);
        } while (!CheckCollisions(enemyToSpawn));
        // Initialize runs only after the final position is chosen. Adding to spawnedEnemies ties
        // the enemy to the wave, and the game lists make it take part in play and collisions.
        enemyToSpawn.Initialize();
        spawnedEnemies.Add(enemyToSpawn);
        Game.Instance.enemies.Add(enemyToSpawn);
        Game.Instance.collidableObjects.Add(enemyToSpawn);
    }

    /// <summary>
    /// Returns false on any overlap with a wall or with an enemy already in Game.Instance.enemies.
    /// The new enemy is not in that list yet, so it never matches itself.
    /// </summary>
    bool CheckCollisions(Enemy enemy)
    {
        foreach (GameObject wall in Game.Instance.walls)
        {
            if (enemy.collisionRect.Intersects(wall.collisionRect))
            {
                return false;
            }
        }
        foreach (Enemy other in Game.Instance.enemies)
        {
            if (enemy.collisionRect.Intersects(other.collisionRect))
            {
                return false;
            }
        }
        return true;
    }

    public class WaveSetting
    {
        public int smallOrcCount;
        public int bigOrcCount;
        public int necromancerCount;
        /// <summary>
        /// Computed once from the counts given; a lone base's doubled wave leaves it as it is.
        /// </summary>
        public int totalEnemies;

        public WaveSetting(int smallOrcs, int bigOrcs, int necromancers)
        {
            smallOrcCount = smallOrcs;
            bigOrcCount = bigOrcs;
            necromancerCount = necromancers;
            totalEnemies = smallOrcCount + bigOrcCount + necromancerCount;
        }
    }
}
