/*
 * Main window of the program. The constructor loads the configuration that all jobs share and, if
 * given a path, opens a model. openModel copies the .eap file into the temp folder, opens that
 * copy as an EA repository, builds the EAModell maps and lists the application schemas. Choosing a
 * schema builds its element map and enables the job buttons. Each job handler reads its options
 * from the controls at the moment of the click and passes the repository, the chosen schema
 * package, the EAModell and the list box to its worker object.
 */
using System.Collections;
using System.IO;
using System.Windows.Forms;

/// <summary>
/// Main window: opens a model (as a working copy), chooses the application schema and starts the jobs on it;
/// every job writes its progress into listBoxAusgaben.
/// </summary>
public class Hauptfenster : System.Windows.Forms.Form
{
	private System.Windows.Forms.Label label1;
	private System.Windows.Forms.TextBox textBoxModell;
	private System.Windows.Forms.Button buttonOeffnen;
	private System.Windows.Forms.Label label2;
	private System.Windows.Forms.ComboBox comboBoxApplikationsschema;
	private System.Windows.Forms.Label label3;
	private System.Windows.Forms.ComboBox comboBoxGmlVersion;
	private System.Windows.Forms.Label label4;
	private System.Windows.Forms.TextBox textBoxProfil;
	private System.Windows.Forms.Label label5;
	private System.Windows.Forms.ComboBox comboBoxDokumentationsTyp;
	private System.Windows.Forms.Label label6;
	private System.Windows.Forms.TextBox textBoxADEHookName;
	private System.Windows.Forms.Label label7;
	private System.Windows.Forms.TextBox textBoxVergleichsschema;
	private System.Windows.Forms.CheckBox checkBoxAufwaertskompatibilitaet;
	private System.Windows.Forms.Button buttonEinstellungen;
	private System.Windows.Forms.Button buttonXmlSchema;
	private System.Windows.Forms.Button buttonDokumentation;
	private System.Windows.Forms.Button buttonExcel;
	private System.Windows.Forms.Button buttonTest;
	private System.Windows.Forms.Button buttonModellvergleich;
	private System.Windows.Forms.Button buttonTaggedValues;
	private System.Windows.Forms.ListBox listBoxAusgaben;

	/// <summary>
	/// One configuration object for all jobs: the settings dialog edits it, and the XML-schema job
	/// writes the GML version and hook name into it before each run.
	/// </summary>
	private XmlSchemaErzeugungConfiguration m_Configuration;
	private EA.Repository m_Repository;
	private EAModell m_EAModell;
	/// <summary>
	/// Filled in the same order as comboBoxApplikationsschema's items, so the selected index of the
	/// combo box is also an index into this list.
	/// </summary>
	private ArrayList m_ApplicationSchemas;
	private EA.Package m_ApplicationSchema;
	/// <summary>
	/// m_ModelPath is the full path of the chosen file; m_ModelCopyPath is the working copy that
	/// m_Repository actually opens.
	/// </summary>
	private string m_ModelPath;
	private string m_ModelCopyPath;

	/// <summary>
	/// Reads the type map of the program's ini file into the configuration the jobs share, then opens modelPath
	/// unless it is null.
	/// </summary>
	public Hauptfenster(string modelPath)
	{
		this.InitializeComponent();
		this.m_Configuration = new XmlSchemaErzeugungConfiguration();
		// The ini file name is appended directly, so the path from AppConfigPath must already end
		// with a directory separator.
		this.m_Configuration.readTransformItems(AppConfigPath.getInstance().getPath() + "UML-Transformation.ini");
		// The job buttons stay disabled until a model is open and a schema has been chosen.
		this.setJobsEnabled(false);
		if (modelPath != null)
			this.openModel(modelPath);
	}

	private void InitializeComponent()
	{
		this.label1 = new System.Windows.Forms.Label();
		this.textBoxModell = new System.Windows.Forms.TextBox();
		this.buttonOeffnen = new System.Windows.Forms.Button();
		this.label2 = new System.Windows.Forms.Label();
		this.comboBoxApplikationsschema = new System.Windows.Forms.ComboBox();
		this.label3 = new System.Windows.Forms.Label();
		this.comboBoxGmlVersion = new System.Windows.Forms.ComboBox();
		this.label4 = new System.Windows.Forms.Label();
		this.textBoxProfil = new System.Windows.Forms.TextBox();
		this.label5 = new System.Windows.Forms.Label();
		this.comboBoxDokumentationsTyp = new System.Windows.Forms.ComboBox();
		this.label6 = new System.Windows.Forms.Label();
		this.textBoxADEHookName = new System.Windows.Forms.TextBox();
		this.label7 = new System.Windows.Forms.Label();
		this.textBoxVergleichsschema = new System.Windows.Forms.TextBox();
		this.checkBoxAufwaertskompatibilitaet = new System.Windows.Forms.CheckBox();
		this.buttonEinstellungen = new System.Windows.Forms.Button();
		this.buttonXmlSchema = new System.Windows.Forms.Button();
		this.buttonDokumentation = new System.Windows.Forms.Button();
		this.buttonExcel = new System.Windows.Forms.Button();
		this.buttonTest = new System.Windows.Forms.Button();
		this.buttonModellvergleich = new System.Windows.Forms.Button();
		this.buttonTaggedValues = new System.Windows.Forms.Button();
		this.listBoxAusgaben = new System.Windows.Forms.ListBox();
		this.SuspendLayout();
		this.label1.AutoSize = true;
		this.label1.Location = new System.Drawing.Point(16, 19);
		this.label1.Name = "label1";
		this.label1.TabIndex = 0;
		this.label1.Text = "Modell";
		this.textBoxModell.Location = new System.Drawing.Point(150, 16);
		this.textBoxModell.Name = "textBoxModell";
		this.textBoxModell.ReadOnly = true;
		this.textBoxModell.Size = new System.Drawing.Size(480, 22);
		this.textBoxModell.TabIndex = 1;
		this.buttonOeffnen.Location = new System.Drawing.Point(640, 13);
		this.buttonOeffnen.Name = "buttonOeffnen";
		this.buttonOeffnen.Size = new System.Drawing.Size(120, 28);
		this.buttonOeffnen.TabIndex = 2;
		this.buttonOeffnen.Text = "Öffnen…";
		this.buttonOeffnen.UseVisualStyleBackColor = true;
		this.buttonOeffnen.Click += new System.EventHandler(this.buttonOeffnen_Click);
		this.label2.AutoSize = true;
		this.label2.Location = new System.Drawing.Point(16, 53);
		this.label2.Name = "label2";
		this.label2.TabIndex = 3;
		this.label2.Text = "Applikationsschema";
		this.comboBoxApplikationsschema.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.comboBoxApplikationsschema.Location = new System.Drawing.Point(150, 50);
		this.comboBoxApplikationsschema.Name = "comboBoxApplikationsschema";
		this.comboBoxApplikationsschema.Size = new System.Drawing.Size(480, 24);
		this.comboBoxApplikationsschema.TabIndex = 4;
		this.comboBoxApplikationsschema.SelectedIndexChanged += new System.EventHandler(this.comboBoxApplikationsschema_SelectedIndexChanged);
		this.label3.AutoSize = true;
		this.label3.Location = new System.Drawing.Point(16, 87);
		this.label3.Name = "label3";
		this.label3.TabIndex = 5;
		this.label3.Text = "GML-Version";
		this.comboBoxGmlVersion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.comboBoxGmlVersion.Items.AddRange(new object[] { "GML 3.1.1", "GML 3.2.1" });
		this.comboBoxGmlVersion.Location = new System.Drawing.Point(150, 84);
		this.comboBoxGmlVersion.Name = "comboBoxGmlVersion";
		this.comboBoxGmlVersion.Size = new System.Drawing.Size(150, 24);
		this.comboBoxGmlVersion.TabIndex = 6;
		this.comboBoxGmlVersion.SelectedIndex = 1;
		this.label4.AutoSize = true;
		this.label4.Location = new System.Drawing.Point(330, 87);
		this.label4.Name = "label4";
		this.label4.TabIndex = 7;
		this.label4.Text = "Profil";
		this.textBoxProfil.Location = new System.Drawing.Point(480, 84);
		this.textBoxProfil.Name = "textBoxProfil";
		this.textBoxProfil.Size = new System.Drawing.Size(150, 22);
		this.textBoxProfil.TabIndex = 8;
		this.label5.AutoSize = true;
		this.label5.Location = new System.Drawing.Point(16, 121);
		this.label5.Name = "label5";
		this.label5.TabIndex = 9;
		this.label5.Text = "Dokumentation";
		this.comboBoxDokumentationsTyp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.comboBoxDokumentationsTyp.Items.AddRange(new object[] { "Verteilte HTML-Dateien", "HTML-Gesamtdokument" });
		this.comboBoxDokumentationsTyp.Location = new System.Drawing.Point(150, 118);
		this.comboBoxDokumentationsTyp.Name = "comboBoxDokumentationsTyp";
		this.comboBoxDokumentationsTyp.Size = new System.Drawing.Size(170, 24);
		this.comboBoxDokumentationsTyp.TabIndex = 10;
		this.comboBoxDokumentationsTyp.SelectedIndex = 0;
		this.label6.AutoSize = true;
		this.label6.Location = new System.Drawing.Point(330, 121);
		this.label6.Name = "label6";
		this.label6.TabIndex = 11;
		this.label6.Text = "ADE-Hook-Name";
		this.textBoxADEHookName.Location = new System.Drawing.Point(480, 118);
		this.textBoxADEHookName.Name = "textBoxADEHookName";
		this.textBoxADEHookName.Size = new System.Drawing.Size(150, 22);
		this.textBoxADEHookName.TabIndex = 12;
		this.label7.AutoSize = true;
		this.label7.Location = new System.Drawing.Point(16, 155);
		this.label7.Name = "label7";
		this.label7.TabIndex = 13;
		this.label7.Text = "Vergleichsschema";
		this.textBoxVergleichsschema.Location = new System.Drawing.Point(150, 152);
		this.textBoxVergleichsschema.Name = "textBoxVergleichsschema";
		this.textBoxVergleichsschema.Size = new System.Drawing.Size(150, 22);
		this.textBoxVergleichsschema.TabIndex = 14;
		this.checkBoxAufwaertskompatibilitaet.AutoSize = true;
		this.checkBoxAufwaertskompatibilitaet.Checked = true;
		this.checkBoxAufwaertskompatibilitaet.Location = new System.Drawing.Point(330, 154);
		this.checkBoxAufwaertskompatibilitaet.Name = "checkBoxAufwaertskompatibilitaet";
		this.checkBoxAufwaertskompatibilitaet.TabIndex = 15;
		this.checkBoxAufwaertskompatibilitaet.Text = "Aufwärtskompatibilität prüfen";
		this.checkBoxAufwaertskompatibilitaet.UseVisualStyleBackColor = true;
		this.buttonEinstellungen.Location = new System.Drawing.Point(16, 190);
		this.buttonEinstellungen.Name = "buttonEinstellungen";
		this.buttonEinstellungen.Size = new System.Drawing.Size(100, 28);
		this.buttonEinstellungen.TabIndex = 16;
		this.buttonEinstellungen.Text = "Einstellungen";
		this.buttonEinstellungen.UseVisualStyleBackColor = true;
		this.buttonEinstellungen.Click += new System.EventHandler(this.buttonEinstellungen_Click);
		this.buttonXmlSchema.Location = new System.Drawing.Point(122, 190);
		this.buttonXmlSchema.Name = "buttonXmlSchema";
		this.buttonXmlSchema.Size = new System.Drawing.Size(100, 28);
		this.buttonXmlSchema.TabIndex = 17;
		this.buttonXmlSchema.Text = "XML-Schema";
		this.buttonXmlSchema.UseVisualStyleBackColor = true;
		this.buttonXmlSchema.Click += new System.EventHandler(this.buttonXmlSchema_Click);
		this.buttonDokumentation.Location = new System.Drawing.Point(228, 190);
		this.buttonDokumentation.Name = "buttonDokumentation";
		this.buttonDokumentation.Size = new System.Drawing.Size(110, 28);
		this.buttonDokumentation.TabIndex = 18;
		this.buttonDokumentation.Text = "Dokumentation";
		this.buttonDokumentation.UseVisualStyleBackColor = true;
		this.buttonDokumentation.Click += new System.EventHandler(this.buttonDokumentation_Click);
		this.buttonExcel.Location = new System.Drawing.Point(344, 190);
		this.buttonExcel.Name = "buttonExcel";
		this.buttonExcel.Size = new System.Drawing.Size(70, 28);
		this.buttonExcel.TabIndex = 19;
		this.buttonExcel.Text = "Excel";
		this.buttonExcel.UseVisualStyleBackColor = true;
		this.buttonExcel.Click += new System.EventHandler(this.buttonExcel_Click);
		this.buttonTest.Location = new System.Drawing.Point(420, 190);
		this.buttonTest.Name = "buttonTest";
		this.buttonTest.Size = new System.Drawing.Size(70, 28);
		this.buttonTest.TabIndex = 20;
		this.buttonTest.Text = "Test";
		this.buttonTest.UseVisualStyleBackColor = true;
		this.buttonTest.Click += new System.EventHandler(this.buttonTest_Click);
		this.buttonModellvergleich.Location = new System.Drawing.Point(496, 190);
		this.buttonModellvergleich.Name = "buttonModellvergleich";
		this.buttonModellvergleich.Size = new System.Drawing.Size(130, 28);
		this.buttonModellvergleich.TabIndex = 21;
		this.buttonModellvergleich.Text = "Modellvergleich";
		this.buttonModellvergleich.UseVisualStyleBackColor = true;
		this.buttonModellvergleich.Click += new System.EventHandler(this.buttonModellvergleich_Click);
		this.buttonTaggedValues.Location = new System.Drawing.Point(632, 190);
		this.buttonTaggedValues.Name = "buttonTaggedValues";
		this.buttonTaggedValues.Size = new System.Drawing.Size(128, 28);
		this.buttonTaggedValues.TabIndex = 22;
		this.buttonTaggedValues.Text = "Tagged Values";
		this.buttonTaggedValues.UseVisualStyleBackColor = true;
		this.buttonTaggedValues.Click += new System.EventHandler(this.buttonTaggedValues_Click);
		this.listBoxAusgaben.HorizontalScrollbar = true;
		this.listBoxAusgaben.ItemHeight = 16;
		this.listBoxAusgaben.Location = new System.Drawing.Point(16, 230);
		this.listBoxAusgaben.Name = "listBoxAusgaben";
		this.listBoxAusgaben.Size = new System.Drawing.Size(744, 324);
		this.listBoxAusgaben.TabIndex = 23;
		this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.ClientSize = new System.Drawing.Size(776, 570);
		this.Controls.Add(this.label1);
		this.Controls.Add(this.textBoxModell);
		this.Controls.Add(this.buttonOeffnen);
		this.Controls.Add(this.label2);
		this.Controls.Add(this.comboBoxApplikationsschema);
		this.Controls.Add(this.label3);
		this.Controls.Add(this.comboBoxGmlVersion);
		this.Controls.Add(this.label4);
		this.Controls.Add(this.textBoxProfil);
		this.Controls.Add(this.label5);
		this.Controls.Add(this.comboBoxDokumentationsTyp);
		this.Controls.Add(this.label6);
		this.Controls.Add(this.textBoxADEHookName);
		this.Controls.Add(this.label7);
		this.Controls.Add(this.textBoxVergleichsschema);
		this.Controls.Add(this.checkBoxAufwaertskompatibilitaet);
		this.Controls.Add(this.buttonEinstellungen);
		this.Controls.Add(this.buttonXmlSchema);
		this.Controls.Add(this.buttonDokumentation);
		this.Controls.Add(this.buttonExcel);
		this.Controls.Add(this.buttonTest);
		this.Controls.Add(this.buttonModellvergleich);
		this.Controls.Add(this.buttonTaggedValues);
		this.Controls.Add(this.listBoxAusgaben);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
		this.MaximizeBox = false;
		this.Name = "Hauptfenster";
		this.Text = "UML-Transformation";
		this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Hauptfenster_FormClosed);
		this.ResumeLayout(false);
		this.PerformLayout();
	}

	private string getGmlVersion()
	{
		// Returns the item text, for example "GML 3.2.1", which InitializeComponent selects as the
		// default.
		return (string)this.comboBoxGmlVersion.SelectedItem;
	}

	private void setJobsEnabled(bool enabled)
	{
		// Only the six jobs that need a chosen schema are switched; the open and settings buttons
		// stay usable.
		this.buttonXmlSchema.Enabled = enabled;
		this.buttonDokumentation.Enabled = enabled;
		this.buttonExcel.Enabled = enabled;
		this.buttonTest.Enabled = enabled;
		this.buttonModellvergleich.Enabled = enabled;
		this.buttonTaggedValues.Enabled = enabled;
	}

	/// <summary>
	/// Opens a working copy of the model (the tagged-values dialog may later copy it over the original) and lists
	/// its application schemas.
	/// </summary>
	private void openModel(string modelPath)
	{
		// Releases the repository of the previously opened model before a new one takes its place.
		this.closeModel();
		this.m_ModelPath = Path.GetFullPath(modelPath);
		// For example, C:\Modelle\XPlan.eap becomes XPlan_Arbeitskopie.eap in the temp folder; the
		// copy overwrites any file of that name. Two models with the same file name in different
		// folders therefore use the same copy path.
		this.m_ModelCopyPath = Path.Combine(Path.GetTempPath(), Path.GetFileNameWithoutExtension(this.m_ModelPath) + "_Arbeitskopie.eap");
		File.Copy(this.m_ModelPath, this.m_ModelCopyPath, true);
		this.textBoxModell.Text = this.m_ModelPath;
		// Clearing the items sets SelectedIndex to -1, which the change handler ignores, so a
		// failed open leaves no job enabled.
		this.setJobsEnabled(false);
		this.comboBoxApplikationsschema.Items.Clear();
		this.m_Repository = new EA.Repository();
		// If the copy cannot be opened, the method returns with the schema list empty and the jobs
		// disabled.
		if (!this.m_Repository.OpenFile(this.m_ModelCopyPath))
		{
			this.m_Repository = null;
			this.listBoxAusgaben.Items.Add("Modell kann nicht geöffnet werden: " + this.m_ModelPath);
			return;
		}
		this.listBoxAusgaben.Items.Add("Modell geöffnet: " + this.m_ModelPath);
		this.m_EAModell = new EAModell(this.listBoxAusgaben);
		// The repository-wide maps are built once per model; the schema-specific map is built
		// later, when a schema is selected.
		this.m_EAModell.generateMaps(this.m_Repository, MODUS.XML_SCHEMA, this.listBoxAusgaben);
		this.m_ApplicationSchemas = new ArrayList();
		// Only the first model root (GetAt(0)) is searched for application schemas.
		EAModell.getApplicationSchemas(this.m_Repository.Models.GetAt(0) as EA.Package, this.m_ApplicationSchemas);
		foreach (EA.Package applicationSchema in this.m_ApplicationSchemas)
			this.comboBoxApplikationsschema.Items.Add(applicationSchema.Name);
		// The configuration gets the folder of the original model, not that of the temp copy.
		this.m_Configuration.setModelPathFolder(Path.GetDirectoryName(this.m_ModelPath));
	}

	private void buttonOeffnen_Click(object sender, System.EventArgs e)
	{
		OpenFileDialog openFileDialog = new OpenFileDialog();
		openFileDialog.Filter = "Modelle (*.eap)|*.eap";
		if (openFileDialog.ShowDialog() == DialogResult.OK)
			this.openModel(openFileDialog.FileName);
	}

	private void comboBoxApplikationsschema_SelectedIndexChanged(object sender, System.EventArgs e)
	{
		// Opening another model clears the list, which leaves no schema chosen.
		if (this.comboBoxApplikationsschema.SelectedIndex < 0)
			return;
		// The combo box index maps directly to the package, because both lists were filled in the
		// same loop.
		this.m_ApplicationSchema = this.m_ApplicationSchemas[this.comboBoxApplikationsschema.SelectedIndex] as EA.Package;
		this.m_EAModell.generateElementMapApplicationSchema(this.m_ApplicationSchema);
		// Prefills the name of the comparison schema with the chosen schema's name, which suits
		// comparing the same schema across two models.
		this.textBoxVergleichsschema.Text = this.m_ApplicationSchema.Name;
		this.setJobsEnabled(true);
	}

	private void buttonEinstellungen_Click(object sender, System.EventArgs e)
	{
		new ConfigDialog(this.m_Configuration).ShowDialog();
	}

	private void buttonXmlSchema_Click(object sender, System.EventArgs e)
	{
		// GML version and hook name are read on every click, so changes in the controls take
		// effect on the next run.
		this.m_Configuration.setGmlVersion(this.getGmlVersion());
		this.m_Configuration.setADEHookName(this.textBoxADEHookName.Text);
		this.m_Configuration.generateSchemaOutputFolders();
		XmlSchemaErzeugung xmlSchemaErzeugung = new XmlSchemaErzeugung(this.m_Repository, this.m_ApplicationSchema, this.m_EAModell,
			this.getGmlVersion(), this.textBoxProfil.Text, this.listBoxAusgaben);
		xmlSchemaErzeugung.setConfiguration(this.m_Configuration);
		xmlSchemaErzeugung.schemaErzeugen();
		// Definitions are written only when the configuration asks for them; the using block
		// disposes the writer afterwards.
		if (this.m_Configuration.getGenerateDefinitions())
			using (DefinitionsWriter definitionsWriter = new DefinitionsWriter(this.m_Repository, this.m_ApplicationSchema, this.m_EAModell, this.m_Configuration, this.listBoxAusgaben))
				definitionsWriter.writeElements();
	}

	private void buttonDokumentation_Click(object sender, System.EventArgs e)
	{
		this.m_Configuration.generateDocumentationOutputFolders();
		CPPExample.DocumentationWriterConfiguration dialog = new CPPExample.DocumentationWriterConfiguration(this.m_Configuration);
		// The options einfuegenDiagramme and qualifizierterAttributName are read from the dialog
		// after it closes; any result other than OK ends the job.
		DialogResult result = dialog.ShowDialog();
		dialog.Dispose();
		if (result != DialogResult.OK)
			return;
		string documentationType = (string)this.comboBoxDokumentationsTyp.SelectedItem;
		DocumentationWriter documentationWriter = new DocumentationWriter(this.m_Repository, this.m_ApplicationSchema, this.m_EAModell,
			this.textBoxProfil.Text, this.m_Configuration, dialog.einfuegenDiagramme, dialog.qualifizierterAttributName, this.listBoxAusgaben, documentationType);
		// "HTML-Gesamtdokument" builds one feature catalogue and transforms it to HTML. The other
		// choice writes the element, package and feature-list files first and only then transforms
		// them and writes the frameset, so the call order matters.
		if (documentationType.CompareTo("HTML-Gesamtdokument") == 0)
		{
			documentationWriter.writeFeatureCatalogue();
			documentationWriter.transformFeatureCatalogueToHTML(this.m_Configuration.getSprache());
		}
		else
		{
			documentationWriter.writeElements();
			documentationWriter.writePackages();
			documentationWriter.writeFeatureList();
			documentationWriter.transformToHTML(this.m_Configuration.getSprache());
			documentationWriter.writeFrameset(this.m_Configuration.getSprache());
		}
	}

	private void buttonExcel_Click(object sender, System.EventArgs e)
	{
		SaveFileDialog saveFileDialog = new SaveFileDialog();
		saveFileDialog.Filter = "Excel-Tabelle (*.xml)|*.xml";
		saveFileDialog.InitialDirectory = this.m_Configuration.getOutputPathFolder();
		// Suggests a file name built from the schema's name, for example schema "XPlanGML" gives
		// "XPlanGML.xml".
		saveFileDialog.FileName = this.m_ApplicationSchema.Name + ".xml";
		if (saveFileDialog.ShowDialog() == DialogResult.OK)
			new DocumentationWriterExcel(this.m_Repository, this.m_ApplicationSchema, this.m_EAModell, this.m_Configuration, this.listBoxAusgaben).writeExcel(saveFileDialog.FileName);
	}

	private void buttonTest_Click(object sender, System.EventArgs e)
	{
		this.m_Configuration.generateDocumentationOutputFolders();
		ApplikationsschemaTest applikationsschemaTest = new ApplikationsschemaTest(this.m_Repository, this.m_ApplicationSchema, this.m_EAModell,
			this.listBoxAusgaben, this.m_Configuration);
		// The dialog receives the test object itself plus the profile from textBoxProfil; the test
		// runs only when the dialog is confirmed with OK.
		TestModuleConfiguration dialog = new TestModuleConfiguration(applikationsschemaTest);
		dialog.setProfile(this.textBoxProfil.Text);
		if (dialog.ShowDialog() == DialogResult.OK)
			applikationsschemaTest.testApplikationsschema();
	}

	private void buttonModellvergleich_Click(object sender, System.EventArgs e)
	{
		OpenFileDialog openFileDialog = new OpenFileDialog();
		openFileDialog.Title = "Vergleichsmodell";
		openFileDialog.Filter = "Modelle (*.eap)|*.eap";
		// Cancelling either dialog ends the job before the comparison module is created.
		if (openFileDialog.ShowDialog() != DialogResult.OK)
			return;
		SaveFileDialog saveFileDialog = new SaveFileDialog();
		saveFileDialog.Title = "Ergebnisdatei";
		saveFileDialog.InitialDirectory = this.m_Configuration.getOutputPathFolder();
		saveFileDialog.FileName = "Modellvergleich.txt";
		if (saveFileDialog.ShowDialog() != DialogResult.OK)
			return;
		// The comparison schema name comes from textBoxVergleichsschema, which selecting a schema
		// prefills with that schema's name.
		UMLModelCompareModule compareModule = new UMLModelCompareModule(this.m_Repository, this.m_ApplicationSchema, this.m_ModelPath, this.listBoxAusgaben);
		compareModule.setCompModelPath(openFileDialog.FileName);
		compareModule.setCompModelApplicationSchemaName(this.textBoxVergleichsschema.Text);
		compareModule.setResultsPath(saveFileDialog.FileName);
		compareModule.setCheckUpwardCompatibility(this.checkBoxAufwaertskompatibilitaet.Checked);
		compareModule.compareModels();
	}

	/// <summary>
	/// The dialog edits the working copy; the maps are built anew afterwards, so later jobs see the changed tags.
	/// </summary>
	private void buttonTaggedValues_Click(object sender, System.EventArgs e)
	{
		new CPPExample.TaggedValues(this.m_ApplicationSchema, this.m_ModelPath, this.m_ModelCopyPath, this.listBoxAusgaben).ShowDialog();
		// Same order as in openModel and the selection handler: first the repository maps, then
		// the map of the chosen schema.
		this.m_EAModell.generateMaps(this.m_Repository, MODUS.XML_SCHEMA, this.listBoxAusgaben);
		this.m_EAModell.generateElementMapApplicationSchema(this.m_ApplicationSchema);
	}

	private void Hauptfenster_FormClosed(object sender, FormClosedEventArgs e)
	{
		this.closeModel();
	}

	private void closeModel()
	{
		// Nothing is released while no repository has been created.
		if (this.m_Repository != null)
		{
			this.m_Repository.CloseFile();
			this.m_Repository.Exit();
		}
	}
}
