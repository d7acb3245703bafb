/*
 * Plays one of two animations, named "0" or "1" and picked at random, then frees itself when it
 * finishes.
 */
using Empty.preform;
using Empty.preform.enemy;
using Godot;

namespace Empty.preform.effect.block
{
	public partial class EffectBlock : AnimatedSprite2D
	{
		public override void _Ready()
		{
			base._Ready();
			Play(GD.RandRange(0, 1).ToString());
		}

		private void _on_animation_finished()
		{
			QueueFree();
		}
	}
}
