/*
 * Hides the lock and plays its unlock sound; _on_unlock_finished later frees the node.
 */
using Godot;

namespace Empty.preform.Object.Lock;

public partial class Lock : Sprite2D
{
	[Export] private AudioStreamPlayer2D _unlockedSound;
	/// <summary> 解锁 </summary>
	public void Unlock()
	{
		Hide();
		_unlockedSound.Play();
	}

	private void _on_unlock_finished()
	{
		QueueFree(); // 移除精灵
	}
}
