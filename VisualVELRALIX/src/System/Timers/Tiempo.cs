namespace System.Timers
{
    /// <summary>
    /// Adaptador para que la clase Tiempo implemente la Interface ITiempo
    /// </summary>
    public class Tiempo: Timer, ITiempo
    {
        #region constructor
        /// <summary>
        /// Explicit interface members forward to Timer, so ITiempo can be mocked while the real
        /// timer keeps its own public API.
        /// </summary>
        public Tiempo():base()
        {
        }
        #endregion constructor
        #region metodos
        /// <summary>
        /// Aplica el adaptador a la funcion Start
        /// </summary>
        void ITiempo.Start()
        {
            // Elapsed is raised on a thread-pool thread, since no SynchronizingObject is set here.
            base.Start();
        }

        /// <summary>
        /// Aplica el adaptador a la funcion Stop
        /// </summary>
        void ITiempo.Stop()
        {
            base.Stop();
        }

        #endregion metodos
        #region propiedades
        /// <summary>
        /// Aplica el adaptador a la que se subscriben los elapsedeventshandler
        /// </summary>
        event ElapsedEventHandler ITiempo.Elapsed
        {
            add
            {
                // Inside the class this.Elapsed names Timer's public event, not this explicit
                // member, so forwarding does not recurse.
                this.Elapsed += value;
            }
            remove
            {
                this.Elapsed -= value;
            }
        }
        /// <summary>
        /// Aplica el adaptador a la propiedad AutoReset
        /// </summary>
        bool ITiempo.AutoReset
        {
            get
            {
                return this.AutoReset;
            }
            set
            {
                this.AutoReset = value;
            }
        }
        /// <summary>
        /// Aplica el adaptador a la propiedad Interval
        /// </summary>
        double ITiempo.Interval
        {
            get
            {
                return this.Interval;
            }
            set
            {
                // Timer rejects a value of zero or less with an exception.
                this.Interval = value;
            }
        }
        /// <summary>
        /// Aplica el adaptador a la propiedad Enabled
        /// </summary>
        bool ITiempo.Enabled
        {
            get
            {
                return this.Enabled;
            }
            set
            {
                // Setting true has the same effect as Start and false the same as Stop.
                this.Enabled = value;
            }
        }
        #endregion propiedades
    }
}
