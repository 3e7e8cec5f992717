using System;
using System.Windows.Forms;
using Microsoft.Office.Interop.Word;

namespace presentacion
{
    partial class menu
    {
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.etiquetar = new System.Windows.Forms.Button();
            this.buscar = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // etiquetar
            // 
            this.etiquetar.BackColor = System.Drawing.SystemColors.ControlText;
            this.etiquetar.Font = new System.Drawing.Font("Comic Sans MS", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.etiquetar.ForeColor = System.Drawing.Color.CornflowerBlue;
            this.etiquetar.Location = new System.Drawing.Point(141, 232);
            this.etiquetar.Name = "etiquetar";
            this.etiquetar.Size = new System.Drawing.Size(167, 73);
            this.etiquetar.TabIndex = 0;
            this.etiquetar.Text = "ETIQUETAR TRANSCRIPCIONES";
            this.etiquetar.UseVisualStyleBackColor = false;
            this.etiquetar.Click += new System.EventHandler(this.etiquetar_Click);
            // 
            // buscar
            // 
            this.buscar.BackColor = System.Drawing.SystemColors.ControlText;
            this.buscar.Font = new System.Drawing.Font("Comic Sans MS", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buscar.ForeColor = System.Drawing.Color.CornflowerBlue;
            this.buscar.Location = new System.Drawing.Point(489, 232);
            this.buscar.Name = "buscar";
            this.buscar.Size = new System.Drawing.Size(167, 73);
            this.buscar.TabIndex = 1;
            this.buscar.Text = "CONSULTAR TRANSCRIPCIONES";
            this.buscar.UseVisualStyleBackColor = false;
            this.buscar.Click += new System.EventHandler(this.buscar_Click);
            // 
            // menu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.CornflowerBlue;
            this.ClientSize = new System.Drawing.Size(792, 566);
            this.Controls.Add(this.buscar);
            this.Controls.Add(this.etiquetar);
            this.ForeColor = System.Drawing.Color.Chocolate;
            this.Name = "menu";
            this.Text = "DEMO PFC para CALVEMEX";
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Button etiquetar;
        private System.Windows.Forms.Button buscar;
        private System.ComponentModel.IContainer components = null;
    }
}
