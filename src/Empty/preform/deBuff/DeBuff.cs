/*
 * Base for timed effects on an enemy: InitBuff stores values and, for a positive interval, adds a
 * repeating timer; Apply parents the node under the enemy, Update accumulates time until
 * IsFinished, and Remove queues it for freeing.
 */
using Empty.preform.enemy;
using Godot;

namespace Empty.preform.deBuff;

public abstract partial class DeBuff : Node
{
    public string  BuffName;
    public float   Duration;
    public float   Strength;
    public float   Interval;
    protected BaseEnemy Enemy;
    private   Timer _timer;
    protected float ElapsedTime;

    public void InitBuff(string buffName, float duration, float strength, float interval = 0)
    {
        BuffName = buffName;
        Duration = duration;
        Strength = strength;
        Interval = interval;

        // An interval of 0 means no periodic tick.
        if (Interval > 0)
        {
            _timer          = new Timer();
            _timer.WaitTime = Interval;
            // Autostart counts only after Apply puts the node in the tree.
            _timer.Autostart = true;
            _timer.OneShot  = false;
            _timer.Timeout += OnTimerTimeout;
            AddChild(_timer);
        }
    }

    public virtual void Update(double delta)
    {
        ElapsedTime += (float)delta;
    }

    public virtual void Apply(BaseEnemy enemy)
    {
        Enemy = enemy;
        Enemy.AddChild(this);
    }

    public virtual void Remove(BaseEnemy enemy)
    {
        QueueFree();
    }

    public virtual void Refresh(float newStrength)
    {
        Strength    = newStrength;
        // Restarts the full duration; the interval timer keeps its phase.
        ElapsedTime = 0;
    }

    public bool IsFinished() => ElapsedTime >= Duration;
    protected virtual void OnTimerTimeout()
    {
        
    }
    
}
