/*
 * Switches scenes by resource path. ChangeScene defers the actual tree change to idle time and
 * immediately records which page is being opened in the static GlobalGameData.CurrentPage.
 */
using Empty.preform.global_node.game_data;
using Godot;

namespace Empty.scene.util;

public partial class SceneManager : Node
{
    public override void _Ready()
    {
        base._Ready();
    }

    public void ChangeScene(string scenePath)
    {
        CallDeferred(nameof(ChangeScenePage), scenePath);
        // CurrentPage is updated before the scene really changes, because the change itself runs
        // deferred.
        _pageLoaded(scenePath);
    }

    private void ChangeScenePage(string path)
    {
        GetTree().ChangeSceneToFile(path);
    }
    
    private static void _pageLoaded(string path)
    {
        if (path == "res://scene/select_weapon_page/SelectWeaponPage.tscn")
        {
            GlobalGameData.CurrentPage = PageName.Select;
        }
        else if (path == "res://scene/game/GamePlay.tscn")
        {
            GlobalGameData.CurrentPage = PageName.Game;
        }
        else if (path == "res://scene/start_page/StartPage.tscn")
        {
            GlobalGameData.CurrentPage = PageName.Start;
        }
        else
        {
            // Any other path, including level select, maps to None.
            GlobalGameData.CurrentPage = PageName.None;
        }
    }
}
