/*
 * Runs the weapon-unlock check when a level finishes. It builds the list of every WeaponNames
 * value that is not in the player's base weapons and gets each one's weapon node. Each weapon then
 * decides whether it unlocks from the game data and the flag passed in. Weapons that unlock are
 * recorded in the user data and shown on a new unlock page added under the game data node. The
 * rest are queued for freeing.
 */
using Godot;
using System;
using System.Linq;
using Empty.preform.global_node.game_data;
using Empty.preform.global_node.weapon_node;
using Empty.preform.ui.unlock_weapon;
using Empty.preform.weapon;

namespace Empty.preform.ui.util
{
    public abstract class GameLevelFinishUtil
    {
        private static readonly PackedScene UnlockScene =
            GD.Load<PackedScene>("res://preform/ui/unlock_weapon/UnlockWeapon.tscn");

        public static void CheckWeaponUnlock(GlobalGameData gameData, GlobalWeaponNode weaponNode, bool vector)
        {
            var allWeaponNames = (WeaponNames[])Enum.GetValues(typeof(WeaponNames));

            var allWeaponArray = new Godot.Collections.Array<WeaponNames>();
            
            foreach (var allWeaponName in allWeaponNames)
            {
                allWeaponArray.Add(allWeaponName);
            }
            
            // Except compares by value and drops duplicates, so each weapon name not already in
            // BaseWeapons appears once.
            var currentWeapons = allWeaponArray.Except(gameData.BaseWeapons).ToArray();

            if (!currentWeapons.Any())
                return;
            
            foreach (var weaponName in currentWeapons)
            {
                var weapon = weaponNode.GetWeaponNode(weaponName);
                // UnlockWeapon receives the game data and the flag unchanged, so the weapon alone
                // decides whether it unlocks.
                if (weapon.UnlockWeapon(gameData, vector))
                {
                    gameData.GetUserData().AddUnlockWeapon(weaponName);
                    
                    // The loop makes one unlock page for each unlocked weapon, so several weapons
                    // unlocking in one finish give several pages.
                    var unlock = UnlockScene.Instantiate<UnlockWeapon>();
                    unlock.InitPage(weapon);
                    
                    gameData.AddChild(unlock);
                }
                else
                {
                    // Only weapons that failed to unlock are freed here; an unlocked weapon is
                    // handed to its page instead.
                    weapon.QueueFree();
                }
                
            }
        }
    }
}
