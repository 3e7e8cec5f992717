/*
 * A line holds its number, text, speaker and integer-keyed elements, and starts in the Creado
 * state. actualizarEstado derives the line's state from its elements' states, with Creado ranked
 * above Etiquetado and Etiquetado above Validado.
 */
using System;
using System.Collections.Generic;

namespace classes
{
    class linea
    {
        private String contenido;
        private int numero;
        private string interlocutor;
        /// <summary>
        /// SortedList keeps the elements ordered by key, so the loop in actualizarEstado visits
        /// them in ascending key order.
        /// </summary>
        private SortedList<int, elemento> elementos;
        private string estado;

        public linea(int numero, string contenido)
        {
            this.numero = numero;
            this.contenido = contenido;
            this.elementos = new SortedList<int, elemento>();
            this.estado = "Creado";
        }

        public String Contenido
        {
            get { return contenido; }
            set { contenido = value; }
        }

        public int Numero
        {
            get { return numero; }
            set { numero = value; }
        }

        public string Interlocutor
        {
            get { return interlocutor; }
            set { interlocutor = value; }
        }

        internal SortedList<int, elemento> Elementos
        {
            get { return elementos; }
            set { elementos = value; }
        }

        public string Estado
        {
            get { return estado; }
            set { estado = value; }
        }

        /// <summary>
        /// The line's state changes only when this is called, so call it again after elements are
        /// added or their states change.
        /// </summary>
        public void actualizarEstado()
        {

            // This stays "sin estado" when there are no elements or none has a recognized state,
            // and it then becomes "Sin elementos".
            String actualizacion = "sin estado";

            foreach (elemento e in this.Elementos.Values)
            {

                // Etiquetado beats Validado in any order; for example, the element states
                // Validado, Etiquetado, Validado give Etiquetado.
                if (e.Estado.Equals("Creado"))
                {
                    actualizacion = "Creado";
                    // One Creado element decides the result, so the remaining elements are not
                    // checked.
                    break;
                }
                else if (e.Estado.Equals("Etiquetado"))
                    actualizacion = "Etiquetado";
                else if (e.Estado.Equals("Validado") && !actualizacion.Equals("Etiquetado"))
                    actualizacion = "Validado";

            }

            if (actualizacion.Equals("Creado"))
                this.estado = "Creado";
            else if (actualizacion.Equals("Etiquetado"))
                this.estado = "Etiquetado";
            else if (actualizacion.Equals("Validado"))
                this.estado = "Validado";
            else
                this.estado = "Sin elementos";


        }

    }
}
