using System.Windows;

// Los estilos de los controles estan en Themes/Generic.xaml de este ensamblado
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]
