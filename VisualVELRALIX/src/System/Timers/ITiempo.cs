namespace System.Timers
{
    /// <summary>
    /// Interface del timer, de forma tal que permita realizar mocks
    /// </summary>
    public interface ITiempo
    {
        event ElapsedEventHandler Elapsed;

        void Start();

        void Stop();

        bool AutoReset { get; set; }

        double Interval { get; set; }

        bool Enabled { get; set; }
    }
}
