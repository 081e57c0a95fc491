using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace VisualVELRALIX.Views
{
    /// <summary>
    /// Attached property that runs a command each time the text of a TextBox changes.
    /// </summary>
    public static class TextBoxMask
    {
        public static readonly DependencyProperty TextChangedCommandProperty =
            DependencyProperty.RegisterAttached("TextChangedCommand", typeof(ICommand), typeof(TextBoxMask),
            new FrameworkPropertyMetadata(null, TextChangedCommandChangedCallback));

        public static ICommand GetTextChangedCommand(DependencyObject obj)
        {
            return (ICommand)obj.GetValue(TextChangedCommandProperty);
        }

        public static void SetTextChangedCommand(DependencyObject obj, ICommand value)
        {
            obj.SetValue(TextChangedCommandProperty, value);
        }

        private static void TextChangedCommandChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            TextBox Texto = d as TextBox;
            if (Texto == null)
                return;

            // Removed first, so setting a new command keeps one subscription.
            Texto.TextChanged -= Texto_TextChanged;
            if (e.NewValue != null)
                Texto.TextChanged += Texto_TextChanged;
        }

        private static void Texto_TextChanged(object sender, TextChangedEventArgs e)
        {
            ICommand Comando = GetTextChangedCommand((DependencyObject)sender);
            if (Comando != null && Comando.CanExecute(null))
                Comando.Execute(null);
        }
    }

    /// <summary>
    /// TextBox with its own TextChangedCommand, which runs like TextBoxMask's.
    /// </summary>
    public class WatermarkedTextbox : TextBox
    {
        public static readonly DependencyProperty TextChangedCommandProperty =
            TextBoxMask.TextChangedCommandProperty.AddOwner(typeof(WatermarkedTextbox));
    }
}
