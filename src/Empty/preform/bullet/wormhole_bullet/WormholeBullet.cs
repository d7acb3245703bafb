/*
 * Portal area that opens and closes on a repeating timer and, while open, sends each enemy it
 * touches back to that enemy's spawn position, once per enemy per level. Start and Stop each tween
 * the shader and then schedule the other, so the cycle runs on from _Ready. Switch cancels the
 * pending step and flips the state early. With a star weapon, an entering enemy also takes damage
 * and the weapon's debuff.
 */
using Empty.preform.enemy;
using Empty.preform.global_node.game_data;
using Empty.preform.hit_text;
using Empty.preform.weapon;
using Godot;

namespace Empty.preform.bullet.wormhole_bullet
{
    public partial class WormholeBullet : Area2D
    {
        [Export] private Panel _panel;

        private ShaderMaterial _material;

        private bool _start;

        private BaseWeapon _weapon;

        private GlobalGameData _gameData;

        /// <summary>
        /// The pending timer that opens or closes the portal next.
        /// </summary>
        private SceneTreeTimer _timer;

        /// <summary>
        /// RIDs of enemies already sent back this level; cleared on GameNextLevel so those enemies
        /// can be sent back again.
        /// </summary>
        private Godot.Collections.Array<Rid> _rids = [];

        public override void _Ready()
        {
            base._Ready();
            _gameData = GetNode<GlobalGameData>("/root/GlobalGameData");
            _gameData.Connect(GlobalGameData.SignalName.GameNextLevel,
                Callable.From((int level) => { _rids.Clear(); }));
            _material = _panel.GetMaterial() as ShaderMaterial;
            Start();
        }

        public void InitBullet(BaseWeapon weapon)
        {
            _weapon = weapon;
        }
        
        private void Start()
        {
            var tween = CreateTween();
            // Tweens t from 0 to 50 over one second, so radius and thickness go from 0 to 0.5;
            // monitoring turns on only when the tween ends.
            tween.TweenMethod(
                Callable.From((float t) =>
                {
                    _material.SetShaderParameter("radius", t / 100f);
                    _material.SetShaderParameter("thickness", t / 100f);
                }), 0, 50f, 1);
            tween.Finished += () =>
            {
                SetDeferred("monitoring", true);
                _start = true;
            };
            // The timer counts from the start of the opening, so Stop runs 10 seconds later, about
            // 9 seconds after the portal is fully open; Stop's own timer brings Start back 15
            // seconds after closing begins.
            _timer = GetTree().CreateTimer(10.00, true);
            _timer.Connect("timeout", Callable.From(Stop));
        }

        private void Stop()
        {
            var tween = CreateTween();
            tween.TweenMethod(
                Callable.From((float t) =>
                {
                    _material.SetShaderParameter("radius", t / 100f);
                    _material.SetShaderParameter("thickness", t / 100f);
                }), 50, 0f, 1);
            tween.Finished += () =>
            {
                SetDeferred("monitoring", false);
                _start = false;
            };
            _timer = GetTree().CreateTimer(15.00, true);
            _timer.Connect("timeout", Callable.From(Start));
        }

        public void Switch()
        {
            // The pending open or close is dropped, so only the cycle started here goes on.
            foreach (var connection in _timer.GetSignalConnectionList("timeout"))
                _timer.Disconnect("timeout", connection["callable"].AsCallable());
            // _start flips only when a tween finishes, so a Switch during the opening tween calls
            // Start again.
            if (_start) Stop();
            else Start();
        }

        private void _on_area_entered(Area2D area2D)
        {
            if (area2D is not BaseEnemy baseEnemy) return;
            if (_rids.Contains(baseEnemy.GetRid())) return;
            _rids.Add(baseEnemy.GetRid());
            baseEnemy.GlobalPosition = baseEnemy.GetSpawnPosition();
            if (_weapon.IsStar())
            {
                // Example: an enemy with MaxHealth 200 takes 50 Normal damage.
                baseEnemy.Hit((baseEnemy.MaxHealth / 4f, DamageType.Normal));
                _weapon.ApplyDeBuff(baseEnemy);
            }
        }
    }
}
