/*
 * Shows a HUD image that swaps between three textures. It shows the normal texture when the mouse
 * is away, the hovered one when it is over, and the pressed one when it is over and pressed. The
 * caller passes the mouse state each frame, and IsMouseOver lets it test a click.
 */
using SFML.Graphics;
using SFML.System;

public class Button
{
    public Sprite _sprite;
    private Texture normalTexture;
    private Texture hoveredTexture;
    private Texture pressedTexture;

    public Button(Vector2f position, Texture normalTexture, Texture hoveredTexture, Texture pressedTexture)
    {
        this.normalTexture = normalTexture;
        this.hoveredTexture = hoveredTexture;
        this.pressedTexture = pressedTexture;

        // The origin is the centre, since HUD places and scales every button by its centre.
        _sprite = new Sprite(normalTexture);
        // The size is unsigned and halved with integer division, so a 101-pixel-wide texture gets
        // an origin of 50.
        _sprite.Origin = new Vector2f(normalTexture.Size.X / 2, normalTexture.Size.Y / 2);
        _sprite.Position = position;
    }

    public void Update(Vector2f mousePosition, bool isPressed)
    {
        if (IsMouseOver(mousePosition))
            _sprite.Texture = isPressed ? pressedTexture : hoveredTexture;
        else
            _sprite.Texture = normalTexture;
    }

    public bool IsMouseOver(Vector2f mousePosition)
    {
        // Tests against the transformed bounds, so it follows any position or scale set on the
        // sprite; the mouse position must be in the same coordinates the sprite is placed in.
        return _sprite.GetGlobalBounds().Contains(mousePosition.X, mousePosition.Y);
    }

    public void Draw(RenderWindow window)
    {
        window.Draw(_sprite);
    }
}
