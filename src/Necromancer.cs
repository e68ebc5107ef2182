using SFML.System;

public class Necromancer : Enemy
{
    // Every necromancer strikes for the same damage, from its own range.
    private const int necromancerDamage = 5;

    public Necromancer(int health, int maxHealth, int range, bool isWaveEnemy, bool isEnemy, Vector2f position)
        : base(health, maxHealth, necromancerDamage, 150, range, isWaveEnemy, position)
    {
        texture = AssetManager.Instance.textures["NecromancerSpriteSheet"];
    }
}
