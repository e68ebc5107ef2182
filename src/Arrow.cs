/*
 * Flies a player's arrow in a straight line and switches it off at the end of its range. It also
 * switches off on the first thing it hits: an enemy, then a standing building, then a wall that
 * blocks shots. Player creates these, updates them and drops the inactive ones.
 */
using System;
using SFML.Graphics;
using SFML.System;

public class Arrow : GameObject
{
    private Vector2f direction;
    private int damage;
    /// <summary>
    /// Pixels per second, since Update multiplies it by the frame time in seconds; at 800 the
    /// 1000-pixel range lasts 1.25 seconds.
    /// </summary>
    private float speed = 800;
    private float distanceTravelled = 0;
    // Arrows are dropped after this many pixels.
    private float maxRange = 1000;

    public Arrow(Vector2f position, Vector2f direction, int damage)
    {
        // Set before Position, because the Position setter centres the rectangle using its width
        // and height: an 8x8 box at (100, 100) spans 96 to 104 on each axis.
        collisionRect = new IntRect(0, 0, 8, 8);
        Position = position;
        // Each step is direction times speed times t, so the length of this vector scales how fast
        // the arrow moves.
        this.direction = direction;
        this.damage = damage;
        Initialize();
    }

    public override void Initialize()
    {
        sprite = new Sprite(AssetManager.Instance.textures["Arrow"]);
        sprite.Origin = new Vector2f(32, 32);
        // Atan2 gives radians, which are turned into degrees for the sprite; a direction of (0, 1)
        // gives 90, pointing down the screen because y grows downward.
        sprite.Rotation = MathF.Atan2(direction.Y, direction.X) * 180 / MathF.PI;
    }

    /// <summary>
    /// Hits the first enemy or standing building of an active base it touches, and stops at walls
    /// that cannot be shot over.
    /// </summary>
    public override void Update(float t)
    {
        Position += direction * speed * t;
        // The range counts speed times time, not the length of the step taken, so a longer
        // direction vector still ends the arrow after the same time.
        distanceTravelled += speed * t;
        if (distanceTravelled > maxRange)
        {
            isActive = false;
            return;
        }

        // Enemies are tested first and the first match returns, so an arrow that touches an enemy
        // and a building at once hits only the enemy.
        foreach (Enemy enemy in Game.Instance.enemies)
        {
            if (enemy.isActive && collisionRect.Intersects(enemy.collisionRect))
            {
                enemy.TakeDamage(damage);
                isActive = false;
                return;
            }
        }

        foreach (EnemyBase enemyBase in Game.Instance.enemyBases)
        {
            foreach (EnemyBuilding building in enemyBase.buildings)
            {
                // Both the base and the building must be active, so a fallen building's rectangle
                // lets arrows through.
                if (enemyBase.isActive && building.isActive && collisionRect.Intersects(building.collisionRect))
                {
                    building.TakeDamage(damage);
                    isActive = false;
                    return;
                }
            }
        }

        foreach (MapBuilder.Tile wall in Game.Instance.walls)
        {
            // Walls marked canShootOver let the arrow pass, and no wall takes damage.
            if (!wall.canShootOver && collisionRect.Intersects(wall.collisionRect))
            {
                isActive = false;
                return;
            }
        }
    }

    public override void Draw(RenderWindow window)
    {
        sprite.Position = Position;
        window.Draw(sprite);
    }
}
