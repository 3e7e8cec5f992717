/*
 * Holds a text in memory: its name, its lines ordered by number, its speakers, its last-review
 * time, and a status that actualizarEstado derives from the statuses of its lines.
 */
using System;
using System.Collections.Generic;

namespace classes
{
    class texto
    {
        private String nombre;
        /// <summary>
        /// Keyed by line number, so Values come out in ascending line order.
        /// </summary>
        private SortedList<int, linea> lineas;
        private List<String> interlocutores;
        private DateTime ultimarevision;
        private string estado;

        public texto(String nombre)
        {
            this.nombre = nombre;
            this.lineas = new SortedList<int, linea>();
            this.interlocutores = new List<String>();
            // A new text starts at the current local time with status Creado.
            this.ultimarevision = DateTime.Now;
            this.estado = "Creado";
        }

        public String Nombre
        {
            get { return nombre; }
            set { nombre = value; }
        }

        internal SortedList<int, linea> Lineas
        {
            get { return lineas; }
            set { lineas = value; }
        }

        public List<String> Interlocutores
        {
            get { return interlocutores; }
            set { interlocutores = value; }
        }

        public DateTime Ultimarevision
        {
            get { return ultimarevision; }
            set { ultimarevision = value; }
        }

        public string Estado
        {
            get { return estado; }
            set { estado = value; }
        }

        /// <summary>
        /// Picks the text's status from its lines' statuses by precedence: any Creado line gives
        /// Creado, else any Etiquetado gives Etiquetado, else any Validado gives Validado. For
        /// example, lines Validado and Etiquetado give Etiquetado. With no lines, or none of these
        /// statuses, the result is Sin elementos.
        /// </summary>
        public void actualizarEstado()
        {
            List<String> estados = new List<String>();

            foreach (linea l in this.Lineas.Values)
                estados.Add(l.Estado);

            if (estados.Contains("Creado"))
                this.estado = "Creado";
            else if (estados.Contains("Etiquetado"))
                this.estado = "Etiquetado";
            else if (estados.Contains("Validado"))
                this.estado = "Validado";
            else
                this.estado = "Sin elementos";
        }
    }
}
