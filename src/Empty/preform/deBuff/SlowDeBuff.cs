using Empty.preform.enemy;
using Godot;

namespace Empty.preform.deBuff;

public partial class SlowDeBuff : DeBuff
{
    private float _slow;

    public override void Apply(BaseEnemy enemy)
    {
        base.Apply(enemy);
        // The amount taken is kept, so Remove gives back the same even if Refresh changes
        // Strength between.
        _slow = Strength;
        enemy.CurrentSpeed      -= _slow;
        enemy.Sprite.Modulate = new Color(0.5f, 1, 1, 1);
        enemy.Sprite.SpeedScale = 0.5f;
    }

    public override void Remove(BaseEnemy enemy)
    {
        base.Remove(enemy);
        enemy.CurrentSpeed      += _slow;
        // Resets to white instead of restoring any earlier tint.
        enemy.Sprite.Modulate = new Color(1,  1, 1, 1);
        enemy.Sprite.SpeedScale = 1f;
    }
}
