/*
 * A label kept at its parent's origin that shows an integer at a given size.
 */
using Godot;

namespace Empty.preform.number_tag;

public partial class NumberTag : Label
{
	public override void _Ready()
	{
		base._Ready();
		Position = Vector2.Zero;
	} 
	
	public void SetNumber(int number,Vector2 size)
	{
		Size = size;
		Text = number.ToString();
	}
}
