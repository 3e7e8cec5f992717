/*
 * A tagged symbol element. It exposes the aparicion, formadecita and etiqueta fields it inherits
 * from elemento, and it starts with status Etiquetado.
 */
namespace classes
{
    class simbolo : elemento
    {
        private int inicio;

        public string Aparicion
        {
            get { return aparicion; }
            set { aparicion = value; }
        }

        public string Formadecita
        {
            get { return formadecita; }
            set { formadecita = value; }
        }

        public string Etiqueta
        {
            get { return etiqueta; }
            set { etiqueta = value; }
        }

        /// <summary>
        /// The citation form is not set here; it is left to Formadecita.
        /// </summary>
        public simbolo(string aparicion, string etiqueta, int inicio)
        {
            this.aparicion = aparicion;
            this.etiqueta = etiqueta;
            this.inicio = inicio;
            this.Estado = "Etiquetado";
        }
    }
}
