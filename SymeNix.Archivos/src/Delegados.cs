/*
 * Callback types passing an EjecutablePIF sender with a percentage or an exit code.
 */
namespace SymeNix.Archivos
{
    public delegate void ProcesoProgresoDelegate(EjecutablePIF sender, int Porcentaje);
    public delegate void ProcesoTerminoDelegate(EjecutablePIF sender, int ExitCode);

}
