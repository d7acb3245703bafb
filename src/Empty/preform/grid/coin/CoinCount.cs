/*
 * Shows the player's coin total from the GlobalGameData autoload and animates its changes. On
 * ready it prints the current total and subscribes to GameCoinUpdated, passing each new sum and
 * delta to UpdateCoin. UpdateCoin picks one effect: a shake with sound for a negative sum, a
 * fading delta label for a spend, or a counting tween with sound for a gain.
 */
using Empty.preform.global_node.game_data;
using Godot;
using System.Collections.Generic;

namespace Empty.preform.grid.coin;

public partial class CoinCount : Node2D
{
	[Export] 
	private TextureRect _textureRect;
	[Export] 
	private Label _label;
	[Export] 
	private Label _subLabel;
	[Export] 
	private AudioStreamPlayer2D _notEnoughSound;
	[Export] 
	private AudioStreamPlayer2D _gold;

	private GlobalGameData _globalGameData;

	private Tween _coinTween;
	private Tween _subTween;

	private List<Node> orphanNodes = new List<Node>();

	public override void _Ready()
	{
		base._Ready();

		_globalGameData = GetNode<GlobalGameData>("/root/GlobalGameData");
		_label.Text = _globalGameData.GetGameCoin().ToString();
		
		_globalGameData.Connect(GlobalGameData.SignalName.GameCoinUpdated, Callable.From( (int sum, int t) =>
		{
			UpdateCoin(sum, t);
		}));
	}
	
	/// <summary>
	/// sum is the new total and count the change, and it returns true only when the display
	/// updates. Example: label 10, sum 25, count 15 counts the label from 10 to 25 over 0.3 s, then
	/// resyncs to the stored total when the tween finishes.
	/// </summary>
	public bool UpdateCoin(int sum, int count)
	{
		if (sum < 0)
		{
			NotEnough();
			return false;
		}
		if (count == 0)
		{
			return false;
		}

		if (count < 0)
		{
			SubTween(count);
			_label.Text = _globalGameData.GetGameCoin().ToString();
			return true;
		}
		_gold.Play();
		_coinTween?.Kill();
		// Starting from the shown number lets a killed tween resume from where it stopped.
		int lastCount = _label.Text.ToInt();
		_coinTween = CreateTween();

		_coinTween.TweenMethod(Callable.From((int x) =>
		{
			_label.Text = x.ToString();
		}), lastCount, sum, 0.3);

		_coinTween.Finished += () =>
		{
			_label.Text = _globalGameData.GetGameCoin().ToString();
		};

		return true;
	}

	private void SubTween(int count)
	{
		_subLabel.Text = count.ToString();
		_subLabel.Show();
		_subTween?.Kill();
		_subTween = CreateTween();
		_subTween.SetEase(Tween.EaseType.InOut).SetTrans(Tween.TransitionType.Sine);
		// The delta rises 20 px over 0.3 s, then fades over 0.2 s; on finish its alpha is restored
		// and it is hidden.
		_subTween.TweenProperty(_subLabel, "position", new Vector2(5, -20), 0.3).From(new Vector2(5, 0));
		_subTween.TweenProperty(_subLabel, "modulate", new Color(1, 1, 1, 0), 0.2).From(new Color(1, 1, 1));

		_subTween.Finished += () =>
		{
			_subLabel.Modulate = new Color(1, 1, 1);
			_subLabel.Hide();
		};
	}

	private void NotEnough()
	{
		_notEnoughSound.Play();
		// Two loops of a parallel 0.1 s jiggle, after which the icon returns to the origin with no
		// rotation.
		var tween = CreateTween().SetLoops(2);
		tween.SetParallel();
		tween.TweenProperty(_textureRect, "position", new Vector2(-3, 0), 0.1).From(new Vector2(3, 0));
		tween.TweenProperty(_textureRect, "rotation_degrees", 5, 0.1).From(-5);

		tween.Finished += () =>
		{
			_textureRect.Position = Vector2.Zero;
			_textureRect.RotationDegrees = 0;
		};
	}
	

	/// <summary>
	/// Clicking the coin icon prints Godot's orphan-node list to the output.
	/// </summary>
	private void _on_texture_rect_gui_input(InputEvent @event)
	{
		if (@event.IsActionPressed("click"))
		{
			Node.PrintOrphanNodes();
			GD.Print("查找孤立节点");
		}
	}

	private void FindOrphanNodes(Node parent)
	{
		foreach (Node child in parent.GetChildren())
		{
			if (child.GetParent() == null && child != GetTree().Root)
			{
				orphanNodes.Add(child);
			}
			FindOrphanNodes(child);
		}
	}
}
