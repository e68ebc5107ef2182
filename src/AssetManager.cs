/*
 * Loads the game's textures, sound buffers, music streams and fonts from files under Assets into
 * four dictionaries keyed by name. A single shared instance holds them and is created the first
 * time Instance is read. LoadAssets calls the four Load methods with fixed names and paths, and
 * other code then reads the public dictionaries by those names, so it has to run before anything
 * looks an asset up. CheckSounds is a separate helper that prunes a caller's list of live Sound
 * objects once they stop.
 */
using SFML.Graphics;
using SFML.Audio;
using System.Collections.Generic;

public class AssetManager
{
    /// <summary>
    /// Created on first access to Instance; the constructor is private, so every caller shares this
    /// one object and its dictionaries.
    /// </summary>
    private static AssetManager instance;
    public readonly Dictionary<string, Texture> textures;
    public readonly Dictionary<string, SoundBuffer> sounds;
    public readonly Dictionary<string, Music> music;
    public readonly Dictionary<string, Font> fonts;

    public static AssetManager Instance
    {
        get
        { 
            if (instance == null)
            {
                instance = new AssetManager();
            }
            return instance;
        }
    }

    /// <summary>
    /// SFML volumes range from 0 to 100, so both defaults mean full volume.
    /// </summary>
    public float musicVolume = 100;
    public float soundVolume = 100;

    private AssetManager()
    {
        textures = new Dictionary<string, Texture>();
        sounds = new Dictionary<string, SoundBuffer>();
        music = new Dictionary<string, Music>();
        fonts = new Dictionary<string, Font>();
    }

    /// <summary>
    /// Dictionary.Add throws if the name is already present, so each name can be loaded only once.
    /// The SFML constructor throws if the file cannot be read, and then nothing is added.
    /// </summary>
    public void LoadTexture(string name, string fileName)
    {
        if (textures != null)
        {
            Texture tex = new Texture(fileName);
            textures.Add(name, tex);
        }
    }

    public void LoadSound(string name, string fileName)
    {
        if (sounds != null)
        {
            SoundBuffer sound = new SoundBuffer(fileName);
            sounds.Add(name, sound);
        }
    }

    public void LoadMusic(string name, string fileName)
    {
        if (music != null)
        {
            // Music opens the file as a stream rather than decoding it all up front, so the file
            // has to stay readable while the music plays.
            Music audioMusic = new Music(fileName);
            music.Add(name, audioMusic);
        }
    }

    public void LoadFont(string name, string fileName)
    {
        if (fonts != null)
        {
            Font font = new Font(fileName);
            fonts.Add(name, font);
        }
    }

    /// <summary>
    /// Walks backwards so that RemoveAt only shifts entries already checked. With [A stopped, B
    /// playing, C stopped] it removes C at index 2, keeps B, then removes A, leaving [B]. Stopped
    /// sounds are disposed before removal, while paused ones stay in the list.
    /// </summary>
    public void CheckSounds(List<Sound> playingSounds)
    {
        // Iterate through the list of playing sounds and remove the ones that are no longer playing
        for (int i = playingSounds.Count - 1; i >= 0; i--)
        {
            if (playingSounds[i].Status == SoundStatus.Stopped)
            {
                playingSounds[i].Dispose();
                playingSounds.RemoveAt(i);
            }
        }
    }


    /// <summary>
    /// The names given here are the keys other code indexes with. BaseSpawner's static fields read
    /// the OrcBase and MageBase textures and DamageIndicator reads the Pixellari font, so this must
    /// run first or those lookups throw KeyNotFoundException.
    /// </summary>
    public void LoadAssets()
    {
        // Sprite Sheets
        LoadTexture("PlayerSpriteSheetNoHands", "Assets/william_spritesheet_nohands_64x64.png");
        LoadTexture("BowSpriteSheet", "Assets/bow_animation_right_64x64.png");
        LoadTexture("Arrow", "Assets/arrow_64x64.png");
        LoadTexture("OrcSpriteSheet", "Assets/orc_spritesheet_64x64.png");
        LoadTexture("PetSpriteSheet", "Assets/pet_spritesheet_64x64.png");
        LoadTexture("CoinSpriteSheet", "Assets/coin_spritesheet.png");
        LoadTexture("BigOrcSpriteSheet", "Assets/big_orc_spritesheet_64x64.png");
        LoadTexture("NecromancerSpriteSheet", "Assets/necromancer_spritesheet_64x64.png");
        LoadTexture("SkeletonSpriteSheet", "Assets/skeleton_spritesheet_64x64.png");

        // Other
        LoadTexture("Crystal", "Assets/crystal.png");
        LoadTexture("StoryPage1", "Assets/GUI/story_page_1.png");
        LoadTexture("StoryPage2", "Assets/GUI/story_page_2.png");
        LoadTexture("StoryPage3", "Assets/GUI/story_page_3.png");

        // Buildings
        LoadTexture("OrcBase1", "Assets/Buildings/orc_house_1.png");
        LoadTexture("OrcBase2", "Assets/Buildings/orc_house_2.png");
        LoadTexture("OrcBase3", "Assets/Buildings/orc_house_3.png");
        LoadTexture("MageBase1", "Assets/Buildings/mage_house_1.png");
        LoadTexture("MageBase2", "Assets/Buildings/mage_house_2.png");
        LoadTexture("MageBase3", "Assets/Buildings/mage_house_3.png");

        // Sounds
        LoadSound("CollectCoinSound", "Assets/Sounds/collect_coin.wav");
        LoadSound("EnemyAttackSound", "Assets/Sounds/enemy_attack.wav");
        LoadSound("EnemyDamageSound", "Assets/Sounds/enemy_damage.wav");
        LoadSound("PlayerDamageSound", "Assets/Sounds/player_damage.wav");
        LoadSound("FireBow", "Assets/Sounds/bow_fire.wav");
        LoadSound("ChargeBow", "Assets/Sounds/bow_charge.wav");
        LoadSound("BigOrcAttackSound", "Assets/Sounds/bigOrc_attack.wav");
        LoadSound("BigOrcDamageSound", "Assets/Sounds/bigOrc_damage.wav");
        LoadSound("SkeletonDamageSound", "Assets/Sounds/skeleton_damage.wav");
        LoadSound("BuildingDamageSound", "Assets/Sounds/building_damage.wav");
        LoadSound("BaseDestroyedSound", "Assets/Sounds/base_destroyed.wav");
        LoadSound("WaveStartSound", "Assets/Sounds/wave_start.wav");
        LoadSound("GameOverSound", "Assets/Sounds/gameover.wav");
        LoadSound("ButtonClickedSound", "Assets/Sounds/button_clicked.ogg");
        // Loaded among the sounds, but it goes into the fonts dictionary.
        LoadFont("Pixellari", "Assets/Fonts/Pixellari.ttf");

        // Music
        LoadMusic("BattleMusic", "Assets/Sounds/fight_music.ogg");
        LoadMusic("BackgroundMusic", "Assets/Sounds/background_music.ogg");
        LoadMusic("WaveBattleMusic", "Assets/Sounds/wave_battle.ogg");
        LoadMusic("MenuMusic", "Assets/Sounds/menu_music.ogg");
        LoadMusic("StoryMusic", "Assets/Sounds/story_music.ogg");
    }
}
