/*
 * Sword-skeleton enemy that switches between blocking and vulnerable each time its skill timer
 * fires. It starts out blocking.
 */
using Godot;
using Empty.preform.audio_play;
using Empty.preform.build.great_wall;
using Empty.preform.hit_text;

namespace Empty.preform.enemy.sword_skeleton;

public partial class SwordSkeleton : BaseEnemy
{
    public static readonly string Path = "res://preform/enemy/sword_skeleton/SwordSkeleton.tscn";

    protected override float Health { get; set; } = GD.RandRange(60, 80);
    [Export]
    private AnimatedSprite2D _blockSprite;
    private bool _isBlock = true;

    public override bool Hit((float value , DamageType damageType) value)
    {
        if (!Alive)
        {
            return false;
        }
        // While blocking, a hit plays a sound and the "block" animation, stops walking and deals
        // no damage.
        if (_isBlock)
        {
            AudioPlayNode.PlayAudio(GlobalEnemyNode, "res://assets/audio/attack/block_2.mp3");
            Sprite.Play("block");
            Walk = false;
            return false;
        }

        return base.Hit(value);
    }

    private void _on_skill_timeout()
    {
        // The block sprite's visibility follows the flag, so it shows exactly when hits are
        // refused.
        _isBlock = !_isBlock;
        if (_isBlock)
        {
            _blockSprite.Show();
            return;
        }

        _blockSprite.Hide();
    }
}
