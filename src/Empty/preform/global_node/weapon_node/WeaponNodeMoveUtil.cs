/*
 * Slides every weapon in each line of grid boxes toward index 0, or toward the end when des is
 * true. A weapon merges into the next occupied box when both share a name level, neither is
 * locked, and the target was not itself made by a merge in this pass. A merge swaps in a new
 * higher-tier weapon. If anything moved or merged, a random box is added with the node's first
 * weapon, and the method returns true.
 */
using Empty.preform.grid;
using Godot;

namespace Empty.preform.global_node.weapon_node;

public abstract class WeaponNodeMoveUtil
{
	public static bool MoveUtil(GlobalWeaponNode node, Godot.Collections.Dictionary<int, Godot.Collections.Array<GridBox>> allBoxes, bool des = false)
	{
		var canMove = false;


		var levelUpList = new Godot.Collections.Array<Empty.preform.weapon.BaseWeapon>(); // 等级提示 

		if (des)
		{
			foreach (var boxList in allBoxes.Values)
			{
				// The last box is the wall and never moves. Scanning back from the box beside it
				// settles boxes nearest the wall first, so later weapons slide up against their
				// final places.
				for (var i = boxList.Count - 2; i >= 0; i--)
				{
					if (boxList[i].IsEmpty()) continue;

					var moveState = MoveLength(boxList, i, true);
					var targetBox = moveState.Item2;
					var sourceBox = boxList[i];

					// 不能合并
					if (targetBox == null || 
					    sourceBox.GetWeapon().GetNameLevel() != targetBox.GetWeapon().GetNameLevel() ||
					    targetBox.GetWeapon().IsLevelUp() || // 升级状态无法合并
					    sourceBox.GetWeapon().IsLocked || // 锁定移动
					    targetBox.GetWeapon().IsLocked
					    )
					{
						if (moveState.Item1 > 0)
						{
							canMove = true;
							var weapon = sourceBox.MoveWeapon();
							boxList[i + moveState.Item1].MoveAddWeapon(weapon);
						}
					}
					// 合并
					else
					{
						// The next tier comes from the target weapon; when it yields no scene the
						// pair cannot merge and the source only slides into the gap.
						var scene = targetBox.GetWeapon().UpdateLevel();
						// 无法合并
						if (scene == null)
						{
							if (moveState.Item1 > 0)
							{
								canMove = true;
								var weapon = sourceBox.MoveWeapon();
								boxList[i + moveState.Item1].MoveAddWeapon(weapon);
							}
						}
						// 可以合并
						else
						{
							canMove = true;
							sourceBox.RemoveWeapon(targetBox.GetPosition());

							var weapon = scene.Instantiate<Empty.preform.weapon.BaseWeapon>();
							// The level-up flag stops this weapon merging again in the same pass,
							// so a line [X, X, X] sliding toward 0 ends as one upgraded weapon
							// followed by one X.
							weapon.SetLevelUp(true);
							levelUpList.Add(weapon);
							targetBox.AddWeapon(weapon);
							weapon.ChangeSize(Grid.GridBoxSize);
						}
					}
				}
			}
		}
		else
		{
			foreach (var boxList in allBoxes.Values)
			{
				// Mirror of the des branch: index 0 is the wall, so scanning starts at 1 and moves
				// away from it.
				for (var i = 1; i < boxList.Count; i++)
				{
					if (boxList[i].IsEmpty()) continue;

					(int, GridBox) moveState = MoveLength(boxList, i);
					var targetBox = moveState.Item2;
					var sourceBox = boxList[i];

					// 不能合并
					if (targetBox == null || 
					    sourceBox.GetWeapon().GetNameLevel() != targetBox.GetWeapon().GetNameLevel() ||
					    targetBox.GetWeapon().IsLevelUp() || // 升级状态无法合并
					    sourceBox.GetWeapon().IsLocked || // 锁定移动
					    targetBox.GetWeapon().IsLocked
					    )
					{
						if (moveState.Item1 > 0)
						{
							canMove = true;
							var weapon = sourceBox.MoveWeapon();
							boxList[i - moveState.Item1].MoveAddWeapon(weapon);
						}
					}
					// 合并
					else
					{
						var scene = targetBox.GetWeapon().UpdateLevel();
						// 无法合并
						if (scene == null)
						{
							if (moveState.Item1 > 0)
							{
								canMove = true;
								var weapon = sourceBox.MoveWeapon();
								boxList[i - moveState.Item1].MoveAddWeapon(weapon);
							}
						}
						// 可以合并
						else
						{
							canMove = true;
							sourceBox.RemoveWeapon(targetBox.GetPosition());

							var weapon = scene.Instantiate<Empty.preform.weapon.BaseWeapon>();
							weapon.SetLevelUp(true);
							levelUpList.Add(weapon);
							targetBox.AddWeapon(weapon);
							weapon.ChangeSize(Grid.GridBoxSize);
						}
					}
				}
			}
		}

		// 有任何武器移动或合并，就生成随机格子
		if (canMove)
		{
			// Flags are cleared only after the whole pass, so they block chained merges within it
			// but not on the next move.
			foreach (var weapon in levelUpList)
			{
				weapon.CleanLevelUp();
			}
			var weaponBase = node.GetFirstWeapon();
			node.AddRandomBox(weaponBase);
			weaponBase.ChangeSize(Grid.GridBoxSize);
		}
		else
		{
			GD.Print("无法移动!");
		}

		return canMove;
	}

	/// <summary>
	/// Counts empty boxes between index and the nearest occupied box in the chosen direction, and
	/// returns that count with the box, or null if only empties follow. Example: [A, empty, empty,
	/// B] at index 3 gives (2, box 0), and the caller slides B into box 3 - 2 = 1.
	/// </summary>
	private static (int, GridBox)  MoveLength(Godot.Collections.Array<GridBox> list, int index, bool des = false)
	{
		var times = 0;
		GridBox targetBox = null;
		if (!des)
		{
			for (var i = index - 1; i >= 0; i--)
			{
				if (list[i].IsEmpty()) times += 1;
				else
				{
					targetBox = list[i];
					break;
				}
			}
		}
		else
		{
			for (var i = index + 1; i < list.Count; i++)
			{
				if (list[i].IsEmpty()) times += 1;
				else
				{
					targetBox = list[i];
					break;
				}
			}
		}
		return (times, targetBox);
	}

	
}
