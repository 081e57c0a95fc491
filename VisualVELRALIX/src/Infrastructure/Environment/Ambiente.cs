namespace VisualVELRALIX.Infrastructure.Environment
{
    /// <summary>
    /// Clase auxiliar que contiene información referente a los parámetros o
    /// del ambiente donde se usa el framework
    /// </summary>
    public static class Ambiente
    {
        public static string DecimalToString(decimal Numero)
        {
            // Formats with two decimals and no grouping, and always with a comma. For example,
            // 1234.5m gives "1234,50".
            return Numero.ToString("0.00", new System.Globalization.CultureInfo("es-AR", false)).Replace('.', ',');
        }
        public static decimal StringToDecimal(string Texto)
        {
            decimal dec = 0;
            // A failed parse leaves 0, so "abc" and "0" both return 0. "1.234,5" gives 1234.5.
            decimal.TryParse(Texto, System.Globalization.NumberStyles.Number, new System.Globalization.CultureInfo("es-AR", false), out dec);
            
            return dec;
        }

        static HardwareInfo _hard = null;
        public static HardwareInfo Hardware
        {
            get
            {
                // Created on first access and kept, so its memory figures are from that moment.
                if (_hard == null)
                    _hard = new HardwareInfo();

                return _hard;
            }
        }        

        static Parametros _param = null;
        /// <summary>
        /// Devuelve los parámetros que contienen un determinado comportamiento
        /// </summary>
        public static Parametros Parametros
        {
            get
            {
                // Created on first access and kept, like Hardware, so the .ini file is read once.
                if (_param == null)
                    _param = new Parametros();

                return _param;
            }
        }        
    }
}
