/*
 * Groups named enemy buildings and draws them. On the first update after every building is down,
 * it switches itself off, plays a sound and shows a banner through the HUD.
 */
using System.Collections.Generic;
using SFML.Graphics;
using SFML.System;

/// <summary>
/// A base stays active while any of its buildings stands.
/// </summary>
public class EnemyBase
{
    public string name;
    public Vector2f Position;
    public List<EnemyBuilding> buildings = new List<EnemyBuilding>();
    public List<Enemy> spawnedEnemies = new List<Enemy>();
    public bool isActive = true;

    public EnemyBase(string name)
    {
        this.name = name;
    }

    public void Update(float t)
    {
        // The isActive test makes the announcement happen only once. An empty building list counts
        // as all down, because TrueForAll is true on an empty list.
        if (isActive && buildings.TrueForAll(building => !building.isActive))
        {
            isActive = false;
            Game.Instance.PlaySound("BaseDestroyedSound");
            Game.Instance.hud.DisplayMainText(name.ToUpper() + " DESTROYED!", "", 5f, Color.Green, Color.White);
        }
    }

    public void Draw(RenderWindow window)
    {
        foreach (EnemyBuilding building in buildings)
            building.Draw(window);
    }
}
