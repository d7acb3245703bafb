using Godot;

namespace Empty.preform;

public partial class TextR : Node2D
{
}
