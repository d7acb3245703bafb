namespace Timers
{
    /// Таймер, вызывающий процедуру через заданные промежутки времени
    public class Timer
    {
        // A Windows Forms timer ticks on the window's thread, where all the drawing happens.
        private System.Windows.Forms.Timer timer;

        public Timer(int ms, System.Action proc)
        {
            timer = new System.Windows.Forms.Timer();
            timer.Interval = ms;
            timer.Tick += (sender, e) => proc();
        }

        public void Start()
        {
            timer.Start();
        }
    }
}
