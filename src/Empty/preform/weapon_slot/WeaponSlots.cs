using Godot;
using Empty.preform.global_node.weapon_node;
using Empty.vo;

namespace Empty.preform.weapon_slot;

public partial class WeaponSlots : Node2D
{
}
