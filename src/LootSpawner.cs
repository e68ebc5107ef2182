/*
 * Spawns coins around a point and keeps them until each one goes inactive. SpawnLoot fills a
 * shared list with a count scaled by the game's difficulty, Update advances every coin and drops
 * inactive ones, and Draw renders what remains. A single lazily created instance holds the list.
 */
using System;
using System.Collections.Generic;
using SFML.Graphics;
using SFML.System;

public class LootSpawner
{
    // The singleton instance
    private static LootSpawner instance;

    // Public property to access the singleton instance
    public static LootSpawner Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new LootSpawner();
            }
            return instance;
        }
    }
    private static int dropOffset = 50;
    public List<GameObject> spawnedLoot = new List<GameObject>();

    public void SpawnLoot(Vector2f position, int minDropAmount, int maxDropAmount)
    {
        float diff = Game.Instance.difficulty;
        Random random = new Random();
        // Next excludes its upper bound, hence the +1: with min 2, max 4 and difficulty 1.5, the
        // count falls between 3 and 6.
        int dropAmount = random.Next((int)(minDropAmount * diff), (int)(maxDropAmount * diff) + 1);

        for (int i = 0; i < dropAmount; i++)
        {
            Coin coin = new Coin();
            // Each coin's landing spot is up to 50 units from the spawn point on each axis.
            coin.landingLocation = new Vector2f(random.Next((int)position.X - dropOffset, (int)position.X + dropOffset + 1), random.Next((int)position.Y - dropOffset, (int)position.Y + dropOffset + 1));
            coin.Position = position;
            coin.Initialize();
            spawnedLoot.Add(coin);
        }
    }

    // Update method for the loot spawner
    public void Update(float t)
    {
        // Walking backwards lets an element be removed without skipping the one after it.
        for (int i = spawnedLoot.Count - 1; i >= 0; i--)
        {
            spawnedLoot[i].Update(t);
            if (!spawnedLoot[i].isActive)
            {
                spawnedLoot.Remove(spawnedLoot[i]);
            }
        }
    }

    public void Draw(RenderWindow window)
    {
        foreach (var loot in spawnedLoot)
        {
            loot.Draw(window);
        }
    }
}
