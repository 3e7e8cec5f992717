/*
 * Shows the rows of a query result as read-only text in one multiline box. The constructor stores
 * the list and the query string, then fills the box straight away, so the form already holds its
 * text when the caller shows it.
 */
using System.Collections.Generic;
using Microsoft.Office.Interop.Word;
using System.Windows.Forms;
using classes;

namespace presentacion
{
    public class resultado : System.Windows.Forms.Form
    {
        //Para que aparezca las tuplas de la BD.
        private System.Windows.Forms.TextBox textBox1;
        /// <summary>
        /// Both fields are set once in the constructor and read only by mostrar.
        /// </summary>
        List<string[]> lista; string consulta;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            this.textBox1.Location = new System.Drawing.Point(42, 38);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new System.Drawing.Size(700, 493);
            this.textBox1.TabIndex = 0;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.ClientSize = new System.Drawing.Size(792, 566);
            this.Controls.Add(this.textBox1);
            this.Name = "resultado";
            this.Text = "resultado";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// InitializeComponent must run first, because mostrar writes into textBox1, which it
        /// creates.
        /// </summary>
        public resultado(List<string[]> lista, string consulta)
        {
            InitializeComponent();
            this.lista = lista;
            this.consulta = consulta;
            textBox1.Text = "";
            mostrar();
        }

        private void mostrar()
        {
            // With no rows, only a message box appears and the text box stays empty, but the form
            // is still built and can be shown.
            if (lista.Count == 0) MessageBox.Show("Sin conincidencias");
            else
            {
                textBox1.Clear();
                textBox1.Text += consulta + "\r\n" ;
                textBox1.Text += "------------------------------------------------\r\n";
                foreach (string[] etiquetado in lista)
                {
                    // Each array must hold at least six items: indices 0 to 5 each go on their own
                    // line, and a shorter array throws IndexOutOfRangeException.
                    textBox1.Text += etiquetado[0] + "\r\n"      +
                                     etiquetado[1] + "\r\n"      +
                                     etiquetado[2] + "\r\n"  +
                                    etiquetado[3] + "\r\n"      +
                                    etiquetado[4] + "\r\n"      +
                                    etiquetado[5] + "\r\n";
                    textBox1.Text += "------------------------------------------------\r\n";
                }
            }

        }
    }
}
