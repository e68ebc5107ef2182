using SFML.Graphics;
using SFML.System;

public class EnemyBuilding : GameObject
{
    public int health;
    public int maxHealth;
    private int tileSize = 64;

    /// <summary>
    /// The place and size are given in tiles: the top-left tile and the width and height in tiles.
    /// </summary>
    public EnemyBuilding(Texture texture, int health, Vector2f tilePosition, int widthInTiles, int heightInTiles)
    {
        this.health = health;
        maxHealth = health;
        sprite = new Sprite(texture);
        sprite.Position = tilePosition * tileSize;
        sprite.Scale = new Vector2f(widthInTiles * tileSize / (float)texture.Size.X, heightInTiles * tileSize / (float)texture.Size.Y);
        collisionRect = new IntRect(0, 0, widthInTiles * tileSize, heightInTiles * tileSize);
        Position = sprite.Position + new Vector2f(collisionRect.Width / 2, collisionRect.Height / 2);
    }

    /// <summary>
    /// BaseSpawner reuses the same buildings in every game, so each starts again at full health.
    /// </summary>
    public override void Initialize()
    {
        health = maxHealth;
        isActive = true;
    }

    public override void Update(float t){}

    public void TakeDamage(int damage)
    {
        health -= damage;
        Game.Instance.PlaySound("BuildingDamageSound");
        new DamageIndicator(Position, damage.ToString(), 1f, Color.White);
        if (health <= 0)
            isActive = false;
    }

    public override void Draw(RenderWindow window)
    {
        if (isActive)
            window.Draw(sprite);
    }
}
