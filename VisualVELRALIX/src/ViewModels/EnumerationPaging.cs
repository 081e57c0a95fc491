/*
 * Provides search-driven lists that load their items a page at a time.
 * EnumerationsPagingViewModels keeps a name-keyed set of EnumerationPaging objects that share one
 * page size (20 by default) and pushes page-size changes to all of them. Each EnumerationPaging
 * calls its supplied function with the search text, the current item count and the page size. A
 * new search replaces the list with the first page, and moving the current index near the end
 * loads the next page in the background and appends it. Flags record whether a load is running,
 * whether the end was reached and whether a newer search has made a running load stale.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using VisualVELRALIX.Models;

namespace VisualVELRALIX.ViewModels
{
    public class EnumerationsPagingViewModels : ViewModelBase
    {
        int _cantidadProductosPorLlamada;
        public int CantidadProductosPorLlamada {
            get {
                return _cantidadProductosPorLlamada;
            }
            set {
                _cantidadProductosPorLlamada = value;

                // Registered pagers get the new size here; pagers added later take it when
                // AgregarEnumerationPaging creates them.
                foreach (var enumPaging in listaPaging)
                    enumPaging.Value.CantidadProductosPorLlamada = value;
            }
        }

        SortedList<string, EnumerationPaging> listaPaging = new SortedList<string,EnumerationPaging>();

        public EnumerationsPagingViewModels()
            :base()
        {
            _cantidadProductosPorLlamada = 20;
        }

        public EnumerationPaging this[string index]
        {
            get { 
                // An unregistered name throws KeyNotFoundException from the SortedList; the setter
                // discards what is assigned.
                return listaPaging[index];
            }
            set { }
        }

        public void AgregarEnumerationPaging(string NombreLista, Func<string, int, int, object> ServicioGetAllItems)
        {
            // A repeated name is ignored, so the first function registered under it is kept.
            if (!listaPaging.ContainsKey(NombreLista))
                listaPaging.Add(NombreLista, new EnumerationPaging(ServicioGetAllItems, CantidadProductosPorLlamada));
        }
    }

    public class EnumerationPaging : ViewModelBase
    {
        Func<string, int, int, object> servicioGetAllItems;
        bool _nuevaBusqueda;
        bool _buscando;
        bool _llegoAlFinal;

        public int CantidadProductosPorLlamada { get; set; }

        public EnumerationPaging(Func<string, int, int, object> ServicioGetAllItems, int CantidadProductosPorLlamada)
        {
            _nuevaBusqueda = false;
            _buscando = false;
            _llegoAlFinal = false;

            this.CantidadProductosPorLlamada = CantidadProductosPorLlamada;

            this.servicioGetAllItems = ServicioGetAllItems;

            this.MostrarListaItems = false;
            this.ListaItems = new Models.ItemsCollection();

            RegisterCommands();
        }

        public RelayCommandHandleWCFException TextoBusquedaCambioCommand { get; set; }
        public AsyncRelayCommand MasItemsCommand { get; set; }


        private void RegisterCommands()
        {
            TextoBusquedaCambioCommand = new RelayCommandHandleWCFException(TextoBusquedaCambio);
            MasItemsCommand = new AsyncRelayCommand(MasItems, null, MasItemsTermino);
        }
        public void TextoBusquedaCambio()
        {
            // Empty text does no query; clearing the list is handled by the TextoBusqueda setter.
            if (String.IsNullOrEmpty(TextoBusqueda))
                return;

            this._llegoAlFinal = false;
            // Marks any page load already running as stale, so MasItemsTermino will discard its
            // result.
            this._nuevaBusqueda = true;

            // The first page is fetched synchronously from offset 0, and the function's result
            // must be an ICollection or the cast throws.
            this.ListaItems.setItems((ICollection)servicioGetAllItems(TextoBusqueda, 0, CantidadProductosPorLlamada));
            // If the index is already 0, the setter returns early and raises no change.
            if (ListaItems.Count > 0)
                CurrentItemIndice = 0;
        }

        private void MasItems(DoWorkEventArgs e)
        {
            // Runs in the background; the second argument is the number of items already loaded,
            // so with 20 items loaded the call asks to start at 20.
            e.Result = servicioGetAllItems(TextoBusqueda, ListaItems.Count, CantidadProductosPorLlamada);
        }
        private void MasItemsTermino(object e)
        {
            var listaNueva = ((ICollection)e);
            // Los items de una carga empezada antes de una busqueda nueva no son de su resultado
            if (_nuevaBusqueda) { _buscando = false; return; }
            // An empty page marks the source as exhausted, which blocks further loads until the
            // next search resets _llegoAlFinal.
            if (listaNueva.Count == 0)
                _llegoAlFinal = true;
            else
                ListaItems.AgregarItems(listaNueva);

            _buscando = false;
        }

        bool _mostrarListaItems;
        public bool MostrarListaItems
        {
            set {
                if (_mostrarListaItems == value)
                    return;

                _mostrarListaItems = value;
                RaisePropertyChanged("MostrarListaItems");
            }
            get {
                return _mostrarListaItems;
            }
        }
        string _textoBusqueda;
        public string TextoBusqueda { get { return _textoBusqueda; } 
        set { 
            if(_textoBusqueda == value)
                return;

            _textoBusqueda = value;
            RaisePropertyChanged("TextoBusqueda");

            //Ocultar valores al borrer la busqueda completamente
            MostrarListaItems = _textoBusqueda.Length > 0;

            //Borrar elementos de busqueda previa si se encontraba con algo
            if (_textoBusqueda.Length == 0)
                ListaItems.Clear();
        }
        }

        private ItemsCollection _listaItems;
        public ItemsCollection ListaItems { 
            get { return _listaItems; }
            set {
                if(_listaItems == value)
                    return;

                _listaItems = value;
                RaisePropertyChanged("ListaItems");
            }
        }

        private int _currentItemIndice;
        public int CurrentItemIndice { 
            get {
                return _currentItemIndice;
            }
            set {
                if(_currentItemIndice == value)
                    return;

                _currentItemIndice = value;
                RaisePropertyChanged("CurrentItemIndice");

                if (_currentItemIndice < 0)
                    return;

                // A list shorter than one page is treated as complete, so it never triggers
                // another load.
                if (ListaItems.Count == 0 || ListaItems.Count < CantidadProductosPorLlamada)
                    return;

                int cantidadListaItems = ListaItems.Count;
                // Integer percentage of the way through the loaded items: with 20 items, index 18
                // gives 90 and triggers a load, while index 17 gives 85 and does not.
                int limiteActual = ((_currentItemIndice * 100) / cantidadListaItems);

                //Debo hacer otra consulta y meterla en la lista
                if (!_buscando && !_llegoAlFinal && limiteActual >= 90)
                {
                    // Set before executing so further index changes don't start a second load;
                    // MasItemsTermino clears it.
                    _buscando = true;

                    // Marks this load as belonging to the current search, so its result is
                    // appended unless a new search starts before it finishes.
                    _nuevaBusqueda = false;

                    if(MasItemsCommand.CanExecute())
                        MasItemsCommand.Execute();
                }
            }
        }
    }
}
