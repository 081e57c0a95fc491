namespace SymeNix.Tarea
{
    public enum E_TipoTarea : sbyte
    {
        Ninguno = -1,
        Normal = 0,
        Compilada = 1
    }
    /// <summary>
    /// Negative values mark error, cancelled or suspended outcomes. ClaseTareaCompilada treats
    /// ConError, Finalizada, FinalizadaConError and Suspendida as states that stop the automatic
    /// success notice.
    /// </summary>
    public enum E_EstadoTarea
    {
        Suspendida = -3,
        FinalizadaConError = -2,
        ConError = -1,
        Esperando = 0,
        Actualizada = 1,
        AvisarComienzo = 2,
        Ejecutando = 3,
        Finalizada = 4,
        Eliminada = 5,

        //Valores para tareas de correo
        EnviarMail = 6,
        LeerSiguienteMail = 7,

        //Estos son para saber si se interrumpio la tarea para leer o grabar informacion en la base de datos
        Leer = 8,
        Grabar = 9
    }
    public enum E_LeeEscribe{
        Nada,
        Lee,
        Escribe
    }
}
