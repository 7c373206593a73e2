/// <summary>
/// A modal settings form that edits an XmlSchemaErzeugungConfiguration in place. The constructor
/// builds the controls, then initialize copies each getter's value into a text box or check box.
/// Übernehmen writes every control back through the matching setter and creates the output folder
/// if it is missing. Übernehmen and Abbrechen carry DialogResult OK and Cancel and serve as Accept
/// and Cancel buttons, so Enter and Escape close the dialog too. Abbrechen has no handler, so
/// cancelling leaves the configuration untouched.
/// </summary>
public class ConfigDialog : System.Windows.Forms.Form
{
	private System.Windows.Forms.TextBox textBoxAusgabeOrdner;
	private System.Windows.Forms.Label label1;
	private System.Windows.Forms.Button buttonAendernOrdner;
	private System.Windows.Forms.TextBox textBoxSchemaFolder;
	private System.Windows.Forms.TextBox textBoxDocumentationFolder;
	private System.Windows.Forms.Label label2;
	private System.Windows.Forms.Label label3;
	private System.Windows.Forms.GroupBox groupBox1;
	private System.Windows.Forms.GroupBox groupBox2;
	private System.Windows.Forms.CheckBox checkBoxSchemaHeader;
	private System.Windows.Forms.CheckBox checkBoxElementDocumentation;
	private System.Windows.Forms.CheckBox checkBoxEnumerationDocumentation;
	private System.Windows.Forms.CheckBox checkBoxAttributeDocumentation;
	private System.Windows.Forms.CheckBox checkBoxCodeListDocumentation;
	private System.Windows.Forms.CheckBox checkBoxDocumentationReferences;
	private System.Windows.Forms.CheckBox checkBoxDefinitions;
	private System.Windows.Forms.CheckBox checkBoxEnumerationsDictionary;
	private System.Windows.Forms.CheckBox checkBoxCodeListDictionaries;
	private System.Windows.Forms.GroupBox groupBox3;
	private System.Windows.Forms.CheckBox checkBoxSuperclassProperties;
	private System.Windows.Forms.Button buttonUebernehmen;
	private System.Windows.Forms.Button buttonAbbrechen;

	private System.ComponentModel.Container components;

	/// <summary>
	/// Read by initialize and written by buttonUebernehmen_Click. Both work on the object the
	/// caller passed in.
	/// </summary>
	private XmlSchemaErzeugungConfiguration m_pConf;

	public ConfigDialog(XmlSchemaErzeugungConfiguration pConf)
	{
		// constructed stays false if InitializeComponent or initialize throws, so the finally block
		// disposes the half-built form before the exception leaves the constructor.
		bool constructed = false;
		try
		{
			this.InitializeComponent();
			this.m_pConf = pConf;
			// initialize needs the controls from InitializeComponent and the assigned m_pConf,
			// hence this order. A null pConf makes it throw, and the form is then disposed.
			this.initialize();
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				this.Dispose(true);
			}
		}
	}

	private void DisposeComponents()
	{
		if (this.components != null)
		{
			this.components.Dispose();
		}
	}

	/// <summary>
	/// Layout is suspended while the controls are placed and resumed at the end. Only the folder
	/// button and Übernehmen get Click handlers; both dialog buttons close the form through their
	/// DialogResult.
	/// </summary>
	private void InitializeComponent()
	{
		this.textBoxAusgabeOrdner = new System.Windows.Forms.TextBox();
		this.label1 = new System.Windows.Forms.Label();
		this.buttonAendernOrdner = new System.Windows.Forms.Button();
		this.textBoxSchemaFolder = new System.Windows.Forms.TextBox();
		this.textBoxDocumentationFolder = new System.Windows.Forms.TextBox();
		this.label2 = new System.Windows.Forms.Label();
		this.label3 = new System.Windows.Forms.Label();
		this.groupBox1 = new System.Windows.Forms.GroupBox();
		this.checkBoxDocumentationReferences = new System.Windows.Forms.CheckBox();
		this.checkBoxCodeListDocumentation = new System.Windows.Forms.CheckBox();
		this.checkBoxEnumerationDocumentation = new System.Windows.Forms.CheckBox();
		this.checkBoxAttributeDocumentation = new System.Windows.Forms.CheckBox();
		this.checkBoxElementDocumentation = new System.Windows.Forms.CheckBox();
		this.checkBoxSchemaHeader = new System.Windows.Forms.CheckBox();
		this.groupBox2 = new System.Windows.Forms.GroupBox();
		this.checkBoxDefinitions = new System.Windows.Forms.CheckBox();
		this.checkBoxEnumerationsDictionary = new System.Windows.Forms.CheckBox();
		this.checkBoxCodeListDictionaries = new System.Windows.Forms.CheckBox();
		this.groupBox3 = new System.Windows.Forms.GroupBox();
		this.checkBoxSuperclassProperties = new System.Windows.Forms.CheckBox();
		this.buttonUebernehmen = new System.Windows.Forms.Button();
		this.buttonAbbrechen = new System.Windows.Forms.Button();
		this.groupBox1.SuspendLayout();
		this.groupBox2.SuspendLayout();
		this.groupBox3.SuspendLayout();
		this.SuspendLayout();
		this.textBoxAusgabeOrdner.Location = new System.Drawing.Point(16, 16);
		this.textBoxAusgabeOrdner.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
		this.textBoxAusgabeOrdner.Name = "textBoxAusgabeOrdner";
		this.textBoxAusgabeOrdner.Size = new System.Drawing.Size(539, 22);
		this.textBoxAusgabeOrdner.TabIndex = 0;
		this.label1.AutoSize = true;
		this.label1.Location = new System.Drawing.Point(16, 44);
		this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
		this.label1.Name = "label1";
		this.label1.Size = new System.Drawing.Size(81, 17);
		this.label1.TabIndex = 1;
		this.label1.Text = "Ziel-Ordner";
		this.buttonAendernOrdner.Location = new System.Drawing.Point(455, 49);
		this.buttonAendernOrdner.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
		this.buttonAendernOrdner.Name = "buttonAendernOrdner";
		this.buttonAendernOrdner.Size = new System.Drawing.Size(100, 28);
		this.buttonAendernOrdner.TabIndex = 2;
		this.buttonAendernOrdner.Text = "Ändern";
		this.buttonAendernOrdner.UseVisualStyleBackColor = true;
		this.buttonAendernOrdner.Click += new System.EventHandler(this.buttonAendernOrdner_Click);
		this.textBoxSchemaFolder.Location = new System.Drawing.Point(16, 71);
		this.textBoxSchemaFolder.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
		this.textBoxSchemaFolder.Name = "textBoxSchemaFolder";
		this.textBoxSchemaFolder.Size = new System.Drawing.Size(143, 22);
		this.textBoxSchemaFolder.TabIndex = 3;
		this.textBoxDocumentationFolder.Location = new System.Drawing.Point(187, 71);
		this.textBoxDocumentationFolder.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
		this.textBoxDocumentationFolder.Name = "textBoxDocumentationFolder";
		this.textBoxDocumentationFolder.Size = new System.Drawing.Size(132, 22);
		this.textBoxDocumentationFolder.TabIndex = 4;
		this.label2.AutoSize = true;
		this.label2.Location = new System.Drawing.Point(16, 101);
		this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
		this.label2.Name = "label2";
		this.label2.Size = new System.Drawing.Size(109, 17);
		this.label2.TabIndex = 5;
		this.label2.Text = "Schema-Ordner";
		this.label3.AutoSize = true;
		this.label3.Location = new System.Drawing.Point(187, 98);
		this.label3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
		this.label3.Name = "label3";
		this.label3.Size = new System.Drawing.Size(153, 17);
		this.label3.TabIndex = 6;
		this.label3.Text = "Dokumentation-Ordner";
		this.groupBox1.Controls.Add(this.checkBoxDocumentationReferences);
		this.groupBox1.Controls.Add(this.checkBoxCodeListDocumentation);
		this.groupBox1.Controls.Add(this.checkBoxEnumerationDocumentation);
		this.groupBox1.Controls.Add(this.checkBoxAttributeDocumentation);
		this.groupBox1.Controls.Add(this.checkBoxElementDocumentation);
		this.groupBox1.Controls.Add(this.checkBoxSchemaHeader);
		this.groupBox1.Location = new System.Drawing.Point(20, 145);
		this.groupBox1.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
		this.groupBox1.Name = "groupBox1";
		this.groupBox1.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
		this.groupBox1.Size = new System.Drawing.Size(241, 230);
		this.groupBox1.TabIndex = 7;
		this.groupBox1.TabStop = false;
		this.groupBox1.Text = "Kommentare in XML Schemata";
		this.checkBoxDocumentationReferences.AutoSize = true;
		this.checkBoxDocumentationReferences.Location = new System.Drawing.Point(9, 183);
		this.checkBoxDocumentationReferences.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
		this.checkBoxDocumentationReferences.Name = "checkBoxDocumentationReferences";
		this.checkBoxDocumentationReferences.Size = new System.Drawing.Size(152, 21);
		this.checkBoxDocumentationReferences.TabIndex = 5;
		this.checkBoxDocumentationReferences.Text = "UML-Assoziationen";
		this.checkBoxDocumentationReferences.UseVisualStyleBackColor = true;
		this.checkBoxCodeListDocumentation.AutoSize = true;
		this.checkBoxCodeListDocumentation.Location = new System.Drawing.Point(9, 154);
		this.checkBoxCodeListDocumentation.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
		this.checkBoxCodeListDocumentation.Name = "checkBoxCodeListDocumentation";
		this.checkBoxCodeListDocumentation.Size = new System.Drawing.Size(130, 21);
		this.checkBoxCodeListDocumentation.TabIndex = 4;
		this.checkBoxCodeListDocumentation.Text = "UML-Codelisten";
		this.checkBoxCodeListDocumentation.UseVisualStyleBackColor = true;
		this.checkBoxEnumerationDocumentation.AutoSize = true;
		this.checkBoxEnumerationDocumentation.Location = new System.Drawing.Point(9, 124);
		this.checkBoxEnumerationDocumentation.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
		this.checkBoxEnumerationDocumentation.Name = "checkBoxEnumerationDocumentation";
		this.checkBoxEnumerationDocumentation.Size = new System.Drawing.Size(160, 21);
		this.checkBoxEnumerationDocumentation.TabIndex = 3;
		this.checkBoxEnumerationDocumentation.Text = "UML-Enumerationen";
		this.checkBoxEnumerationDocumentation.UseVisualStyleBackColor = true;
		this.checkBoxAttributeDocumentation.AutoSize = true;
		this.checkBoxAttributeDocumentation.Location = new System.Drawing.Point(9, 95);
		this.checkBoxAttributeDocumentation.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
		this.checkBoxAttributeDocumentation.Name = "checkBoxAttributeDocumentation";
		this.checkBoxAttributeDocumentation.Size = new System.Drawing.Size(117, 21);
		this.checkBoxAttributeDocumentation.TabIndex = 2;
		this.checkBoxAttributeDocumentation.Text = "UML-Attribute";
		this.checkBoxAttributeDocumentation.UseVisualStyleBackColor = true;
		this.checkBoxElementDocumentation.AutoSize = true;
		this.checkBoxElementDocumentation.Location = new System.Drawing.Point(9, 65);
		this.checkBoxElementDocumentation.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
		this.checkBoxElementDocumentation.Name = "checkBoxElementDocumentation";
		this.checkBoxElementDocumentation.Size = new System.Drawing.Size(123, 21);
		this.checkBoxElementDocumentation.TabIndex = 1;
		this.checkBoxElementDocumentation.Text = "UML-Elemente";
		this.checkBoxElementDocumentation.UseVisualStyleBackColor = true;
		this.checkBoxSchemaHeader.AutoSize = true;
		this.checkBoxSchemaHeader.Location = new System.Drawing.Point(9, 36);
		this.checkBoxSchemaHeader.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
		this.checkBoxSchemaHeader.Name = "checkBoxSchemaHeader";
		this.checkBoxSchemaHeader.Size = new System.Drawing.Size(165, 21);
		this.checkBoxSchemaHeader.TabIndex = 0;
		this.checkBoxSchemaHeader.Text = "XML-Element Header";
		this.checkBoxSchemaHeader.UseVisualStyleBackColor = true;
		this.groupBox2.Controls.Add(this.checkBoxDefinitions);
		this.groupBox2.Controls.Add(this.checkBoxEnumerationsDictionary);
		this.groupBox2.Controls.Add(this.checkBoxCodeListDictionaries);
		this.groupBox2.Location = new System.Drawing.Point(289, 145);
		this.groupBox2.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
		this.groupBox2.Name = "groupBox2";
		this.groupBox2.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
		this.groupBox2.Size = new System.Drawing.Size(267, 129);
		this.groupBox2.TabIndex = 8;
		this.groupBox2.TabStop = false;
		this.groupBox2.Text = "ZusätzlicheXML- Dokumente";
		this.checkBoxDefinitions.AutoSize = true;
		this.checkBoxDefinitions.Location = new System.Drawing.Point(9, 95);
		this.checkBoxDefinitions.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
		this.checkBoxDefinitions.Name = "checkBoxDefinitions";
		this.checkBoxDefinitions.Size = new System.Drawing.Size(194, 21);
		this.checkBoxDefinitions.TabIndex = 2;
		this.checkBoxDefinitions.Text = "Feature Type Definitionen";
		this.checkBoxDefinitions.UseVisualStyleBackColor = true;
		this.checkBoxEnumerationsDictionary.AutoSize = true;
		this.checkBoxEnumerationsDictionary.Location = new System.Drawing.Point(9, 65);
		this.checkBoxEnumerationsDictionary.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
		this.checkBoxEnumerationsDictionary.Name = "checkBoxEnumerationsDictionary";
		this.checkBoxEnumerationsDictionary.Size = new System.Drawing.Size(194, 21);
		this.checkBoxEnumerationsDictionary.TabIndex = 1;
		this.checkBoxEnumerationsDictionary.Text = "Enumerationen-Dictionary";
		this.checkBoxEnumerationsDictionary.UseVisualStyleBackColor = true;
		this.checkBoxCodeListDictionaries.AutoSize = true;
		this.checkBoxCodeListDictionaries.Location = new System.Drawing.Point(8, 36);
		this.checkBoxCodeListDictionaries.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
		this.checkBoxCodeListDictionaries.Name = "checkBoxCodeListDictionaries";
		this.checkBoxCodeListDictionaries.Size = new System.Drawing.Size(221, 21);
		this.checkBoxCodeListDictionaries.TabIndex = 0;
		this.checkBoxCodeListDictionaries.Text = "Dictionaries für alle Codelisten";
		this.checkBoxCodeListDictionaries.UseVisualStyleBackColor = true;
		this.groupBox3.Controls.Add(this.checkBoxSuperclassProperties);
		this.groupBox3.Location = new System.Drawing.Point(288, 282);
		this.groupBox3.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
		this.groupBox3.Name = "groupBox3";
		this.groupBox3.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
		this.groupBox3.Size = new System.Drawing.Size(267, 94);
		this.groupBox3.TabIndex = 9;
		this.groupBox3.TabStop = false;
		this.groupBox3.Text = "Dokumentation";
		this.checkBoxSuperclassProperties.AutoSize = true;
		this.checkBoxSuperclassProperties.Location = new System.Drawing.Point(11, 25);
		this.checkBoxSuperclassProperties.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
		this.checkBoxSuperclassProperties.Name = "checkBoxSuperclassProperties";
		this.checkBoxSuperclassProperties.Size = new System.Drawing.Size(209, 21);
		this.checkBoxSuperclassProperties.TabIndex = 0;
		this.checkBoxSuperclassProperties.Text = "Oberklassen-Eigenschaften ";
		this.checkBoxSuperclassProperties.UseVisualStyleBackColor = true;
		this.buttonUebernehmen.DialogResult = System.Windows.Forms.DialogResult.OK;
		this.buttonUebernehmen.Location = new System.Drawing.Point(441, 411);
		this.buttonUebernehmen.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
		this.buttonUebernehmen.Name = "buttonUebernehmen";
		this.buttonUebernehmen.Size = new System.Drawing.Size(113, 28);
		this.buttonUebernehmen.TabIndex = 10;
		this.buttonUebernehmen.Text = "Übernehmen";
		this.buttonUebernehmen.UseVisualStyleBackColor = true;
		this.buttonUebernehmen.Click += new System.EventHandler(this.buttonUebernehmen_Click);
		this.buttonAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.buttonAbbrechen.Location = new System.Drawing.Point(16, 411);
		this.buttonAbbrechen.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
		this.buttonAbbrechen.Name = "buttonAbbrechen";
		this.buttonAbbrechen.Size = new System.Drawing.Size(100, 28);
		this.buttonAbbrechen.TabIndex = 11;
		this.buttonAbbrechen.Text = "Abbrechen";
		this.buttonAbbrechen.UseVisualStyleBackColor = true;
		this.AcceptButton = this.buttonUebernehmen;
		this.AutoScaleDimensions = new System.Drawing.SizeF(8f, 16f);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.CancelButton = this.buttonAbbrechen;
		this.ClientSize = new System.Drawing.Size(576, 460);
		this.Controls.Add(this.buttonAbbrechen);
		this.Controls.Add(this.buttonUebernehmen);
		this.Controls.Add(this.groupBox3);
		this.Controls.Add(this.groupBox2);
		this.Controls.Add(this.groupBox1);
		this.Controls.Add(this.label3);
		this.Controls.Add(this.label2);
		this.Controls.Add(this.textBoxDocumentationFolder);
		this.Controls.Add(this.textBoxSchemaFolder);
		this.Controls.Add(this.buttonAendernOrdner);
		this.Controls.Add(this.label1);
		this.Controls.Add(this.textBoxAusgabeOrdner);
		this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "ConfigDialog";
		this.Text = "Einstellungen";
		this.groupBox1.ResumeLayout(false);
		this.groupBox1.PerformLayout();
		this.groupBox2.ResumeLayout(false);
		this.groupBox2.PerformLayout();
		this.groupBox3.ResumeLayout(false);
		this.groupBox3.PerformLayout();
		this.ResumeLayout(false);
		this.PerformLayout();
	}

	/// <summary>
	/// Each getter feeds exactly one control, mirroring the setters in buttonUebernehmen_Click, so
	/// a new setting must be added in both places to round-trip.
	/// </summary>
	private void initialize()
	{
		this.textBoxAusgabeOrdner.Text = this.m_pConf.getOutputPathFolder();
		this.textBoxSchemaFolder.Text = this.m_pConf.getSchemaFolder();
		this.textBoxDocumentationFolder.Text = this.m_pConf.getDocumentationFolder();
		this.checkBoxSchemaHeader.Checked = this.m_pConf.getAddSchemaHeaders();
		this.checkBoxElementDocumentation.Checked = this.m_pConf.getAddElementDocumentation();
		this.checkBoxAttributeDocumentation.Checked = this.m_pConf.getAddAttributeDocumentation();
		this.checkBoxEnumerationDocumentation.Checked = this.m_pConf.getAddEnumerationDocumentation();
		this.checkBoxCodeListDocumentation.Checked = this.m_pConf.getGenerateCodelistAnnotation();
		this.checkBoxDocumentationReferences.Checked = this.m_pConf.getGenerateReferenceAnnotation();
		this.checkBoxCodeListDictionaries.Checked = this.m_pConf.getGenerateCodeListDictionaries();
		this.checkBoxEnumerationsDictionary.Checked = this.m_pConf.getGenerateEnumerationDictionaries();
		this.checkBoxDefinitions.Checked = this.m_pConf.getGenerateDefinitions();
		this.checkBoxSuperclassProperties.Checked = this.m_pConf.getAddSuperclassProperties();
	}

	/// <summary>
	/// All settings are stored before the folder check, so if CreateDirectory throws, the new
	/// values are already in m_pConf.
	/// </summary>
	private void buttonUebernehmen_Click(object sender, System.EventArgs e)
	{
		this.m_pConf.setOutputPathFolder(this.textBoxAusgabeOrdner.Text);
		this.m_pConf.setSchemaFolder(this.textBoxSchemaFolder.Text);
		this.m_pConf.setDocumentationFolder(this.textBoxDocumentationFolder.Text);
		this.m_pConf.setAddSchemaHeaders(this.checkBoxSchemaHeader.Checked);
		this.m_pConf.setAddElementDocumentation(this.checkBoxElementDocumentation.Checked);
		this.m_pConf.setAddAttributeDocumentation(this.checkBoxAttributeDocumentation.Checked);
		this.m_pConf.setAddEnumerationDocumentation(this.checkBoxEnumerationDocumentation.Checked);
		this.m_pConf.setGenerateCodelistAnnotation(this.checkBoxCodeListDocumentation.Checked);
		this.m_pConf.setGenerateReferenceAnnotation(this.checkBoxDocumentationReferences.Checked);
		this.m_pConf.setGenerateCodeListDictionaries(this.checkBoxCodeListDictionaries.Checked);
		this.m_pConf.setGenerateEnumerationDictionaries(this.checkBoxEnumerationsDictionary.Checked);
		this.m_pConf.setGenerateDefinitions(this.checkBoxDefinitions.Checked);
		this.m_pConf.setAddSuperclassProperties(this.checkBoxSuperclassProperties.Checked);
		// Directory.Exists returns false instead of throwing for an empty or malformed path, so
		// such text reaches CreateDirectory, which throws.
		if (!System.IO.Directory.Exists(this.textBoxAusgabeOrdner.Text))
		{
			System.IO.Directory.CreateDirectory(this.textBoxAusgabeOrdner.Text);
		}
	}

	private void buttonAendernOrdner_Click(object sender, System.EventArgs e)
	{
		System.Windows.Forms.FolderBrowserDialog folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
		// The browser opens at the stored path, not at unsaved text typed into the box.
		folderBrowserDialog.SelectedPath = this.m_pConf.getOutputPathFolder();
		if (folderBrowserDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
		{
			// The chosen folder goes into the text box only; buttonUebernehmen_Click stores it.
			this.textBoxAusgabeOrdner.Text = folderBrowserDialog.SelectedPath;
		}
		folderBrowserDialog.Dispose();
	}

	/// <summary>
	/// With disposing true, base.Dispose(true) runs in the finally even if releasing components
	/// throws, and the return keeps base.Dispose(false) from also running.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			try
			{
				this.DisposeComponents();
				return;
			}
			finally
			{
				base.Dispose(true);
			}
		}
		base.Dispose(false);
	}
}
