/*
 * Wall building with 300 maximum health that mirrors Health into a progress bar and a "current /
 * max" label and ends the game through the global game-data node in Death.
 */
using Empty.preform.global_node.game_data;
using Godot;

namespace Empty.preform.build.great_wall;

public partial class GreatWall : BaseBuild
{
    protected override int MaxHealth { get; set; } = 300;

    [Export] private TextureProgressBar _healthBar;
    [Export] private Label _healthLabel;

    private GlobalGameData _gameData;

    public override void _Ready()
    {
        // Requires a GlobalGameData node at this absolute path in the scene tree.
        _gameData = GetNode<GlobalGameData>("/root/GlobalGameData");

        _healthLabel.Text = $"{Health} / {MaxHealth}";
        _healthBar.MaxValue = MaxHealth;
        _healthBar.Value = Health;
    }

    public override void Hit(int damage)
    {
        // Base handling runs first, so the refresh below reads Health after this hit.
        base.Hit(damage);

        _healthBar.Value = Health;
        _healthLabel.Text = $"{Health} / {MaxHealth}";
    }
    
    protected override void Death()
    {
        _gameData.GameFinished();
    }
}
