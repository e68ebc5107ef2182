/*
 * Reads the map's CSV layers into tile lists and fills pathfindingTiles, a row-by-column grid
 * where 0 is open and 1 is blocked, the form the AStar constructor reads. Each CSV cell is either
 * "0" or "-1" for empty, or a tile name that is also the file name of its texture. Solid tiles
 * from the collidable and endless-mode layers are also added to Game.Instance.walls. The whole
 * background and collidable layers are drawn as two scaled images. After-player and endless-mode
 * tiles are drawn one by one, and only near the player. Initialize must run before those lists are
 * drawn or read.
 */
using AStarSharp;
using SFML.Graphics;
using SFML.System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;

public class MapBuilder
{
    /// <summary>
    /// pathfindingTiles is MAP_SIZE_Y rows by MAP_SIZE_X columns, so a CSV with more rows or
    /// columns than this throws IndexOutOfRangeException in Initialize.
    /// </summary>
    private const int MAP_SIZE_X = 400;
    private const int MAP_SIZE_Y = 350;

    public List<Tile> backgroundTiles = new();
    public List<Tile> collidableTiles = new();
    public List<Tile> afterPlayerTiles = new();
    public List<Tile> infinityModeTiles = new();
    public List<Tile> spawnableTiles = new();

    /// <summary>
    /// Tiles sit at column * tileSize, row * tileSize, while Tile itself hard-codes a 32-pixel
    /// origin and a 63-pixel collision box, so both assume the value 64.
    /// </summary>
    public int tileSize = 64;

    /// <summary>
    /// Compared with the straight-line pixel distance from a tile's position to the player's
    /// position.
    /// </summary>
    public int renderDistance = 3000;
    public int objectsRenderDistance = 2000;

    /// <summary>
    /// Collidable tiles with these exact names get canShootOver true. All other collidable tiles
    /// get false.
    /// </summary>
    string[] shootOverTiles = new string[] { "forest_36", "forest_37", "forest_41", "forest_42", "forest_6", "forest_7",
    "forest_17", "forest_18"};

    Sprite backgroundMap = new Sprite(new Texture("Assets/Map/Embercell_map.png"));
    Sprite collidablesMap = new Sprite(new Texture("Assets/Map/Embercell_map_collidables.png"));

    /// <summary>
    /// Indexed [row, column] in cells, not pixels.
    /// </summary>
    public int[,] pathfindingTiles = new int[MAP_SIZE_Y, MAP_SIZE_X];

    public Dictionary<string, Texture> tileTextures = new();

    public MapBuilder()
    {
        // Each tile is centred on its cell corner by a 32-pixel origin, so the full-map images are
        // moved half a tile up and left to line up with the tiles.
        backgroundMap.Position = new Vector2f(-tileSize / 2, -tileSize / 2);
        backgroundMap.Scale = new Vector2f(4, 4);

        collidablesMap.Position = new Vector2f(-tileSize / 2, -tileSize / 2);
        collidablesMap.Scale = new Vector2f(4, 4);
    }

    public void Initialize(bool infinityMode)
    {
        // Holds each CSV row split on commas. It is replaced for each layer below.
        var lines = new List<string[]>();

        string[] collidableLines = File.ReadAllLines("Assets/Map/Embercell_map_CollidableObjects.csv");
        int i = 0;
        foreach (var line in collidableLines)
        {
            var values = line.Split(',');
            lines.Add(values);

            for(int j = 0; j < values.Length; j++)
            {
                // Any value other than "0" or "-1" blocks the cell. For example, a row
                // "0,forest_6,-1" gives 0, 1, 0.
                if (values[j] == "0" || values[j] == "-1")
                    pathfindingTiles[i, j] = 0;
                else
                    pathfindingTiles[i, j] = 1;
            }
            // i is the CSV row index and must advance once per line to match the row loop below.
            i++;
        }

        // A second pass over the same rows builds a solid Tile for each named cell, placed at its
        // pixel position.
        for (int row = 0; row < lines.Count; row++)
        {
            for (int column = 0; column < lines[row].Length; column++)
            {
                if (lines[row][column] != "0" && lines[row][column] != "-1")
                {
                    Tile tile = new Tile(new Vector2f(column * tileSize, row * tileSize), new Texture("Assets/Map/Embercell_Tiles/" + lines[row][column] + ".png"), true, CheckShootOverTile(lines[row][column]));
                    collidableTiles.Add(tile);
                    // path_8 tiles are still kept and drawn as collidables, but they stay out of
                    // walls. Wall collision checks, including the spawn check in WaveSpawner,
                    // therefore ignore them.
                    if (lines[row][column] != "path_8")
                        Game.Instance.walls.Add(tile);
                }
            }
        }

        if (infinityMode)
        {
            // The endless-mode layer is laid over the base map. Its cells overwrite
            // pathfindingTiles, so they can block cells that the collidable layer left open.
            lines = new();
            string[] infinityModeLines = File.ReadAllLines("Assets/Map/Embercell_map_InfinityMode.csv");
            foreach (var line in infinityModeLines)
            {
                lines.Add(line.Split(','));
            }

            for (int row = 0; row < lines.Count; row++)
            {
                for (int column = 0; column < lines[row].Length; column++)
                {
                    if (lines[row][column] != "0" && lines[row][column] != "-1")
                    {
                        // Endless-mode walls are always solid for shots, join walls and block
                        // their cells in pathfindingTiles.
                        pathfindingTiles[row, column] = 1;
                        Tile tile = new Tile(new Vector2f(column * tileSize, row * tileSize), new Texture("Assets/Map/Embercell_Tiles/" + lines[row][column] + ".png"), true, false);
                        infinityModeTiles.Add(tile);
                        Game.Instance.walls.Add(tile);
                    }
                }
            }
        }

        // After-player tiles are marked as walls that shots can pass over. They are not added to
        // walls or to pathfindingTiles.
        lines = new();
        string[] afterPlayerLines = File.ReadAllLines("Assets/Map/Embercell_map_AfterPlayer.csv");
        foreach (var line in afterPlayerLines)
        {
            lines.Add(line.Split(','));
        }

        for (int row = 0; row < lines.Count; row++)
        {
            for (int column = 0; column < lines[row].Length; column++)
            {
                if (lines[row][column] != "0" && lines[row][column] != "-1")
                    afterPlayerTiles.Add(new Tile(new Vector2f(column * tileSize, row * tileSize), new Texture("Assets/Map/Embercell_Tiles/"
                        + lines[row][column] + ".png"), true, true));
            }
        }

        lines = new();
        string[] spawnableLines = File.ReadAllLines("Assets/Map/Embercell_map_SpawnableTiles.csv");
        foreach (var line in spawnableLines)
        {
            lines.Add(line.Split(','));
        }

        for (int row = 0; row < lines.Count; row++)
        {
            for (int column = 0; column < lines[row].Length; column++)
            {
                // Only "forest_46" cells become spawn points. Each gets a blank texture of
                // tileSize, because only its position is used.
                if (lines[row][column] == "forest_46")
                    spawnableTiles.Add(new Tile(new Vector2f(column * tileSize, row * tileSize), new Texture((uint)tileSize, (uint)tileSize), true, true));
            }
        }
    }

    /// <summary>
    /// Exact, case-sensitive match against shootOverTiles.
    /// </summary>
    bool CheckShootOverTile(string tileName)
    {
        for(int i = 0; i < shootOverTiles.Length; i++)
        {
            if (tileName == shootOverTiles[i])
                return true;
        }
        return false;
    }

    public void DrawBackground(RenderWindow window)
    {
        window.Draw(backgroundMap);
    }

    public void DrawCollidables(RenderWindow window)
    {
        window.Draw(collidablesMap);
    }

    public void DrawAfterPlayerTiles(RenderWindow window)
    {
        foreach(var tile in afterPlayerTiles)
        {
            // Tiles farther than renderDistance from the player are skipped.
            if (Utils.Distance(tile.Position, Game.Instance.player.Position) < renderDistance)
            {
                tile.Draw(window);
            }
        }
    }

    public void DrawInfinityModeTiles(RenderWindow window)
    {
        foreach (var tile in infinityModeTiles)
        {
            if (Utils.Distance(tile.Position, Game.Instance.player.Position) < renderDistance)
            {
                tile.Draw(window);
            }
        }
    }

    public class Tile : GameObject
    {
        public Sprite tileSprite;
        public bool isWall;
        public bool canShootOver;

        public Tile(Vector2f position, Texture texture, bool isWall, bool canShootOver)
        {
            tileSprite = new Sprite(texture);
            tileSprite.Origin = new Vector2f(32, 32);
            Position = position;
            tileSprite.Position = Position;
            this.canShootOver = canShootOver;
            this.isWall = isWall;

            if(isWall)
                collisionRect = new IntRect((int)(Position.X - 31), (int)(Position.Y - 31), 63, 63);
        }

        public override void Draw(RenderWindow window)
        {
            window.Draw(tileSprite);
        }

        public override void Initialize(){}

        public override void Update(float t){}
    }
}
