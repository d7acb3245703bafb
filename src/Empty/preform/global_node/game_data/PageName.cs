/*
 * Page identifiers; None is the zero value, so default means no page.
 */
namespace Empty.preform.global_node.game_data;

public enum PageName
{
    None,
    Start,
    Select,
    Game
}
