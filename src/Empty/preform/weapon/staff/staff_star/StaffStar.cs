/*
 * Damages every enemy inside its area on each timer tick and frees itself after the third tick.
 * SetDamage must run before the first tick, because each tick uses the stored bullet node for
 * audio and the stored damage. Enemies join the list when they enter and leave it when they exit
 * or die.
 */
using Godot;
using System.Collections.Generic;
using Empty.preform.enemy;
using Empty.preform.hit_text;
using Empty.preform.global_node.bullet_node;
using Empty.preform.audio_play;


namespace Empty.preform.weapon.staff.staff_star
{
    public partial class StaffStar : Node2D
    {
        private readonly List<BaseEnemy> _enemies = new();

        private float _damage;
        private GlobalBulletNode _bulletNode;
        private int _counter = 0;

        public void SetDamage(GlobalBulletNode bulletNode, float damage)
        {
            _damage = damage;
            _bulletNode = bulletNode;
        }

        private void on_area_entered(Area2D area)
        {
            if (area is BaseEnemy enemy)
            {
                _enemies.Add(enemy);
                enemy.Death += EnemyDie;
            }
        }

        private void on_area_exited(Area2D area)
        {
            if (area is BaseEnemy enemy)
            {
                _enemies.Remove(enemy);
                enemy.Death -= EnemyDie;
            }
        }

        private void _on_timer_timeout()
        {
            // Iterates over a copy because if Hit kills an enemy and raises Death, EnemyDie
            // removes it from _enemies, which would break enumeration of the live list.
            var temp = new List<BaseEnemy>(_enemies);
            AudioPlayNode.PlayAudio(_bulletNode, "res://assets/audio/weapon/staff_star.mp3");
            foreach (var enemy in temp)
            {
                enemy.Hit((_damage, DamageType.Normal));
            }
            _counter++;

            // With damage 2, an enemy that stays inside for all three ticks takes 6 in total.
            if (_counter >= 3)
            {
                _enemies.Clear();
                QueueFree();
            }
        }

        private void EnemyDie(BaseEnemy enemy)
        {
            _enemies.Remove(enemy);
        }
    }
}
