/*
 * Dialog that edits a shared XmlSchemaErzeugungConfiguration for documentation output. The
 * constructor loads the language and logo from it, and the Ändern button replaces the shown logo
 * and its stored path. The Weiter button writes the language back and copies the logo into the
 * documentation folder. The two checkbox options live only in public fields; they start as
 * diagrams on and qualified names off, and their handlers keep them in step with the boxes.
 */
using System.ComponentModel;
using System.Windows.Forms;

using System;
using System.IO;
using System.Drawing;


namespace CPPExample
{
	public class DocumentationWriterConfiguration : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ComboBox comboBoxSprache;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.PictureBox pictureBoxLogo;
		private System.Windows.Forms.Button buttonLogoAendern;
		private System.Windows.Forms.Button buttonBeenden;
		private System.Windows.Forms.Button buttonAbbrechen;
		private System.Windows.Forms.OpenFileDialog openFileDialogLogo;
		private System.Windows.Forms.CheckBox checkBoxEinfuegenDiagramme;
		private System.Windows.Forms.CheckBox checkBoxQualifizierterAttributName;

		/// <summary>
		/// Written directly: a newly picked logo path is stored at once, while the language is
		/// stored only when Weiter is clicked.
		/// </summary>
		private XmlSchemaErzeugungConfiguration pConfiguration;
		public bool einfuegenDiagramme;
		public bool qualifizierterAttributName;

		public DocumentationWriterConfiguration(XmlSchemaErzeugungConfiguration pConfigurationP)
		{
			InitializeComponent();
			pConfiguration=pConfigurationP;
			this.comboBoxSprache.SelectedItem=pConfigurationP.getSprache();
			if(pConfigurationP.getLogoPath()!=null)
			{
				// A stored logo that no longer exists or is not an image is dropped from the
				// configuration.
				try
				{
					this.pictureBoxLogo.Image = System.Drawing.Image.FromFile(pConfigurationP.getLogoPath());
				}
				catch (Exception)
				{
					pConfigurationP.setLogoPath(null);
				}
			}
			else
			{
				this.pictureBoxLogo.Image=null;
			}
			// Setting Checked to true raises the CheckedChanged handler, which writes the same
			// value again; setting false raises no event because the box starts unchecked.
			this.einfuegenDiagramme=true;
			this.checkBoxEinfuegenDiagramme.Checked=true;

			this.qualifizierterAttributName=false;
			this.checkBoxQualifizierterAttributName.Checked=false;
		}

		/// <summary>
		/// Disposing the image also releases the file that Image.FromFile holds open.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
				if (pictureBoxLogo.Image != null)
				{
					pictureBoxLogo.Image.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		public System.ComponentModel.Container components = null;
		/// <summary>
		/// Builds the controls and wires the button and checkbox handlers; the constructor calls it
		/// before touching any control.
		/// </summary>
		public void InitializeComponent()
		{
			this.comboBoxSprache = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.pictureBoxLogo = new System.Windows.Forms.PictureBox();
			this.buttonLogoAendern = new System.Windows.Forms.Button();
			this.buttonBeenden = new System.Windows.Forms.Button();
			this.buttonAbbrechen = new System.Windows.Forms.Button();
			this.openFileDialogLogo = new System.Windows.Forms.OpenFileDialog();
			this.checkBoxEinfuegenDiagramme = new System.Windows.Forms.CheckBox();
			this.checkBoxQualifizierterAttributName = new System.Windows.Forms.CheckBox();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).BeginInit();
			this.SuspendLayout();
			// 
			// comboBoxSprache
			// 
			this.comboBoxSprache.FormattingEnabled = true;
			this.comboBoxSprache.Items.AddRange(new object[] {
															 "Deutsch",
															 "Englisch"});
			this.comboBoxSprache.Location = new System.Drawing.Point(13, 26);
			this.comboBoxSprache.Name = "comboBoxSprache";
			this.comboBoxSprache.Size = new System.Drawing.Size(121, 21);
			this.comboBoxSprache.TabIndex = 0;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(13, 54);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(47, 13);
			this.label1.TabIndex = 1;
			this.label1.Text = "Sprache";
			// 
			// pictureBoxLogo
			// 
			this.pictureBoxLogo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.pictureBoxLogo.Location = new System.Drawing.Point(16, 83);
			this.pictureBoxLogo.Name = "pictureBoxLogo";
			this.pictureBoxLogo.Size = new System.Drawing.Size(241, 116);
			this.pictureBoxLogo.TabIndex = 2;
			this.pictureBoxLogo.TabStop = false;
			// 
			// buttonLogoAendern
			// 
			this.buttonLogoAendern.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonLogoAendern.Location = new System.Drawing.Point(107, 205);
			this.buttonLogoAendern.Name = "buttonLogoAendern";
			this.buttonLogoAendern.Size = new System.Drawing.Size(75, 23);
			this.buttonLogoAendern.TabIndex = 4;
			this.buttonLogoAendern.Text = "Ändern";
			this.buttonLogoAendern.UseVisualStyleBackColor = true;
			this.buttonLogoAendern.Click += new System.EventHandler(this.buttonLogoAendern_Click);
			// 
			// buttonBeenden
			// 
			this.buttonBeenden.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonBeenden.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonBeenden.Location = new System.Drawing.Point(181, 329);
			this.buttonBeenden.Name = "buttonBeenden";
			this.buttonBeenden.Size = new System.Drawing.Size(75, 23);
			this.buttonBeenden.TabIndex = 5;
			this.buttonBeenden.Text = "Weiter ->";
			this.buttonBeenden.UseVisualStyleBackColor = true;
			this.buttonBeenden.Click += new System.EventHandler(this.buttonBeenden_Click);
			// 
			// buttonAbbrechen
			// 
			this.buttonAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonAbbrechen.Location = new System.Drawing.Point(13, 329);
			this.buttonAbbrechen.Name = "buttonAbbrechen";
			this.buttonAbbrechen.Size = new System.Drawing.Size(75, 23);
			this.buttonAbbrechen.TabIndex = 6;
			this.buttonAbbrechen.Text = "Abbrechen";
			this.buttonAbbrechen.UseVisualStyleBackColor = true;
			// 
			// openFileDialogLogo
			// 
			this.openFileDialogLogo.FileName = "Festlegen Logo";
			this.openFileDialogLogo.Filter = "*.*|*.*";
			// 
			// checkBoxEinfuegenDiagramme
			// 
			this.checkBoxEinfuegenDiagramme.AutoSize = true;
			this.checkBoxEinfuegenDiagramme.Location = new System.Drawing.Point(16, 243);
			this.checkBoxEinfuegenDiagramme.Name = "checkBoxEinfuegenDiagramme";
			this.checkBoxEinfuegenDiagramme.Size = new System.Drawing.Size(123, 17);
			this.checkBoxEinfuegenDiagramme.TabIndex = 7;
			this.checkBoxEinfuegenDiagramme.Text = "Diagramme einfügen";
			this.checkBoxEinfuegenDiagramme.UseVisualStyleBackColor = true;
			this.checkBoxEinfuegenDiagramme.CheckedChanged += new System.EventHandler(this.checkBoxEinfuegenDiagramme_CheckedChanged);
			// 
			// checkBoxQualifizierterAttributName
			// 
			this.checkBoxQualifizierterAttributName.AutoSize = true;
			this.checkBoxQualifizierterAttributName.Location = new System.Drawing.Point(16, 267);
			this.checkBoxQualifizierterAttributName.Name = "checkBoxQualifizierterAttributName";
			this.checkBoxQualifizierterAttributName.Size = new System.Drawing.Size(201, 17);
			this.checkBoxQualifizierterAttributName.TabIndex = 8;
			this.checkBoxQualifizierterAttributName.Text = "Qualifizierte Attributnamen generieren";
			this.checkBoxQualifizierterAttributName.UseVisualStyleBackColor = true;
			this.checkBoxQualifizierterAttributName.CheckedChanged += new System.EventHandler(this.checkBoxQualifizierterAttributName_CheckedChanged);
			// 
			// DocumentationWriterConfiguration
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(284, 367);
			this.Controls.Add(this.checkBoxQualifizierterAttributName);
			this.Controls.Add(this.checkBoxEinfuegenDiagramme);
			this.Controls.Add(this.buttonAbbrechen);
			this.Controls.Add(this.buttonBeenden);
			this.Controls.Add(this.buttonLogoAendern);
			this.Controls.Add(this.pictureBoxLogo);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.comboBoxSprache);
			this.Name = "DocumentationWriterConfiguration";
			this.Text = "Erzeugung Objektartenkatalog";
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		private void buttonLogoAendern_Click(object sender, EventArgs e)
		{
			if( openFileDialogLogo.ShowDialog() == DialogResult.OK )  
			{
				// The path is stored only after the image has been loaded, so a file that is not a
				// readable image leaves the configured logo as it was.
				System.Drawing.Image logo;
				try
				{
					logo = System.Drawing.Image.FromFile(openFileDialogLogo.FileName);
				}
				catch (Exception)
				{
					MessageBox.Show("Die Datei " + openFileDialogLogo.FileName + " ist kein lesbares Bild", this.Text);
					return;
				}
				// The old image is disposed before it is replaced, so its file is no longer held.
				if (this.pictureBoxLogo.Image != null)
				{
					this.pictureBoxLogo.Image.Dispose();
				}
				this.pictureBoxLogo.Image = logo;
				this.pConfiguration.setLogoPath(openFileDialogLogo.FileName);
			}
		}

		private void buttonBeenden_Click(object sender, EventArgs e)
		{
			pConfiguration.setSprache((string)this.comboBoxSprache.SelectedItem);
			if(pConfiguration.getLogoPath()!=null)
			{
				string logoPathInZiel;
				// Only the file name is kept, so equally named logos share one target. For
				// example, D:\img\logo.png with the folder E:\doc gives E:\doc\logo.png.
				string file=Path.GetFileName(pConfiguration.getLogoPath());
				logoPathInZiel=Path.Combine(pConfiguration.getDocumentationPathFolder(),file);
				// Copies the logo next to the documentation under its own file name, overwriting
				// an earlier copy; a logo that already lies there stays as it is.
				if(Path.GetFullPath(pConfiguration.getLogoPath())!=Path.GetFullPath(logoPathInZiel))
					File.Copy(pConfiguration.getLogoPath(),logoPathInZiel,true);
			}
		}

		private void checkBoxEinfuegenDiagramme_CheckedChanged(object sender, EventArgs e)
		{
			this.einfuegenDiagramme=this.checkBoxEinfuegenDiagramme.Checked;
		}

		private void checkBoxQualifizierterAttributName_CheckedChanged(object sender, EventArgs e)
		{
			this.qualifizierterAttributName=this.checkBoxQualifizierterAttributName.Checked;

		}
	}
}
