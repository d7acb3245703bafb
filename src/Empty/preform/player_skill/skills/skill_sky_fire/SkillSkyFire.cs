/*
 * Manual skill that drops two fire effects on enemies half a second apart, through the global
 * bullet node, and only then runs the base activation. Damage grows with game level: the first
 * drop deals level × 15 and the second level × 10, so at level 4 that is 60 then 40. With no enemy
 * at activation, a tip is shown and nothing else happens.
 */
using Empty.preform.global_node.bullet_node;
using Godot;

namespace Empty.preform.player_skill.skills.skill_sky_fire;

public partial class SkillSkyFire : BaseSkill
{
	public override string SkillName { get; set; } = "天火";
	protected override string SkillDescription { get; set; } = "召唤两次火球砸向一片区域";
	protected override int SkillMoneyCost { get; set; } = 10;
	public override int Weight { get; set; } = 10;
	public override SkillType SkillUseType { get; set; } = SkillType.Manual;
	public override int AppearLevel { get; set; } = 5;
	public override int UseCountMax { get; } = 2;
	private PackedScene _ps = GD.Load<PackedScene>("res://preform/player_skill/skills/skill_sky_fire/SkyFire.tscn");

	private GlobalBulletNode _bulletNode;

	public override void _Ready()
	{
		base._Ready();
		// Found once here from the root; ActivateSkill needs _Ready to have run first.
		_bulletNode = GetNode<GlobalBulletNode>("/root/GlobalBulletNode");
		Texture = GD.Load<Texture2D>("res://assets/images/skill/icon/2040.png");
	}

	public override void ActivateSkill()
	{
		var baseEnemy = EnemyNode.GetRandomEnemy();
		if (baseEnemy is null)
		{
			GameData.ShowTips("没有可攻击的敌人");
			return;
		}
		// The tween belongs to this skill, so the second drop and the base activation still run
		// when the first target dies.
		var tween = CreateTween();
		tween.TweenCallback(Callable.From(() =>
		{
			var skyFire = _ps.Instantiate<SkyFire>();
			skyFire.InitSkyFire(GameData.GetGameLevel() * 15);
			skyFire.GlobalPosition = baseEnemy.GlobalPosition;
			_bulletNode.AddBullet(skyFire);
		}));
		tween.TweenInterval(0.5f);
		tween.TweenCallback(Callable.From(() =>
		{
			var randomEnemy = EnemyNode.GetRandomEnemy();
			// The second target is picked again, so it may be the same enemy. With none left, this
			// drop is skipped but the tween still finishes.
			if (randomEnemy is null) return;
			var skyFire = _ps.Instantiate<SkyFire>();
			skyFire.InitSkyFire(GameData.GetGameLevel() * 10);
			skyFire.GlobalPosition = randomEnemy.GlobalPosition;
			_bulletNode.AddBullet(skyFire);
		}));

		tween.Finished += () => { base.ActivateSkill(); };
	}
}
