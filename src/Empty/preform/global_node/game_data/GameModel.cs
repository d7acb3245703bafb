/*
 * Three game modes: Normal, Random and UseAll; Normal is default.
 */
namespace Empty.preform.global_node.game_data;

public enum GameModel
{
    Normal,
    Random,
    UseAll
}
