/*
 * Exploding bullet. When it touches an enemy it stops and hides its sprite, plays "boom" and turns
 * on a blast area that collects enemies. At frame 7 of the animation every collected enemy takes
 * weapon damage and a debuff. When the animation ends, BulletDeath restores speed, visuals and
 * monitoring and clears the list.
 */
using Empty.preform.audio_play;
using Empty.preform.enemy;
using Godot;
using System.Collections.Generic;

namespace Empty.preform.bullet.big_goob
{
    public partial class BigGoobBullet : BaseBullet
    {
        public static readonly string Path = "res://preform/bullet/big_goob/BigGoobBullet.tscn";

        protected override string HitAudio { get; set; } = "res://assets/audio/object/boom/boom_1.mp3";

        [Export] private Sprite2D _sprite;
        [Export] private AnimatedSprite2D _animation;
        [Export] private Area2D _boomArea;
        private readonly List<BaseEnemy> _enemies = [];

        protected override float Speed { get; set; } = 100;

        protected override void OnAreaEntered(Area2D area)
        {
            if (area is BaseEnemy)
            {
                AudioPlayNode.PlayAudio(GlobalBulletNode, HitAudio);
                // Godot blocks changing monitoring inside an area signal, so the change is
                // deferred.
                SetDeferred(Area2D.PropertyName.Monitoring, false);
                _sprite.Hide();

                // Keeps the explosion upright and in place.
                Rotation = 0;
                Speed = 0;
                _animation.Show();
                _animation.Play("boom");
                _boomArea.SetDeferred(Area2D.PropertyName.Monitoring, true);
            }
        }

        public override void BulletDeath()
        {
            base.BulletDeath();

            // Restores the values that the explosion changed.
            Speed = 100;
            _boomArea.SetDeferred(Area2D.PropertyName.Monitoring, false);
            _sprite.Show();
            _animation.Hide();
            // Stops enemies from an earlier explosion being hit again.
            _enemies.Clear();
        }

        private void boom_area_entered(Area2D area)
        {
            if (area is BaseEnemy enemy)
            {
                // Leaving the blast does not remove an enemy, so every enemy that entered before
                // frame 7 is hit.
                _enemies.Add(enemy);
            }
        }

        private void frame_changed()
        {
            // Damage is applied once per explosion, when the animation reaches frame 7.
            if (_animation.Frame == 7)
            {
                foreach (BaseEnemy enemy in _enemies)
                {
                    enemy.Hit(Weapon.GetDamage());
                    Weapon.ApplyDeBuff(enemy);
                }
            }
        }


        private void animation_finished()
        {
            BulletDeath();
        }

        protected override string GetResPath()
        {
            return Path;
        }
    }
}
