/*
 * Content control that takes its whole appearance from a theme style keyed to its own type.
 */
using System.Windows;
using System.Windows.Controls;


namespace SymeNix.WPFControles {
    public class BordeEfectoGrueso : ContentControl {

        static BordeEfectoGrueso() {
            // Without this override, the inherited ContentControl style would be applied instead.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BordeEfectoGrueso), new FrameworkPropertyMetadata(typeof(BordeEfectoGrueso)));
        }

  
    }
}
