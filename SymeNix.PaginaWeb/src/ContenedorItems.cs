/*
 * Keeps a collection of ItemActualizacion entries ordered by their unique identification, each
 * paired with a taken flag. Items come in through the AgregarItem overloads, or through
 * AgregarItemYConsumirlo, which adds them already taken. ConsumirItem hands items out one at a
 * time, and DevolverItem puts an item back. Items leave one by one, or all at once through
 * VaciarItems, which also disposes them. When the constructor gets a page object, each added
 * item's state-change event is passed on to that page.
 */
using System;
using System.Collections.Generic;
using System.Globalization ;
namespace SymeNix.PaginaWeb
{
    /// <summary>
    /// Holds update items in a sorted list keyed by item; the bool value marks whether the item has
    /// already been taken (true) or is still waiting (false). Most members lock LockItems, but
    /// Cantidad and ListaDeItems read the list without it.
    /// </summary>
    public class ContenedorItems : IDisposable
    {
        /// <summary>
        /// Orders items by their IdentificacionUnica strings, so two items with the same
        /// identification count as the same key in the list.
        /// </summary>
        private class ComparadorSimpleItem : IComparer<ItemActualizacion>
        {
            public int Compare(ItemActualizacion x, ItemActualizacion y)
            {
                return x.IdentificacionUnica.CompareTo(y.IdentificacionUnica );
            }
        }

        private SortedList<ItemActualizacion, Boolean > ListaAct;

        private ManejoPagina _Pagina;
        /// <summary>
        /// Host name of the page, passed to every item created here; it stays null when no page was
        /// given.
        /// </summary>
        private String _MarcaDeAgua = null;
        /// <summary>
        /// Guards ListaAct; every locked member uses this one object.
        /// </summary>
        private Object LockItems = new Object();

        public ContenedorItems(ManejoPagina Pagina)
        {
            _Pagina = Pagina;
            if (Pagina != null)
                _MarcaDeAgua = Pagina.NombreHost;

            ListaAct = new SortedList<ItemActualizacion, bool>(new ComparadorSimpleItem());
        }

        /// <summary>
        /// Handler attached to each added item while a page exists; it passes the item and its
        /// previous state on to the page.
        /// </summary>
        void Item_EstadoItemCambio(ItemActualizacion Item, ItemActualizacion.E_TipoEstado EstadoAnterior)
        {
            if (_Pagina != null)
                _Pagina._ItemEstadoCambio(Item, EstadoAnterior);
        }

        /// <summary>
        /// Replaces the list with a new, empty one that uses Comp for ordering and key equality;
        /// items held before are not carried over.
        /// </summary>
        public void ComparadorItems(IComparer<ItemActualizacion> Comp)
        {
            ListaAct = new SortedList<ItemActualizacion, bool>(Comp);
        }

        /// <summary>
        /// Adds the item only if no equal item exists; a duplicate is ignored silently. The item
        /// starts untaken (false), so ConsumirItem can hand it out, as with the other AgregarItem
        /// overloads.
        /// </summary>
        public void AgregarItem(ItemActualizacion Item)
        {
            lock (this.LockItems)
            {
                if (this.YaExisteItem(Item) == null)
                {
                    ListaAct.Add(Item, false);
                    if (_Pagina != null)
                        Item.EstadoItemCambio += new ItemActualizacion.EstadoItemCambioDelegate(Item_EstadoItemCambio);
                }
            }
        }

        /// <summary>
        /// Parses Fecha with the es-AR culture, so numeric dates are read day first. A string with
        /// only a time gets the minimum date instead of today's. An unparsable string makes
        /// DateTime.Parse throw before anything is added.
        /// </summary>
        public ItemActualizacion AgregarItem(String URL, String Nombre, String Fecha, String IDUnico, Object InformacionExtra)
        {
            return AgregarItem(URL, Nombre, DateTime.Parse(Fecha, new CultureInfo("es-AR", true), DateTimeStyles.NoCurrentDateDefault), IDUnico, InformacionExtra, false);
        }

        public ItemActualizacion AgregarItem(String URL, String Nombre, DateTime Fecha, String IDUnico, Object InformacionExtra)
        {
            return this.AgregarItem(URL, Nombre, Fecha, IDUnico, InformacionExtra, false);
        }

        /// <summary>
        /// Same parsing as the string AgregarItem, but the item is stored already taken, so
        /// ConsumirItem skips it until DevolverItem clears the flag.
        /// </summary>
        public ItemActualizacion AgregarItemYConsumirlo(String URL, String Nombre, String Fecha, String IDUnico, Object InformacionExtra)
        {
            return AgregarItem(URL, Nombre, DateTime.Parse(Fecha, new CultureInfo("es-AR", true), DateTimeStyles.NoCurrentDateDefault), IDUnico, InformacionExtra, true);
        }

        public ItemActualizacion AgregarItemYConsumirlo(String URL, String Nombre, DateTime Fecha, String IDUnico, Object InformacionExtra)
        {
            return this.AgregarItem(URL, Nombre, Fecha, IDUnico, InformacionExtra, true);
        }

        /// <summary>
        /// Builds the item before the duplicate check, because the check needs its
        /// IdentificacionUnica. When an equal item exists, the new one is dropped and the existing
        /// item is returned with its taken flag unchanged.
        /// </summary>
        private ItemActualizacion AgregarItem(String URL, String Nombre, DateTime Fecha, String IDUnico, Object InformacionExtra, Boolean Consumido)
        {
            ItemActualizacion YaExiste = null, Nuevo;

            lock (this.LockItems)
            {
                Nuevo = new ItemActualizacion(_Pagina, URL, Nombre, Fecha, _MarcaDeAgua);
                Nuevo.InformacionExtra = InformacionExtra;
                Nuevo.AgregarIdentificacionUnica(IDUnico);
                if ((YaExiste = YaExisteItem(Nuevo)) == null)
                {
                    ListaAct.Add(Nuevo, Consumido);
                    if (_Pagina != null)
                        Nuevo.EstadoItemCambio += new ItemActualizacion.EstadoItemCambioDelegate(Item_EstadoItemCambio);
                    return Nuevo;
                }

                return YaExiste;
            }
        }

        /// <summary>
        /// Linear scan that counts an item as present if the list's comparer calls it equal or its
        /// IdentificacionUnica string matches; the second test still applies after ComparadorItems
        /// installs a comparer ordering by something else. Callers hold LockItems; returns the
        /// first match or null.
        /// </summary>
        private ItemActualizacion YaExisteItem(ItemActualizacion Item)
        {
            Int32 Cantidad = ListaAct.Count;
            IList<ItemActualizacion> Lista = ListaAct.Keys ;

            for (Int32 x = 0; x < Cantidad; x++)
            {
                if (ListaAct.Comparer.Compare(Item, Lista[x]) == 0)
                    return Lista[x];
                else
                {
                    if (Lista[x].IdentificacionUnica == Item.IdentificacionUnica)
                        return Lista[x];
                }
            }

            return null;
        }

        /// <summary>
        /// Hands out the first untaken item in sorted order and flags it taken; returns null when
        /// the list is empty or every item is taken.
        /// </summary>
        public ItemActualizacion ConsumirItem()
        {
            lock (this.LockItems)
            {
                if (ListaAct.Count > 0)
                {
                    IEnumerator<KeyValuePair<ItemActualizacion, bool>> Lista = ListaAct.GetEnumerator();
                    while (Lista.MoveNext())
                        if (!Lista.Current.Value)
                        {
                            // Returns right after the change, so the enumerator is never advanced
                            // over the modified list.
                            ListaAct[Lista.Current.Key] = true;
                            return Lista.Current.Key;
                        }
                }
                return null;
            }
        }

        public ItemActualizacion getItemConIdentificacionUnica(String IdentificacionUnica)
        {
            lock (this.LockItems)
            {
                if (ListaAct.Count > 0)
                {
                    IEnumerator<KeyValuePair<ItemActualizacion, bool>> Lista = ListaAct.GetEnumerator();
                    while (Lista.MoveNext())
                        if (Lista.Current.Key.IdentificacionUnica == IdentificacionUnica)
                            return Lista.Current.Key;
                }
                return null;
            }
        }

        /// <summary>
        /// Clears the taken flag; if no equal key is present, the indexer adds Item as a new
        /// untaken entry without subscribing its event.
        /// </summary>
        public void DevolverItem(ItemActualizacion Item)
        {
            lock (this.LockItems)
            {
                ListaAct[Item] = false;
            }
        }

        /// <summary>
        /// Disposes the item, then removes the entry whose key the comparer finds equal.
        /// </summary>
        public void QuitarItem(ItemActualizacion Item)
        {
            lock (this.LockItems)
            {
                Item.Dispose();
                ListaAct.Remove(Item);
            }
        }

        /// <summary>
        /// Removes only the first entry with that identification and does not dispose it; returning
        /// at once keeps the enumerator from moving past the removal.
        /// </summary>
        public void QuitarItemPorIdentificacionUnica(String IdentificacionUnica)
        {
            lock (this.LockItems)
            {
                if (ListaAct.Count > 0)
                {
                    IEnumerator<KeyValuePair<ItemActualizacion, bool>> Lista = ListaAct.GetEnumerator();
                    while (Lista.MoveNext())
                        if (Lista.Current.Key.IdentificacionUnica == IdentificacionUnica)
                        {
                            ListaAct.Remove(Lista.Current.Key);
                            return;
                        }
                }
            }
        }

        /// <summary>
        /// Sets every item's state to Error, holding LockItems so no other thread changes the list
        /// meanwhile.
        /// </summary>
        public void PonerEnErrorTodosItems()
        {
            lock (this.LockItems)
            {
                if (ListaAct.Count > 0)
                {
                    IEnumerator<KeyValuePair<ItemActualizacion, bool>> Lista = ListaAct.GetEnumerator();
                    while (Lista.MoveNext())
                        Lista.Current.Key.Estado = ItemActualizacion.E_TipoEstado.Error;
                }
            }
        }

        /// <summary>
        /// True when at least one item is still untaken, false on an empty list.
        /// </summary>
        public Boolean HayItems
        {
            get
            {
                lock (this.LockItems)
                {
                    IEnumerator<KeyValuePair<ItemActualizacion, bool>> Lista = ListaAct.GetEnumerator();
                    while (Lista.MoveNext())                    
                     if (!Lista.Current.Value)
                         return true;
                 
                    return false;
                }
            }
        }

        public Int32 Cantidad
        {
            get { return ListaAct.Count; }
        }

        /// <summary>
        /// True while any item is Trabajando or FinalizadoParcial.
        /// </summary>
        public Boolean EstanDescargando
        {
            get
            {
                IList<ItemActualizacion> Lista;

                lock (this.LockItems)
                {
                    Lista = ListaAct.Keys;

                    for (Int32 x = 0; x < Lista.Count; x++)
                    {
                        if (Lista[x].Estado == ItemActualizacion.E_TipoEstado.Trabajando || Lista[x].Estado == ItemActualizacion.E_TipoEstado.FinalizadoParcial)
                        {
                            return true;
                        }
                    }
                    return false;
                }
            }
        }

        /// <summary>
        /// Returns the list's Keys view, which reflects later changes rather than being a snapshot.
        /// </summary>
        public IList<ItemActualizacion> ListaDeItems
        {
            get { return ListaAct.Keys; }
        }

        //Liberar Recursos
        public void Dispose()
        {
         
            // The list is cleared, not dropped, so items can still be added after disposal.
            this.VaciarItems();
           
        }
        public void VaciarItems()
        {
            lock (this.LockItems)
            {
                IList<ItemActualizacion> ListaItems = ListaAct.Keys;
                // Count is read once; exceptions from Dispose are swallowed, so one failing item
                // does not stop the others from being disposed or the list from being cleared.
                Int32 Cantidad = ListaItems.Count;
                for (Int32 x = 0; x < Cantidad; x++)

                    try
                    {
                        ListaItems[x].Dispose();
                    }
                    catch (Exception)
                    {
                    }

                ListaAct.Clear();
            }
        }
    }
}
