/*
 * Plain data row with time, name, count and description properties.
 */
namespace Empty.preform.vo;

public class LevelDataItem
{
    public int Time { get; set; }
    public string Name { get; set; }
    public int Count { get; set; }
    public string Description { get; set; }
}
