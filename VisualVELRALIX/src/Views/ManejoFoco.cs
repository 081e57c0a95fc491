/*
 * Defines two attached boolean properties for focus handling. MoveFocusOnClic hooks a button's
 * Click, so each click passes focus to the next control through MoverFocoHelper. ObtenerPrimerFoco
 * hooks an element's Loaded event, so the element takes focus on its first load and then unhooks
 * itself. Each property is wired by its change callback when the property is set.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using SymeNix.WPFControles;

namespace VisualVELRALIX.Views
{
    public class ManejoFoco
    {
        #region move focus a otro control on clic
        public static readonly DependencyProperty MoveFocusOnClicProperty =
            DependencyProperty.RegisterAttached("MoveFocusOnClic", typeof(bool), typeof(ManejoFoco),
            new FrameworkPropertyMetadata(false, MoveFocusOnClicChangedCallback));

        public static bool GetMoveFocusOnClic(DependencyObject obj)
        {
            return (bool)obj.GetValue(MoveFocusOnClicProperty);
        }

        public static void SetMoveFocusOnClic(DependencyObject obj, bool value)
        {
            obj.SetValue(MoveFocusOnClicProperty, value);
        }

        private static void MoveFocusOnClicChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Removed first, so setting false unhooks the button and true never hooks it twice.
            if (d is ButtonBase)
                (d as ButtonBase).Click -= _this_Click;
            ButtonBase _this = d as ButtonBase;
            if (_this == null)
                return;

            if ((bool)e.NewValue)
                _this.Click += _this_Click;
        }

        private static void _this_Click(object sender, RoutedEventArgs e)
        {
            MoverFocoHelper.MoverFocoSiguiente(e.OriginalSource as FrameworkElement);
            // Handled stays false, so other Click handlers and routed listeners still see the
            // click.
            e.Handled = false;
        }
        #endregion

        #region primerfoco
        public static readonly DependencyProperty ObtenerPrimerFocoProperty =
                DependencyProperty.RegisterAttached("ObtenerPrimerFoco", typeof(bool), typeof(ManejoFoco),
                new FrameworkPropertyMetadata(false, ObtenerPrimerFocoChangedCallback));

        public static bool GetObtenerPrimerFoco(DependencyObject obj)
        {
            return (bool)obj.GetValue(ObtenerPrimerFocoProperty);
        }

        public static void SetObtenerPrimerFoco(DependencyObject obj, bool value)
        {
            obj.SetValue(ObtenerPrimerFocoProperty, value);
        }

        private static void ObtenerPrimerFocoChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            FrameworkElement _this = d as FrameworkElement;

            // Setting the property back to false does not remove a pending Loaded handler; only
            // the first Loaded event removes it.
            if (e.NewValue is bool && (bool)e.NewValue)
                _this.Loaded += new RoutedEventHandler(_this_Loaded);
        }

        /// <summary>
        /// The handler removes itself before focusing, so focus is taken on the element's first
        /// load only, not on later reloads.
        /// </summary>
        private static void _this_Loaded(object sender, RoutedEventArgs e)
        {
            ((FrameworkElement)sender).Loaded -= new RoutedEventHandler(_this_Loaded);
            ((FrameworkElement)sender).Focus();
        }
        #endregion
    }
}
