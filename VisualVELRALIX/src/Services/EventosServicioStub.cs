/*
 * Stands in for the calendar events service without any network call: the test call does nothing,
 * a range query returns one sample event, and creating an event returns null.
 */
using System;
using VisualVELRALIX.ServicioCalendarioEventos;
using System.ServiceModel;

namespace VisualVELRALIX.Services
{
    //Stub file for the WCF service.
    public class EventosServicioStub : ICalendarioEventosServicio
    {        
        public EventosServicioStub()
        {
        }
        #region ICalendarioEventosServicio Members

        public void PruebaDelServicio()
        {
        }

        #endregion

        #region ICalendarioEventosServicio Members


        public EventoDelCalendario[] getEventosDesdeHasta(DateTime Desde, DateTime Hasta)
        {
            // Desde and Hasta are ignored, and the single event is dated at the moment of the
            // call, so FechaEvento differs on every call.
            return new EventoDelCalendario[] { new EventoDelCalendario() { Detalle = "Nuevo Evento...", FechaEvento = DateTime.Now } };
        }

        #endregion

        #region ICalendarioEventosServicio Members


        public EventoDelCalendario CrearEvento(EventoDelCalendario Evento)
        {
            return null;
        }

        #endregion
    }
}
