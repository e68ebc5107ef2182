/*
 * Controls the player character: WASD movement at a fixed speed, a bow that aims at the mouse
 * cursor, and arrows fired at a strength set by how long the left button is held. The player owns
 * its arrows, updating them and removing spent ones each frame. Game reads health to end the
 * match, and the end screens read coins.
 */
using System;
using System.Collections.Generic;
using SFML.Graphics;
using SFML.System;
using SFML.Window;

public class Player : GameObject
{
    public int health = 100;
    public int maxHealth = 100;
    // Coins picked up; the end screens show them as the score.
    public int coins = 0;
    /// <summary>
    /// Pixels per second, scaled by the frame time in Update.
    /// </summary>
    public float speed = 300;
    public List<Arrow> arrows = new List<Arrow>();

    private Sprite bowSprite;
    private bool chargingBow = false;
    private float bowCharge = 0;
    // Seconds of holding after which the charge stops growing.
    private float maxBowCharge = 1f;

    public Player(Vector2f position)
    {
        // Set before Position so the setter can centre the 32x48 box on the player.
        collisionRect = new IntRect(0, 0, 32, 48);
        Position = position;
    }

    public override void Initialize()
    {
        sprite = new Sprite(AssetManager.Instance.textures["PlayerSpriteSheetNoHands"]);
        sprite.TextureRect = new IntRect(0, 0, 64, 64);
        sprite.Origin = new Vector2f(32, 32);
        sprite.Position = Position;

        bowSprite = new Sprite(AssetManager.Instance.textures["BowSpriteSheet"]);
        bowSprite.TextureRect = new IntRect(0, 0, 64, 64);
        bowSprite.Origin = new Vector2f(32, 32);
        bowSprite.Scale = new Vector2f(0.5f, 0.5f);
    }

    public override void Update(float t)
    {
        // Opposite keys cancel out to zero on that axis.
        Vector2f direction = new Vector2f(0, 0);
        if (InputManager.Instance.GetKeyPressed(Keyboard.Key.W))
            direction.Y -= 1;
        if (InputManager.Instance.GetKeyPressed(Keyboard.Key.S))
            direction.Y += 1;
        if (InputManager.Instance.GetKeyPressed(Keyboard.Key.A))
            direction.X -= 1;
        if (InputManager.Instance.GetKeyPressed(Keyboard.Key.D))
            direction.X += 1;
        Position += Utils.Normalize(direction) * speed * t;

        // The mouse is taken into world coordinates through the game view, so the bow aims at the
        // cursor's spot on the map.
        Vector2f mouse = Game.Instance.window.MapPixelToCoords(Mouse.GetPosition(Game.Instance.window), Game.Instance.gameView);
        Vector2f aim = Utils.Normalize(mouse - Position);
        // Degrees, with 0 pointing right and 90 pointing down the screen.
        bowSprite.Rotation = MathF.Atan2(aim.Y, aim.X) * 180 / MathF.PI;
        // The bow sits 24 pixels out from the player's centre along the aim.
        bowSprite.Position = Position + aim * 24;

        // A new press starts the charge again from zero.
        if (InputManager.Instance.GetButtonDown(Mouse.Button.Left))
        {
            chargingBow = true;
            bowCharge = 0;
            Game.Instance.PlaySound("ChargeBow");
        }

        if (chargingBow && InputManager.Instance.GetButtonPressed(Mouse.Button.Left))
            bowCharge = Math.Min(bowCharge + t, maxBowCharge);

        if (chargingBow && InputManager.Instance.GetButtonUp(Mouse.Button.Left))
        {
            chargingBow = false;
            // A full charge deals five times a quick shot: 10 up to 50.
            arrows.Add(new Arrow(Position, aim, (int)(10 + 40 * bowCharge / maxBowCharge)));
            Game.Instance.PlaySound("FireBow");
        }

        // Walks backwards so that RemoveAt does not skip the arrow after a removed one.
        for (int i = arrows.Count - 1; i >= 0; i--)
        {
            arrows[i].Update(t);
            if (!arrows[i].isActive)
                arrows.RemoveAt(i);
        }
    }

    public void TakeDamage(int damage)
    {
        // Health is not clamped; Game ends the match when it reaches zero or below.
        health -= damage;
        Game.Instance.PlaySound("PlayerDamageSound");
        new DamageIndicator(Position, damage.ToString(), 1f, Color.Red);
    }

    public override void Draw(RenderWindow window)
    {
        sprite.Position = Position;
        window.Draw(sprite);
        // The bow is drawn over the body and the arrows over both.
        window.Draw(bowSprite);
        foreach (Arrow arrow in arrows)
            arrow.Draw(window);
    }
}
