/*
 * Start screen whose two buttons each create a new form, etiquetar or buscar, and show it with
 * ShowDialog. The menu stays blocked until that form closes, and every click makes a fresh
 * instance.
 */
using System;
using System.Windows.Forms;
using Microsoft.Office.Interop.Word;

namespace presentacion
{
    public partial class menu : System.Windows.Forms.Form
    {
        public menu()
        {
            InitializeComponent();
        }

        private void etiquetar_Click(object sender, EventArgs e)
        {
            etiquetar etiquetar = new etiquetar();
            etiquetar.ShowDialog();
        }

        private void buscar_Click(object sender, EventArgs e)
        {
            buscar busqueda = new buscar();
            busqueda.ShowDialog();
        }
    }
}
