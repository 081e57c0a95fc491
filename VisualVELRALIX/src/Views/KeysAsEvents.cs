/*
 * Provides an attached property, EnterAsEvent, that makes the Return key act as a left mouse press
 * or a button click. Setting it to any value but Ninguno hooks a PreviewKeyDown handler on the
 * element. The handler reads the mode back from that element and raises synthetic events on the
 * element that originally received the key.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace VisualVELRALIX.Views
{
    public class KeysAsEvents
    {
        public enum TipoEvento
        {
            Ninguno,
            Click,
            MouseLeftDownUp
        }

        /// <summary>
        /// Defaults to Ninguno, which attaches no handler. The change callback runs whenever the
        /// value changes, whether set from XAML or code.
        /// </summary>
        public static readonly DependencyProperty EnterAsEventProperty =
            DependencyProperty.RegisterAttached("EnterAsEvent", typeof(TipoEvento), typeof(KeysAsEvents),
              new FrameworkPropertyMetadata(TipoEvento.Ninguno, EnterAsEventChangedCallback));

        public static TipoEvento GetEnterAsEvent(DependencyObject obj)
        {
            return (TipoEvento)obj.GetValue(EnterAsEventProperty);
        }

        public static void SetEnterAsEvent(DependencyObject obj, TipoEvento value)
        {
            obj.SetValue(EnterAsEventProperty, value);
        }

        static void EnterAsEventChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Removed first, so a change of mode never leaves the handler twice or after Ninguno.
            if (d is FrameworkElement)
                (d as FrameworkElement).PreviewKeyDown -= TextBox_PreviewKeyDown;

            FrameworkElement c = d as FrameworkElement;
            // Elements that are not FrameworkElements are ignored, because the handler is
            // subscribed through FrameworkElement.PreviewKeyDown.
            if (c == null)
                return;

            if (e.NewValue is TipoEvento && (TipoEvento)e.NewValue != TipoEvento.Ninguno)
                c.PreviewKeyDown += TextBox_PreviewKeyDown;
        }

        static void TextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // OriginalSource can be a child of the element that carries the property, such as a
            // focused button inside a panel, so the events are raised on that child.
            UIElement source = e.OriginalSource as UIElement;
            if (e.Key == Key.Return)
            {
                // The mode is read from sender, the element where the property is set, not from
                // the focused child.
                TipoEvento Tipo = GetEnterAsEvent((DependencyObject)sender);
                if (Tipo == TipoEvento.MouseLeftDownUp)
                {
                    // A down event followed by an up event with the left button imitates a full
                    // left click for handlers of those routed events. Enter is not marked handled
                    // in this branch.
                    source.RaiseEvent(new MouseButtonEventArgs(Mouse.PrimaryDevice, 0, MouseButton.Left) { RoutedEvent = Mouse.MouseDownEvent, Source = source });
                    source.RaiseEvent(new MouseButtonEventArgs(Mouse.PrimaryDevice, 0, MouseButton.Left) { RoutedEvent = Mouse.MouseUpEvent, Source = source, Handled = false });
                }
                else if (Tipo == TipoEvento.Click)
                {
                    // A Button's bound command runs only if CanExecute allows it with the button's
                    // CommandParameter. The Click event is then raised on any source.
                    if (source is Button)
                    {
                        var boton = (source as Button);
                        if (boton.Command != null)
                            if (boton.Command.CanExecute(boton.CommandParameter))
                                boton.Command.Execute(boton.CommandParameter);
                    }
                    source.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
                    // Enter is left unhandled so it keeps routing to other handlers, except on a
                    // Button, whose own Enter handling would click it and run its command again.
                    e.Handled = source is Button;
                }

            }
        }
    }
}
