using System.Collections;
using System.Collections.ObjectModel;

namespace VisualVELRALIX.Models
{
    /// <summary>
    /// Lista observable de los items que se van trayendo por paginas
    /// </summary>
    public class ItemsCollection : ObservableCollection<object>
    {
        /// <summary>
        /// Reemplaza los items por los de una nueva busqueda
        /// </summary>
        public void setItems(ICollection Items)
        {
            Clear();
            AgregarItems(Items);
        }

        /// <summary>
        /// Agrega al final los items de la pagina siguiente
        /// </summary>
        public void AgregarItems(ICollection Items)
        {
            foreach (object Item in Items)
                Add(Item);
        }
    }
}
