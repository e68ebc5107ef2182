/*
 * Runs the game's screen-space overlay: the menus with their buttons and sliders, timed on-screen
 * messages, the crystal health bar and the direction arrows. The single currentMenu value picks
 * what DisplayMenu draws, which menu music plays, and which buttons the three mouse handlers
 * update or act on. Clicks change currentMenu, and because it is public, other code can set it
 * too. Everything is drawn through hudView, a view sized to the window in pixels, with sizes and
 * offsets scaled by resizeFactor, which ResizeHUD keeps in step with the window width.
 * DisplayMainText starts a message that Update counts down and Draw shows.
 */
using SFML.Audio;
using SFML.Graphics;
using SFML.System;
using SFML.Window;
using System;

public class HUD
{
    /// <summary>
    /// Recreated by ResizeHUD so that one view unit stays one window pixel, and set on the window
    /// before each HUD draw call so that HUD drawing ignores any game camera view.
    /// </summary>
    public View hudView;
    /// <summary>
    /// Drives drawing, music and input handling. Most handlers check it before acting on a button,
    /// so a button that is hidden under another menu does nothing when clicked.
    /// </summary>
    public Menus currentMenu = Menus.MainMenu;

    private Button mainMenuButton;
    private Button settingsButton;
    private Button startGameButton;
    private Button infinityModeButton;
    private Button quitGameButton;
    private Button impressumButton;

    private Button backButton_settings;
    private Button quitButton;

    private Slider soundVolumeSlider;
    /// <summary>
    /// Set by the mouse-moved handler when a drag starts over this slider. It stays true until any
    /// mouse release, so the drag keeps adjusting the value even after the cursor leaves the
    /// slider.
    /// </summary>
    private bool adjustingSoundSlider = false;
    private Slider musicVolumeSlider;
    private bool adjustingMusicSlider = false;

    private Button backButton_difficulty;
    private Button startButton;
    private Slider difficultySlider;
    private bool adjustingDifficultySlider = false;

    private Button backButton_story;
    private Button nextPageButton;
    private Button previousPageButton;

    private Button backButton_impressum;

    private Button resumeButton;

    /// <summary>
    /// True while a timed message is showing. Update clears it once mainTextTimer reaches zero or
    /// below.
    /// </summary>
    public bool displayMainText = false;
    public float mainTextTimer = 0;

    /// <summary>
    /// These two Text objects only hold the current strings and colours. Draw passes them to
    /// DisplayText, which builds a new label each frame, so their own positions are never used.
    /// </summary>
    private Text mainText;
    private Text subText;

    private Texture arrowTexture;
    private Sprite arrowSprite;
    private Sprite enemyArrowSprite;
    private Sprite gameOverBackground;
    private Sprite gameWonBackground;
    private Sprite menuBackground;

    /// <summary>
    /// Multiplier for HUD sizes and offsets relative to the window size at construction. It starts
    /// at 1 and is changed only by ResizeHUD.
    /// </summary>
    public float resizeFactor = 1;

    /// <summary>
    /// Story page index, kept between 1 and 3 by the next and previous page handlers. It selects
    /// the texture key StoryPage1 to StoryPage3.
    /// </summary>
    private int currentPage = 1;

    public HUD(RenderWindow window)
    {
        // The view rectangle matches the window in pixels and the viewport covers the whole
        // window, so mouse event pixel coordinates line up with HUD positions without any
        // conversion.
        hudView = new View(new FloatRect(0, 0, window.Size.X, window.Size.Y));
        hudView.Viewport = new FloatRect(0, 0, 1, 1);
        window.SetView(hudView);


        // The handlers read currentMenu on every event, so they run in every menu state and filter
        // the input themselves.
        Game.Instance.window.MouseButtonReleased += Window_MouseButtonReleased;
        Game.Instance.window.MouseMoved += Window_MouseMoved;
        Game.Instance.window.MouseButtonPressed += Window_MouseButtonPressed;

        mainText = new Text("", AssetManager.Instance.fonts["Pixellari"], 30);
        mainText.FillColor = Color.Green;
        mainText.OutlineColor = Color.Black;
        mainText.OutlineThickness = 2;

        subText = new Text("", AssetManager.Instance.fonts["Pixellari"], 20);
        subText.FillColor = Color.Green;
        subText.OutlineColor = Color.Black;
        subText.OutlineThickness = 1;

        // The starting positions here are placeholders. DisplayMenu sets each button's sprite
        // position and scale again every frame before drawing it.
        mainMenuButton = new Button(new Vector2f(window.Size.X / 2, window.Size.Y / 2), new Texture("Assets/GUI/RestartButton.png"), new Texture("Assets/GUI/RestartButton_Hovered.png"), new Texture("Assets/GUI/RestartButton_Pressed.png"));
        startGameButton = new Button(new Vector2f(window.Size.X / 2, window.Size.Y / 2 + 200), new Texture("Assets/GUI/StoryModeButton.png"), new Texture("Assets/GUI/StoryModeButton_Hovered.png"), new Texture("Assets/GUI/StoryModeButton_Pressed.png"));
        settingsButton = new Button(new Vector2f(window.Size.X / 2, window.Size.Y / 2 + 100), new Texture("Assets/GUI/SettingsButton.png"), new Texture("Assets/GUI/SettingsButton_Hovered.png"), new Texture("Assets/GUI/SettingsButton_Pressed.png"));
        quitGameButton = new Button(new Vector2f(window.Size.X / 2, window.Size.Y / 2 + 100), new Texture("Assets/GUI/QuitGameButton.png"), new Texture("Assets/GUI/QuitGameButton_Hovered.png"), new Texture("Assets/GUI/QuitGameButton_Pressed.png"));

        // Each back button loads its own copies of the same three textures instead of sharing
        // them.
        backButton_settings = new Button(new Vector2f(window.Size.X / 2, window.Size.Y / 2 + 100), new Texture("Assets/GUI/BackButton.png"), new Texture("Assets/GUI/BackButton_Hovered.png"), new Texture("Assets/GUI/BackButton_Pressed.png"));
        quitButton = new Button(new Vector2f(window.Size.X / 2, window.Size.Y / 2 + 100), new Texture("Assets/GUI/HomeButton.png"), new Texture("Assets/GUI/HomeButton_Hovered.png"), new Texture("Assets/GUI/HomeButton_Pressed.png"));

        nextPageButton = new Button(new Vector2f(window.Size.X / 2, window.Size.Y / 2 + 100), new Texture("Assets/GUI/NextPageButton.png"), new Texture("Assets/GUI/NextPageButton_Hovered.png"), new Texture("Assets/GUI/NextPageButton_Pressed.png"));
        previousPageButton = new Button(new Vector2f(window.Size.X / 2, window.Size.Y / 2 + 100), new Texture("Assets/GUI/PreviousPageButton.png"), new Texture("Assets/GUI/PreviousPageButton_Hovered.png"), new Texture("Assets/GUI/PreviousPageButton_Pressed.png"));

        backButton_difficulty = new Button(new Vector2f(window.Size.X / 2, window.Size.Y / 2 + 100), new Texture("Assets/GUI/BackButton.png"), new Texture("Assets/GUI/BackButton_Hovered.png"), new Texture("Assets/GUI/BackButton_Pressed.png"));

        backButton_story = new Button(new Vector2f(window.Size.X / 2, window.Size.Y / 2 + 100), new Texture("Assets/GUI/BackButton.png"), new Texture("Assets/GUI/BackButton_Hovered.png"), new Texture("Assets/GUI/BackButton_Pressed.png"));

        impressumButton = new Button(new Vector2f(window.Size.X / 2, window.Size.Y / 2 + 100), new Texture("Assets/GUI/ImpressumButton.png"), new Texture("Assets/GUI/ImpressumButton_Hovered.png"), new Texture("Assets/GUI/ImpressumButton_Pressed.png"));

        infinityModeButton = new Button(new Vector2f(window.Size.X / 2, window.Size.Y / 2 + 200), new Texture("Assets/GUI/InfinityModeButton.png"), new Texture("Assets/GUI/InfinityModeButton_Hovered.png"), new Texture("Assets/GUI/InfinityModeButton_Pressed.png"));
        startButton = new Button(new Vector2f(window.Size.X / 2, window.Size.Y / 2 + 200), new Texture("Assets/GUI/StartGameButton.png"), new Texture("Assets/GUI/StartGameButton_Hovered.png"), new Texture("Assets/GUI/StartGameButton_Pressed.png"));

        backButton_impressum = new Button(new Vector2f(window.Size.X / 2, window.Size.Y / 2 + 100), new Texture("Assets/GUI/BackButton.png"), new Texture("Assets/GUI/BackButton_Hovered.png"), new Texture("Assets/GUI/BackButton_Pressed.png"));

        resumeButton = new Button(new Vector2f(window.Size.X / 2, window.Size.Y / 2 + 100), new Texture("Assets/GUI/ResumeButton.png"), new Texture("Assets/GUI/ResumeButton_Hovered.png"), new Texture("Assets/GUI/ResumeButton_Pressed.png"));

        // The volume and difficulty sliders are built with the same arguments. DisplayMenu later
        // moves their backgrounds and handles to their menu rows.
        soundVolumeSlider = new Slider(new Vector2f(window.Size.X / 2, window.Size.Y / 2), 200f, 20f, 0f, 100f);
        musicVolumeSlider = new Slider(new Vector2f(window.Size.X / 2, window.Size.Y / 2), 200f, 20f, 0f, 100f);

        arrowTexture = new Texture("Assets/GUI/Arrow.png");

        arrowSprite = new Sprite(arrowTexture);
        arrowSprite.Scale = new Vector2f(0.5f, 0.5f);
        // Centring the origin makes the sprite rotate around its middle, so it turns in place
        // toward its target.
        arrowSprite.Origin = new Vector2f(arrowSprite.Texture.Size.X / 2, arrowSprite.Texture.Size.Y / 2);

        enemyArrowSprite = new Sprite(arrowTexture);
        enemyArrowSprite.Scale = new Vector2f(0.5f, 0.5f);
        enemyArrowSprite.Origin = new Vector2f(enemyArrowSprite.Texture.Size.X / 2, enemyArrowSprite.Texture.Size.Y / 2);

        difficultySlider = new Slider(new Vector2f(window.Size.X / 2, window.Size.Y / 2), 200f, 20f, 0f, 100f);


        // Moves the difficulty handle 50 pixels left of where the Slider constructor put it. This
        // happens once, before any drag updates the handle.
        difficultySlider.sliderHandle.Position = new Vector2f(difficultySlider.sliderHandle.Position.X - 50, difficultySlider.sliderHandle.Position.Y);

        menuBackground = new Sprite(new Texture("Assets/MainMenuBackground.png"));
        gameOverBackground = new Sprite(new Texture("Assets/GameOverScreenBackground.png"));
        gameWonBackground = new Sprite(new Texture("Assets/GameWonScreenBackground.png"));
    }

    /// <summary>
    /// Attaches the same three handlers as the constructor. In C#, each += adds another
    /// subscription, so every call to this method adds another run of each handler per event.
    /// </summary>
    public void AssignEvents()
    {
        Game.Instance.window.MouseButtonReleased += Window_MouseButtonReleased;
        Game.Instance.window.MouseMoved += Window_MouseMoved;
        Game.Instance.window.MouseButtonPressed += Window_MouseButtonPressed;
    }

    public enum Menus
    {
        MainMenu,
        SettingsMenu,
        DifficultyMenu,
        GameOverMenu,
        GameWonMenu,
        StoryMenu,
        ImpressumMenu,
        NoMenuOpen,
        LoadingScreen
    }

    /// <summary>
    /// Builds and draws a new label on every call. The font size and the Y coordinate are
    /// multiplied by resizeFactor, but X is used as given, so callers pass X already scaled or
    /// taken from the window size. With textPositioning 1 the label is centred on the position,
    /// with 2 its bottom-right corner sits there, and any other value leaves the top-left corner
    /// there.
    /// </summary>
    public void DisplayText(RenderWindow window, string text, uint size, Vector2f position, Color color, int textPositioning)
    {
        // The cast truncates toward zero. For example, size 20 at resizeFactor 0.75 gives font
        // size 15, and size 15 at 0.9 gives 13.5, which becomes 13.
        Text label = new Text(text, AssetManager.Instance.fonts["Pixellari"], (uint)(size * resizeFactor));
        label.Position = new Vector2f(position.X, position.Y * resizeFactor);
        label.FillColor = color;
        label.OutlineColor = Color.Black;
        label.OutlineThickness = 2;
        label.LetterSpacing = 1.5f;

        if (textPositioning == 1)
        {
            // The bounds are measured before the origin is set. The origin is in local
            // coordinates, so half the width and height puts the text's middle at Position.
            label.Origin = new Vector2f(label.GetGlobalBounds().Width/2, label.GetGlobalBounds().Height/ 2);
        }
        else if(textPositioning == 2)
        {
            label.Origin = new Vector2f(label.GetGlobalBounds().Width, label.GetGlobalBounds().Height);
        }

        // The view is set again because other draws between HUD calls may have switched the window
        // to a game camera.
        window.SetView(hudView);
        window.Draw(label);
    }

    /// <summary>
    /// Points one arrow from the player to the crystal and one to an enemy base, and draws their
    /// labels plus the wave countdown. It reads enemyBases[0] and enemyBases[1], so it needs at
    /// least two entries.
    /// </summary>
    public void DisplayDirectionArrow(RenderWindow window)
    {
        // Atan2 takes dy first and then dx, and the result is converted from radians to degrees
        // for Sprite.Rotation. SFML's y axis points down, so a crystal straight below the player
        // gives dy > 0 and dx = 0, which is 90 degrees: clockwise from pointing right.
        float angle = (float)Math.Atan2(Game.Instance.crystal.Position.Y - Game.Instance.player.Position.Y, Game.Instance.crystal.Position.X - Game.Instance.player.Position.X)* (180.0f / (float)Math.PI);

        arrowSprite.Rotation = angle;
        arrowSprite.Scale = new Vector2f(0.5f*resizeFactor, 0.5f*resizeFactor);
        arrowSprite.Position = new Vector2f(50 * resizeFactor, 100 * resizeFactor);


        // Only Y is scaled inside DisplayText, so the 135 here becomes 135 * resizeFactor, which
        // keeps the label just under the arrow at 100 * resizeFactor.
        DisplayText(window, "BASE", 20, new Vector2f(50 * resizeFactor , 135), Color.White, 1);


        Vector2f enemyBasePosition;

        // If exactly one base is active, the arrow points to it. If both are active, or both are
        // inactive, the closer base is picked. When the distances are equal, index 1 wins, because
        // the check uses a strict less-than.
        if (Game.Instance.enemyBases[0].isActive && !Game.Instance.enemyBases[1].isActive)
        {
            enemyBasePosition = Game.Instance.enemyBases[0].Position;
        }
        else if (!Game.Instance.enemyBases[0].isActive && Game.Instance.enemyBases[1].isActive)
        {
            enemyBasePosition = Game.Instance.enemyBases[1].Position;
        }
        else if (Utils.Distance(Game.Instance.enemyBases[0].Position, Game.Instance.player.Position) < Utils.Distance(Game.Instance.enemyBases[1].Position, Game.Instance.player.Position))
        {
            enemyBasePosition = Game.Instance.enemyBases[0].Position;
        }
        else
        {
            enemyBasePosition = Game.Instance.enemyBases[1].Position;
        }

        angle = (float)Math.Atan2(enemyBasePosition.Y - Game.Instance.player.Position.Y, enemyBasePosition.X - Game.Instance.player.Position.X) * (180.0f / (float)Math.PI);

        enemyArrowSprite.Rotation = angle;
        enemyArrowSprite.Scale = new Vector2f(0.5f*resizeFactor, 0.5f*resizeFactor);
        enemyArrowSprite.Position = new Vector2f(50 * resizeFactor, 190 * resizeFactor);

        // Shows the countdown only between waves. The cast truncates, so 4.9 seconds left shows as
        // "New Wave in 4s". Positioning mode 2 anchors the text's right edge 10 scaled pixels from
        // the window edge.
        if(Game.Instance.crystal.waveSpawner != null && !Game.Instance.crystal.waveSpawner.currentWaveBeingPlayed)
            DisplayText(window, "New Wave in " + ((int)Game.Instance.crystal.waveSpawner.currentSpawnCooldown).ToString() + "s", 15, new Vector2f(window.Size.X - 10 * resizeFactor, 20 * resizeFactor), Color.White, 2);

        DisplayText(window, "Nearest", 15, new Vector2f(50 * resizeFactor, 225), Color.White, 1);
        DisplayText(window, "enemy base", 15, new Vector2f(50 * resizeFactor, 245), Color.White, 1);

        // Both arrows are drawn after their labels, so they appear on top of them.
        window.SetView(hudView);
        window.Draw(enemyArrowSprite);
        window.Draw(arrowSprite);
    }

    /// <summary>
    /// Only stores the message. Update counts the duration down, and Draw renders it while
    /// displayMainText is true. A new call replaces a message that is still showing and restarts
    /// the timer.
    /// </summary>
    public void DisplayMainText(string mText, string sText, float duration, Color mColor, Color sColor)
    {
        displayMainText = true;
        mainTextTimer = duration;
        mainText.DisplayedString = mText;
        subText.DisplayedString = sText;
        mainText.FillColor = mColor;
        subText.FillColor = sColor;

    }


    /// <summary>
    /// t is subtracted directly from the duration given to DisplayMainText, so both must use the
    /// same time unit. The flag drops on the first update where the remaining time is zero or
    /// below.
    /// </summary>
    public void Update(float t)
    {
        if (displayMainText)
        {
            mainTextTimer -= t;

            if (mainTextTimer <= 0)
            {
                displayMainText = false;
            }                
        }
    }

    public void Draw(RenderWindow window)
    {
        if (displayMainText)
        {
            // The stored FillColor holds the colour passed to DisplayMainText and is re-applied to
            // the temporary label. The base Y of 100 is scaled by DisplayText.
            DisplayText(window, mainText.DisplayedString, 40, new Vector2f(window.Size.X / 2, 100), mainText.FillColor, 1);

            // With an empty sub string, only the main line is drawn.
            if(subText.DisplayedString != "")
            {
                DisplayText(window, subText.DisplayedString, 20, new Vector2f(window.Size.X / 2, 135), subText.FillColor, 1);
            }
            
        }
    }

    /// <summary>
    /// Draws a black bar with a red fill whose width is health / maxHealth of the full width. Both
    /// bars are centred at the top middle of the window, 30 scaled pixels down.
    /// </summary>
    public void DisplayCrystalHealth(RenderWindow window, int maxHealth, int health, float width, float height)
    {
        window.SetView(hudView);
        width *= resizeFactor;
        height *= resizeFactor;

        RectangleShape rectangle = new RectangleShape(new Vector2f(width, height));
        RectangleShape progressRectangle = new RectangleShape(new Vector2f(width, height));

        rectangle.FillColor = Color.Black;
        rectangle.OutlineThickness = 2;
        rectangle.OutlineColor = Color.Black;
        rectangle.Position = new Vector2f(window.Size.X / 2, 30 * resizeFactor);
        rectangle.Origin = new Vector2f(width / 2, height / 2);

        progressRectangle.FillColor = Color.Red;
        progressRectangle.Position = new Vector2f(window.Size.X / 2, 30 * resizeFactor);
        // The origin is set from the full width before the size is shrunk, and changing the size
        // does not move the origin. So the red fill stays aligned to the left edge of the black
        // bar instead of re-centring.
        progressRectangle.Origin = new Vector2f(width / 2, height / 2);

        // The health is cast to float first, which prevents integer division. For example, health
        // 25 of 100 with width 200 gives 0.25 * 200 = 50 pixels. When maxHealth is 0, the float
        // division gives infinity or NaN rather than throwing an exception.
        float progressWidth = ((float)health / maxHealth) * width;

        progressRectangle.Size = new Vector2f(progressWidth, height);        

        window.Draw(rectangle);
        window.Draw(progressRectangle);

    }


    /// <summary>
    /// Called every frame. It first makes the music match currentMenu, then draws that menu. The
    /// draw blocks are separate if statements, but each one tests a different single value, so only
    /// one runs.
    /// </summary>
    public void DisplayMenu(RenderWindow window)
    {
        // MenuMusic plays in the main, settings, difficulty and Impressum menus, and StoryMusic
        // plays in the story menu. Play is only called when the track is not already playing, so
        // calling this every frame does not restart it. All other states stop both tracks.
        if(currentMenu == Menus.MainMenu || currentMenu == Menus.SettingsMenu || currentMenu == Menus.DifficultyMenu || currentMenu == Menus.ImpressumMenu)
        {
            if(AssetManager.Instance.music["StoryMusic"].Status == SoundStatus.Playing)
            {
                AssetManager.Instance.music["StoryMusic"].Stop();
            }

            if(AssetManager.Instance.music["MenuMusic"].Status != SoundStatus.Playing)
            {
                AssetManager.Instance.music["MenuMusic"].Volume = AssetManager.Instance.musicVolume;
                AssetManager.Instance.music["MenuMusic"].Play();
            }
        }
        else if(currentMenu == Menus.StoryMenu)
        {
            if (AssetManager.Instance.music["MenuMusic"].Status == SoundStatus.Playing)
            {
                AssetManager.Instance.music["MenuMusic"].Stop();
            }

            if (AssetManager.Instance.music["StoryMusic"].Status != SoundStatus.Playing)
            {
                AssetManager.Instance.music["StoryMusic"].Volume = AssetManager.Instance.musicVolume;
                AssetManager.Instance.music["StoryMusic"].Play();
            }
        }
        else
        {
            if (AssetManager.Instance.music["StoryMusic"].Status == SoundStatus.Playing)
            {
                AssetManager.Instance.music["StoryMusic"].Stop();
            }

            if (AssetManager.Instance.music["MenuMusic"].Status == SoundStatus.Playing)
            {
                AssetManager.Instance.music["MenuMusic"].Stop();
            }
        }
        

        if (currentMenu == Menus.GameOverMenu || currentMenu == Menus.GameWonMenu)
        {
            // Both end screens share the same layout and differ only in background, title and
            // colour.
            Sprite bg = currentMenu == Menus.GameOverMenu ? gameOverBackground : gameWonBackground;

            // The origin is taken from the global bounds, which include any scale. No scale is set
            // on these backgrounds here, so the centre is the image centre.
            bg.Origin = new Vector2f(bg.GetGlobalBounds().Width / 2, bg.GetGlobalBounds().Height / 2);
            bg.Position = new Vector2f(window.Size.X / 2, window.Size.Y / 2);
            window.Draw(bg);

            if (currentMenu == Menus.GameOverMenu)
            {
                DisplayText(window, "GAME OVER", 50, new Vector2f(window.Size.X / 2, 150), Color.Red, 1);
            }                
            else
            {
                DisplayText(window, "VICTORY", 50, new Vector2f(window.Size.X / 2, 150), Color.Green, 1);
            }

            // The score shown is the player's coin count.
            DisplayText(window, "Score reached: " + Game.Instance.player.coins.ToString(), 20, new Vector2f(window.Size.X / 2, 200), Color.White, 1);

            mainMenuButton._sprite.Position = new Vector2f(window.Size.X / 2, window.Size.Y / 2);
            mainMenuButton._sprite.Scale = new Vector2f(1.5f * resizeFactor, 1.5f * resizeFactor);

            mainMenuButton.Draw(window);
        }

        // The five buttons are stacked 60 scaled pixels apart, centred on the window's middle row.
        if (currentMenu == Menus.MainMenu)
        {
            DrawBackground(window);

            DisplayText(window, "EMBERCELL", 75, new Vector2f(window.Size.X / 2, 100), Color.White, 1);

            startGameButton._sprite.Position = new Vector2f(window.Size.X / 2, window.Size.Y / 2 + (-60 * resizeFactor));
            startGameButton._sprite.Scale = new Vector2f(1.5f * resizeFactor, 1.5f * resizeFactor);

            infinityModeButton._sprite.Position = new Vector2f(window.Size.X / 2, window.Size.Y / 2 + (0 * resizeFactor));
            infinityModeButton._sprite.Scale = new Vector2f(1.5f * resizeFactor, 1.5f * resizeFactor);

            settingsButton._sprite.Position = new Vector2f(window.Size.X / 2, window.Size.Y / 2 + (60 * resizeFactor));
            settingsButton._sprite.Scale = new Vector2f(1.5f * resizeFactor, 1.5f * resizeFactor);

            impressumButton._sprite.Position = new Vector2f(window.Size.X / 2, window.Size.Y / 2 + (120 * resizeFactor));
            impressumButton._sprite.Scale = new Vector2f(1.5f * resizeFactor, 1.5f * resizeFactor);

            quitGameButton._sprite.Position = new Vector2f(window.Size.X / 2, window.Size.Y / 2 + (180 * resizeFactor));
            quitGameButton._sprite.Scale = new Vector2f(1.5f * resizeFactor, 1.5f * resizeFactor);


            impressumButton.Draw(window);
            startGameButton.Draw(window);
            settingsButton.Draw(window);
            quitGameButton.Draw(window);
            infinityModeButton.Draw(window);
        }

        if (currentMenu == Menus.SettingsMenu)
        {
            // The game tracks are paused on every frame this menu is open. Pause keeps their
            // playback position, unlike the Stop calls in the quit and back handlers.
            AssetManager.Instance.music["WaveBattleMusic"].Pause();
            AssetManager.Instance.music["BackgroundMusic"].Pause();

            DrawBackground(window);
            
            // The same menu acts as a pause screen once a game is running. It then shows the
            // Resume and Home buttons in place of the Back button, at the same 120 and 180
            // offsets.
            if (Game.Instance.gameStarted)
            {
                resumeButton._sprite.Position = new Vector2f(window.Size.X / 2, window.Size.Y / 2 + (120 * resizeFactor));
                resumeButton._sprite.Scale = new Vector2f(1.5f * resizeFactor, 1.5f * resizeFactor);

                DisplayText(window, "PAUSED", 50, new Vector2f(window.Size.X / 2, 70), Color.White, 1);
            }
            else
            {
                DisplayText(window, "SETTINGS", 50, new Vector2f(window.Size.X / 2, 70), Color.White, 1);
            }

            DisplayText(window, "Fullscreen: F11", 20, new Vector2f(window.Size.X / 2, 130), Color.White, 1);

            // quitGameButton is positioned here but not drawn in this menu, and its click handler
            // only reacts in the main menu.
            quitGameButton._sprite.Position = new Vector2f(window.Size.X / 2, window.Size.Y / 2 + (180 * resizeFactor));
            quitGameButton._sprite.Scale = new Vector2f(1.5f * resizeFactor, 1.5f * resizeFactor);

            backButton_settings._sprite.Position = new Vector2f(window.Size.X / 2, window.Size.Y / 2 + (120 * resizeFactor));
            backButton_settings._sprite.Scale = new Vector2f(1.5f * resizeFactor, 1.5f * resizeFactor);

            quitButton._sprite.Position = new Vector2f(window.Size.X / 2, window.Size.Y / 2 + (180 * resizeFactor));
            quitButton._sprite.Scale = new Vector2f(1.5f * resizeFactor, 1.5f * resizeFactor);

            DisplayText(window, "Sounds-Volume", 20, new Vector2f(window.Size.X / 2, 170), Color.White, 1);

            soundVolumeSlider.sliderBackground.Position = new Vector2f(window.Size.X / 2, window.Size.Y / 2 + (-60 * resizeFactor));
            soundVolumeSlider.sliderBackground.Scale = new Vector2f(2 * resizeFactor, 2 * resizeFactor);

            // The handle keeps its X, which holds the dragged value, and only its Y is moved onto
            // the background row for the current window size.
            soundVolumeSlider.sliderHandle.Position = new Vector2f(soundVolumeSlider.sliderHandle.Position.X, window.Size.Y / 2 + (-60 * resizeFactor));
            soundVolumeSlider.sliderHandle.Scale = new Vector2f(2 * resizeFactor, 2 * resizeFactor);
            // Called with 0 after the background and handle are repositioned for this frame,
            // before the slider is drawn.
            soundVolumeSlider.UpdateSliderPosition(0);

            soundVolumeSlider.Draw(window);

            // The label's Y of 259 is scaled by DisplayText, while the slider row uses
            // window-centre offsets, so the two line up only for the window height they were tuned
            // for.
            DisplayText(window, "Music-Volume", 20, new Vector2f(window.Size.X / 2, 259), Color.White, 1);

            musicVolumeSlider.sliderBackground.Position = new Vector2f(window.Size.X / 2, window.Size.Y / 2 + (30 * resizeFactor));
            musicVolumeSlider.sliderBackground.Scale = new Vector2f(2 * resizeFactor, 2 * resizeFactor);

            musicVolumeSlider.sliderHandle.Position = new Vector2f(musicVolumeSlider.sliderHandle.Position.X, window.Size.Y / 2 + (30 * resizeFactor));
            musicVolumeSlider.sliderHandle.Scale = new Vector2f(2 * resizeFactor, 2 * resizeFactor);
            musicVolumeSlider.UpdateSliderPosition(0);

            musicVolumeSlider.Draw(window);

            if (Game.Instance.gameStarted)
            {
                quitButton.Draw(window);
                resumeButton.Draw(window);
            }
            else
            {
                backButton_settings.Draw(window);
            }
        }

        if (currentMenu == Menus.DifficultyMenu)
        {

            DrawBackground(window);


            // Start sits 150 scaled pixels below the centre and Back sits 210 below it. The
            // difficulty slider uses the same row as the sound slider in the settings menu.
            startButton._sprite.Position = new Vector2f(window.Size.X / 2, window.Size.Y / 2 + (150 * resizeFactor));
            startButton._sprite.Scale = new Vector2f(1.5f * resizeFactor, 1.5f * resizeFactor);

            backButton_difficulty._sprite.Position = new Vector2f(window.Size.X / 2, window.Size.Y / 2 + (210 * resizeFactor));
            backButton_difficulty._sprite.Scale = new Vector2f(1.5f * resizeFactor, 1.5f * resizeFactor);

            DisplayText(window, "Choose Difficulty", 20, new Vector2f(window.Size.X / 2, 170), Color.White, 1);

            difficultySlider.sliderBackground.Position = new Vector2f(window.Size.X / 2, window.Size.Y / 2 + (-60 * resizeFactor));
            difficultySlider.sliderBackground.Scale = new Vector2f(2 * resizeFactor, 2 * resizeFactor);

            difficultySlider.sliderHandle.Position = new Vector2f(difficultySlider.sliderHandle.Position.X, window.Size.Y / 2 + (-60 * resizeFactor));
            difficultySlider.sliderHandle.Scale = new Vector2f(2 * resizeFactor, 2 * resizeFactor);

            difficultySlider.UpdateSliderPosition(0);

            DisplayText(window, "Recommended: 1", 20, new Vector2f(window.Size.X / 2, 275), Color.White, 1);
            // Game.Instance.difficulty is written by the mouse-moved handler while the slider is
            // dragged. Both lines show that same value.
            DisplayText(window, "Enemy stats will be multiplied by: " + Game.Instance.difficulty.ToString(), 20, new Vector2f(window.Size.X / 2, 300), Color.White, 1);
            DisplayText(window, "Score will be multiplied by: " + Game.Instance.difficulty.ToString(), 20, new Vector2f(window.Size.X / 2, 325), Color.White, 1);

            backButton_difficulty.Draw(window);
            difficultySlider.Draw(window);
            startButton.Draw(window);
        }

        if(currentMenu == Menus.StoryMenu)
        {
            DrawBackground(window);

            // The page texture is chosen by currentPage, so the textures for pages 1 to 3 must
            // be loaded.
            Sprite sprite = new Sprite(AssetManager.Instance.textures["StoryPage" + currentPage.ToString()]);
            // The origin is computed before the scale is applied, so it is the unscaled centre,
            // which is what Origin expects in local coordinates.
            sprite.Origin = new Vector2f(sprite.GetGlobalBounds().Width / 2, sprite.GetGlobalBounds().Height / 2);
            sprite.Scale = new Vector2f(0.5f*resizeFactor, 0.5f*resizeFactor);
            sprite.Position = new Vector2f(window.Size.X / 2, window.Size.Y / 2);

            window.Draw(sprite);

            // The back button sits at a fixed scaled corner offset, while the page arrows sit 250
            // scaled pixels on either side of the window centre.
            backButton_story._sprite.Position = new Vector2f(100 * resizeFactor, 50 * resizeFactor);
            backButton_story._sprite.Scale = new Vector2f(1.5f * resizeFactor, 1.5f * resizeFactor);

            nextPageButton._sprite.Position = new Vector2f(window.Size.X / 2 + (250 * resizeFactor), window.Size.Y / 2);
            nextPageButton._sprite.Scale = new Vector2f(2 * resizeFactor, 2 * resizeFactor);

            previousPageButton._sprite.Position = new Vector2f(window.Size.X / 2 + (-250 * resizeFactor), window.Size.Y / 2);
            previousPageButton._sprite.Scale = new Vector2f(2 * resizeFactor, 2 * resizeFactor);

            backButton_story.Draw(window);
            previousPageButton.Draw(window);
            nextPageButton.Draw(window);

        }

        // Shows three fixed credit lines and a Back button under the centre.
        if(currentMenu == Menus.ImpressumMenu)
        {
            DrawBackground(window);

            DisplayText(window, "Impressum", 30, new Vector2f(window.Size.X / 2, 140), Color.White, 1);

            DisplayText(window, "Studiengang: MultiMediaTechnology / Beispiel-Hochschule", 20, new Vector2f(window.Size.X / 2, 210), Color.White, 1);
            DisplayText(window, "Zweck: MultiMediaProjekt 1", 20, new Vector2f(window.Size.X / 2, 240), Color.White, 1);
            DisplayText(window, "Autor: Alex Beispiel", 20, new Vector2f(window.Size.X / 2, 270), Color.White, 1);

            backButton_impressum._sprite.Position = new Vector2f(window.Size.X / 2, window.Size.Y / 2 + (100 * resizeFactor));
            backButton_impressum._sprite.Scale = new Vector2f(1.5f * resizeFactor, 1.5f * resizeFactor);

            backButton_impressum.Draw(window);
        }
    }

 
    /// <summary>
    /// Re-centres the background on each call, so it stays in the middle after a resize. It is not
    /// scaled to fill the window.
    /// </summary>
    private void DrawBackground(RenderWindow window)
    {
        menuBackground.Origin = new Vector2f(menuBackground.GetGlobalBounds().Width / 2, menuBackground.GetGlobalBounds().Height / 2);
        menuBackground.Position = new Vector2f(window.Size.X / 2, window.Size.Y / 2);
        window.Draw(menuBackground);
    }

    /// <summary>
    /// Scales resizeFactor by the ratio of the new window width to the old view width, then
    /// rebuilds the view at the new size. Because the view always matches the window afterward, the
    /// factors multiply into current width divided by starting width. For example, going from 1280
    /// to 1920 gives 1.5. The height ratio is not used.
    /// </summary>
    public void ResizeHUD(RenderWindow window)
    {
        resizeFactor *= window.Size.X / hudView.Size.X;

        hudView = new View(new FloatRect(0, 0, window.Size.X, window.Size.Y));
        hudView.Viewport = new FloatRect(0, 0, 1, 1);
        window.SetView(hudView);

    }


    /// <summary>
    /// A press updates only the buttons visible in the current menu, passing the live left-button
    /// state so they can show their pressed texture. The actual actions happen on release.
    /// </summary>
    public void Window_MouseButtonPressed(object sender, MouseButtonEventArgs e)
    {
        Vector2f mousePosition = new Vector2f(e.X, e.Y);

        if(currentMenu == Menus.GameOverMenu || currentMenu == Menus.GameWonMenu)
        {
            mainMenuButton.Update(mousePosition, Mouse.IsButtonPressed(Mouse.Button.Left));
        }

        if(currentMenu == Menus.MainMenu)
        {
            startGameButton.Update(mousePosition, Mouse.IsButtonPressed(Mouse.Button.Left));
            settingsButton.Update(mousePosition, Mouse.IsButtonPressed(Mouse.Button.Left));
            quitGameButton.Update(mousePosition, Mouse.IsButtonPressed(Mouse.Button.Left));
            infinityModeButton.Update(mousePosition, Mouse.IsButtonPressed(Mouse.Button.Left));
            impressumButton.Update(mousePosition, Mouse.IsButtonPressed(Mouse.Button.Left));
        }

        if (currentMenu == Menus.SettingsMenu)
        {
            if (Game.Instance.gameStarted)
            {
                quitButton.Update(mousePosition, Mouse.IsButtonPressed(Mouse.Button.Left));
                resumeButton.Update(mousePosition, Mouse.IsButtonPressed(Mouse.Button.Left));
            }
            else
            {
                backButton_settings.Update(mousePosition, Mouse.IsButtonPressed(Mouse.Button.Left));
            }
        }

        if (currentMenu == Menus.DifficultyMenu)
        {
            backButton_difficulty.Update(mousePosition, Mouse.IsButtonPressed(Mouse.Button.Left));

            startButton.Update(mousePosition, Mouse.IsButtonPressed(Mouse.Button.Left));
        }

        if(currentMenu == Menus.StoryMenu)
        {
            backButton_story.Update(mousePosition, Mouse.IsButtonPressed(Mouse.Button.Left));

            nextPageButton.Update(mousePosition, Mouse.IsButtonPressed(Mouse.Button.Left));
            previousPageButton.Update(mousePosition, Mouse.IsButtonPressed(Mouse.Button.Left));
        }

        if(currentMenu == Menus.ImpressumMenu)
        {
            backButton_impressum.Update(mousePosition, Mouse.IsButtonPressed(Mouse.Button.Left));
        }
    }


    /// <summary>
    /// Any button release ends all slider drags. A left release then runs at most one action: each
    /// branch checks both the hit test and the menu and returns. Buttons that share a position in
    /// one menu are told apart by the menu or by gameStarted.
    /// </summary>
    public void Window_MouseButtonReleased(object sender, MouseButtonEventArgs e)
    {
        adjustingSoundSlider = false;
        adjustingMusicSlider = false;
        adjustingDifficultySlider = false;

        if (e.Button == Mouse.Button.Left)
        {
            Vector2f mousePosition = new Vector2f(e.X, e.Y);
            
            // If the cursor is over this button in another menu, control falls through to the
            // later checks, because the return is inside the menu test.
            if (mainMenuButton.IsMouseOver(mousePosition))
            {
                if(currentMenu == Menus.GameOverMenu || currentMenu == Menus.GameWonMenu)
                {
                    // Each click sound is a new Sound object added to the shared playingSounds
                    // list. This keeps it referenced while it plays, since nothing here holds it
                    // afterward.
                    Sound sound = new Sound(AssetManager.Instance.sounds["ButtonClickedSound"]);
                    sound.Volume = AssetManager.Instance.soundVolume;
                    Game.Instance.playingSounds.Add(sound);
                    sound.Play();
                    currentMenu = Menus.MainMenu;

                    return;
                }
            }
          
            if (settingsButton.IsMouseOver(mousePosition) && currentMenu == Menus.MainMenu)
            {
                Sound sound = new Sound(AssetManager.Instance.sounds["ButtonClickedSound"]);
                sound.Volume = AssetManager.Instance.soundVolume;
                Game.Instance.playingSounds.Add(sound);
                sound.Play();
                currentMenu = Menus.SettingsMenu;
                return;
            }

            if (startGameButton.IsMouseOver(mousePosition) && currentMenu == Menus.MainMenu)
            {
                Sound sound = new Sound(AssetManager.Instance.sounds["ButtonClickedSound"]);
                sound.Volume = AssetManager.Instance.soundVolume;
                Game.Instance.playingSounds.Add(sound);
                sound.Play();
                currentMenu = Menus.DifficultyMenu;

                return;
            }


            if (quitGameButton.IsMouseOver(mousePosition) && currentMenu == Menus.MainMenu)
            {
                Sound sound = new Sound(AssetManager.Instance.sounds["ButtonClickedSound"]);
                sound.Volume = AssetManager.Instance.soundVolume;
                Game.Instance.playingSounds.Add(sound);
                sound.Play();
                // The click sound is started but the window closes right after it.
                Game.Instance.window.Close();
                return;
            }

            // The back button and the Resume button share the 120 offset. The gameStarted check
            // makes only the visible one react.
            if (backButton_settings.IsMouseOver(mousePosition) && currentMenu == Menus.SettingsMenu && !Game.Instance.gameStarted)
            {
                Sound sound = new Sound(AssetManager.Instance.sounds["ButtonClickedSound"]);
                sound.Volume = AssetManager.Instance.soundVolume;
                Game.Instance.playingSounds.Add(sound);
                sound.Play();

                AssetManager.Instance.music["WaveBattleMusic"].Stop();
                AssetManager.Instance.music["BackgroundMusic"].Stop();

                currentMenu = Menus.MainMenu;
                Game.Instance.gameStarted = false;
                return;

            }

            if (quitButton.IsMouseOver(mousePosition) && currentMenu == Menus.SettingsMenu && Game.Instance.gameStarted)
            {
                Sound sound = new Sound(AssetManager.Instance.sounds["ButtonClickedSound"]);
                sound.Volume = AssetManager.Instance.soundVolume;
                Game.Instance.playingSounds.Add(sound);
                sound.Play();

                // Stop resets the game tracks, unlike the Pause that the settings menu applies, so
                // a new game starts them from the beginning.
                AssetManager.Instance.music["WaveBattleMusic"].Stop();
                AssetManager.Instance.music["BackgroundMusic"].Stop();

                currentMenu = Menus.MainMenu;

                Game.Instance.gameStarted = false;

                return;
            }

            if (startButton.IsMouseOver(mousePosition) && currentMenu == Menus.DifficultyMenu)
            {
                Sound sound = new Sound(AssetManager.Instance.sounds["ButtonClickedSound"]);
                sound.Volume = AssetManager.Instance.soundVolume;
                Game.Instance.playingSounds.Add(sound);
                sound.Play();

                // Entering the story always starts at page 1, whatever page was shown before.
                currentMenu = Menus.StoryMenu;

                currentPage = 1;
                
                return;
            }

            if(nextPageButton.IsMouseOver(mousePosition) && currentMenu == Menus.StoryMenu)
            {
                Sound sound = new Sound(AssetManager.Instance.sounds["ButtonClickedSound"]);
                sound.Volume = AssetManager.Instance.soundVolume;
                Game.Instance.playingSounds.Add(sound);
                sound.Play();

                // Pages 1 and 2 advance. On page 3, the click closes the menus and starts a game
                // with ResetGame(false), the same call the infinity button makes with true.
                if (currentPage <= 2)
                    currentPage++;
                else
                {
                    currentMenu = Menus.NoMenuOpen;
                    Game.Instance.ResetGame(false);
                }

                return;

            }

            if (previousPageButton.IsMouseOver(mousePosition) && currentMenu == Menus.StoryMenu)
            {
                Sound sound = new Sound(AssetManager.Instance.sounds["ButtonClickedSound"]);
                sound.Volume = AssetManager.Instance.soundVolume;
                Game.Instance.playingSounds.Add(sound);
                sound.Play();

                // Page 1 is the lower limit, so a click there only plays the sound.
                if(currentPage >= 2)
                    currentPage--;

                return;
            }

            if (backButton_difficulty.IsMouseOver(mousePosition) && currentMenu == Menus.DifficultyMenu)
            {
                Sound sound = new Sound(AssetManager.Instance.sounds["ButtonClickedSound"]);
                sound.Volume = AssetManager.Instance.soundVolume;
                Game.Instance.playingSounds.Add(sound);
                sound.Play();
                currentMenu = Menus.MainMenu;

                return;
            }

            if (backButton_story.IsMouseOver(mousePosition) && currentMenu == Menus.StoryMenu)
            {
                Sound sound = new Sound(AssetManager.Instance.sounds["ButtonClickedSound"]);
                sound.Volume = AssetManager.Instance.soundVolume;
                Game.Instance.playingSounds.Add(sound);
                sound.Play();
                // Back from the story returns to difficulty selection, not the main menu, so the
                // chosen difficulty can still be changed.
                currentMenu = Menus.DifficultyMenu;

                return;
            }

            if(infinityModeButton.IsMouseOver(mousePosition) && currentMenu == Menus.MainMenu)
            {
                Sound sound = new Sound(AssetManager.Instance.sounds["ButtonClickedSound"]);
                sound.Volume = AssetManager.Instance.soundVolume;
                Game.Instance.playingSounds.Add(sound);
                sound.Play();
                currentMenu = Menus.NoMenuOpen;
                Game.Instance.ResetGame(true);
                return;
            }

            if (impressumButton.IsMouseOver(mousePosition) && currentMenu == Menus.MainMenu)
            {
                Sound sound = new Sound(AssetManager.Instance.sounds["ButtonClickedSound"]);
                sound.Volume = AssetManager.Instance.soundVolume;
                Game.Instance.playingSounds.Add(sound);
                sound.Play();
                currentMenu = Menus.ImpressumMenu;
                return;
            }

            if (backButton_impressum.IsMouseOver(mousePosition) && currentMenu == Menus.ImpressumMenu)
            {
                Sound sound = new Sound(AssetManager.Instance.sounds["ButtonClickedSound"]);
                sound.Volume = AssetManager.Instance.soundVolume;
                Game.Instance.playingSounds.Add(sound);
                sound.Play();
                currentMenu = Menus.MainMenu;
                return;
            }

            // Without a running game the click does nothing, and the Resume button is not drawn
            // then either.
            if(resumeButton.IsMouseOver(mousePosition) && currentMenu == Menus.SettingsMenu)
            {
                if (Game.Instance.gameStarted)
                {
                    Sound sound = new Sound(AssetManager.Instance.sounds["ButtonClickedSound"]);
                    sound.Volume = AssetManager.Instance.soundVolume;
                    Game.Instance.playingSounds.Add(sound);
                    sound.Play();
                    currentMenu = Menus.NoMenuOpen;
                }
                    
            }

        }
    }

    /// <summary>
    /// Starts a slider drag when the left button is held over a slider in its menu, applies the
    /// active drag to the matching setting, then refreshes hover states with pressed set to false.
    /// </summary>
    public void Window_MouseMoved(object sender, MouseMoveEventArgs e)
    {

        Vector2f mousePosition = new Vector2f(e.X, e.Y);
        // The flags are only set here, not cleared. A drag that starts on one slider keeps going
        // until release, even if the cursor moves away from it.
        if (Mouse.IsButtonPressed(Mouse.Button.Left) && soundVolumeSlider.IsMouseOver(mousePosition) && currentMenu == Menus.SettingsMenu)
        {
            adjustingSoundSlider = true;
        }

        if (Mouse.IsButtonPressed(Mouse.Button.Left) && musicVolumeSlider.IsMouseOver(mousePosition) && currentMenu == Menus.SettingsMenu)
        {
            adjustingMusicSlider = true;
        }

        if (Mouse.IsButtonPressed(Mouse.Button.Left) && difficultySlider.IsMouseOver(mousePosition) && currentMenu == Menus.DifficultyMenu)
        {
            adjustingDifficultySlider = true;
        }

        // The else-if chain applies only one slider per move. If several flags are set, sound wins
        // over music and music wins over difficulty.
        if (adjustingSoundSlider)
        {
            soundVolumeSlider.Update(e.X);

            // The slider value is stored as the volume. Sound effects read this value when each
            // click sound is created.
            AssetManager.Instance.soundVolume = soundVolumeSlider.Value;
        }
        else if(adjustingMusicSlider)
        {
            musicVolumeSlider.Update(e.X);

            // The new volume is pushed to all five music tracks at once. DisplayMenu also applies
            // it when it starts the menu or story track.
            AssetManager.Instance.musicVolume = musicVolumeSlider.Value;

            AssetManager.Instance.music["BattleMusic"].Volume = AssetManager.Instance.musicVolume;
            AssetManager.Instance.music["WaveBattleMusic"].Volume = AssetManager.Instance.musicVolume;
            AssetManager.Instance.music["BackgroundMusic"].Volume = AssetManager.Instance.musicVolume;
            AssetManager.Instance.music["MenuMusic"].Volume = AssetManager.Instance.musicVolume;
            AssetManager.Instance.music["StoryMusic"].Volume = AssetManager.Instance.musicVolume;
        }
        else if(adjustingDifficultySlider)
        {
            difficultySlider.Update(e.X);

            float maxValue = 1.5f;

            // This maps the slider onto the 0..1 range, assuming Value runs from 0 to 100.
            // Difficulty then spans 0.5 to 2.0 and is rounded to one decimal place. For example,
            // Value = 40 gives 0.4, then 0.5 + 0.6 = 1.1.
            float sliderValue = difficultySlider.Value / 100;

            // Math.Round with a digit count uses midpoint-to-even rounding by default, so an exact
            // tie at the second decimal rounds toward the even tenth.
            float roundedValue = (float)Math.Round(0.5f + (sliderValue * maxValue), 1);

            Game.Instance.difficulty = roundedValue;
        }


        // Hover updates pass false for pressed, so moving the mouse with the button held shows the
        // hover texture, not the pressed one.
        if (currentMenu == Menus.GameOverMenu || currentMenu == Menus.GameWonMenu)
        {
            mainMenuButton.Update(mousePosition, false);
        }

        if (currentMenu == Menus.MainMenu)
        {
            startGameButton.Update(mousePosition, false);
            settingsButton.Update(mousePosition, false);
            quitGameButton.Update(mousePosition, false);
            infinityModeButton.Update(mousePosition, false);
            impressumButton.Update(mousePosition, false);
        }

        if (currentMenu == Menus.SettingsMenu)
        {
            if (Game.Instance.gameStarted)
            {
                quitButton.Update(mousePosition, false);
                resumeButton.Update(mousePosition, false);
            }
            else
            {
                backButton_settings.Update(mousePosition, false);
            }
        }

        if (currentMenu == Menus.DifficultyMenu)
        {
            startButton.Update(mousePosition, false);
            backButton_difficulty.Update(mousePosition, false);
        }

        if(currentMenu == Menus.StoryMenu)
        {
            backButton_story.Update(mousePosition, false);
            nextPageButton.Update(mousePosition, false);
            previousPageButton.Update(mousePosition, false);
        }

        if(currentMenu == Menus.ImpressumMenu)
        {
            backButton_impressum.Update(mousePosition, false);
        }
    }

}
