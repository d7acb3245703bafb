/*
 * Plain data describing a debuff to build, read by DeBuffUtil.CreateDeBuff and serializable to
 * JSON.
 */
using System.Text.Json;

namespace Empty.preform.deBuff;

public class DeBuffVo
{
    public DeBuffName DeBuffName { get; set; }
    public string     CreateName { get; set; }
    public float      Duration   { get; set; }
    public float      Strength   { get; set; }
    public float      Interval   { get; set; }

    /// <summary>
    /// Interval is 0 by default, which gives a debuff with no periodic tick.
    /// </summary>
    public DeBuffVo(DeBuffName deBuffName, string createName, float duration, float strength, float interval = 0)
    {
        DeBuffName = deBuffName;
        CreateName = createName;
        Duration   = duration;
        Strength   = strength;
        Interval   = interval;
    }

    public string ToJson()
    {
        // Writes the five public properties as one JSON object.
        return JsonSerializer.Serialize(this);
    }
}
