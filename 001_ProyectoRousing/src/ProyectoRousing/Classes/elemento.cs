/*
 * Abstract base whose text fields are left to subclasses; only the state is publicly exposed,
 * through Estado.
 */
namespace classes
{
    abstract class elemento
    {
        protected string aparicion;
        protected string etiqueta;
        private string estado;
        protected string formadecita;

        public string Estado
        {
            get { return estado; }
            set { estado = value; }
        }
    }
}
