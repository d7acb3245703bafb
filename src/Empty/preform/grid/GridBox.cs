/*
 * Models one grid cell that holds at most one weapon at a fixed coordinate, tracked by an empty
 * flag. AddWeapon drops a new weapon in place, registers it with the grid and frees any previous
 * one. MoveWeapon hands the current weapon out and clears the cell, MoveAddWeapon tweens a given
 * weapon into it, and RemoveWeapon slides the weapon away and frees it.
 */
using Godot;
using Empty.preform.weapon;

namespace Empty.preform.grid;

public partial class GridBox : Node
{
	private Vector2 coordinate;

	private Grid grid;

	private string _id;

	private bool _empty;
	
	private BaseWeapon _weapon;

	public GridBox(Vector2 coordinate, Grid grid, string id)
	{
		this.coordinate = coordinate;
		this.grid = grid;
		this._id = id;
		_empty = true;
	}

	public string GetId()
	{
		return _id;
	}

	public void AddWeapon(BaseWeapon weapon)
	{
		if (_weapon != null && IsInstanceValid(_weapon))
		{
			_weapon.QueueFree();
		}

		weapon.Position = coordinate;
		_weapon = weapon;
		grid.AddWeapon(weapon);
		_empty = false;
	}

	/// <summary>
	/// Unlike AddWeapon, this neither frees a previous occupant nor calls grid.AddWeapon.
	/// </summary>
	public void MoveAddWeapon(BaseWeapon weapon)
	{
		var tween = weapon.CreateTween();
		tween.TweenProperty(weapon, "position", coordinate, 0.1);
		_weapon = weapon;
		_empty = false;
	}

	public BaseWeapon MoveWeapon()
	{
		_empty = true;
		BaseWeapon dis = _weapon;
		_weapon = null;
		return dis;
	}

	/// <summary>
	/// Needs a held weapon, or dis.CreateTween throws; the cell reads empty at once while the node
	/// slides to pos for 0.1 s and is freed only afterwards.
	/// </summary>
	public void RemoveWeapon(Vector2 pos)
	{
		_empty = true;
		var dis = _weapon;
		// 动画处理并销毁节点
		var tween = dis.CreateTween();
		tween.TweenProperty(dis, "position", pos, 0.1);
		tween.TweenCallback(Callable.From(() => dis.QueueFree()));
		_weapon = null;
	}
	
	public BaseWeapon GetWeapon()
	{
		return _weapon;
	}

	public bool IsEmpty()
	{
		return _empty;
	}

	public Vector2 GetPosition()
	{
		return coordinate;
	}
}
