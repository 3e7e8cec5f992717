/*
 * Word element built from its text and an integer start; it begins as Creado and exposes the
 * inherited aparicion, formadecita and etiqueta fields.
 */
namespace classes
{
    class palabra : elemento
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

        public palabra(string aparicion, int inicio) 
        {
            this.aparicion = aparicion;
            this.inicio = inicio;
            // The state is set through the base property because estado is private to elemento.
            this.Estado = "Creado";
        }
    }
}
