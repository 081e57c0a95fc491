namespace VisualVELRALIX.ViewModels
{
    /// <summary>
    /// El view model locator actual: registra tipos e instancias y establece el servidor
    /// </summary>
    public interface IViewModelLocator
    {
        void EstablecerServidor();

        void Registrar<TInterface, TImplementacion>() where TImplementacion : TInterface;

        void Registrar<TInterface>(TInterface Instancia);
    }
}
