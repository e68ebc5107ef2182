using System;
using System.Collections.Generic;
using AStarSharp;
using SFML.Graphics;
using SFML.System;

/// <summary>
/// Common base of orcs and necromancers. A wave enemy makes for the crystal and a base enemy stays
/// at its spawn point; either turns on the player when it comes near.
/// </summary>
public abstract class Enemy : GameObject
{
    public int health;
    public int maxHealth;
    public int damage;
    public float speed;
    public float attackRange;
    public bool isWaveEnemy;

    protected Texture texture;
    protected string attackSound = "EnemyAttackSound";
    protected string damageSound = "EnemyDamageSound";
    protected int minDropAmount = 1;
    protected int maxDropAmount = 3;

    private Vector2f spawnPoint;
    private Stack<Node> path;
    private float pathTimer = 0;
    private float attackTimer = 0;
    // Seconds between two strikes, and between two path searches.
    private float attackCooldown = 1f;
    private float pathCooldown = 0.5f;
    // The player draws an enemy within this many pixels and loses it beyond.
    private float aggroRange = 400;

    protected Enemy(int health, int maxHealth, int damage, float speed, float attackRange, bool isWaveEnemy, Vector2f position)
    {
        this.health = health;
        this.maxHealth = maxHealth;
        this.damage = damage;
        this.speed = speed;
        this.attackRange = attackRange;
        this.isWaveEnemy = isWaveEnemy;
        collisionRect = new IntRect(0, 0, 40, 40);
        Position = position;
        spawnPoint = position;
    }

    public override void Initialize()
    {
        sprite = new Sprite(texture);
        sprite.TextureRect = new IntRect(0, 0, 64, 64);
        sprite.Origin = new Vector2f(32, 32);
        sprite.Position = Position;
    }

    public override void Update(float t)
    {
        Player player = Game.Instance.player;
        bool chasingPlayer = Utils.Distance(Position, player.Position) < aggroRange;
        Vector2f target = chasingPlayer ? player.Position : isWaveEnemy ? Game.Instance.crystal.Position : spawnPoint;

        attackTimer -= t;
        if ((chasingPlayer || isWaveEnemy) && Utils.Distance(Position, target) <= attackRange)
        {
            if (attackTimer <= 0)
            {
                attackTimer = attackCooldown;
                Game.Instance.PlaySound(attackSound);
                if (chasingPlayer)
                    player.TakeDamage(damage);
                else
                    Game.Instance.crystal.TakeDamage(damage);
            }
            return;
        }

        pathTimer -= t;
        if (pathTimer <= 0)
        {
            pathTimer = pathCooldown;
            // MapBuilder centres each tile on its grid point while AStar puts a cell's corner
            // there, so both points move half a tile to land in their own cells.
            // A target on a blocked cell (a path tile) keeps the last path, since a search for it
            // would flood the whole map before giving up.
            Vector2f halfTile = new Vector2f(Node.NODE_SIZE / 2, Node.NODE_SIZE / 2);
            Vector2f goal = target + halfTile;
            if (Game.Instance.aStar.grid[(int)(goal.Y / Node.NODE_SIZE), (int)(goal.X / Node.NODE_SIZE)].Walkable)
                path = Game.Instance.aStar.FindPath(Position + halfTile, goal);
        }

        // No path: the enemy stands. An empty one: the target shares its cell.
        if (path == null)
            return;

        Vector2f next = path.Count > 0 ? path.Peek().Position : target;
        float distance = Utils.Distance(Position, next);
        Position += Utils.Normalize(next - Position) * Math.Min(speed * t, distance);
        if (path.Count > 0 && distance <= speed * t)
            path.Pop();
    }

    public void TakeDamage(int damage)
    {
        health -= damage;
        Game.Instance.PlaySound(damageSound);
        new DamageIndicator(Position, damage.ToString(), 1f, Color.White);

        if (health <= 0)
        {
            isActive = false;
            LootSpawner.Instance.SpawnLoot(Position, minDropAmount, maxDropAmount);
        }
    }

    public override void Draw(RenderWindow window)
    {
        sprite.Position = Position;
        window.Draw(sprite);
    }
}
