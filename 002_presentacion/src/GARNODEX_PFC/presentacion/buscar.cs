using System;
using System.Collections.Generic;
using System.Windows.Forms;
using classes;

namespace presentacion
{
    public partial class buscar : System.Windows.Forms.Form
    {
        public buscar()
        {
            InitializeComponent();
        }

        private void volver_Click(object sender, EventArgs e)
        {
            base.Close();
        }

        /// <summary>
        /// Busca la consulta en los ficheros xml del corpus y muestra las líneas en las que aparece.
        /// Los términos van separados por espacios: "@X" categoría gramatical, "\x" símbolo, el resto palabras literales.
        /// </summary>
        private void consultar_Click(object sender, EventArgs e)
        {
            try
            {
                string rutaRelativa = "..\\..\\..\\..\\..\\";

                Consultas consultas = new Consultas();
                List<string[]> lista = consultas.consulta(consulta.Text, (int)espacio.Value, (int)max.Value, rutaRelativa + "xml");
                resultado resultado = new resultado(lista, consulta.Text);
                resultado.ShowDialog();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}
