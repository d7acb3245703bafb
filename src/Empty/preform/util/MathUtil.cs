/*
 * Static random and geometry helpers for gameplay: a percent-chance test, a weighted pick among
 * Variant keys, and turning an angle into a unit direction vector.
 */
using System;
using System.Collections.Generic;
using Godot.Collections;
using Timer = Godot.Timer;

namespace Empty.preform.util;

using Godot;

public class MathUtil
{
    private static readonly Random random = new();

    /// <summary>
    /// 概率为真
    /// </summary>
    /// <param name="data">0-100</param>
    /// <returns></returns>
    public static bool GetProbability(float data)
    {
        if (data <= 0) return false;
        if (data >= 100) return true;
        // Randf returns a value in [0,1), so with data 30 the scaled value falls below 30 about
        // 30% of the time.
        return GD.Randf() * 100 < data;
    }

    /// <summary>
    /// 按权重选择
    /// </summary>
    /// <param name="weights"></param>
    /// <returns></returns>
    public static Variant SelectByWeight(Godot.Collections.Dictionary<Variant, int> weights)
    {
        var cumulativeWeights = new List<int>();
        var options = new List<Variant>();
        var total = 0;

        foreach (var kvp in weights)
        {
            options.Add(kvp.Key);
            total += kvp.Value;
            cumulativeWeights.Add(total);
        }

        // Cumulative sums give each option its own band. Weights a=1 and b=3 give bands [0,1) and
        // [1,4), so a draw of 2.5 picks b, and a is picked a quarter of the time.
        var randVal = random.NextDouble() * total;

        for (var i = 0; i < cumulativeWeights.Count; i++)
        {
            if (randVal < cumulativeWeights[i])
            {
                return options[i];
            }
        }

        // Reached when weights is empty or sums to zero, since then no band contains the draw.
        return -1;
    }

    /// <summary>
    /// 弧度转方向向量
    /// </summary>
    /// <param name="angleRadians"></param>
    /// <returns></returns>
    public static Vector2 AngleToDirection(float angleRadians)
    {
        // The cosine and sine of the angle form a vector of length one pointing that way.
        return new Vector2(
            Mathf.Cos(angleRadians),
            Mathf.Sin(angleRadians)
        );
    }

    /// <summary>
    /// 角度转方向向量
    /// </summary>
    /// <param name="angleDegrees"></param>
    /// <returns></returns>
    public static Vector2 DegreesToDirection(float angleDegrees)
    {
        var angleRadians = Mathf.DegToRad(angleDegrees);
        return AngleToDirection(angleRadians);
    }
}
