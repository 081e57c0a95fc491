using System;
using System.Runtime.InteropServices;
using System.Text;

namespace SymeNix.Archivos
{
    /// <summary>
    /// Unidades creadas con SUBST: devuelve la carpeta real que representa una unidad.
    /// </summary>
    public static class UnidadesSUBST
    {
        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        static extern uint QueryDosDevice(string lpDeviceName, StringBuilder lpTargetPath, int ucchMax);

        /// <summary>
        /// Carpeta que representa la unidad SUBST, o null si la unidad no es SUBST
        /// o el sistema no tiene QueryDosDevice.
        /// </summary>
        /// <param name="Unidad">Letra de la Unidad</param>
        public static String GetDriveMapping(char Unidad)
        {
            StringBuilder Destino = new StringBuilder(260);
            try
            {
                if (QueryDosDevice(Unidad + ":", Destino, Destino.Capacity) == 0) return null;
            }
            catch (Exception) { return null; }
            // Las unidades SUBST apuntan a "\??\C:\Carpeta"
            String R = Destino.ToString();
            if (R.StartsWith(@"\??\")) return R.Substring(4);
            return null;
        }
    }
}
