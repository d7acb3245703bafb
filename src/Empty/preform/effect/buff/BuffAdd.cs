/*
 * Shows a floating label announcing a weapon buff change. InitBuff sets the label text and outline
 * colour from the buff type and the signed amount. _Ready tweens the label upward, waits one
 * second, then hides the global weapon info and frees the node.
 */
using Empty.preform;
using Empty.preform.global_node;
using Empty.preform.global_node.weapon_node;
using Godot;
using System;

namespace Empty.preform.effect.buff
{
    public partial class BuffAdd : AnimatedSprite2D
    {
        [Export]
        private Label _label;
        private GlobalWeaponNode _globalWeaponNode;
        public override void _Ready()
        {
            base._Ready();
            _globalWeaponNode = GetNode<GlobalWeaponNode>("/root/GlobalWeaponNode");
            ZIndex = 9;
            Tween t = CreateTween();
            // The label starts at (-38, 0) and rises to a random height between -38 and -20 over a
            // random 0.5 to 1.5 seconds.
            t.TweenProperty(_label, "position", new Vector2(-38, GD.RandRange(-38, -20)), GD.RandRange(0.5, 1.5)).From(new Vector2(-38, 0));
            t.TweenInterval(1);
            t.Finished += () =>
            {
                _globalWeaponNode.HideWeaponInfo();
                QueueFree();
            };
        }

        public void InitBuff(BuffType type, float num)
        {
            String _text = "";
            Color _color = Colors.White;
            // Any type not listed leaves the text empty and the outline white.
            switch (type)
            {
                case BuffType.Damage:
                    _text = "伤害 ";
                    _color = Colors.Red;
                    break;
                case BuffType.AttackSpeed:
                    _text = "攻速 ";
                    _color = Colors.Green;
                    break;
                case BuffType.AttackRange:
                    _text = "攻击范围 ";
                    _color = Colors.Blue;
                    break;
                case BuffType.Bounces:
                    _text = "反弹 ";
                    _color = Colors.Yellow;
                    break;
                case BuffType.CriticalDamage:
                    _text = "暴击伤害 ";
                    _color = Colors.DarkRed;
                    break;
                case BuffType.CriticalHit:
                    _text = "暴击率 ";
                    _color = Colors.DarkGreen;
                    break;
            }
            // The amount is rounded to a whole number and gets an explicit plus sign when
            // positive, so 2.6 shows as "+3". Zero adds no number, leaving only the type word.
            if (num > 0)
            {
                _text += "+" + num.ToString("0");
            }
            else if (num < 0)
            {
                _text += num.ToString("0");
            }
            _label.Text = _text;
            (GetMaterial() as ShaderMaterial)?.SetShaderParameter("outline_color", _color);
        }
    }
}
