/*
 * Base class for workspace view models. Its close command raises RequestClose for whoever hosts
 * the workspace. Subclasses ask the view to move focus through MoverFocoAlControl, which raises
 * CambiarFoco. ControlConFoco notifies bindings when it changes. Paging settings are created on
 * first use, and CantidadProductosPorLlamada reads and writes them.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;

namespace VisualVELRALIX.ViewModels
{
    public abstract class WorkspaceViewModel : ViewModelBase, IDisposable
    {
        public delegate void CambiarFocoDelegate(WorkspaceViewModel sender, string Control);
        public event CambiarFocoDelegate CambiarFoco;

        #region Paging
        private EnumerationsPagingViewModels _listasParaPaging;
        public EnumerationsPagingViewModels ListasParaPaging
        {
            get
            {
                // Built on first read, so reading or setting CantidadProductosPorLlamada also
                // creates it.
                if (_listasParaPaging == null)
                    _listasParaPaging = new EnumerationsPagingViewModels();
                return _listasParaPaging;
            }
        }
        public int CantidadProductosPorLlamada
        {
            get
            {
                return ListasParaPaging.CantidadProductosPorLlamada;
            }
            set
            {
                ListasParaPaging.CantidadProductosPorLlamada = value;
            }
        }
        #endregion Paging

        private RelayCommand _closeCommand;
        public event EventHandler RequestClose;

        protected WorkspaceViewModel()
        {
        }

        private string _DisplayName;
        public string DisplayName
        {
            get { return _DisplayName; }
            protected set { _DisplayName = value; }
        }

        public System.Windows.Input.ICommand CloseCommand
        {
            get
            {
                // Created once and reused; each execution raises RequestClose.
                if (_closeCommand == null)
                    _closeCommand = new RelayCommand(() => OnRequestClose());
                return _closeCommand;
            }
        }

        void OnRequestClose()
        {
            // Copying to a local first means a handler removed after the null check is still not
            // invoked on null.
            var handler = this.RequestClose;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        private string _controlConFoco;
        public string ControlConFoco
        {
            get
            {
                return _controlConFoco;
            }
            set
            {
                // An equal value returns early, so no PropertyChanged is raised.
                if (_controlConFoco == value)
                    return;
                _controlConFoco = value;
                RaisePropertyChanged("ControlConFoco");
            }
        }
        
        public virtual void ObtuvoFocoElControl(string Control)
        {
        }

        public virtual void PerdioFocoElControl(string Control) 
        {
        }
        
        protected void MoverFocoAlControl(string Control)
        {
            // With no subscriber, the focus request is dropped.
            if (CambiarFoco != null)
                CambiarFoco(this, Control);
        }

        public void Dispose()
        {
            // Passes true to the virtual overload, which does nothing here; only subclass
            // overrides release anything.
            Dispose(true);
        }

        /// <summary>
        /// Subclasses release their own resources here.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }
    }
}
