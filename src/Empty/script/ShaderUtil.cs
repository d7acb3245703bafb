/*
 * Static helpers that give a 2D node a new ShaderMaterial, built from a shader loaded from a fixed
 * path, set its parameters and assign it as the node's material, replacing whatever it had.
 * Outline leaves the material in place. RandomShake starts a one-shot scene-tree timer that clears
 * the material after timeOut seconds. Each call builds its own material, so calls share no
 * parameter state.
 */
using Godot;

namespace Empty.script;

public abstract partial class ShaderUtil: GodotObject
{
    /// <summary>
    /// 为动画精灵添加轮廓效果
    /// </summary>
    /// <param name="animatedSprite">动画精灵节点</param>
    /// <param name="color">轮廓颜色，可选参数</param>
    /// <param name="outlineWidth">轮廓宽度，默认为1.0f</param>
    /// <param name="frequency">闪烁频率，默认为5.0f</param>
    public static void Outline(
        AnimatedSprite2D animatedSprite, 
        Color? color = null,
        float outlineWidth=1.0f,
        float frequency=5.0f
    )
    {
        var shaderMaterial = new ShaderMaterial
        {
            Shader = GD.Load<Shader>("res://shander/my_outline.gdshader")
        };
        // Without a color, outline_color is left unset on this material.
        if (color != null)
        {
            shaderMaterial.SetShaderParameter("outline_color", color.Value);
        }
        shaderMaterial.SetShaderParameter("outline_width", outlineWidth);
        shaderMaterial.SetShaderParameter("frequency", frequency);
        animatedSprite.Material = shaderMaterial;
        shaderMaterial.ResourceLocalToScene = true;
    }

    /// <summary>
    /// 为节点添加随机抖动效果
    /// </summary>
    /// <param name="animatedSprite2D">2D节点</param>
    /// <param name="hitEffect">抖动强度，默认为0.1f</param>
    /// <param name="timeOut">效果持续时间，默认为0.3f秒</param>
    /// <param name="color">闪烁颜色，可选参数</param>
    public static void RandomShake(
        Node2D animatedSprite2D,
        float hitEffect=0.1f,
        float timeOut=0.3f,
        Color? color = null
    )
    {
        var shaderMaterial = new ShaderMaterial
        {
            Shader = GD.Load<Shader>("res://shander/random_shake.gdshader")
        };
        shaderMaterial.SetShaderParameter("hit_effect", hitEffect);
        if (color != null)
        {
            shaderMaterial.SetShaderParameter("flash_color", color.Value);
        }
        animatedSprite2D.Material = shaderMaterial;
        shaderMaterial.ResourceLocalToScene = true;
        // When GetTree() yields null, no timer is created and the shake material stays on the
        // node.
        var tween = animatedSprite2D.GetTree()?.CreateTimer(timeOut);
        tween?.Connect(
            Timer.SignalName.Timeout, 
            Callable.From(() =>
            {
                // The node may be freed before the timer fires, so it is checked first; clearing
                // also removes any material assigned meanwhile.
                if (GodotObject.IsInstanceValid(animatedSprite2D))
                {
                    animatedSprite2D.Material = null;
                }
            })
        );
    }
}
