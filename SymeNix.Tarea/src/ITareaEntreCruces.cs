namespace SymeNix.Tarea
{
    /// <summary>
    /// A processing centre that takes jobs from other centres. Through NuevaTareaEntreCruces, a
    /// centre asks another job to load data.
    /// </summary>
    public interface ITareaEntreCruces {
        //Este evento es para cuando la tarea en cada centro tiene q solicitar a OTRA TAREA cargar datos
        event NuevaTareaEntreCrucesDelegate NuevaTareaEntreCruces;      
        void InicializarCruce();
        /// <summary>
        /// The bool result lets the caller know whether this centre took the job.
        /// </summary>
        bool RecibirTarea(ITareaEntreCruces sender, ClaseTareaEntreCruces Tarea);
        string getNombreCruce();
        string[] getTareasQueRealiza();
        void ComenzarTareas();
        void Dispose();
    }
    public delegate void NuevaTareaEntreCrucesDelegate(object sender, ClaseTareaEntreCruces Tarea);
}
