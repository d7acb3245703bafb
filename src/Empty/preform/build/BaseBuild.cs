/*
 * Tracks a building's health. Hit subtracts damage and clamps the result between zero and
 * MaxHealth, so negative damage heals. Reaching zero calls Death, which frees the node.
 */
using Godot;

namespace Empty.preform.build;

public partial class BaseBuild : Area2D
{
    [Export] protected virtual int MaxHealth { get; set; } = 300;

    [Export] protected int Health = 300;

    public void UpdateMaxHealth(int count)
    {
        MaxHealth += count;
        // Heals by the same amount, so 300/300 raised by 50 becomes 350/350.
        Hit(-count);
    }

    public virtual void Hit(int damage)
    {
        // Further hits and heals are ignored once health reaches zero.
        if (Health == 0)
        {
            return;
        }

        Health -= damage;
        if (Health <= 0)
        {
            Health = 0;
            Death();
        }
        else if (Health > MaxHealth)
        {
            Health = MaxHealth;
        }
    }

    public bool IsMaxHealth()
    {
        GD.Print("Health:" + Health + " MaxHealth:" + MaxHealth);
        return Health >= MaxHealth;
    }

    protected virtual void Death()
    {
        QueueFree();
    }
}
