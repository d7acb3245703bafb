/*
 * Shows a dropped coin whose animation is chosen by its gold amount, then moves it to a fixed
 * point, credits the gold and frees it. InitCoin has to run before the node enters the tree,
 * because _Ready reads the amount when it picks the animation.
 */
using Empty.preform.enemy;
using Empty.preform.global_node.game_data;
using Godot;

namespace Empty.preform.coin;

public partial class BaseCoin : Node2D
{
	[Export]
	private AnimatedSprite2D _animated;
	[Export]
	private AudioStreamPlayer2D _glodDrop;
	private GlobalGameData _globalGameData;
	private int _coin;
	public override void _Ready()
	{
		base._Ready();
		_globalGameData = GetNode<GlobalGameData>("/root/GlobalGameData");
		// The tiers are inclusive upper bounds: 7 gold plays coin_b, 30 plays coin_d, and anything
		// above 30 plays coin_e.
		if (_coin <= 5)
		{
			_animated.Play("coin_a");
		}
		else if (_coin <= 10)
		{
			_animated.Play("coin_b");
		}
		else if (_coin <= 20)
		{
			_animated.Play("coin_c");
		}
		else if(_coin <= 30)
		{
			_animated.Play("coin_d");
		}
		else
		{
			_animated.Play("coin_e");
		}
		_glodDrop.Play();
	}

	public void InitCoin(int gold)
	{
		_coin = gold;
	}

	public void _animation_finished()
	{
		var tween = CreateTween();
		tween.SetEase(Tween.EaseType.InOut).SetTrans(Tween.TransitionType.Sine);
		// 设置过渡到的位置为 Vector2(655, 34)，在0.5秒内使用正弦缓入缓出过渡方式
		tween.TweenProperty(this, "position", new Vector2(655, 34), 0.5);
		// The gold is credited only after the tween ends, and the coin is freed in that same step.
		tween.Finished += () =>
		{
			_globalGameData.UpdateCoin(_coin);
			base.QueueFree();
		};
	}
}
