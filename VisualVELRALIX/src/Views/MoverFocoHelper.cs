/*
 * Moves keyboard focus backward, forward or to the first element, then adjusts the newly focused
 * element by its kind through one private worker. The element the worker returns may differ from
 * the one it was given. Only the forward mover lets the worker press a focused button.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace VisualVELRALIX.Views
{
    public static class MoverFocoHelper
    {
        public static IInputElement MoverFocoElemento(IInputElement element)
        {
            return MoverFocoElemento(element, false);
        }

        private static IInputElement MoverFocoElemento(IInputElement element, bool AceptaBoton)
        {
            // Null, for example when nothing holds keyboard focus after a move, returns null with
            // no side effects.
            if (element == null)
                return null;

            element.Focus();

            // Selecting from the text length with zero length puts the caret after the last
            // character, so "abc" gets the caret at 3 with nothing selected.
            if (element is TextBox)
                ((TextBox)element).Select(((TextBox)element).Text.Length, 0);
            else if (element is ListBox)
            {
                ListBox listBox = (ListBox)element;
                ListBoxItem seleccionado = listBox.SelectedItem as ListBoxItem;

                // When SelectedItem is a data object rather than a ListBoxItem, its generated
                // container is looked up. With no selection, or an item whose container is not
                // generated, this is null.
                if (seleccionado == null)
                    seleccionado = listBox.ItemContainerGenerator.ContainerFromItem(listBox.SelectedItem) as ListBoxItem;

                if (seleccionado != null)
                    seleccionado.Focus();

                // The returned element becomes that container, or null when none was found, even
                // though the list box itself took focus.
                element = seleccionado;
            }
            else if (element is DataGrid)
            {
                DataGrid dataGrid = (DataGrid)element;
                int seleccionActualIndice = dataGrid.SelectedIndex;

                dataGrid.SelectedIndex = 0;
                dataGrid.SelectedIndex = seleccionActualIndice;

                dataGrid.Focus();

                // Only when a column exists (generated columns may not be yet). With no selection,
                // the cell's item is null.
                if (dataGrid.Columns.Count > 0)
                    dataGrid.CurrentCell = new DataGridCellInfo(dataGrid.SelectedItem, dataGrid.Columns[0]);
            }
            else if (element is Button)
            {
                // ListBox and DataGrid are ItemsControls and Button is a ContentControl, so their
                // branches must stay ahead of the two general ones below.
                if (AceptaBoton)
                {
                    Button boton = element as Button;
                    // Space down, then Space up, mirroring a keyboard press on the button. Its own
                    // key handling raises Click and runs its command on the key up.
                    boton.RaiseEvent(new KeyEventArgs(Keyboard.PrimaryDevice, Keyboard.PrimaryDevice.ActiveSource, 0, Key.Space) { RoutedEvent = Keyboard.KeyDownEvent, Source = boton });
                    boton.RaiseEvent(new KeyEventArgs(Keyboard.PrimaryDevice, Keyboard.PrimaryDevice.ActiveSource, 0, Key.Space) { RoutedEvent = Keyboard.KeyUpEvent, Source = boton });
                }
            }
            else if (element is ItemsControl)
            {
                ((ItemsControl)element).MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                // After stepping forward from the control, focus steps forward once more from
                // whichever element received it, and that final element is returned.
                FrameworkElement focusedElementAnterior = Keyboard.FocusedElement as FrameworkElement;
                focusedElementAnterior.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                element = Keyboard.FocusedElement as FrameworkElement;
            }
            else if (element is ContentControl)
            {
                ((ContentControl)element).MoveFocus(new TraversalRequest(FocusNavigationDirection.Previous));
                // The same two-step move as above, but backward.
                FrameworkElement focusedElementAnterior = Keyboard.FocusedElement as FrameworkElement;
                focusedElementAnterior.MoveFocus(new TraversalRequest(FocusNavigationDirection.Previous));
                element = Keyboard.FocusedElement as FrameworkElement;
            }
            return element;
        }

        public static IInputElement MoverFocoAnterior(FrameworkElement element)
        {
            element.MoveFocus(new TraversalRequest(FocusNavigationDirection.Previous));
            return MoverFocoElemento(Keyboard.FocusedElement, false);
        }


        public static IInputElement MoverFocoSiguiente(FrameworkElement element)
        {
            element.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
            return MoverFocoElemento(Keyboard.FocusedElement, true);
        }

        public static IInputElement MoverFocoPrimero(Control element)
        {
            element.MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
            // Uses the public overload, so a first element that is a button is focused but not
            // pressed.
            return MoverFocoElemento(Keyboard.FocusedElement);
        }
    }
}
