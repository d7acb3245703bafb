/*
 * Area2D prop that keeps a list of enemies and runs a timed tick during physics processing. The
 * tick fires once more than _attackInterval seconds have passed since _lastAttackTime.
 */
using Empty.preform.enemy;
using Godot;
using System.Collections.Generic;
using System.Linq;

namespace Empty.preform.prop.vortex;

public partial class SwirlingVortex : Area2D
{
    // 属性
    private List<BaseEnemy> _enemies = [];
    private int _damage = 5; // 伤害
    private float _attackInterval = 0.5f; // 攻击间隔（秒）
    private float _lastAttackTime; // 上次攻击时间
    public override void _PhysicsProcess(double delta)
    {
        base._Process(delta);
        // 处理攻击间隔
        if (Time.GetTicksMsec() - _lastAttackTime > _attackInterval * 1000)
        {
            // ToList iterates over a copy, so the list can change during the loop.
            foreach (var e in _enemies.ToList())
            {
            }
            _lastAttackTime = Time.GetTicksMsec();
        }
    }

    // 当Area2D进入区域（如敌人、道具等）
    private void OnAreaEntered(Area2D area)
    {
    }

    // 当Area2D离开区域
    private void OnAreaExited(Area2D area)
    {
    }
}
