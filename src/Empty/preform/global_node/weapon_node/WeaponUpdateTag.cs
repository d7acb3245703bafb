/*
 * Three change tags for weapon updates: Add, Remove and Update.
 */
namespace Empty.preform.global_node.weapon_node;

public enum WeaponUpdateTag
{
    Add,
    Remove,
    Update
}
