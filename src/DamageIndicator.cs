/*
 * Floating text for a damage number: it appears a short way from a point, slides further outward
 * and is flagged inactive once its lifespan runs out. Each instance adds itself to
 * Game.Instance.damageIndicators when constructed.
 */
using SFML.Graphics;
using SFML.System;
using System;

public class DamageIndicator
{
    public float lifespan;
    private Text text;
    private Vector2f spawn, target;
    public bool isActive = true;
    public int distance = 50;
    public DamageIndicator(Vector2f position, string value, float lifespan, Color color)
    {
        this.lifespan = lifespan;
        this.text = new Text(value, AssetManager.Instance.fonts["Pixellari"]);
        this.text.FillColor = color;
        this.text.OutlineThickness = 2;
        this.text.OutlineColor = Color.Black;
        this.text.Scale = new Vector2f(0.75f, 0.75f);

        // A random angle of 225 to 315 degrees points upward on screen, since SFML's y axis grows
        // downward. At 270 the text spawns 50 px straight above position and heads for 100 px
        // above.
        float angleDeg = (float)(new System.Random().NextDouble() * 90) + 225;
        float angleRad = MathF.PI * angleDeg / 180.0f;
        this.spawn = new Vector2f(distance * MathF.Cos(angleRad), distance * MathF.Sin(angleRad)) + position;
        this.text.Position = spawn;
        this.target = spawn + new Vector2f(distance * MathF.Cos(angleRad), distance * MathF.Sin(angleRad));

        Game.Instance.damageIndicators.Add(this);
    }

    public void Update(float t)
    {
        text.Position = Utils.Lerp(text.Position, target, t * 5);
        lifespan -= t;
        if (lifespan <= 0)
        {
            isActive = false;
        }
    }

    public void Draw(RenderWindow window)
    {
        window.Draw(text);
    }
}
