/*
 * Spawns coin and tip popups as children of this canvas layer, first mapping a world position into
 * screen space so the coin shows where the event happened.
 */
using Empty.preform.coin;
using Godot;
using Empty.preform.tips_text;

namespace Empty.preform.global_node.gold_show_node;

public partial class GoldShowNode : CanvasLayer
{
	private PackedScene _goldScene = GD.Load<PackedScene>("res://preform/coin/BaseCoin.tscn");

	private PackedScene _tipsScene = GD.Load<PackedScene>("res://preform/tips_text/TipsText.tscn");

	public void ShowGold(Vector2 pos, int gold)
	{
		var camera2D = GetViewport().GetCamera2D();
		if (camera2D == null) return;

		var cameraTransform = camera2D.GetCanvasTransform();

		var globalTransform2D = Transform2D.Identity.Translated(pos);

		// A translation applied to the zero vector is just pos, so this is the camera's canvas
		// transform applied to the world point.
		var canvasPosition = cameraTransform * globalTransform2D * Vector2.Zero;

		GetRandomCoin(canvasPosition, gold);
	}

	private void GetRandomCoin(Vector2 pos, int gold)
	{
		var node = _goldScene.Instantiate<BaseCoin>();
		node.GlobalPosition = pos;
		node.InitCoin(gold);
		AddChild(node);
	}

	public void ShowTipsText(string tips)
	{
		var node = _tipsScene.Instantiate<TipsText>();
		node.InitTips(tips);
		AddChild(node);
	}
}
