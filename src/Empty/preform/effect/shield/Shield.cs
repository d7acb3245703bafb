/*
 * A shield sprite that absorbs hits. Each Hit plays the block sound and the "hit" animation state,
 * subtracts the damage from the shield's remaining health, and frees the shield once that health
 * reaches zero.
 */
using Empty.preform;
using Empty.preform.enemy;
using Godot;

namespace Empty.preform.effect.shield
{
    public partial class Shield : AnimatedSprite2D
    {
        [Export]
        private AudioStreamPlayer2D _blockSound;
        [Export]
        private AnimationTree _animationTree;
        private AnimationNodeStateMachinePlayback _stateMachine;
        /// <summary>
        /// Holds the remaining health, which each Hit lowers. It is 50 unless InitShield sets
        /// another value.
        /// </summary>
        private float _maxHp = 50;

        public override void _Ready()
        {
            base._Ready();
            _stateMachine = (AnimationNodeStateMachinePlayback)_animationTree.Get("parameters/playback");
        }

        public void InitShield(float hp)
        {
            _maxHp = hp;
        }

        public bool Hit(float damage)
        {
            _blockSound.Play();
            _stateMachine.Travel("hit");
            _maxHp -= damage;
            // Returns true only on the hit that breaks the shield.
            if (_maxHp <= 0)
            {
                QueueFree();
                return true;
            }
            return false;
        }

    }
}
