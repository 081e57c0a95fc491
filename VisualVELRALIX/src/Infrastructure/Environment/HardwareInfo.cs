using Microsoft.VisualBasic.Devices;
using System;

namespace VisualVELRALIX.Infrastructure.Environment
{
    /// <summary>
    /// Clase auxiliar que contiene información referente a los recursos del hardware donde corre la aplicación
    /// </summary>
    public class HardwareInfo
    {
        public HardwareInfo()
        {
            // Values are captured here. A cached instance stays stale until Actualizar is called
            // again.
            Actualizar();
        }

        /// <summary>
        /// Reconsulta al sistema para actualizar la información de los recursos disponibles
        /// </summary>
        public void Actualizar()
        {
            // Bytes to MB. For example, 8589934592 bytes gives 8192.
            MemoriaRamFisica = (int)(pcInfo.TotalPhysicalMemory / (1024 * 1024));
            MemoriaRamFisicaLibre = (int)(pcInfo.AvailablePhysicalMemory / (1024 * 1024));
        }

        /// <summary>
        /// Field initializers run before the constructor body, so pcInfo is ready when Actualizar
        /// runs.
        /// </summary>
        ComputerInfo pcInfo = new ComputerInfo();
        
        /// <summary>
        /// Devuelve las aceleraciones que soporta el hardware. Usar este parámetro
        /// solamente para mostrar información al usuario, o para detectar el caso en
        /// que no tenga ninguna aceleración.
        /// </summary>
        public TipoDeAceleracionHW TipoDeAceleracionHardware
        {
            // The rendering tier sits in the high word of Tier. Shifting right by 16 gives 0, 1 or
            // 2.
            get { return (TipoDeAceleracionHW)(System.Windows.Media.RenderCapability.Tier >> 16); }
        }

        /// <summary>
        /// Indica si el equipo tiene algún tipo de aceleración de hardware o no
        /// </summary>
        public bool TieneAceleracionHardware
        {
            get
            {
                //Si no es una app habilitada para interface web, es explicito, devuelve falso
                if (Ambiente.Parametros != null && Ambiente.Parametros.FuerzaInterfase == Parametros.TipoInterfase.Basica)
                    return false;

                //Si se fuerza el inicio completo del UI
                else if (Ambiente.Parametros != null && Ambiente.Parametros.FuerzaInterfase == Parametros.TipoInterfase.Completa)
                    return true;

                // A forced interface setting takes precedence. Otherwise any tier above 0 counts
                // as acceleration.
                return ((System.Windows.Media.RenderCapability.Tier >> 16) > 0);
            }
        }

        /// <summary>
        /// Devuelve la cantidad de memoria física instalada en el equipo (en MB)
        /// </summary>
        public int MemoriaRamFisica { get; private set; }

        /// <summary>
        /// Devuelve la cantidad de memoria física libre disponible en el equipo (en MB)
        /// </summary>
        public int MemoriaRamFisicaLibre { get; private set; }

        /// <summary>
        /// Devuelve si el equipo cuenta con la cantidad de memoria mínima necesaria para ejecutar la aplicación. Cuando no tiene esa memoria disponible,
        /// puede que se reciban excesívas excepciones de memoria insuficiente
        /// </summary>
        public bool MemoriaFisicaInsuficiente
        {
            get
            {
                // Thresholds are in MB. For example, 4096 total with 10 free returns true.
                return (MemoriaRamFisica < 240) || (MemoriaRamFisicaLibre < 15);
            }
        }
    }
}
