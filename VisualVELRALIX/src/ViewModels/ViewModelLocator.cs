/*
 * Builds one static Unity container that every static property and Resolver read from, so all
 * views share the same view models and services. The constructor first sets a process-wide
 * certificate check; InicializarContainer then registers utility types, rewrites the WCF endpoint
 * addresses in the executable's config, and registers either the real clients or the stub
 * services. After that it registers the view models and starts the update and long-running
 * services. IsDisposing is true during initialization and during Dispose. That flag stops
 * EstablecerServidor from restarting the process and decides whether a logout tears the container
 * down.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.ServiceModel.Configuration;
using System.ServiceModel.Description;
using System.ServiceModel.Security;
using System.Timers;
using System.Windows;
using GalaSoft.MvvmLight;
using Unity;
using Unity.Injection;
using Unity.Lifetime;
using VisualVELRALIX.Models;
using VisualVELRALIX.Services;
using VisualVELRALIX.ServicioAutentificacion;
using VisualVELRALIX.ServicioCalendarioEventos;
using VisualVELRALIX.ServicioPersona;
using VisualVELRALIX.ServicioProcesosLargos;
using VisualVELRALIX.ServicioProductos;
using VisualVELRALIX.ServicioPruebaPUSH;
using VisualVELRALIX.ServicioUpdate;


namespace VisualVELRALIX.ViewModels
{
    public class ViewModelLocator : ViewModelBase, IViewModelLocator
    {
        #region Declaracion
        
        /// <summary>
        /// Static, so building a second locator replaces the container that all static properties
        /// use; it is null after Dispose or the logout teardown.
        /// </summary>
        private static UnityContainer Container;

        public static bool IsDisposing { get; private set; }
        #endregion
        #region Propiedades Staticas

        #region instancias
        public static IViewModelLocator InstanciaActual
        {
            // Returns this locator itself, because InicializarContainer registers the instance
            // under IViewModelLocator.
            get { return Resolver<IViewModelLocator>(); }
        }
        public static LoggingViewModel LoggingViewModel
        {
            // Each property resolves on every read: container-controlled registrations give the
            // same object each time, while externally controlled ones give the same object only
            // while something else still holds it.
            get { return Resolver<LoggingViewModel>(); }
        }
        public static ConexionViewModel ConexionViewModel
        {
            get { return Resolver<ConexionViewModel>(); }
        }
        public static ConfiguracionViewModel ConfiguracionViewModel
        {
            get { return Resolver<ConfiguracionViewModel>(); }
        }
        public static EventosDelCalendarioViewModel EventosDelCalendarioViewModel
        {
            get { return Resolver<EventosDelCalendarioViewModel>(); }
        }
        public static HandleWCFExceptionViewModel HandleWCFExceptionViewModel
        {
            // Unity 5 keeps the singleton on the interface registration, so the panel asks for
            // that one, the instance HandleExceptionService hands the errors to.
            get { return (HandleWCFExceptionViewModel)Container.Resolve<IHandleWCFExceptionViewModel>(); }
        }
        public static SubMenuViewModel SubMenuVELRALIX
        {
            get { return Resolver<SubMenuViewModel>(); }
        }
        public static VentanaPrincipalViewModel VentanaPrincipalVELRALIX
        {
            get { return Resolver<VentanaPrincipalViewModel>(); }
        }
        public static MenuPrincipalViewModel MenuPrincipal
        {
            get { return Resolver<MenuPrincipalViewModel>(); }
        }
        public static FacturacionViewModel FacturacionVELRALIX
        {
            get { return Resolver<FacturacionViewModel>(); }
        }
        #endregion


        #endregion

        #region Constructor
        /// <summary>
        /// Constructor por defecto del view model locator. Por defecto toma el
        /// Valor de IsInDesignModeStatic.
        /// </summary>
        public ViewModelLocator() : this(IsInDesignModeStatic)
        {
        }
        /// <summary>
        /// Constructor que decide que tipo de data utilizar para el presentador.
        /// </summary>
        /// <param name="UsarServiciosStub">Indica si se deben de registrar los servicios WCF o los servicios WCF de prueba o Stub.</param>
        public ViewModelLocator(bool UsarServiciosStub)
        {
            // ServicePointManager is process-wide, so from here on every HTTPS connection in the
            // application accepts a server certificate only when no SSL policy errors are
            // reported.
            ServicePointManager.ServerCertificateValidationCallback = (s, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;
            InicializarContainer(UsarServiciosStub);
        }

        #endregion

        #region Implementaciones

        #region Nuevainterface
        /// <summary>
        /// The flag picks stubs over real clients and also skips the endpoint rewrite and the
        /// startup calls.
        /// </summary>
        private void InicializarContainer(bool IsInDesignMode)
        {
            // Kept true for the whole build, so EstablecerServidor saves the rewritten config
            // without restarting the process.
            IsDisposing = true;
            Container = new UnityContainer();

            //Registrar Clases Utilitarias
            
            Container.RegisterType<ITiempo, Tiempo>(new TransientLifetimeManager());
            // Transient: each resolve builds a new object, so these utilities share no state
            // between consumers.
            Container.RegisterType<System.Net.NetworkInformation.IPing, System.Net.NetworkInformation.PingWrapper>(new TransientLifetimeManager());
            Container.RegisterType<VisualVELRALIX.Services.IIOService, VisualVELRALIX.Services.IOService>(new TransientLifetimeManager());
            // Container-controlled: one instance per container, shared by every consumer and
            // released when the container is disposed.
            Container.RegisterType<IHandleWCFExceptionViewModel, HandleWCFExceptionViewModel>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IHandleExceptionService, HandleExceptionService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IConfiguracionPresentation, ConfiguracionPresentation>(new ContainerControlledLifetimeManager());
            Container.RegisterType<ConfiguracionViewModel>(new ContainerControlledLifetimeManager());
            
            // Must come after the ConfiguracionViewModel registration, because EstablecerServidor
            // resolves it to read RutaServidor.
            if(!IsInDesignMode)
                this.EstablecerServidor();
           
            if(!IsInDesignMode)
                Container.RegisterType<IAutorizacionUsuarios, AutorizacionUsuariosClient>(new ContainerControlledLifetimeManager(), new InjectionConstructor());
            else
                Container.RegisterType<IAutorizacionUsuarios, LoggingServicioStub>(new ContainerControlledLifetimeManager());
            
            if(!IsInDesignMode)
                Container.RegisterType<IServicioUpdate, ServicioUpdateClient>(new ContainerControlledLifetimeManager(), new InjectionConstructor());
            else
               Container.RegisterType<IServicioUpdate, ServicioUpdateStub>(new ContainerControlledLifetimeManager());

            if (!IsInDesignMode)
                Container.RegisterType<ICalendarioEventosServicio, CalendarioEventosServicioClient>(new ContainerControlledLifetimeManager(), new InjectionConstructor());
            else
                Container.RegisterType<ICalendarioEventosServicio, EventosServicioStub>(new ContainerControlledLifetimeManager());

            if (!IsInDesignMode)
                Container.RegisterType<ILongRunningProcessServicio, LongRunningProcessServicioClient>(new ContainerControlledLifetimeManager(), new InjectionConstructor());
            else
                Container.RegisterType<ILongRunningProcessServicio, LongRunningProcessServicioStub>(new ContainerControlledLifetimeManager());

            Container.RegisterType<IConexionServicio, ConexionServicio>(new ContainerControlledLifetimeManager());           
            
            if (!IsInDesignMode)
                Container.RegisterType<IRESTServicioProductos, RESTServicioProductosClient>(new ExternallyControlledLifetimeManager(), new InjectionConstructor());
            else
                Container.RegisterType<IRESTServicioProductos, ServicioProductosStub>(new ExternallyControlledLifetimeManager());

            if (!IsInDesignMode)
                Container.RegisterType<IRESTServicioPersona, RESTServicioPersonaClient>(new ExternallyControlledLifetimeManager(), new InjectionConstructor());
            else
                Container.RegisterType<IRESTServicioPersona, ServicioPersonaStub>(new ExternallyControlledLifetimeManager());          
            //Registrar INSTANCIAS
            //Viewmodels
            Container.RegisterInstance<IViewModelLocator>(this);           


            // The logging, connection and calendar view models live as long as the container; the
            // menu, main window and billing view models are held weakly and can be rebuilt once no
            // view references them.
            Container.RegisterType<LoggingViewModel>(new ContainerControlledLifetimeManager());
            Container.RegisterType<ConexionViewModel>(new ContainerControlledLifetimeManager());
            Container.RegisterType<EventosDelCalendarioViewModel>(new ContainerControlledLifetimeManager());
            Container.RegisterType<SubMenuViewModel>(new ExternallyControlledLifetimeManager());
            Container.RegisterType<MenuPrincipalViewModel>(new ExternallyControlledLifetimeManager());
            Container.RegisterType<VentanaPrincipalViewModel>(new ExternallyControlledLifetimeManager());
            Container.RegisterType<FacturacionViewModel>(new ExternallyControlledLifetimeManager());
            if (!IsInDesignMode)
            {
                // Reading LoggingViewModel creates the singleton now, so the logout handler is
                // attached before any view uses it.
                LoggingViewModel.CerroSesionUsuario += ViewModelLocator_CerroSesionUsuario;

                try
                {
                    // Any exception here is swallowed, so the locator still finishes building.
                    UpdateControl.CrearServicioDeActualizacion();
                }
                catch (Exception)
                {

                }

                try
                {
                    // This runs only outside design mode, where the registration is the WCF
                    // client, so the casts to ClientBase hold. The credentials come from the
                    // UsuarioServicio and ContrasenaServicio app settings and are set before the
                    // first call. Any failure, including missing settings, is swallowed.
                    ILongRunningProcessServicio lrps = Resolver<ILongRunningProcessServicio>();
                    ((ClientBase<ILongRunningProcessServicio>)lrps).ClientCredentials.UserName.UserName = System.Configuration.ConfigurationManager.AppSettings["UsuarioServicio"];
                    ((ClientBase<ILongRunningProcessServicio>)lrps).ClientCredentials.UserName.Password = System.Configuration.ConfigurationManager.AppSettings["ContrasenaServicio"];
                    lrps.IniciarServicio();
                }
                catch (Exception)
                {

                }
            }

            // Reset so that a later direct call to EstablecerServidor restarts the application.
            IsDisposing = false;
        }

        private void ViewModelLocator_CerroSesionUsuario(string Usuario)
        {
            // Acts only while IsDisposing is true; otherwise a logout leaves the container and its
            // singletons in place. When it acts, it detaches itself first and then disposes and
            // nulls the container.
            if (IsDisposing)
            {
                LoggingViewModel.CerroSesionUsuario -= ViewModelLocator_CerroSesionUsuario;
                Container.Dispose();
                Container = null;
            }
        }
        /// <summary>
        /// Resuelve el servicio que entregamos como parametro llamando al
        /// resolver de Unity.
        /// </summary>
        /// <typeparam name="T">Interface que le pasaremos al constructor donde se inyectara.</typeparam>
        /// <returns>La clase que esta registrada en unity, instanciada.</returns>
        public static T Resolver<T>()
        {
            // Every static view-model property goes through here, so each one needs Container to
            // exist and not yet be disposed.
            return Container.Resolve<T>();
        }
        /// <summary>
        /// Registra tipos que le pasemos al contenedor de unity que estamos utilizando, se utiliza el ContainerControlledLifeTimeManager para el registro.
        /// </summary>
        /// <typeparam name="TInterface">La interface que registraremos.</typeparam>
        /// <typeparam name="TImplementacion">La implementacion que inyectaremos.</typeparam>
        public void Registrar<TInterface, TImplementacion>() where TImplementacion : TInterface
        {
            // In Unity, a later registration of the same interface replaces the earlier mapping,
            // so this can swap out an implementation set up in InicializarContainer for a
            // per-container singleton.
            Container.RegisterType<TInterface, TImplementacion>(new ContainerControlledLifetimeManager());
        }
        /// <summary>
        /// Registra objetos singletons, dentro del Unitycontainer que esta utilizando el view model locator.
        /// </summary>
        /// <typeparam name="TInterface">La interface con la que inyectaremos la instancia.</typeparam>
        /// <param name="Instancia">Instancia ya construible del objeto que estamos registrando.</param>
        public void Registrar<TInterface>(TInterface Instancia)
        {
            // Every later resolve of TInterface returns this same object.
            Container.RegisterInstance<TInterface>(Instancia);
        }


        #endregion
        #endregion
        #region Metodos
        public static FileInfo UbicacionAplicacion
        {
            // Builds a new FileInfo on each read from the main module path of the running process.
            get { return new FileInfo(Process.GetCurrentProcess().MainModule.FileName); }
        }
        public void EstablecerServidor()
        {
            // Opens the configuration file of the executable itself, not a per-user file, so the
            // rewrites below are saved there.
            System.Configuration.Configuration config = System.Configuration.ConfigurationManager.OpenExeConfiguration(System.Configuration.ConfigurationUserLevel.None);

            var swcGroup = ServiceModelSectionGroup.GetSectionGroup(config);
            string EndPointAddress = "";
            string RutaServidor = ConfiguracionViewModel.Configuracion.RutaServidor;
            // For each client endpoint, the scheme and path are kept and the host is replaced by
            // RutaServidor.
            foreach (ChannelEndpointElement endpoint in swcGroup.Client.Endpoints)  // n endpoints
            {
                if(endpoint.Address.AbsolutePath.Contains("/VisualVELRALIX.Web") || RutaServidor.Contains("localhost"))
                    EndPointAddress = endpoint.Address.Scheme + "://" + RutaServidor + endpoint.Address.AbsolutePath;
                else
                    EndPointAddress = endpoint.Address.Scheme + "://" + RutaServidor + "/VisualVELRALIX.Web" + endpoint.Address.AbsolutePath;

                endpoint.Address = new Uri(EndPointAddress);
            }
            

           
            foreach (WSDualHttpBindingElement bindingConfig in swcGroup.Bindings.WSDualHttpBinding.Bindings)
            {
                if (bindingConfig != null)
                {
                    var clientBase = System.Configuration.ConfigurationManager.AppSettings["RutaWebCliente"];
                    if(string.IsNullOrEmpty(clientBase))
                        clientBase = System.Environment.MachineName;
                    var endPort = 80;
                    bindingConfig.ClientBaseAddress = new Uri("http://" + clientBase + ":" + endPort + "/" + typeof(IRESTServicioPruebaPUSH).Name);
                }
            }

            config.Save();

            // Outside initialization, the saved settings take effect by starting a fresh copy of
            // the executable, releasing the container and shutting down this WPF application.
            // During InicializarContainer this step is skipped and the current process carries on.
            if (!IsDisposing)
            {
                var mainModuleName = Process.GetCurrentProcess().MainModule.FileName;
                Process.Start(new ProcessStartInfo(mainModuleName));

                Dispose();

                Application.Current.Shutdown();
            }
        }

        public static void Dispose()
        {
            // Sets IsDisposing for the duration of the disposal; the null check makes a second
            // call harmless. Afterwards no static property can resolve until a new locator builds
            // a container.
            IsDisposing = true;
            if (Container != null)
                Container.Dispose();
            Container = null;
            IsDisposing = false;
        }
        #endregion
    }
}
