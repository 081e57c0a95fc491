/*
 * Client-side data-contract entities for a person and a locality, serialized under a shared
 * contract namespace, with each setter raising a property-change notification through the base
 * class's RaisePropertyChanged. Persona keeps its addresses, phones and emails as arrays. It
 * derives the "principal" display values from the first element of each array, and lazily wraps
 * those arrays in observable collections for binding. An edit to an email's DireccionEmail reaches
 * CambioDireccionEmail subscribers through a chain: ListaEMails hooks CollectionChanged, that
 * handler hooks PropertyChanged on each added Email, and item_PropertyChanged filters and
 * re-raises. Validation messages come from the ValidationErrors dictionary through IDataErrorInfo.
 */
namespace VisualVELRALIX.ServicioPersona
{
    using System;
    using System.Runtime.Serialization;
    using SymeNix.WPFControles;
    using System.ComponentModel;
    using System.Windows.Media.Imaging;
    using VisualVELRALIX.Models;
    using VisualVELRALIX;
    using System.Collections.ObjectModel;
    using System.Windows.Controls.Primitives;
    using VisualVELRALIX.Controls;

    #region Persona
    [Serializable()]
    [DataContract(Name = "Persona", Namespace = "http://schemas.datacontract.org/2004/07/VisualVELRALIX.Web.Models", IsReference = true)]
    public partial class Persona : EntityObject, IDataErrorInfo, IEntidad
    {
        /// <summary>
        /// Signature of CambioDireccionEmail: the Email that changed and its address, read right
        /// after the change.
        /// </summary>
        public delegate void CambioDireccionEmailDelegate(Email Email, string DireccionEmail);
        
        /// <summary>
        /// Raised only for Email objects added to ListaEMails after it was first built, because
        /// only those get a PropertyChanged handler.
        /// </summary>
        public event CambioDireccionEmailDelegate CambioDireccionEmail;

        /// <summary>
        /// Object-level IDataErrorInfo message; always null, so only the per-property messages from
        /// the indexer carry errors.
        /// </summary>
        public string Error
        {
            get { return null; }
        }

        /// <summary>
        /// Per-property IDataErrorInfo message: the ValidationErrors entry for columnName, or an
        /// empty string (no error) when the dictionary is null or lacks that key.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                return ValidationErrors != null && ValidationErrors.ContainsKey(columnName) ? ValidationErrors[columnName] : "";
            }
        }

        /// <summary>
        /// Direccion1 of the first address, or an empty string when Direcciones is an empty array.
        /// </summary>
        public string DireccionPrincipal
        {
            get
            {
                if (this.Direcciones.Length == 0)
                    return "";
                else
                    return this.Direcciones[0].Direccion1;
            }

            set
            {
            }
        }

        /// <summary>
        /// Built once, on first read, as an ObservableCollection holding the items of Direcciones
        /// at that moment. Later assignments to Direcciones are not reflected, and adds or removes
        /// on the collection do not change the array.
        /// </summary>
        public ObservableCollection<Direccion> ListaDirecciones
        {
            get
            {
                if (_listaDirecciones == null)
                    _listaDirecciones = new ObservableCollection<Direccion>(this.Direcciones);

                return _listaDirecciones;
            }
            private set
            {
            }
        }

        /// <summary>
        /// Formats the first address's localidad with its ToString, or returns an empty string when
        /// there are no addresses.
        /// </summary>
        public string LocalidadPrincipal
        {
            get
            {
                if (this.Direcciones.Length == 0)
                    return "";
                else
                    return this.Direcciones[0].localidad.ToString();
            }

            set
            {
            }
        }

        /// <summary>
        /// Numero of the first phone, turned into text with ToString; empty when Telefonos is
        /// empty.
        /// </summary>
        public string TelefonoPrincipal
        {
            get
            {
                if (this.Telefonos.Length == 0)
                    return "";
                else
                    return this.Telefonos[0].Numero.ToString();
            }

            set
            {
            }
        }

        public ObservableCollection<Telefono> ListaTelefonos
        {
            get
            {
                if (_listaTelefonos == null)
                    _listaTelefonos = new ObservableCollection<Telefono>(this.Telefonos);

                return _listaTelefonos;
            }
            private set
            {
            }
        }

        /// <summary>
        /// Read-only: DireccionEmail of the first Email, or an empty string when Emails is empty.
        /// </summary>
        public string EMailPrincipal
        {
            get
            {
                if (this.Emails.Length == 0)
                    return "";
                else
                    return this.Emails[0].DireccionEmail;
            }
        }

        /// <summary>
        /// Same lazy, one-time snapshot as ListaDirecciones, except that CollectionChanged is
        /// hooked once, at creation, so later additions get watched.
        /// </summary>
        public ObservableCollection<Email> ListaEMails
        {
            get
            {
                if (_listaEMails == null)
                {
                    // Emails copied in here never pass through _listaEMails_CollectionChanged, so
                    // edits to them do not raise CambioDireccionEmail.
                    _listaEMails = new ObservableCollection<Email>(this.Emails);
                    _listaEMails.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(_listaEMails_CollectionChanged);
                }

                return _listaEMails;
            }
            private set
            {
            }
        }

        private void _listaEMails_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Removed or replaced items are detached, so their later edits raise nothing. Added
            // items are attached; a reset attaches or detaches nothing.
            if (e.OldItems != null)
                foreach (Email item in e.OldItems)
                    item.PropertyChanged -= new PropertyChangedEventHandler(item_PropertyChanged);
            // Replace and Move also supply NewItems, but they return here, so only Add attaches
            // handlers.
            if (e.Action != System.Collections.Specialized.NotifyCollectionChangedAction.Add)
                return;

            // The collection is typed to Email, so each item in NewItems casts without failure.
            foreach (Email item in e.NewItems)
            {
                item.PropertyChanged += new PropertyChangedEventHandler(item_PropertyChanged);
            }

            return;
        }

        private void item_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only changes to the email address are forwarded; other Email property changes are
            // dropped.
            if (e.PropertyName != "DireccionEmail")
                return;

            // Re-raises with the sender cast back to Email and its current DireccionEmail.
            if (CambioDireccionEmail != null)
                CambioDireccionEmail((sender as Email), (sender as Email).DireccionEmail);
        }

        /// <summary>
        /// Caches behind the List* properties; null until the matching property is first read.
        /// </summary>
        private ObservableCollection<Direccion> _listaDirecciones;
        private ObservableCollection<Telefono> _listaTelefonos;
        private ObservableCollection<Email> _listaEMails;

        /// <summary>
        /// Starts as a bitmap from the application resources, set in the constructor.
        /// </summary>
        private BitmapImage _imagenPrincipal = null;
        public BitmapImage ImagenPrincipal
        {
            get
            {
                return _imagenPrincipal;
            }
            set
            {
                // Assigning the value already held raises no notification.
                if (value == _imagenPrincipal)
                    return;

                _imagenPrincipal = value;

                RaisePropertyChanged("ImagenPrincipal");
            }
        }

        #region Primitive Properties

        /// <summary>
        /// OptionalField lets deserialization accept a payload that lacks this member, which then
        /// keeps its default value.
        /// </summary>
        [OptionalField]
        private string CUITField;

        [OptionalField]
        private Direccion[] DireccionesField;

        [OptionalField]
        private Email[] EmailsField;

        [OptionalField]
        private System.DateTime FechaNacimientoField;

        [OptionalField]
        private IVA IVAField;

        [OptionalField]
        private EntityReferenceOfIVAQ7vjudvX IVAReferenceField;

        [OptionalField]
        private int IdField;

        [OptionalField]
        private string NombreField;

        [OptionalField]
        private string NotasField;

        [OptionalField]
        private PersonaCodigo[] PersonaCodigosField;

        [OptionalField]
        private Sexo SexoField;

        [OptionalField]
        private EntityReferenceOfSexoQ7vjudvX SexoReferenceField;

        [OptionalField]
        private Telefono[] TelefonosField;

        /// <summary>
        /// Keyed by property name and read by the IDataErrorInfo indexer.
        /// </summary>
        [OptionalField]
        private System.Collections.Generic.Dictionary<string, string> ValidationErrorsField;
    
        [DataMember()]
        public string CUIT
        {
            get
            {
                return this.CUITField;
            }
            set
            {
                // ReferenceEquals: a different string instance with the same text, such as a new
                // "20" over an old "20", still counts as a change and raises "CUIT". Assigning the
                // same instance, or null over null, raises nothing.
                if (!object.ReferenceEquals(this.CUITField, value))
                {
                    this.CUITField = value;
                    this.RaisePropertyChanged("CUIT");
                }
            }
        }

        [DataMember()]
        public Direccion[] Direcciones
        {
            get
            {
                return this.DireccionesField;
            }
            set
            {
                // Array != compares references, so only a different array instance notifies. Edits
                // to elements raise nothing, and a new array does not rebuild an already built
                // ListaDirecciones.
                if ((this.DireccionesField != value))
                {
                    this.DireccionesField = value;
                    this.RaisePropertyChanged("Direcciones");
                }
            }
        }
    
        [DataMember()]
        public Email[] Emails
        {
            get
            {
                return this.EmailsField;
            }
            set
            {
                // Reference comparison as for Direcciones. A new array is not reflected in an
                // already built ListaEMails, and only "Emails" is raised, not "EMailPrincipal".
                if ((this.EmailsField != value))
                {
                    this.EmailsField = value;
                    this.RaisePropertyChanged("Emails");
                }
            }
        }
    
        [DataMember()]
        public System.DateTime FechaNacimiento
        {
            get
            {
                return this.FechaNacimientoField;
            }
            set
            {
                // DateTime != compares values, so assigning an equal date raises nothing.
                if ((this.FechaNacimientoField != value))
                {
                    this.FechaNacimientoField = value;
                    this.RaisePropertyChanged("FechaNacimiento");
                }
            }
        }
    
        [DataMember()]
        public IVA IVA
        {
            get
            {
                return this.IVAField;
            }
            set
            {
                if (!object.ReferenceEquals(this.IVAField, value))
                {
                    this.IVAField = value;
                    this.RaisePropertyChanged("IVA");
                }
            }
        }
    
        [DataMember()]
        public EntityReferenceOfIVAQ7vjudvX IVAReference
        {
            get
            {
                return this.IVAReferenceField;
            }
            set
            {
                if (!object.ReferenceEquals(this.IVAReferenceField, value))
                {
                    this.IVAReferenceField = value;
                    this.RaisePropertyChanged("IVAReference");
                }
            }
        }
    
        [DataMember()]
        public int Id
        {
            get
            {
                return this.IdField;
            }
            set
            {
                // Value comparison: assigning the same number again raises nothing.
                if ((this.IdField != value))
                {
                    this.IdField = value;
                    this.RaisePropertyChanged("Id");
                }
            }
        }
    
        [DataMember()]
        public string Nombre
        {
            get
            {
                return this.NombreField;
            }
            set
            {
                if (!object.ReferenceEquals(this.NombreField, value))
                {
                    this.NombreField = value;
                    this.RaisePropertyChanged("Nombre");
                }
            }
        }
    
        [DataMember()]
        public string Notas
        {
            get
            {
                return this.NotasField;
            }
            set
            {
                if (!object.ReferenceEquals(this.NotasField, value))
                {
                    this.NotasField = value;
                    this.RaisePropertyChanged("Notas");
                }
            }
        }
    
        [DataMember()]
        public PersonaCodigo[] PersonaCodigos
        {
            get
            {
                return this.PersonaCodigosField;
            }
            set
            {
                if ((this.PersonaCodigosField != value))
                {
                    this.PersonaCodigosField = value;
                    this.RaisePropertyChanged("PersonaCodigos");
                }
            }
        }
    
        [DataMember()]
        public Sexo Sexo
        {
            get
            {
                return this.SexoField;
            }
            set
            {
                if (!object.ReferenceEquals(this.SexoField, value))
                {
                    this.SexoField = value;
                    this.RaisePropertyChanged("Sexo");
                }
            }
        }
    
        [DataMember()]
        public EntityReferenceOfSexoQ7vjudvX SexoReference
        {
            get
            {
                return this.SexoReferenceField;
            }
            set
            {
                if (!object.ReferenceEquals(this.SexoReferenceField, value))
                {
                    this.SexoReferenceField = value;
                    this.RaisePropertyChanged("SexoReference");
                }
            }
        }
    
        [DataMember()]
        public Telefono[] Telefonos
        {
            get
            {
                return this.TelefonosField;
            }
            set
            {
                if ((this.TelefonosField != value))
                {
                    this.TelefonosField = value;
                    this.RaisePropertyChanged("Telefonos");
                }
            }
        }
    
        [DataMember()]
        public System.Collections.Generic.Dictionary<string, string> ValidationErrors
        {
            get
            {
                return this.ValidationErrorsField;
            }
            set
            {
                // Only "ValidationErrors" is raised; no notification goes out for the individual
                // properties whose messages changed.
                if ((this.ValidationErrorsField != value))
                {
                    this.ValidationErrorsField = value;
                    this.RaisePropertyChanged("ValidationErrors");
                }
            }
        }

        #endregion

        /// <summary>
        /// DataContractSerializer creates instances without running constructors, so a deserialized
        /// Persona skips this and keeps ImagenPrincipal null.
        /// </summary>
        public Persona()
        {
            this._listaDirecciones = null;
            this._listaTelefonos = null;
            this._listaEMails = null;
            // Converts a resource bitmap into a BitmapImage. PropertyChanged fires here, before
            // any handler can have been attached.
            ImagenPrincipal = VisualVELRALIX.Controls.BitmapToBitmapImageConverter.Convert(VisualVELRALIX.Properties.Resources.Perfil_Hombre);
        }
    }
    #endregion

    #region Localidad
    /// <summary>
    /// Locality with a postal code, a name and a province; its setters follow the same
    /// change-notification pattern as Persona.
    /// </summary>
    [Serializable()]
    [DataContract(Name="Localidad", Namespace="http://schemas.datacontract.org/2004/07/VisualVELRALIX.Web.Models", IsReference=true)]
    public class Localidad : EntityObject, IEntidad
    {
        [OptionalField]
        private int CodigoPostalField;

        [OptionalField]
        private int IdField;

        [OptionalField]
        private string Localidad1Field;

        [OptionalField]
        private Provincia provinciaField;

        [OptionalField]
        private EntityReferenceOfProvinciaQ7vjudvX provinciaReferenceField;

        #region Primitive Properties
    
        [DataMember()]
        public int CodigoPostal
        {
            get
            {
                return this.CodigoPostalField;
            }
            set
            {
                if ((this.CodigoPostalField != value))
                {
                    this.CodigoPostalField = value;
                    this.RaisePropertyChanged("CodigoPostal");
                }
            }
        }
    
        [DataMember()]
        public int Id
        {
            get
            {
                return this.IdField;
            }
            set
            {
                if ((this.IdField != value))
                {
                    this.IdField = value;
                    this.RaisePropertyChanged("Id");
                }
            }
        }
    
        [DataMember()]
        public string Localidad1
        {
            get
            {
                return this.Localidad1Field;
            }
            set
            {
                if (!object.ReferenceEquals(this.Localidad1Field, value))
                {
                    this.Localidad1Field = value;
                    this.RaisePropertyChanged("Localidad1");
                }
            }
        }

        [DataMember()]
        public Provincia provincia
        {
            get
            {
                return this.provinciaField;
            }
            set
            {
                if (!object.ReferenceEquals(this.provinciaField, value))
                {
                    this.provinciaField = value;
                    this.RaisePropertyChanged("provincia");
                }
            }
        }
    
        [DataMember()]
        public EntityReferenceOfProvinciaQ7vjudvX provinciaReference
        {
            get
            {
                return this.provinciaReferenceField;
            }
            set
            {
                if (!object.ReferenceEquals(this.provinciaReferenceField, value))
                {
                    this.provinciaReferenceField = value;
                    this.RaisePropertyChanged("provinciaReference");
                }
            }
        }
    
        #endregion

        /// <summary>
        /// Formats as (CodigoPostal)-Localidad1. For example, 1234 and "Centro" give
        /// "(1234)-Centro", and a null name gives "(1234)-" because concatenation treats null as
        /// empty.
        /// </summary>
        public override string ToString()
        {
            return "(" + this.CodigoPostal + ")-" + this.Localidad1;
        }
    }
    #endregion
}
