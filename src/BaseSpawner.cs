/*
 * Builds two enemy camps, one of orcs and one of necromancers, from fixed tables of positions and
 * buildings. Each Spawn method creates an EnemyBase and attaches and initializes its buildings. It
 * then creates one enemy per spawn point, with stats scaled by Game.Instance.difficulty, registers
 * it in Game.Instance.enemies, Game.Instance.collidableObjects and the base's spawnedEnemies, and
 * finally adds the base to Game.Instance.enemyBases. The building arrays are static and are built
 * when the class is first used, reading textures from AssetManager, so assets must be loaded by
 * then.
 */
using System.Collections.Generic;
using SFML.Graphics;
using SFML.System;
using Vector2f = SFML.System.Vector2f;

public static class BaseSpawner
{
    /// <summary>
    /// Pairs a spawn position with whether that point gets a big orc; in SpawnOrcBase the flag
    /// picks every stat.
    /// </summary>
    private class OrcType
    {
        public Vector2f position;
        public bool isBigOrc;

        public OrcType(Vector2f pos, bool bigOrc)
        {
            this.position = pos;
            this.isBigOrc = bigOrc;
        }
    }
    

    /// <summary>
    /// Size of one map tile in pixels; table entries are tile coordinates times this, so (109, 186)
    /// becomes (6976, 11904). It sits above the tables because static initializers run in textual
    /// order, and a tileSize declared after them would still read 0 there.
    /// </summary>
    private static int tileSize = 64;
    /// <summary>
    /// Holds 22 entries, the first 16 for normal orcs and the last 6 for big orcs; each entry
    /// spawns one orc, so adding an entry adds an orc.
    /// </summary>
    static List<OrcType> orcSpawnPoints = new List<OrcType>()
    {
        new OrcType(new Vector2f(109 * tileSize, 186 * tileSize), false),
        new OrcType(new Vector2f(104 * tileSize, 183 * tileSize), false),
        new OrcType(new Vector2f(100 * tileSize, 179 * tileSize), false),
        new OrcType(new Vector2f(93 * tileSize, 175 * tileSize), false),
        new OrcType(new Vector2f(99 * tileSize, 168 * tileSize), false),
        new OrcType(new Vector2f(96 * tileSize, 160 * tileSize), false),
        new OrcType(new Vector2f(99 * tileSize, 168 * tileSize), false),
        new OrcType(new Vector2f(103 * tileSize, 156 * tileSize), false),
        new OrcType(new Vector2f(111 * tileSize, 157 * tileSize), false),
        new OrcType(new Vector2f(116 * tileSize, 158 * tileSize), false),
        new OrcType(new Vector2f(120 * tileSize, 163 * tileSize), false),
        new OrcType(new Vector2f(121 * tileSize, 169 * tileSize), false),
        new OrcType(new Vector2f(118 * tileSize, 174 * tileSize), false),
        new OrcType(new Vector2f(117 * tileSize, 186 * tileSize), false),
        new OrcType(new Vector2f(109 * tileSize, 181 * tileSize), false),
        new OrcType(new Vector2f(108 * tileSize, 172 * tileSize), false),

        new OrcType(new Vector2f(107 * tileSize, 160 * tileSize), true),
        new OrcType(new Vector2f(99 * tileSize, 164 * tileSize), true),
        new OrcType(new Vector2f(109 * tileSize, 169 * tileSize), true),
        new OrcType(new Vector2f(117 * tileSize, 168 * tileSize), true),
        new OrcType(new Vector2f(118 * tileSize, 172 * tileSize), true),
        new OrcType(new Vector2f(115 * tileSize, 188 * tileSize), true),
    };

    /// <summary>
    /// Camp position in pixels, assigned to the EnemyBase's Position.
    /// </summary>
    private static Vector2f orcBasePosition = new Vector2f(107 * tileSize, 171 * tileSize);
    /// <summary>
    /// Created once for the whole class, not per call, and looks textures up by name during type
    /// initialization, so a missing name fails the first time BaseSpawner is touched. Building
    /// positions are passed without the tileSize factor that the spawn points use.
    /// </summary>
    private static EnemyBuilding[] orcBuildings = new EnemyBuilding[]
    {
        new EnemyBuilding(AssetManager.Instance.textures["OrcBase1"], 100, new Vector2f(103, 161), 5, 5), // GENERATOR
        new EnemyBuilding(AssetManager.Instance.textures["OrcBase2"], 100, new Vector2f(114, 164), 5, 7), // BARRACKS

        new EnemyBuilding(AssetManager.Instance.textures["OrcBase3"], 100, new Vector2f(99, 175), 7, 5), // TOWER

        new EnemyBuilding(AssetManager.Instance.textures["OrcBase1"], 100, new Vector2f(114, 173), 5, 5), // GENERATOR
        new EnemyBuilding(AssetManager.Instance.textures["OrcBase2"], 100, new Vector2f(114, 181), 5, 7) // BARRACKS
    };

    private static Vector2f mageBasePosition = new Vector2f(283 * tileSize, 156 * tileSize);
    /// <summary>
    /// Holds 17 entries, and each one spawns one necromancer.
    /// </summary>
    private static Vector2f[] necromancerSpawnPoints = new Vector2f[]
    {
        new Vector2f(272 * tileSize, 140 * tileSize),
        new Vector2f(263 * tileSize, 145 * tileSize),
        new Vector2f(262 * tileSize, 149 * tileSize),
        new Vector2f(255 * tileSize, 158 * tileSize),
        new Vector2f(254 * tileSize, 169 * tileSize),
        new Vector2f(263 * tileSize, 171 * tileSize),
        new Vector2f(270 * tileSize, 173 * tileSize),
        new Vector2f(283 * tileSize, 171 * tileSize),
        new Vector2f(287 * tileSize, 166 * tileSize),
        new Vector2f(291 * tileSize, 161 * tileSize),
        new Vector2f(288 * tileSize, 153 * tileSize),
        new Vector2f(287 * tileSize, 147 * tileSize),
        new Vector2f(276 * tileSize, 138 * tileSize),
        new Vector2f(275 * tileSize, 148 * tileSize),
        new Vector2f(270 * tileSize, 160 * tileSize),
        new Vector2f(261 * tileSize, 161 * tileSize),
        new Vector2f(278 * tileSize, 167 * tileSize),
    };
    /// <summary>
    /// Holds seven buildings; every building naming the same MageBase key shares that one texture
    /// object.
    /// </summary>
    private static EnemyBuilding[] mageBuildings = new EnemyBuilding[]
    {
        new EnemyBuilding(AssetManager.Instance.textures["MageBase1"], 100, new Vector2f(274, 164), 5, 5), // GENERATOR
        new EnemyBuilding(AssetManager.Instance.textures["MageBase1"], 100, new Vector2f(278, 156), 5, 5), // GENERATOR

        new EnemyBuilding(AssetManager.Instance.textures["MageBase3"], 100, new Vector2f(263, 158), 7, 5), // TOWER
        new EnemyBuilding(AssetManager.Instance.textures["MageBase3"], 100, new Vector2f(264, 165), 7, 5), // TOWER
        new EnemyBuilding(AssetManager.Instance.textures["MageBase3"], 100, new Vector2f(284, 162), 7, 5), // TOWER

        new EnemyBuilding(AssetManager.Instance.textures["MageBase2"], 100, new Vector2f(268, 149), 5, 7), // BARRACKS
        new EnemyBuilding(AssetManager.Instance.textures["MageBase2"], 100, new Vector2f(284, 155), 5, 7) // BARRACKS
    };


    /// <summary>
    /// Buildings go into the base and are initialized first; orcs are created and registered after
    /// them.
    /// </summary>
    public static void SpawnOrcBase()
    {
        // Difficulty scales orc and necromancer stats. (int) truncates, so 50 * 1.3 gives
        // 65.
        float statMultiplier = Game.Instance.difficulty;

        EnemyBase orcBase = new EnemyBase("Orc Base");
        orcBase.Position = orcBasePosition;

        // The static building objects themselves are added and initialized, not copies of them.
        for (int i = 0; i < orcBuildings.Length; ++i)
        {
            orcBase.buildings.Add(orcBuildings[i]);
            orcBuildings[i].Initialize();
        }

        List<Orc> orcs = new List<Orc>();
        // The list starts empty and gains one orc per pass, so orcs[i] is always the orc just
        // added.
        for (int i = 0; i < orcSpawnPoints.Count; ++i)
        {
            // Both branches are scaled. At difficulty 1.5 big orcs get 225, 225 and 15, normal
            // orcs 75, 75 and 30.
            orcs.Add(new Orc((int)((orcSpawnPoints[i].isBigOrc ? 150 : 50) * statMultiplier), 
                (int)((orcSpawnPoints[i].isBigOrc ? 150 : 50) * statMultiplier), 
                (int)((orcSpawnPoints[i].isBigOrc ? 10 : 20) * statMultiplier), 
                orcSpawnPoints[i].isBigOrc ? 175 : 200, 
                orcSpawnPoints[i].isBigOrc, 
                false, true, orcSpawnPoints[i].position));
            // Initialized first, then registered in the game-wide enemy list, the base's own list
            // and the collision list.
            orcs[i].Initialize();
            Game.Instance.enemies.Add(orcs[i]);
            orcBase.spawnedEnemies.Add(orcs[i]);
            Game.Instance.collidableObjects.Add(orcs[i]);
        }

        // The base is registered last, once its buildings and enemies are in place.
        Game.Instance.enemyBases.Add(orcBase);
    }

    /// <summary>
    /// Follows the same steps as SpawnOrcBase with one enemy type. At difficulty 1.5 each
    /// necromancer gets 75 and 75 for its first two stats, while the range of 200 is not scaled.
    /// </summary>
    public static void SpawnMageBase() 
    {
        float statMultiplier = Game.Instance.difficulty;

        EnemyBase mageBase = new EnemyBase("Mage Base");
        mageBase.Position = mageBasePosition;

        for (int i = 0; i < mageBuildings.Length; ++i)
        {
            mageBase.buildings.Add(mageBuildings[i]);
            mageBuildings[i].Initialize();
        }

        List<Necromancer> necromancers = new List<Necromancer>();
        for (int i = 0; i < necromancerSpawnPoints.Length; ++i)
        {
            necromancers.Add(new Necromancer(
                (int)(50 * statMultiplier),
                (int)(50 * statMultiplier),
                200, // range
                false,
                true, // enemy
                necromancerSpawnPoints[i]));
            necromancers[i].Initialize();
            Game.Instance.enemies.Add(necromancers[i]);
            mageBase.spawnedEnemies.Add(necromancers[i]);
            Game.Instance.collidableObjects.Add(necromancers[i]);

        }

        Game.Instance.enemyBases.Add(mageBase);
    }
}
