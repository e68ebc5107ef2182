/*
 * Holds the health of the crystal that the player defends and owns its WaveSpawner, which its own
 * Update drives. Game ends the match once health falls to zero or below.
 */
using SFML.Graphics;
using SFML.System;

public class Crystal : GameObject
{
    public int maxHealth = 500;
    public int health = 500;
    public WaveSpawner waveSpawner;

    public Crystal(Vector2f position)
    {
        Position = position;
    }

    public override void Initialize()
    {
        sprite = new Sprite(AssetManager.Instance.textures["Crystal"]);
        // Centred on its texture, so Position is the crystal's middle, which Game sets to a tile
        // coordinate times the tile size.
        sprite.Origin = new Vector2f(sprite.Texture.Size.X / 2, sprite.Texture.Size.Y / 2);
        sprite.Position = Position;

        // A new wave comes 120 seconds after the last one was cleared.
        waveSpawner = new WaveSpawner(120f, Position);
        waveSpawner.Initialize();
    }

    public override void Update(float t)
    {
        waveSpawner.Update(t);
    }

    public void TakeDamage(int damage)
    {
        // Nothing here clamps health or ends the match; Game checks health <= 0 after each update.
        health -= damage;
        new DamageIndicator(Position, damage.ToString(), 1f, Color.Red);
    }

    public override void Draw(RenderWindow window)
    {
        window.Draw(sprite);
    }
}
