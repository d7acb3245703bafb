using Empty.preform.enemy;
using Godot;

namespace Empty.preform.deBuff;

public partial class SlowDeBuff : DeBuff
{
    public override void Apply(BaseEnemy enemy)
    {
        base.Apply(enemy);
        // Speed changes by Strength, so Remove must see the same Strength or speed drifts; Refresh
        // can change it between.
        enemy.CurrentSpeed      -= Strength;
        enemy.Sprite.Modulate = new Color(0.5f, 1, 1, 1);
        enemy.Sprite.SpeedScale = 0.5f;
    }

    public override void Remove(BaseEnemy enemy)
    {
        base.Remove(enemy);
        enemy.CurrentSpeed      += Strength;
        // Resets to white instead of restoring any earlier tint.
        enemy.Sprite.Modulate = new Color(1,  1, 1, 1);
        enemy.Sprite.SpeedScale = 1f;
    }
}
