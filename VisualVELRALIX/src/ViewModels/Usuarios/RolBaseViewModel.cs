using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using VisualVELRALIX.Views;
using VisualVELRALIX.Properties;

namespace VisualVELRALIX.ViewModels.Usuarios
{
    /// <summary>
    /// Role lookup by name needs each subclass in ViewModels.Usuarios, named
    /// Rol&lt;name&gt;ViewModel, with a public parameterless constructor.
    /// </summary>
    public abstract class RolBaseViewModel
    {
        public string Rol { get; private set; }
        public RolBaseViewModel(string Rol)
        {
            this.Rol = Rol;
        }

        /// <summary>
        /// Registrar las pantallas que se mostrarán exclusiva de este rol
        /// </summary>
        public abstract void RegistarPantallas(List<WorkspaceViewModel> Pantallas);

        /// <summary>
        /// Registrar los menues que se mostrarán exclusiva de este rol
        /// </summary>
        public abstract void RegistarMenues(ObservableCollection<CommandViewModel> Menues);

        /// <summary>
        /// Metodo para seleccionar una pantalla inicial de entre las que estan registradas
        /// </summary>
        public abstract void SeleccionarPantallaInicial();

        public void SeleccionarPantalla<T>() where T : WorkspaceViewModel
        {

        }

        /// <summary>
        /// Keeps the first two screens and cleans up, disposes and removes every one after them. A
        /// null list, or two or fewer screens, changes nothing.
        /// </summary>
        public void QuitarPantallas(List<WorkspaceViewModel> Pantallas)
        {
            if (Pantallas == null) return;
            while (Pantallas.Count > 2)
            {
                Pantallas[2].Cleanup();
                Pantallas[2].Dispose();
                Pantallas.RemoveAt(2);
            }
        }

        /// <summary>
        /// Metodo estatico que se encarga de proporcionar una instancia del ViewModel de un rol especificado
        /// </summary>
        /// <param name="Rol">Rol del cual se esta solicitando el ViewModel</param>
        /// <returns>El ViewModel del Rol solicitado</returns>
        public static RolBaseViewModel ObtenerViewModelDelRolHelper(string Rol)
        {
            System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
            // The assembly's simple name, the text before the first comma of its full name, is
            // used as the root namespace.
            string nameSpaceNombreApp = assembly.FullName.Substring(0, assembly.FullName.IndexOf(','));
            // Example: "Administrador" looks up RolAdministradorViewModel under that root. Case is
            // ignored, and a missing type gives null rather than an exception.
            Type t = assembly.GetType(nameSpaceNombreApp + ".ViewModels.Usuarios.Rol" + Rol + "ViewModel", false, true);
            if (t != null)
            {
                //si se encontro la clase correspondiente, se invoca al constructor de la clase
                System.Reflection.ConstructorInfo ci = t.GetConstructor(new Type[0]);
                // Only a public parameterless constructor is found. A missing type and a missing
                // constructor throw the same message.
                if (ci == null)
                    throw new Exception("El Rol: " + Rol + " no esta especificado...");

                return (RolBaseViewModel)ci.Invoke(null);
            }
            else
                throw new Exception("El Rol: " + Rol + " no esta especificado...");
        }
    }
}
