/*
 * Runs the game from one lazily created instance. It opens the window and runs a loop that, on
 * each pass, dispatches window events and then updates the world, draws it and lets the input and
 * asset managers finish the frame. ResetGame builds a fresh map, pathfinding grid, crystal, player
 * and both enemy bases. Update ends the match with a menu when the player or crystal falls, or,
 * outside infinity mode, when both bases are down. Initialize must run before any frame, and
 * ResetGame must run before a frame with no menu open, because Update and Draw then read player
 * and crystal.
 */
using System.Collections.Generic;
using AStarSharp;
using SFML.Audio;
using SFML.Graphics;
using SFML.System;
using SFML.Window;

/// <summary>
/// Opens the window, runs the frame loop and holds what a game is made of.
/// </summary>
public class Game
{
    private static Game instance;

    /// <summary>
    /// Made on first access; the private constructor does nothing, so the window and HUD exist only
    /// after Initialize.
    /// </summary>
    public static Game Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new Game();
            }
            return instance;
        }
    }

    public RenderWindow window;
    public View gameView;
    public HUD hud;
    public MapBuilder mapBuilder;
    public AStar aStar;
    public Player player;
    public Crystal crystal;

    // Starts at the recommended value the difficulty menu shows.
    public float difficulty = 1;
    public bool gameStarted = false;
    public bool infinityMode = false;
    private bool fullscreen = false;

    public List<Enemy> enemies = new List<Enemy>();
    public List<GameObject> collidableObjects = new List<GameObject>();
    public List<EnemyBase> enemyBases = new List<EnemyBase>();
    public List<MapBuilder.Tile> walls = new List<MapBuilder.Tile>();
    public List<Sound> playingSounds = new List<Sound>();
    public List<DamageIndicator> damageIndicators = new List<DamageIndicator>();

    // The crystal's tile lies between the orc base (107, 171) and the mage base (283, 156).
    private Vector2f crystalTile = new Vector2f(190, 165);

    private Game()
    {

    }

    public void Run()
    {
        Initialize();
        Clock clock = new Clock();
        while (window.IsOpen)
        {
            // Restart returns the time since the last restart, so t is the length of the previous
            // frame in seconds, about 0.0167 at the 60-frame limit.
            float t = clock.Restart().AsSeconds();
            // Handlers attached to the window run here, before Frame reads any input for this
            // pass.
            window.DispatchEvents();
            Frame(t);
        }
    }

    public void Initialize()
    {
        // The window comes first, because InputManager and HUD are both given it.
        CreateWindow();
        AssetManager.Instance.LoadAssets();
        InputManager.Instance.Initialize(window);
        // HUD subscribes to the window's events, so it comes after the window.
        hud = new HUD(window);
    }

    public void Frame(float t)
    {
        Update(t);
        Draw();
        // Clears the one-frame input flags once the game has read them.
        InputManager.Instance.Update(t);
        AssetManager.Instance.CheckSounds(playingSounds);
    }

    private void CreateWindow()
    {
        if (fullscreen)
            window = new RenderWindow(VideoMode.DesktopMode, "Embercell", Styles.Fullscreen);
        else
            window = new RenderWindow(new VideoMode(960, 540), "Embercell", Styles.Default);

        window.SetFramerateLimit(60);
        // Closing ends the loop in Run, which checks IsOpen on each pass.
        window.Closed += (sender, e) => window.Close();
        window.Resized += (sender, e) =>
        {
            // The game view takes the new pixel size, so the world keeps one unit per pixel rather
            // than stretching.
            hud.ResizeHUD(window);
            gameView.Size = new Vector2f(e.Width, e.Height);
        };
        // The view starts at the window's size; Draw centres it on the player each frame.
        gameView = new View(new FloatRect(0, 0, window.Size.X, window.Size.Y));
    }

    private void ToggleFullscreen()
    {
        fullscreen = !fullscreen;
        // Run reads the window field on each pass, so the loop goes on with the new window made
        // below.
        window.Close();
        CreateWindow();
        // Only a new window needs the handlers again; on the same one they would fire twice.
        InputManager.Instance.AssignEvents();
        hud.AssignEvents();
        hud.ResizeHUD(window);
    }

    public void ResetGame(bool infinityMode)
    {
        this.infinityMode = infinityMode;
        // Every shared list is emptied, so nothing from the last match survives; the player's
        // arrows and the old wave spawner go with the replaced Player and Crystal.
        enemies.Clear();
        collidableObjects.Clear();
        enemyBases.Clear();
        walls.Clear();
        damageIndicators.Clear();
        LootSpawner.Instance.spawnedLoot.Clear();

        mapBuilder = new MapBuilder();
        mapBuilder.Initialize(infinityMode);
        // The grid is built from the map's tiles, so it must follow MapBuilder.Initialize.
        aStar = new AStar(mapBuilder.pathfindingTiles);

        // A tile size of 64 would put the crystal at (12160, 10560).
        crystal = new Crystal(crystalTile * mapBuilder.tileSize);
        crystal.Initialize();
        // The player starts two tiles right of the crystal.
        player = new Player(crystal.Position + new Vector2f(2 * mapBuilder.tileSize, 0));
        player.Initialize();

        BaseSpawner.SpawnOrcBase();
        BaseSpawner.SpawnMageBase();
        // Set last; EndGame clears it.
        gameStarted = true;
    }

    public void PlaySound(string name)
    {
        // Each call makes a new Sound and keeps it in playingSounds, so repeated plays of one
        // sound overlap instead of cutting each other off; the list goes to CheckSounds every
        // frame.
        Sound sound = new Sound(AssetManager.Instance.sounds[name]);
        sound.Volume = AssetManager.Instance.soundVolume;
        playingSounds.Add(sound);
        sound.Play();
    }

    private void Update(float t)
    {
        // Tested before the menu check, so F11 works in menus too.
        if (InputManager.Instance.GetKeyDown(Keyboard.Key.F11))
            ToggleFullscreen();

        // While a menu is open the world stands still.
        if (hud.currentMenu != HUD.Menus.NoMenuOpen)
            return;

        // Escape opens the settings menu and skips the rest of this frame, so the world does not
        // move on the frame it opens.
        if (InputManager.Instance.GetKeyDown(Keyboard.Key.Escape))
        {
            hud.currentMenu = HUD.Menus.SettingsMenu;
            return;
        }

        // BackgroundMusic plays between waves and WaveBattleMusic during one. A track that the
        // pause menu paused starts again here.
        bool waveRunning = crystal.waveSpawner.currentWaveBeingPlayed;
        // With a wave running, BackgroundMusic is stopped, and WaveBattleMusic starts if it is not
        // already playing; otherwise the reverse happens. Play runs only when the track is not
        // playing, so the track is not restarted each frame, and it picks up the current volume
        // when it starts.
        AssetManager.Instance.music[waveRunning ? "BackgroundMusic" : "WaveBattleMusic"].Stop();
        Music music = AssetManager.Instance.music[waveRunning ? "WaveBattleMusic" : "BackgroundMusic"];
        if (music.Status != SoundStatus.Playing)
        {
            music.Volume = AssetManager.Instance.musicVolume;
            music.Play();
        }

        // The player moves first, so enemies measure against its new position in this frame.
        player.Update(t);
        crystal.Update(t);
        // Index loops, since these updates add enemies and damage indicators to the lists.
        for (int i = 0; i < enemies.Count; i++)
            enemies[i].Update(t);
        foreach (EnemyBase enemyBase in enemyBases)
            enemyBase.Update(t);
        LootSpawner.Instance.Update(t);
        for (int i = 0; i < damageIndicators.Count; i++)
            damageIndicators[i].Update(t);
        hud.Update(t);

        KeepOutOfWalls(player);
        // Each pair is tested once, since j starts after i, and each object is pushed out of walls
        // before its pairs are handled.
        for (int i = 0; i < collidableObjects.Count; i++)
        {
            KeepOutOfWalls(collidableObjects[i]);
            for (int j = i + 1; j < collidableObjects.Count; j++)
            {
                if (collidableObjects[i].collisionRect.Intersects(collidableObjects[j].collisionRect))
                    Utils.ResolveCollision(collidableObjects[i], collidableObjects[j], false);
            }
        }

        // Removal waits until every update and collision pass is done, so objects switched off
        // this frame still took part in it.
        enemies.RemoveAll(enemy => !enemy.isActive);
        collidableObjects.RemoveAll(collidable => !collidable.isActive);
        damageIndicators.RemoveAll(indicator => !indicator.isActive);

        // The loss test comes first, so losing and winning in the same frame counts as a loss; the
        // indices read the two bases ResetGame adds.
        if (player.health <= 0 || crystal.health <= 0)
        {
            PlaySound("GameOverSound");
            // EndGame opens a menu, so the next Update returns before touching the world.
            EndGame(HUD.Menus.GameOverMenu);
        }
        else if (!infinityMode && !enemyBases[0].isActive && !enemyBases[1].isActive)
        {
            EndGame(HUD.Menus.GameWonMenu);
        }
    }

    private void KeepOutOfWalls(GameObject gameObject)
    {
        foreach (MapBuilder.Tile wall in walls)
        {
            if (gameObject.collisionRect.Intersects(wall.collisionRect))
                Utils.ResolveCollision(gameObject, wall, true);
        }
    }

    /// <summary>
    /// The end screens show the player's coins as the score, and their button leads home.
    /// </summary>
    private void EndGame(HUD.Menus menu)
    {
        hud.currentMenu = menu;
        AssetManager.Instance.music["WaveBattleMusic"].Stop();
        AssetManager.Instance.music["BackgroundMusic"].Stop();
        gameStarted = false;
    }

    private void Draw()
    {
        window.Clear(Color.Black);

        if (hud.currentMenu == HUD.Menus.NoMenuOpen)
        {
            // Following the player puts all world drawing below in map coordinates.
            gameView.Center = player.Position;
            window.SetView(gameView);

            // Drawn back to front: ground, collidables, bases, loot, crystal, enemies, the player,
            // tiles drawn over the player, then damage numbers.
            mapBuilder.DrawBackground(window);
            mapBuilder.DrawCollidables(window);
            if (infinityMode)
                mapBuilder.DrawInfinityModeTiles(window);

            foreach (EnemyBase enemyBase in enemyBases)
                enemyBase.Draw(window);
            LootSpawner.Instance.Draw(window);
            crystal.Draw(window);
            foreach (Enemy enemy in enemies)
            {
                // Far enemies are skipped only for drawing; they still update.
                if (Utils.Distance(enemy.Position, player.Position) < mapBuilder.objectsRenderDistance)
                    enemy.Draw(window);
            }
            player.Draw(window);
            mapBuilder.DrawAfterPlayerTiles(window);
            foreach (DamageIndicator indicator in damageIndicators)
                indicator.Draw(window);

            hud.DisplayCrystalHealth(window, crystal.maxHealth, crystal.health, 400, 20);
            hud.DisplayDirectionArrow(window);
            hud.Draw(window);
            crystal.waveSpawner.Draw(window);
        }

        // Menus are drawn through the HUD view on every frame, whether or not the world was drawn.
        window.SetView(hud.hudView);
        hud.DisplayMenu(window);
        window.Display();
    }
}
