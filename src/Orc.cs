using SFML.System;

public class Orc : Enemy
{
    public bool isBigOrc;

    /// <summary>
    /// Wave orcs make for the crystal; base orcs guard the orc base. A big orc has its own sheet
    /// and sounds, and drops more coins.
    /// </summary>
    public Orc(int health, int maxHealth, int damage, int speed, bool isBigOrc, bool isWaveEnemy, bool isBaseEnemy, Vector2f position)
        : base(health, maxHealth, damage, speed, 60, isWaveEnemy, position)
    {
        this.isBigOrc = isBigOrc;
        texture = AssetManager.Instance.textures[isBigOrc ? "BigOrcSpriteSheet" : "OrcSpriteSheet"];
        if (isBigOrc)
        {
            attackSound = "BigOrcAttackSound";
            damageSound = "BigOrcDamageSound";
            minDropAmount = 3;
            maxDropAmount = 6;
        }
    }
}
