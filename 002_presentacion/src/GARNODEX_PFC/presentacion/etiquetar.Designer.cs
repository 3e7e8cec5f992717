namespace presentacion
{
    partial class etiquetar
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            this.volver = new System.Windows.Forms.Button();
            this.estado = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.guardar = new System.Windows.Forms.Button();
            this.Mostrar = new System.Windows.Forms.Button();
            this.Abrir = new System.Windows.Forms.Button();
            this.ruta = new System.Windows.Forms.TextBox();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.abrir_xml = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // volver
            // 
            this.volver.BackColor = System.Drawing.Color.MidnightBlue;
            this.volver.ForeColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.volver.Location = new System.Drawing.Point(705, 12);
            this.volver.Name = "volver";
            this.volver.Size = new System.Drawing.Size(75, 23);
            this.volver.TabIndex = 40;
            this.volver.Text = "VOLVER";
            this.volver.UseVisualStyleBackColor = false;
            this.volver.Click += new System.EventHandler(this.volver_Click);
            // 
            // estado
            // 
            this.estado.Location = new System.Drawing.Point(541, 263);
            this.estado.Name = "estado";
            this.estado.Size = new System.Drawing.Size(189, 23);
            this.estado.TabIndex = 49;
            this.estado.Text = "Comprobar estado";
            this.estado.UseVisualStyleBackColor = true;
            this.estado.Click += new System.EventHandler(this.estado_Click_1);
            // 
            // button1
            // 
            this.button1.Enabled = false;
            this.button1.Location = new System.Drawing.Point(541, 213);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(189, 23);
            this.button1.TabIndex = 48;
            this.button1.Text = "Etiquetar todos";
            this.button1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Visible = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // guardar
            // 
            this.guardar.Location = new System.Drawing.Point(539, 160);
            this.guardar.Name = "guardar";
            this.guardar.Size = new System.Drawing.Size(189, 23);
            this.guardar.TabIndex = 45;
            this.guardar.Text = "Guardar en XML";
            this.guardar.UseVisualStyleBackColor = true;
            this.guardar.Click += new System.EventHandler(this.guardar_Click_1);
            // 
            // Mostrar
            // 
            this.Mostrar.Location = new System.Drawing.Point(539, 110);
            this.Mostrar.Name = "Mostrar";
            this.Mostrar.Size = new System.Drawing.Size(189, 23);
            this.Mostrar.TabIndex = 44;
            this.Mostrar.Text = "Etiquetar y guardar en XML";
            this.Mostrar.UseVisualStyleBackColor = true;
            this.Mostrar.Click += new System.EventHandler(this.Mostrar_Click);
            // 
            // Abrir
            // 
            this.Abrir.Location = new System.Drawing.Point(24, 33);
            this.Abrir.Name = "Abrir";
            this.Abrir.Size = new System.Drawing.Size(75, 23);
            this.Abrir.TabIndex = 43;
            this.Abrir.Text = "Abrir";
            this.Abrir.UseVisualStyleBackColor = true;
            this.Abrir.Click += new System.EventHandler(this.Abrir_Click);
            // 
            // ruta
            // 
            this.ruta.Location = new System.Drawing.Point(118, 35);
            this.ruta.Name = "ruta";
            this.ruta.Size = new System.Drawing.Size(284, 20);
            this.ruta.TabIndex = 42;
            this.ruta.Text = "Pulsa ABRIR para seleccionar un texto con el que operar";
            // 
            // textBox2
            // 
            this.textBox2.Location = new System.Drawing.Point(12, 94);
            this.textBox2.Multiline = true;
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(488, 354);
            this.textBox2.TabIndex = 41;
            this.textBox2.Visible = false;
            // 
            // abrir_xml
            // 
            this.abrir_xml.Location = new System.Drawing.Point(541, 316);
            this.abrir_xml.Name = "abrir_xml";
            this.abrir_xml.Size = new System.Drawing.Size(189, 23);
            this.abrir_xml.TabIndex = 50;
            this.abrir_xml.Text = "Abrir XML";
            this.abrir_xml.UseVisualStyleBackColor = true;
            this.abrir_xml.Click += new System.EventHandler(this.abrir_xml_Click);
            // 
            // etiquetar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.CornflowerBlue;
            this.ClientSize = new System.Drawing.Size(792, 566);
            this.Controls.Add(this.abrir_xml);
            this.Controls.Add(this.estado);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.guardar);
            this.Controls.Add(this.Mostrar);
            this.Controls.Add(this.Abrir);
            this.Controls.Add(this.ruta);
            this.Controls.Add(this.textBox2);
            this.Controls.Add(this.volver);
            this.Name = "etiquetar";
            this.Text = "ETIQUETAR TRANSCRIPCIONES";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion


        private System.Windows.Forms.Button volver;
        private System.Windows.Forms.Button estado;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button guardar;
        private System.Windows.Forms.Button Mostrar;
        private System.Windows.Forms.Button Abrir;
        private System.Windows.Forms.TextBox ruta;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.Button abrir_xml;
    }
}
