using System;

namespace SymeNix.Archivos
{    
    public static class COBOL
    {
        #region Conversiones
        /// <summary>
        /// Convierte 6 decenas de Numeros COMP6b a Numero entero
        /// </summary>
        /// <param name="Num">Numero COMP6b</param>
        /// <returns>Numero</returns>
        public static int COMP6aInt(byte[] Num)
        {
            int V = 0;

            for (int I = 0; I < Num.Length; I++)
            {
                V *= 100;                
                
                if (Num[I] == 0) continue;
                else if (Num[I] < 10) V += Num[I];
                else if (Num[I] > 9)
                {
                    V += (Num[I] / 16) * 10;
                    V += Num[I] % 16;
                }
            }
            return V;
        }

        /// <summary>
        /// Convierte 6 decenas de Numeros COMP6b a Numero Larga
        /// </summary>
        /// <param name="Num">Numero COMP6b</param>
        /// <returns>Numero</returns>
        public static long COMP6aLong(byte[] Num)
        {
            long V = 0;

            for (int I = 0; I < Num.Length; I++)
            {
                V *= 100;
                if (Num[I] == 0) continue;
                else if (Num[I] < 10) V += Num[I];
                else if (Num[I] > 9)
                {
                    V += (Num[I] / 16) * 10;
                    V += Num[I] % 16;
                }
            }
            return V;
        }

        /// <summary>
        /// Convierte 6 decenas de Numeros COMP6b a Numero entero
        /// </summary>
        /// <param name="Num">Texto a Convertir que representa un Numero COMP6b</param>
        /// <returns>Numero</returns>
        public static int COMP6aInt(string Num)
        {
            byte[] V = System.Text.Encoding.GetEncoding(437).GetBytes(Num);
            return COMP6aInt(V);
        }

        public static int COMP1aInt(string Num)
        {
            byte[] R = System.Text.Encoding.GetEncoding(437).GetBytes(Num);
            return COMP1aInt(R);
        }

        public static int COMP1aInt(byte[] Num)
        {
            int R;
            if (Num.Length != 2)
                throw new Exception("Imposible de Convertir de COMP-1 a Integer, el tamaño no es valido!!!");
            
            R = Num[0] * 256;
            R += Num[1];
            if (R > 32767)
            {
                R -= 65536;
            }

            return R;
        }

        /// <summary>
        /// Convierte byte[] COMP-3 a Entero
        /// </summary>
        /// <param name="Num">Campo COMP-3</param>
        /// <returns>Valor del Campo</returns>
        public static int COMP3aInt(byte[] Num)
        {
            int Largo = Num.Length;
            int pos = 1;
            int signo = ((Num[Largo - 1] & 0x0F) == 0x0D ? -1 : 1);
            int num = (Num[Largo - 1] & 0xF0) / 16;

            for (int i = Largo - 2; i >= 0; i--)
            {

                num += (Num[i] % 16) * (int)System.Math.Pow(10, pos);
                pos++;
                num += (Num[i] / 16) * (int)System.Math.Pow(10, pos);
                pos++;
            }

            num *= signo;
            return num;
        }

        /// <summary>
        /// Convierte Texto COMP-3 a Entero
        /// </summary>
        /// <param name="Num">Campo COMP-3 texto</param>
        /// <returns>Valor del Campo</returns>
        public static int COMP3aInt(string Num)
        {
            byte[] R = System.Text.Encoding.GetEncoding(437).GetBytes(Num);
            return COMP3aInt(R);
        }
        #endregion
    }
}
