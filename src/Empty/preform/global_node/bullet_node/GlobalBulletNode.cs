/*
 * Pools bullet scene instances by resource path, so a fired bullet reuses an idle instance instead
 * of loading and instantiating again. CreateBullet takes a queued instance or creates one under a
 * holder node, initializes it and tracks it as active. RecycleBullet moves it back to its key's
 * queue. _Ready must run first, since it creates the holder.
 */
using System.Collections.Generic;
using Godot;
using Empty.preform.bullet;
using Empty.preform.global_node.game_data;
using Empty.preform.weapon;

namespace Empty.preform.global_node.bullet_node;

public partial class GlobalBulletNode : Node
{
    /// <summary>
    /// Keyed by the scene path given to CreateBullet; queued bullets stay children of the holder
    /// while idle.
    /// </summary>
    private readonly Dictionary<string, Queue<BaseBullet>> _bulletPool = new();
    private readonly List<BaseBullet> _activeBullets = new();
    private Node _bulletManager;
    private GlobalGameData _gameData;

    public override void _Ready()
    {
        _gameData = GetNode<GlobalGameData>("/root/GlobalGameData");

        _bulletManager = new Node();
        AddChild(_bulletManager);
        
        // On game clear, tracking is dropped and every holder child, pooled or active, is freed.
        _gameData.Connect(GlobalGameData.SignalName.GameClear, Callable.From(() =>
        {
            _activeBullets.Clear();
            _bulletPool.Clear();
            foreach (Node child in _bulletManager.GetChildren())
            {
                child.QueueFree();
            }
        }));
    }

    public void CreateBullet(string key, BaseWeapon weapon, Vector2 position, Vector2 target, int maxBounces = 0)
    {
        if (!_bulletPool.TryGetValue(key, out Queue<BaseBullet> value))
        {
            value = [];
            _bulletPool.Add(key, value);
        }

        BaseBullet bullet;

        if (value.Count > 0)
        {
            bullet = value.Dequeue();
        }
        else
        {
            // Only new instances are added to the tree; reused ones are already children.
            bullet = GD.Load<PackedScene>(key).Instantiate<BaseBullet>();
            _bulletManager.AddChild(bullet);
        }

        bullet.InitBullet(weapon, position, target, maxBounces);
        _activeBullets.Add(bullet);
    }

    public void RecycleBullet(string key, BaseBullet bullet)
    {
        _activeBullets.Remove(bullet);
        // Throws KeyNotFoundException unless CreateBullet has used this key since the last clear.
        _bulletPool[key].Enqueue(bullet);
    }

    public void ClearBullets()
    {
        foreach (var bullet in _activeBullets)
        {
            bullet.QueueFree();
        }

        _activeBullets.Clear();

        foreach (var pool in _bulletPool.Values)
        {
            foreach (var bullet in pool)
            {
                bullet.QueueFree();
            }

            pool.Clear();
        }
    }

    /// <summary>
    /// Bullets added here are not tracked, so only GameClear frees them.
    /// </summary>
    public void AddBullet(Node bullet)
    {
        _bulletManager.AddChild(bullet);
    }
}
