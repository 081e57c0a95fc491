namespace VisualVELRALIX.ViewModels
{
    /// <summary>
    /// Pantalla de facturacion, la unica del sub menu
    /// </summary>
    public class FacturacionViewModel : WorkspaceViewModel
    {
        public FacturacionViewModel()
        {
            this.DisplayName = "Facturación";
        }
    }
}
