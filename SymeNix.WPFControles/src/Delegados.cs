using System.Windows.Controls;

namespace SymeNix.WPFControles
{
    /// <summary>
    /// Avisa que el borde comenzo a moverse o a cambiar de tamano.
    /// </summary>
    public delegate void BordeComenzoMovimientoDelegate(Control sender);

    /// <summary>
    /// Avisa que el borde termino de moverse, de cambiar de tamano o de expandirse.
    /// </summary>
    public delegate void BordeFinalizoMovimientoDelegate(Control sender);
}
