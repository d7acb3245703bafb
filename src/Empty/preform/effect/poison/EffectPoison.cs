/*
 * Frees a poison visual after the duration passed to InitEffectPoison, which must be called before
 * the node enters the tree.
 */
using Empty.preform;
using Empty.preform.enemy;
using Godot;

namespace Empty.preform.effect.poison
{
	public partial class EffectPoison : Node2D
	{
		private float _duration;

		public void InitEffectPoison(float duration)
		{
			_duration = duration;
		}

		public override void _Ready()
		{
			base._Ready();
			// A zero or negative duration starts no timer, so the effect stays.
			if (_duration > 0)
			{
				GetTree().CreateTimer(_duration).Connect("timeout", Callable.From(QueueFree));
			}
		}
	}
}
