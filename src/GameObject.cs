using SFML.Graphics;
using SFML.System;

/// <summary>
/// Base of everything placed in the world. The collision rectangle is centred on Position and
/// follows it whenever Position is set.
/// </summary>
public abstract class GameObject
{
    private Vector2f position;
    public IntRect collisionRect;
    public Sprite sprite;
    public bool isActive = true;

    public Vector2f Position
    {
        get { return position; }
        set
        {
            position = value;
            collisionRect.Left = (int)value.X - collisionRect.Width / 2;
            collisionRect.Top = (int)value.Y - collisionRect.Height / 2;
        }
    }

    public abstract void Initialize();

    public abstract void Update(float t);

    public abstract void Draw(RenderWindow window);
}
