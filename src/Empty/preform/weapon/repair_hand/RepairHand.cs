/*
 * A utility weapon that works on a drag panel. The check accepts only a panel that reports itself
 * broken, and activation repairs the panel before running the base utility activation.
 */
using Empty.preform.global_node.weapon_node;
using Empty.preform.weapon_slot.drag_panel;
using Godot;

namespace Empty.preform.weapon.repair_hand;

[ScriptPath("res://preform/weapon/repair_hand/RepairHand.cs")]
public partial class RepairHand : BaseWeapon
{
    public new static readonly string Path = "res://preform/weapon/repair_hand/RepairHand.tscn";
    
    public override WeaponNames WeaponName { get; set; } = WeaponNames.RepairHand;
    public override string Describe { get; set; } = "可以修复一座破损的炮台";
    public override WeaponType WeaponType { get; set; } = WeaponType.Util;

    #region 工具

    public override void ActivationUtil(Node target)
    {
        // A target that is not a panel skips the repair but still reaches the base activation.
        if (target is DragPanel d) d.Repair();
        base.ActivationUtil(target);
    }

    public override bool ActivationUtilCheck(Node target)
    {
        return target is DragPanel d && d.IsBroken();
    }

    #endregion
}
