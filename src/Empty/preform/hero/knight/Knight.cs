/*
 * A knight hero whose melee hitbox is moved beside the sprite to match the current attack
 * direction. Its monitoring is switched on when Shoot runs and off again when AttackEnd runs.
 * Overlapping areas are forwarded to WeaponAreaEntered.
 */
using System.Collections.Generic;
using Godot;

namespace Empty.preform.hero.knight
{
    public partial class Knight : BaseHero
    {
        /// <summary>
        /// Each name carries the direction word that Shoot searches for.
        /// </summary>
        protected override List<string> AttackAnimations { get; set; } = new() { "attack-left", "attack-up", "attack-right", "attack-down" };

        private Area2D _weaponArea;
        /// <summary>
        /// Offsets in left, up, right, down order, matching the indices used in Shoot. Up uses
        /// negative Y because screen Y points down.
        /// </summary>
        private readonly List<Vector2> _weaponPositions = new() { new Vector2(-48, -3), new Vector2(0, -48) ,new Vector2(48, -3) ,new Vector2(0, 42) };

        public override void _Ready()
        {
            base._Ready();
            _weaponArea = GetNodeOrNull<Area2D>("weapon");
            _weaponArea.Connect("area_entered", Callable.From<Area2D>(area =>
            {
                WeaponAreaEntered(area);
            }));
        }

        protected override void Shoot()
        {
            base.Shoot();
            // The first matching word wins. An animation containing none of the words leaves the
            // hitbox where the previous attack put it.
            if (Sprite.Animation.ToString().Contains("left"))
            {
                _weaponArea.Position = _weaponPositions[0];
            }
            else if (Sprite.Animation.ToString().Contains("up"))
            {
                _weaponArea.Position = _weaponPositions[1];
            }
            else if (Sprite.Animation.ToString().Contains("right"))
            {
                _weaponArea.Position = _weaponPositions[2];
            }
            else if (Sprite.Animation.ToString().Contains("down"))
            {
                _weaponArea.Position = _weaponPositions[3];
            }
            // Set deferred so the physics change is applied after the current frame's callbacks
            // rather than during them.
            _weaponArea.SetDeferred("monitoring", true);
        }

        protected override void AttackEnd()
        {
            base.AttackEnd();
            // Turns detection off after the attack so the hitbox only hits while attacking.
            _weaponArea.SetDeferred("monitoring", false);
        }

        private void WeaponAreaEntered(Area2D area)
        {

        }
    }
}
