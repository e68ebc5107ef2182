/*
 * Slides a dropped coin toward landingLocation each frame. When the player comes within
 * pickupDistance, it adds one coin, plays a sound and switches itself off.
 */
using SFML.Graphics;
using SFML.System;

public class Coin : GameObject
{
    public Vector2f landingLocation;
    // The player picks a coin up within this many pixels.
    private float pickupDistance = 50;

    public override void Initialize()
    {
        sprite = new Sprite(AssetManager.Instance.textures["CoinSpriteSheet"]);
        sprite.TextureRect = new IntRect(0, 0, 16, 16);
        sprite.Origin = new Vector2f(8, 8);
        sprite.Scale = new Vector2f(2, 2);
        sprite.Position = Position;
    }

    public override void Update(float t)
    {
        // The blend factor grows with frame time: at 60 frames a second, t * 5 is about 0.083.
        // landingLocation must be set before the first update, or the coin drifts toward (0, 0).
        Position = Utils.Lerp(Position, landingLocation, t * 5);

        if (Utils.Distance(Position, Game.Instance.player.Position) < pickupDistance)
        {
            Game.Instance.player.coins++;
            Game.Instance.PlaySound("CollectCoinSound");
            isActive = false;
        }
    }

    public override void Draw(RenderWindow window)
    {
        sprite.Position = Position;
        window.Draw(sprite);
    }
}
