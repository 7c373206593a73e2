/*
 * A Windows Forms dialog that runs bulk tagged-value edits over an EA package tree: set, delete or
 * rename a tag, or write numbered "sequenceNumber" tags. The mode radio buttons store the chosen
 * action in aktion and show or hide the input fields. The target radio buttons store target. The
 * execute button checks the inputs and then calls one of four worker methods according to aktion.
 * Each worker walks the base package and every package that EAModell.getPackagesRecursive adds to
 * the list, then their elements, and writes a count to the output box. Closing with "overwrite
 * model" checked saves the model file as a "_original" backup and then copies the copy path over
 * the model path.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;


using System.IO;



namespace CPPExample
{
	// TaggedValues.
	public class TaggedValues : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBoxModus;
		private System.Windows.Forms.RadioButton radioButtonSequenceNumbers;
		private System.Windows.Forms.RadioButton radioButtonDeleteTaggedValue;
		private System.Windows.Forms.RadioButton radioButtonSetTaggedValue;
		private System.Windows.Forms.TextBox textBoxSequenceNumbersStart;
		private System.Windows.Forms.GroupBox groupBoxAusfuehren;
		/// <summary>
		/// Holds the tag value in set mode and the new tag name in rename mode; the mode handlers
		/// relabel it to match.
		/// </summary>
		private System.Windows.Forms.TextBox textBoxTaggedValueWert;
		private System.Windows.Forms.Label labelTaggedValueName;
		/// <summary>
		/// Holds the tag name for set and delete, and the old name for rename; each of these modes
		/// rejects an empty entry.
		/// </summary>
		private System.Windows.Forms.TextBox textBoxTaggetValueName;
		private System.Windows.Forms.RadioButton radioButtonAttribute;
		private System.Windows.Forms.RadioButton radioButtonElemente;
		private System.Windows.Forms.RadioButton radioButtonPakete;
		private System.Windows.Forms.Button buttonAusfuehren;
		private System.Windows.Forms.Label labelTaggedValueWert;
		private System.Windows.Forms.Button buttonBeenden;
		/// <summary>
		/// Read only in buttonBeenden_Click, where it decides whether the model file is replaced.
		/// </summary>
		private System.Windows.Forms.CheckBox checkBoxModellueberschreiben;
		/// <summary>
		/// Receives either a validation message or the count message written by each worker method.
		/// </summary>
		private System.Windows.Forms.TextBox textBoxAusgabe;
		private System.Windows.Forms.RadioButton radioButtonAssoziationen;
		private System.Windows.Forms.Label label3;
		/// <summary>
		/// Read-only box that the constructor fills with the base package name.
		/// </summary>
		private System.Windows.Forms.TextBox textBoxApplicationSchema;

		/// <summary>
		/// Chosen by the mode radio buttons; buttonAusfuehren_Click switches on it to pick the
		/// worker method.
		/// </summary>
		protected enum AKTION
		{
			TAGGED_VALUE_SETZEN = 0,
			TAGGED_VALUE_LOESCHEN = 1,
			TAGGED_VALUES_UMBENENNEN = 2,
			SEQUENCE_NUMBER = 3
		}

		/// <summary>
		/// Read by the set, rename and delete workers, whose goto chain gives ALLES the meaning
		/// "packages, then elements, attributes and association ends". ELEMENTE, ATTRIBUTE and
		/// ASSOZIATIONEN each reach only their own kind. setSequenceNumbers ignores this value.
		/// </summary>
		protected enum TARGET
		{
			ALLES = 0,
			PAKETE = 1,
			ELEMENTE = 2,
			ATTRIBUTE = 3,
			ASSOZIATIONEN = 4
		}

		protected TaggedValues.AKTION aktion;
		protected TaggedValues.TARGET target;
		/// <summary>
		/// Root of every traversal; it is added to the package list first, ahead of the recursively
		/// collected packages.
		/// </summary>
		protected EA.Package m_BasePackage;
		/// <summary>
		/// The model file path; used together with m_modelCopyPath only when the dialog is closed
		/// with overwrite checked.
		/// </summary>
		protected string m_modelPath;
		protected string m_modelCopyPath;
		/// <summary>
		/// Log list owned by the caller; only setSequenceNumbers writes progress lines to it.
		/// </summary>
		protected ListBox m_ListBoxAusgaben;
		/// <summary>
		/// Running count for the message shown after a run. buttonAusfuehren_Click resets it before
		/// each run, and setSequenceNumbers only adds to it.
		/// </summary>
		protected int m_taggedValueAnz;
		private Label labelStereotype;
		/// <summary>
		/// Its text is the stereotype filter. "Alle Stereotypes" matches every object, and "Kein
		/// Stereotype" is replaced by an empty string before the comparison.
		/// </summary>
		private ComboBox comboBoxStereotype;
		private RadioButton radioButtonUmbenennen;
		private RadioButton radioButtonAll;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// InitializeComponent must run first, because every control field is null until it creates
		/// them. pBasePackage must not be null, since its Name is read at once.
		/// </summary>
		public TaggedValues(EA.Package pBasePackage, string modelPath, string modelCopyPath, ListBox listBoxAusgaben)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            aktion = AKTION.TAGGED_VALUE_SETZEN;
			// Checking the button raises its CheckedChanged handler, which sets aktion again and
			// sets the field visibility for set mode.
			this.radioButtonSetTaggedValue.Checked = true;
            target = TARGET.PAKETE;
			this.radioButtonPakete.Checked = true;
			// The start-number box stays hidden until sequence mode shows it.
			this.textBoxSequenceNumbersStart.Visible = false;

			m_BasePackage = pBasePackage;
			textBoxApplicationSchema.Text = pBasePackage.Name;
			checkBoxModellueberschreiben.Checked = false;
			m_taggedValueAnz = 0;
			m_modelPath = modelPath;
			m_modelCopyPath = modelCopyPath;
			// Index 0 is "Alle Stereotypes", so by default the filter matches every object.
			this.comboBoxStereotype.SelectedIndex = 0;
			m_ListBoxAusgaben = listBoxAusgaben;
		}

		// Clean up any resources being used.
		protected override void Dispose( bool disposing )
		{
			// Designer components are disposed only on an explicit Dispose, not during
			// finalization.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.groupBoxModus = new System.Windows.Forms.GroupBox();
            this.radioButtonUmbenennen = new System.Windows.Forms.RadioButton();
            this.label3 = new System.Windows.Forms.Label();
            this.textBoxApplicationSchema = new System.Windows.Forms.TextBox();
            this.textBoxSequenceNumbersStart = new System.Windows.Forms.TextBox();
            this.radioButtonSequenceNumbers = new System.Windows.Forms.RadioButton();
            this.radioButtonDeleteTaggedValue = new System.Windows.Forms.RadioButton();
            this.radioButtonSetTaggedValue = new System.Windows.Forms.RadioButton();
            this.groupBoxAusfuehren = new System.Windows.Forms.GroupBox();
            this.radioButtonAll = new System.Windows.Forms.RadioButton();
            this.labelStereotype = new System.Windows.Forms.Label();
            this.comboBoxStereotype = new System.Windows.Forms.ComboBox();
            this.radioButtonAssoziationen = new System.Windows.Forms.RadioButton();
            this.textBoxAusgabe = new System.Windows.Forms.TextBox();
            this.buttonAusfuehren = new System.Windows.Forms.Button();
            this.labelTaggedValueWert = new System.Windows.Forms.Label();
            this.textBoxTaggedValueWert = new System.Windows.Forms.TextBox();
            this.labelTaggedValueName = new System.Windows.Forms.Label();
            this.textBoxTaggetValueName = new System.Windows.Forms.TextBox();
            this.radioButtonAttribute = new System.Windows.Forms.RadioButton();
            this.radioButtonElemente = new System.Windows.Forms.RadioButton();
            this.radioButtonPakete = new System.Windows.Forms.RadioButton();
            this.buttonBeenden = new System.Windows.Forms.Button();
            this.checkBoxModellueberschreiben = new System.Windows.Forms.CheckBox();
            this.groupBoxModus.SuspendLayout();
            this.groupBoxAusfuehren.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxModus
            // 
            this.groupBoxModus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxModus.Controls.Add(this.radioButtonUmbenennen);
            this.groupBoxModus.Controls.Add(this.label3);
            this.groupBoxModus.Controls.Add(this.textBoxApplicationSchema);
            this.groupBoxModus.Controls.Add(this.textBoxSequenceNumbersStart);
            this.groupBoxModus.Controls.Add(this.radioButtonSequenceNumbers);
            this.groupBoxModus.Controls.Add(this.radioButtonDeleteTaggedValue);
            this.groupBoxModus.Controls.Add(this.radioButtonSetTaggedValue);
            this.groupBoxModus.Location = new System.Drawing.Point(16, 15);
            this.groupBoxModus.Margin = new System.Windows.Forms.Padding(4);
            this.groupBoxModus.Name = "groupBoxModus";
            this.groupBoxModus.Padding = new System.Windows.Forms.Padding(4);
            this.groupBoxModus.Size = new System.Drawing.Size(520, 251);
            this.groupBoxModus.TabIndex = 0;
            this.groupBoxModus.TabStop = false;
            this.groupBoxModus.Text = "Tagged Values";
            // 
            // radioButtonUmbenennen
            // 
            this.radioButtonUmbenennen.AutoSize = true;
            this.radioButtonUmbenennen.Location = new System.Drawing.Point(8, 166);
            this.radioButtonUmbenennen.Margin = new System.Windows.Forms.Padding(4);
            this.radioButtonUmbenennen.Name = "radioButtonUmbenennen";
            this.radioButtonUmbenennen.Size = new System.Drawing.Size(114, 21);
            this.radioButtonUmbenennen.TabIndex = 6;
            this.radioButtonUmbenennen.TabStop = true;
            this.radioButtonUmbenennen.Text = "Umbenennen";
            this.radioButtonUmbenennen.UseVisualStyleBackColor = true;
            this.radioButtonUmbenennen.CheckedChanged += new System.EventHandler(this.radioButtonUmbenennen_CheckedChanged);
            //
            // label3
            //
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(9, 58);
            this.label3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(106, 17);
            this.label3.TabIndex = 5;
            this.label3.Text = "Oberstes Paket";
            this.textBoxApplicationSchema.Location = new System.Drawing.Point(8, 25);
            this.textBoxApplicationSchema.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxApplicationSchema.Name = "textBoxApplicationSchema";
            this.textBoxApplicationSchema.ReadOnly = true;
            this.textBoxApplicationSchema.Size = new System.Drawing.Size(460, 22);
            this.textBoxApplicationSchema.TabIndex = 4;
            // 
            // textBoxSequenceNumbersStart
            // 
            this.textBoxSequenceNumbersStart.Location = new System.Drawing.Point(192, 199);
            this.textBoxSequenceNumbersStart.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxSequenceNumbersStart.Name = "textBoxSequenceNumbersStart";
            this.textBoxSequenceNumbersStart.Size = new System.Drawing.Size(112, 22);
            this.textBoxSequenceNumbersStart.TabIndex = 3;
            // 
            // radioButtonSequenceNumbers
            // 
            this.radioButtonSequenceNumbers.AutoSize = true;
            this.radioButtonSequenceNumbers.Location = new System.Drawing.Point(8, 201);
            this.radioButtonSequenceNumbers.Margin = new System.Windows.Forms.Padding(4);
            this.radioButtonSequenceNumbers.Name = "radioButtonSequenceNumbers";
            this.radioButtonSequenceNumbers.Size = new System.Drawing.Size(154, 21);
            this.radioButtonSequenceNumbers.TabIndex = 2;
            this.radioButtonSequenceNumbers.TabStop = true;
            this.radioButtonSequenceNumbers.Text = "Sequence Numbers";
            this.radioButtonSequenceNumbers.UseVisualStyleBackColor = true;
            this.radioButtonSequenceNumbers.CheckedChanged += new System.EventHandler(this.radioButtonSequenceNumbers_CheckedChanged);
            // 
            // radioButtonDeleteTaggedValue
            // 
            this.radioButtonDeleteTaggedValue.AutoSize = true;
            this.radioButtonDeleteTaggedValue.Location = new System.Drawing.Point(8, 132);
            this.radioButtonDeleteTaggedValue.Margin = new System.Windows.Forms.Padding(4);
            this.radioButtonDeleteTaggedValue.Name = "radioButtonDeleteTaggedValue";
            this.radioButtonDeleteTaggedValue.Size = new System.Drawing.Size(83, 21);
            this.radioButtonDeleteTaggedValue.TabIndex = 1;
            this.radioButtonDeleteTaggedValue.TabStop = true;
            this.radioButtonDeleteTaggedValue.Text = "Löschen";
            this.radioButtonDeleteTaggedValue.UseVisualStyleBackColor = true;
            this.radioButtonDeleteTaggedValue.CheckedChanged += new System.EventHandler(this.radioButtonDeleteTaggedValue_CheckedChanged);
            // 
            // radioButtonSetTaggedValue
            // 
            this.radioButtonSetTaggedValue.AutoSize = true;
            this.radioButtonSetTaggedValue.Location = new System.Drawing.Point(8, 97);
            this.radioButtonSetTaggedValue.Margin = new System.Windows.Forms.Padding(4);
            this.radioButtonSetTaggedValue.Name = "radioButtonSetTaggedValue";
            this.radioButtonSetTaggedValue.Size = new System.Drawing.Size(73, 21);
            this.radioButtonSetTaggedValue.TabIndex = 0;
            this.radioButtonSetTaggedValue.TabStop = true;
            this.radioButtonSetTaggedValue.Text = "Setzen";
            this.radioButtonSetTaggedValue.UseVisualStyleBackColor = true;
            this.radioButtonSetTaggedValue.CheckedChanged += new System.EventHandler(this.radioButtonSetTaggedValue_CheckedChanged);
            // 
            // groupBoxAusfuehren
            // 
            this.groupBoxAusfuehren.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxAusfuehren.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.groupBoxAusfuehren.Controls.Add(this.radioButtonAll);
            this.groupBoxAusfuehren.Controls.Add(this.labelStereotype);
            this.groupBoxAusfuehren.Controls.Add(this.comboBoxStereotype);
            this.groupBoxAusfuehren.Controls.Add(this.radioButtonAssoziationen);
            this.groupBoxAusfuehren.Controls.Add(this.textBoxAusgabe);
            this.groupBoxAusfuehren.Controls.Add(this.buttonAusfuehren);
            this.groupBoxAusfuehren.Controls.Add(this.labelTaggedValueWert);
            this.groupBoxAusfuehren.Controls.Add(this.textBoxTaggedValueWert);
            this.groupBoxAusfuehren.Controls.Add(this.labelTaggedValueName);
            this.groupBoxAusfuehren.Controls.Add(this.textBoxTaggetValueName);
            this.groupBoxAusfuehren.Controls.Add(this.radioButtonAttribute);
            this.groupBoxAusfuehren.Controls.Add(this.radioButtonElemente);
            this.groupBoxAusfuehren.Controls.Add(this.radioButtonPakete);
            this.groupBoxAusfuehren.Location = new System.Drawing.Point(16, 273);
            this.groupBoxAusfuehren.Margin = new System.Windows.Forms.Padding(4);
            this.groupBoxAusfuehren.Name = "groupBoxAusfuehren";
            this.groupBoxAusfuehren.Padding = new System.Windows.Forms.Padding(4);
            this.groupBoxAusfuehren.Size = new System.Drawing.Size(520, 266);
            this.groupBoxAusfuehren.TabIndex = 1;
            this.groupBoxAusfuehren.TabStop = false;
            // 
            // radioButtonAll
            // 
            this.radioButtonAll.AutoSize = true;
            this.radioButtonAll.Location = new System.Drawing.Point(7, 23);
            this.radioButtonAll.Margin = new System.Windows.Forms.Padding(4);
            this.radioButtonAll.Name = "radioButtonAll";
            this.radioButtonAll.Size = new System.Drawing.Size(59, 21);
            this.radioButtonAll.TabIndex = 12;
            this.radioButtonAll.TabStop = true;
            this.radioButtonAll.Text = "Alles";
            this.radioButtonAll.UseVisualStyleBackColor = true;
            this.radioButtonAll.CheckedChanged += new System.EventHandler(this.radioButtonAll_CheckedChanged);
            // 
            // labelStereotype
            // 
            this.labelStereotype.AutoSize = true;
            this.labelStereotype.Location = new System.Drawing.Point(321, 53);
            this.labelStereotype.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelStereotype.Name = "labelStereotype";
            this.labelStereotype.Size = new System.Drawing.Size(77, 17);
            this.labelStereotype.TabIndex = 11;
            this.labelStereotype.Text = "Stereotype";
            // 
            // comboBoxStereotype
            // 
            this.comboBoxStereotype.FormattingEnabled = true;
            this.comboBoxStereotype.Items.AddRange(new object[] {
            "Alle Stereotypes",
            "ApplicationSchema",
            "Leaf",
            "FeatureType",
            "DataType",
            "Enumeration",
            "CodeList",
            "Union",
            "Type",
            "ADEElement",
            "Kein Stereotype"});
            this.comboBoxStereotype.Location = new System.Drawing.Point(325, 23);
            this.comboBoxStereotype.Margin = new System.Windows.Forms.Padding(4);
            this.comboBoxStereotype.Name = "comboBoxStereotype";
            this.comboBoxStereotype.Size = new System.Drawing.Size(176, 24);
            this.comboBoxStereotype.TabIndex = 10;
            // 
            // radioButtonAssoziationen
            // 
            this.radioButtonAssoziationen.AutoSize = true;
            this.radioButtonAssoziationen.Location = new System.Drawing.Point(129, 66);
            this.radioButtonAssoziationen.Margin = new System.Windows.Forms.Padding(4);
            this.radioButtonAssoziationen.Name = "radioButtonAssoziationen";
            this.radioButtonAssoziationen.Size = new System.Drawing.Size(154, 21);
            this.radioButtonAssoziationen.TabIndex = 9;
            this.radioButtonAssoziationen.TabStop = true;
            this.radioButtonAssoziationen.Text = "Assoziations-Enden";
            this.radioButtonAssoziationen.UseVisualStyleBackColor = true;
            this.radioButtonAssoziationen.CheckedChanged += new System.EventHandler(this.radioButtonAssoziationen_CheckedChanged);
            // 
            // textBoxAusgabe
            // 
            this.textBoxAusgabe.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxAusgabe.ForeColor = System.Drawing.Color.Red;
            this.textBoxAusgabe.Location = new System.Drawing.Point(15, 226);
            this.textBoxAusgabe.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxAusgabe.Name = "textBoxAusgabe";
            this.textBoxAusgabe.ReadOnly = true;
            this.textBoxAusgabe.Size = new System.Drawing.Size(487, 22);
            this.textBoxAusgabe.TabIndex = 8;
            // 
            // buttonAusfuehren
            // 
            this.buttonAusfuehren.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.buttonAusfuehren.Location = new System.Drawing.Point(205, 191);
            this.buttonAusfuehren.Margin = new System.Windows.Forms.Padding(4);
            this.buttonAusfuehren.Name = "buttonAusfuehren";
            this.buttonAusfuehren.Size = new System.Drawing.Size(100, 28);
            this.buttonAusfuehren.TabIndex = 7;
            this.buttonAusfuehren.Text = "Ausführen";
            this.buttonAusfuehren.UseVisualStyleBackColor = true;
            this.buttonAusfuehren.Click += new System.EventHandler(this.buttonAusfuehren_Click);
            // 
            // labelTaggedValueWert
            // 
            this.labelTaggedValueWert.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelTaggedValueWert.AutoSize = true;
            this.labelTaggedValueWert.Location = new System.Drawing.Point(340, 149);
            this.labelTaggedValueWert.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelTaggedValueWert.Name = "labelTaggedValueWert";
            this.labelTaggedValueWert.Size = new System.Drawing.Size(127, 17);
            this.labelTaggedValueWert.TabIndex = 6;
            this.labelTaggedValueWert.Text = "TaggedValue Wert";
            // 
            // textBoxTaggedValueWert
            // 
            this.textBoxTaggedValueWert.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxTaggedValueWert.Location = new System.Drawing.Point(7, 145);
            this.textBoxTaggedValueWert.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxTaggedValueWert.Name = "textBoxTaggedValueWert";
            this.textBoxTaggedValueWert.Size = new System.Drawing.Size(325, 22);
            this.textBoxTaggedValueWert.TabIndex = 5;
            // 
            // labelTaggedValueName
            // 
            this.labelTaggedValueName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelTaggedValueName.AutoSize = true;
            this.labelTaggedValueName.Location = new System.Drawing.Point(341, 98);
            this.labelTaggedValueName.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelTaggedValueName.Name = "labelTaggedValueName";
            this.labelTaggedValueName.Size = new System.Drawing.Size(134, 17);
            this.labelTaggedValueName.TabIndex = 4;
            this.labelTaggedValueName.Text = "TaggedValue Name";
            // 
            // textBoxTaggetValueName
            // 
            this.textBoxTaggetValueName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxTaggetValueName.Location = new System.Drawing.Point(5, 95);
            this.textBoxTaggetValueName.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxTaggetValueName.Name = "textBoxTaggetValueName";
            this.textBoxTaggetValueName.Size = new System.Drawing.Size(327, 22);
            this.textBoxTaggetValueName.TabIndex = 3;
            // 
            // radioButtonAttribute
            // 
            this.radioButtonAttribute.AutoSize = true;
            this.radioButtonAttribute.Location = new System.Drawing.Point(7, 66);
            this.radioButtonAttribute.Margin = new System.Windows.Forms.Padding(4);
            this.radioButtonAttribute.Name = "radioButtonAttribute";
            this.radioButtonAttribute.Size = new System.Drawing.Size(86, 21);
            this.radioButtonAttribute.TabIndex = 2;
            this.radioButtonAttribute.TabStop = true;
            this.radioButtonAttribute.Text = "Attribute ";
            this.radioButtonAttribute.UseVisualStyleBackColor = true;
            this.radioButtonAttribute.CheckedChanged += new System.EventHandler(this.radioButtonAttribute_CheckedChanged);
            // 
            // radioButtonElemente
            // 
            this.radioButtonElemente.AutoSize = true;
            this.radioButtonElemente.Location = new System.Drawing.Point(192, 23);
            this.radioButtonElemente.Margin = new System.Windows.Forms.Padding(4);
            this.radioButtonElemente.Name = "radioButtonElemente";
            this.radioButtonElemente.Size = new System.Drawing.Size(88, 21);
            this.radioButtonElemente.TabIndex = 1;
            this.radioButtonElemente.TabStop = true;
            this.radioButtonElemente.Text = "Elemente";
            this.radioButtonElemente.UseVisualStyleBackColor = true;
            this.radioButtonElemente.CheckedChanged += new System.EventHandler(this.radioButtonElemente_CheckedChanged);
            // 
            // radioButtonPakete
            // 
            this.radioButtonPakete.AutoSize = true;
            this.radioButtonPakete.Location = new System.Drawing.Point(88, 23);
            this.radioButtonPakete.Margin = new System.Windows.Forms.Padding(4);
            this.radioButtonPakete.Name = "radioButtonPakete";
            this.radioButtonPakete.Size = new System.Drawing.Size(73, 21);
            this.radioButtonPakete.TabIndex = 0;
            this.radioButtonPakete.TabStop = true;
            this.radioButtonPakete.Text = "Pakete";
            this.radioButtonPakete.UseVisualStyleBackColor = true;
            this.radioButtonPakete.CheckedChanged += new System.EventHandler(this.radioButtonPakete_CheckedChanged);
            // 
            // buttonBeenden
            // 
            this.buttonBeenden.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonBeenden.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonBeenden.Location = new System.Drawing.Point(395, 560);
            this.buttonBeenden.Margin = new System.Windows.Forms.Padding(4);
            this.buttonBeenden.Name = "buttonBeenden";
            this.buttonBeenden.Size = new System.Drawing.Size(141, 28);
            this.buttonBeenden.TabIndex = 2;
            this.buttonBeenden.Text = "Beenden";
            this.buttonBeenden.UseVisualStyleBackColor = true;
            this.buttonBeenden.Click += new System.EventHandler(this.buttonBeenden_Click);
            // 
            // checkBoxModellueberschreiben
            // 
            this.checkBoxModellueberschreiben.AutoSize = true;
            this.checkBoxModellueberschreiben.Location = new System.Drawing.Point(16, 560);
            this.checkBoxModellueberschreiben.Margin = new System.Windows.Forms.Padding(4);
            this.checkBoxModellueberschreiben.Name = "checkBoxModellueberschreiben";
            this.checkBoxModellueberschreiben.Size = new System.Drawing.Size(166, 21);
            this.checkBoxModellueberschreiben.TabIndex = 3;
            this.checkBoxModellueberschreiben.Text = "Modell überschreiben";
            this.checkBoxModellueberschreiben.UseVisualStyleBackColor = true;
            // 
            // TaggedValues
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(552, 603);
            this.Controls.Add(this.checkBoxModellueberschreiben);
            this.Controls.Add(this.buttonBeenden);
            this.Controls.Add(this.groupBoxAusfuehren);
            this.Controls.Add(this.groupBoxModus);
            this.Margin = new System.Windows.Forms.Padding( 4 );
            this.Name = "TaggedValues";
            this.Text = "TaggedValues";
            this.groupBoxModus.ResumeLayout(false);
            this.groupBoxModus.PerformLayout();
            this.groupBoxAusfuehren.ResumeLayout(false);
            this.groupBoxAusfuehren.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Runs on both checking and unchecking, since Checked is not tested, so aktion ends up
		/// with whatever the last handler in the group wrote.
		/// </summary>
		private void radioButtonSetTaggedValue_CheckedChanged(object sender, System.EventArgs e)
		{
			aktion = AKTION.TAGGED_VALUE_SETZEN;
			this.textBoxSequenceNumbersStart.Visible = false;

			this.textBoxTaggedValueWert.Visible = true;
			this.textBoxTaggetValueName.Visible = true;
			this.labelTaggedValueName.Visible = true;
			this.labelTaggedValueWert.Visible = true;
			// The same value box serves as the new-name box in rename mode, so the label text is
			// reset here.
			this.labelTaggedValueWert.Text = "Tagged Value Wert";

			this.radioButtonAll.Enabled = true;
			this.radioButtonPakete.Enabled = true;
			this.radioButtonElemente.Enabled = true;
			this.radioButtonAttribute.Enabled = true;
			this.radioButtonAssoziationen.Enabled = true;
			this.comboBoxStereotype.Enabled = true;
			this.labelStereotype.Enabled = true;
		}

		private void radioButtonDeleteTaggedValue_CheckedChanged(object sender, System.EventArgs e)
		{
			aktion = AKTION.TAGGED_VALUE_LOESCHEN;
			this.textBoxSequenceNumbersStart.Visible = false;

			// Delete needs only the tag name, so the value box and its label are hidden.
			this.textBoxTaggedValueWert.Visible = false;
			this.textBoxTaggetValueName.Visible = true;
			this.labelTaggedValueName.Visible = true;
			this.labelTaggedValueWert.Visible = false;

			this.radioButtonAll.Enabled = true;
			this.radioButtonPakete.Enabled = true;
			this.radioButtonElemente.Enabled = true;
			this.radioButtonAttribute.Enabled = true;
			this.radioButtonAssoziationen.Enabled = true;
			this.comboBoxStereotype.Enabled = true;
			this.labelStereotype.Enabled = true;
		}

		/// <summary>
		/// Sequence mode hides the name and value fields and disables the target and stereotype
		/// controls, because setSequenceNumbers reads none of them.
		/// </summary>
		private void radioButtonSequenceNumbers_CheckedChanged(object sender, System.EventArgs e)
		{
			aktion = AKTION.SEQUENCE_NUMBER;
			this.textBoxSequenceNumbersStart.Visible = true;
			this.textBoxTaggedValueWert.Visible = false;
			this.textBoxTaggetValueName.Visible = false;
			this.labelTaggedValueName.Visible = false;
			this.labelTaggedValueWert.Visible = false;
			
			this.radioButtonAll.Enabled = false;
			this.radioButtonAttribute.Enabled = false;
			this.radioButtonAssoziationen.Enabled = false;
			this.radioButtonPakete.Enabled = false;
			this.radioButtonElemente.Enabled = false;
			this.comboBoxStereotype.Enabled = false;
			this.labelStereotype.Enabled = false;
		}

		private void radioButtonUmbenennen_CheckedChanged(object sender, EventArgs e)
		{
			aktion = AKTION.TAGGED_VALUES_UMBENENNEN;
			this.textBoxSequenceNumbersStart.Visible = false;

			this.textBoxTaggedValueWert.Visible = true;
			this.textBoxTaggetValueName.Visible = true;
			this.labelTaggedValueName.Visible = true;
			this.labelTaggedValueWert.Visible = true;
			// In this mode the value box is passed to renameTaggedValues as the new name.
			this.labelTaggedValueWert.Text = "Tagged Value Name neu";

			this.radioButtonAll.Enabled = true;
			this.radioButtonPakete.Enabled = true;
			this.radioButtonElemente.Enabled = true;
			this.radioButtonAttribute.Enabled = true;
			this.radioButtonAssoziationen.Enabled = true;
			this.comboBoxStereotype.Enabled = true;
			this.labelStereotype.Enabled = true;
		}

		/// <summary>
		/// Like the mode handlers, the target handlers do not test Checked and simply overwrite
		/// target.
		/// </summary>
		private void radioButtonPakete_CheckedChanged(object sender, System.EventArgs e)
		{
			target = TARGET.PAKETE;
		}

		private void radioButtonElemente_CheckedChanged(object sender, System.EventArgs e)
		{
			target = TARGET.ELEMENTE;
		}

		private void radioButtonAttribute_CheckedChanged(object sender, System.EventArgs e)
		{
			target = TARGET.ATTRIBUTE;
		}

		private void radioButtonAssoziationen_CheckedChanged(object sender, System.EventArgs e)
		{
			target = TARGET.ASSOZIATIONEN;
		}

		private void radioButtonAll_CheckedChanged(object sender, System.EventArgs e)
		{
			target = TARGET.ALLES;
		}

		/// <summary>
		/// Validates the inputs for the current aktion and calls exactly one worker. On a
		/// validation failure only the red output box is written and the model is untouched.
		/// </summary>
		private void buttonAusfuehren_Click(object sender, System.EventArgs e)
		{
			textBoxAusgabe.Text = null;
			// Reset here so that setSequenceNumbers, which never clears the counter itself, starts
			// from zero.
			m_taggedValueAnz = 0;

			textBoxAusgabe.Text = null;

			switch (aktion)
			{
				// TaggedValue setzen.
				case AKTION.TAGGED_VALUE_SETZEN:
				{
					// Only the name must be non-empty; an empty value box is still passed on and
					// set as the tag value.
					if(textBoxTaggetValueName.Text != null && textBoxTaggetValueName.Text.CompareTo("") != 0)
						setTaggedValues(textBoxTaggetValueName.Text, textBoxTaggedValueWert.Text);
					else
						textBoxAusgabe.Text = "Kein TaggedValue Name spezifiziert";

					break;
				}

				// TaggedValue löschen.
				case AKTION.TAGGED_VALUE_LOESCHEN:
				{
					if(textBoxTaggetValueName.Text != null && textBoxTaggetValueName.Text.CompareTo("") != 0)
						deleteTaggedValues(textBoxTaggetValueName.Text);
					else
						textBoxAusgabe.Text = "Kein TaggedValue Name spezifiziert";

					break;
				}

				// Sequence Numbers setzen.
				case AKTION.SEQUENCE_NUMBER:
				{
					int sequenceNumberStart;

					// An empty start field means numbering starts at 0. Text that is not an
					// integer is reported and nothing is numbered.
					if(textBoxSequenceNumbersStart.Text != null && textBoxSequenceNumbersStart.Text.CompareTo("") != 0)
					{
						// TryParse with the default integer style accepts a leading sign and
						// surrounding spaces, so " -3 " gives -3. Text such as "1.5" fails.
						if(!Int32.TryParse(textBoxSequenceNumbersStart.Text, out sequenceNumberStart))
						{
							textBoxAusgabe.Text = "Der Start der Sequence Numbers ist keine ganze Zahl";
							// Leaves the switch case before setSequenceNumbers is called, so
							// nothing is numbered.
							break;
						}
					}
					else
						sequenceNumberStart = 0;

					setSequenceNumbers(sequenceNumberStart);

					break;
				}

				case AKTION.TAGGED_VALUES_UMBENENNEN:
				{
					// Rename needs both names; if either is empty, nothing is renamed.
					if(textBoxTaggetValueName.Text != null && textBoxTaggetValueName.Text.CompareTo("") != 0 && textBoxTaggedValueWert.Text != null && textBoxTaggedValueWert.Text.CompareTo("") != 0)
						renameTaggedValues(textBoxTaggetValueName.Text, textBoxTaggedValueWert.Text);
					else
						textBoxAusgabe.Text = "Alter und/oder neuer TaggedValue Name wurde nicht spezifiziert";

					break;
				}
			}
		}

		/// <summary>
		/// The button's DialogResult is OK, so the dialog closes after this handler runs.
		/// </summary>
		private void buttonBeenden_Click(object sender, System.EventArgs e)
		{
			if(checkBoxModellueberschreiben.Checked)
			{
				string modelCopyPath;

				// For "model.eap", LastIndexOf finds the extension and Insert gives
				// "model_original.eap". If ".eap" is absent, the index is -1 and Insert throws
				// ArgumentOutOfRangeException.
				int filename_length = m_modelPath.LastIndexOf(".eap");
				modelCopyPath = m_modelPath.Insert(filename_length, "_original");

				// The backup is written before the model is overwritten. Both copies pass
				// overwrite true, so an earlier backup is replaced.
				File.Copy(m_modelPath, modelCopyPath, true);
				File.Copy(m_modelCopyPath, m_modelPath, true);
			}
		}

		/// <summary>
		/// Calls EAModell.setTaggedValue once for every object that matches the target and the
		/// stereotype filter, and counts each call. Example, ALLES with all stereotypes: a package,
		/// plus one element with 3 attributes and 2 connectors, counts 1 + 1 + 3 + 2×2 = 9.
		/// </summary>
		private void setTaggedValues(string taggedValueName, string taggedValueWert)
		{
			m_taggedValueAnz = 0;

			string stereotype = comboBoxStereotype.Text;

			// The combo entry for "no stereotype" becomes an empty string, so it matches objects
			// whose Stereotype compares equal to it.
			if(stereotype.CompareTo("Kein Stereotype") == 0)
				stereotype = "";

			ArrayList packages = new ArrayList();
			packages.Add(m_BasePackage);
			EAModell.getPackagesRecursive(m_BasePackage, packages);
			foreach(EA.Package package in packages)
			{
				switch (target)
				{
					case TARGET.ALLES:
					case TARGET.PAKETE:
					{
						// A package's stereotype is read from its Element, which may be null. Such
						// a package matches only under "Alle Stereotypes".
						if(stereotype.CompareTo("Alle Stereotypes") == 0 || (package.Element != null && (package.Element.Stereotype.CompareTo(stereotype) == 0 || package.Element.Stereotype.CompareTo(lowerVersion(stereotype)) == 0)))
						{
							EAModell.setTaggedValue(package, taggedValueName, taggedValueWert);
							m_taggedValueAnz++;
						}
						if (target == TARGET.PAKETE) 
							continue;
						break;
					}
				}

				// The do-while would run its body once even for an empty collection, so this guard
				// prevents GetAt(0) on an empty list.
				if (0 < package.Elements.Count)
				{
					int i = 0;
					do
					{
						// GetAt takes a short index, so the index is cast on each access.
						EA.Element element = package.Elements.GetAt((short) i) as EA.Element;

						switch (target)
						{
							case TARGET.ALLES:
							case TARGET.ELEMENTE:
							{
								if(stereotype.CompareTo("Alle Stereotypes") == 0 || element.Stereotype.CompareTo(stereotype) == 0 || element.Stereotype.CompareTo(lowerVersion(stereotype)) == 0)
								{
									EAModell.setTaggedValue(element, taggedValueName, taggedValueWert);
									m_taggedValueAnz++;
								}
								if (target == TARGET.ELEMENTE) 
									break;
								// ALLES keeps going into the attribute and association cases;
								// ELEMENTE stops after the element itself.
								goto case TARGET.ATTRIBUTE;
							}
							case TARGET.ATTRIBUTE:
							{
								// Attributes are filtered by their owning element's stereotype,
								// not by a stereotype of their own.
								if(stereotype.CompareTo("Alle Stereotypes") == 0 || element.Stereotype.CompareTo(stereotype) == 0 || element.Stereotype.CompareTo(lowerVersion(stereotype)) == 0)
								{
									for (int j = 0; j < element.Attributes.Count; j++)
									{
										EAModell.setTaggedValue(element.Attributes.GetAt((short) j) as EA.Attribute, taggedValueName, taggedValueWert);
										m_taggedValueAnz++;
									}
								}
								if (target == TARGET.ATTRIBUTE)
									break;
								goto case TARGET.ASSOZIATIONEN;
							}
							case TARGET.ASSOZIATIONEN:
							{
								if(stereotype.CompareTo("Alle Stereotypes") == 0 || element.Stereotype.CompareTo(stereotype) == 0 || element.Stereotype.CompareTo(lowerVersion(stereotype)) == 0)
								{
									// Each connector adds 2 to the count, one per end. A connector
									// listed under two elements in the tree is visited once for
									// each element.
									for (int j = 0; j < element.Connectors.Count; j++)
									{
										EA.Connector connector = element.Connectors.GetAt((short) j) as EA.Connector;
										EAModell.setTaggedValue(connector.ClientEnd, taggedValueName, taggedValueWert);
										m_taggedValueAnz++;
										EAModell.setTaggedValue(connector.SupplierEnd, taggedValueName, taggedValueWert);
										m_taggedValueAnz++;
									}
								}
								break;
							}
						}

						i++;
					}
					while (i < package.Elements.Count);
				}
			}

			textBoxAusgabe.Text = "Es wurden " + Convert.ToString(m_taggedValueAnz) + " TaggedValues gesetzt";
		}

		/// <summary>
		/// Uses the same traversal and filter as setTaggedValues, but adds the number that
		/// EAModell.renameTaggedValue returns for each object instead of counting calls.
		/// </summary>
		private void renameTaggedValues(string taggedValueNameOld, string taggedValueNameNew)
		{
			m_taggedValueAnz = 0;

			string stereotype = comboBoxStereotype.Text;

			if(stereotype.CompareTo("Kein Stereotype") == 0)
				stereotype = "";

			ArrayList packages = new ArrayList();
			packages.Add(m_BasePackage);
			EAModell.getPackagesRecursive(m_BasePackage, packages);
			foreach(EA.Package package in packages)
			{
				switch (target)
				{
					case TARGET.ALLES:
					case TARGET.PAKETE:
					{
						if(stereotype.CompareTo("Alle Stereotypes") == 0 || (package.Element != null && (package.Element.Stereotype.CompareTo(stereotype) == 0 || package.Element.Stereotype.CompareTo(lowerVersion(stereotype)) == 0)))
						{
							int cnt = EAModell.renameTaggedValue(package, taggedValueNameOld, taggedValueNameNew);
							m_taggedValueAnz = m_taggedValueAnz + cnt;
						}
						if (target == TARGET.PAKETE) 
							continue;
						break;
					}
				}

				if (0 < package.Elements.Count)
				{
					int i = 0;
					do
					{
						EA.Element element = package.Elements.GetAt((short) i) as EA.Element;

						switch (target)
						{
							case TARGET.ALLES:
							case TARGET.ELEMENTE:
							{
								if(stereotype.CompareTo("Alle Stereotypes") == 0 || element.Stereotype.CompareTo(stereotype) == 0 || element.Stereotype.CompareTo(lowerVersion(stereotype)) == 0)
								{
									int cnt = EAModell.renameTaggedValue(element, taggedValueNameOld, taggedValueNameNew);
									m_taggedValueAnz = m_taggedValueAnz + cnt;
								}
								if (target == TARGET.ELEMENTE) 
									break;
								goto case TARGET.ATTRIBUTE;
							}
							case TARGET.ATTRIBUTE:
							{
								if(stereotype.CompareTo("Alle Stereotypes") == 0 || element.Stereotype.CompareTo(stereotype) == 0 || element.Stereotype.CompareTo(lowerVersion(stereotype)) == 0)
								{
									for (int j = 0; j < element.Attributes.Count; j++)
									{
										int cnt = EAModell.renameTaggedValue(element.Attributes.GetAt((short) j) as EA.Attribute, taggedValueNameOld, taggedValueNameNew);
										m_taggedValueAnz = m_taggedValueAnz + cnt;
									}
								}
								if (target == TARGET.ATTRIBUTE)
									break;
								goto case TARGET.ASSOZIATIONEN;
							}
							case TARGET.ASSOZIATIONEN:
							{
								if(stereotype.CompareTo("Alle Stereotypes") == 0 || element.Stereotype.CompareTo(stereotype) == 0 || element.Stereotype.CompareTo(lowerVersion(stereotype)) == 0)
								{
									for (int j = 0; j < element.Connectors.Count; j++)
									{
										EA.Connector connector = element.Connectors.GetAt((short) j) as EA.Connector;
										int cnt = EAModell.renameTaggedValue(connector.ClientEnd, taggedValueNameOld, taggedValueNameNew);
										m_taggedValueAnz = m_taggedValueAnz + cnt;
										cnt = EAModell.renameTaggedValue(connector.SupplierEnd, taggedValueNameOld, taggedValueNameNew);
										m_taggedValueAnz = m_taggedValueAnz + cnt;
									}
								}
								break;
							}
						}

						i++;
					}
					while (i < package.Elements.Count);
				}
			}

			textBoxAusgabe.Text = "Es wurden " + Convert.ToString(m_taggedValueAnz) + " TaggedValues gesetzt";
		}

		/// <summary>
		/// Maps a stereotype spelling to its lower-camel form so that the filter matches either
		/// form. For example, "FeatureType" and "TopLevelFeatureType" both give "featureType". Any
		/// other input, such as "ADEElement", comes back unchanged and is then matched only
		/// exactly.
		/// </summary>
		private string lowerVersion(string taggedValueName)
		{
			// All three spellings of application schema lead to the same lower form.
			if (taggedValueName.CompareTo("ApplicationSchema") == 0 || 
				taggedValueName.CompareTo("Application Schema") == 0 ||
				taggedValueName.CompareTo("applicationSchema") == 0 )
				return "applicationSchema";
			if (taggedValueName.CompareTo("FeatureType") == 0 || taggedValueName.CompareTo("TopLevelFeatureType") == 0)
				return "featureType";
			else if (taggedValueName.CompareTo("Union") == 0)
				return "union";
			else if (taggedValueName.CompareTo("DataType") == 0)
				return "dataType";
			else if (taggedValueName.CompareTo("CodeList") == 0)
				return "codeList";
			else if (taggedValueName.CompareTo("Enumeration") == 0)
				return "enumeration";
			else if (taggedValueName.CompareTo("Type") == 0)
				return "type";
			else if (taggedValueName.CompareTo("Leaf") == 0)
				return "leaf";

			return taggedValueName;
		}
			
		/// <summary>
		/// Unlike set and rename, this method does not read the stereotype combo, so a delete
		/// reaches every object of the target kind. The count adds the number that
		/// EAModell.deleteTaggedValue returns for each object.
		/// </summary>
		private void deleteTaggedValues(string taggedValueName)
		{
			m_taggedValueAnz = 0;

			ArrayList packages = new ArrayList();
			packages.Add(m_BasePackage);
			EAModell.getPackagesRecursive(m_BasePackage, packages);
			foreach(EA.Package package in packages)
			{
				switch (target)
				{
					case TARGET.ALLES:
					case TARGET.PAKETE:
					{
						int cnt = EAModell.deleteTaggedValue(package, taggedValueName);
						m_taggedValueAnz = m_taggedValueAnz + cnt;
						// PAKETE skips the element loop; ALLES continues into the elements.
						if (target == TARGET.PAKETE) 
							continue;
						break;
					}
				}

				if (0 < package.Elements.Count)
				{
					int i = 0;
					do
					{
						EA.Element element = package.Elements.GetAt((short) i) as EA.Element;

						switch (target)
						{
							case TARGET.ALLES:
							case TARGET.ELEMENTE:
							{
								int cnt = EAModell.deleteTaggedValue(element, taggedValueName);
								m_taggedValueAnz = m_taggedValueAnz + cnt;
								if (target == TARGET.ELEMENTE)
									break;
								goto case TARGET.ATTRIBUTE;
							}
							case TARGET.ATTRIBUTE:
							{
								for (int j = 0; j < element.Attributes.Count; j++)
								{
									int cnt = EAModell.deleteTaggedValue(element.Attributes.GetAt((short) j) as EA.Attribute, taggedValueName);
									m_taggedValueAnz = m_taggedValueAnz + cnt;
								}
								if (target == TARGET.ATTRIBUTE)
									break;
								goto case TARGET.ASSOZIATIONEN;
							}
							case TARGET.ASSOZIATIONEN:
							{
								for (int j = 0; j < element.Connectors.Count; j++)
								{
									EA.Connector connector = element.Connectors.GetAt((short) j) as EA.Connector;

									int cnt = EAModell.deleteTaggedValue(connector.ClientEnd, taggedValueName);
									m_taggedValueAnz = m_taggedValueAnz + cnt;
									cnt = EAModell.deleteTaggedValue(connector.SupplierEnd, taggedValueName);
									m_taggedValueAnz = m_taggedValueAnz + cnt;
								}
								break;
							}
						}

						i++;
					}
					while (i < package.Elements.Count);
				}
			}

			textBoxAusgabe.Text = "Es wurden " + Convert.ToString(m_taggedValueAnz) + " TaggedValues gelöscht";
		}

		/// <summary>
		/// Ignores target and the stereotype filter. It numbers every element except those with an
		/// Enumeration or CodeList stereotype, in either case form. Numbering restarts at
		/// sequenceNumberStart for each element: attributes come first in collection order, then
		/// connector ends.
		/// </summary>
		private void setSequenceNumbers(int sequenceNumberStart)
		{
			string ausgabe = "Erzeugung Sequence Numbers Start ...";
			m_ListBoxAusgaben.Items.Add(ausgabe);

			ArrayList packages = new ArrayList();
			packages.Add(m_BasePackage);
			EAModell.getPackagesRecursive(m_BasePackage, packages);
			foreach(EA.Package package in packages)
			{
				ausgabe = "Start package." + package.Name;
				m_ListBoxAusgaben.Items.Add(ausgabe);

				if (0 < package.Elements.Count)
				{
					int i = 0;
					do
					{
						EA.Element element = package.Elements.GetAt((short) i) as EA.Element;
						// The element's own stereotype decides the exclusion, independent of the
						// combo selection.
						string stereotype = element.Stereotype;
                        if (stereotype.CompareTo("Enumeration") != 0 && stereotype.CompareTo("enumeration") != 0 &&
                            stereotype.CompareTo("CodeList") != 0 && stereotype.CompareTo("codeList") != 0 )
					    {
    						ausgabe = "Start Element." + element.Name;
						    m_ListBoxAusgaben.Items.Add(ausgabe);

						    // With start 1, an element with two attributes and one named far
						    // association end gets 1, 2 and then 3.
						    int sequenceNumber = sequenceNumberStart;

						    for (int j = 0; j < element.Attributes.Count; j++)
						    {
							    string taggedValueWert;
							    EA.Attribute attribute = element.Attributes.GetAt((short) j) as EA.Attribute;
							    ausgabe = "Start Attribut." + attribute.Name;
							    m_ListBoxAusgaben.Items.Add(ausgabe);
							
							    taggedValueWert = Convert.ToString(sequenceNumber);
							    sequenceNumber ++;

							    // Deleting before setting leaves one sequenceNumber tag with the
							    // new value on the attribute.
							    EAModell.deleteTaggedValue(attribute, "sequenceNumber");
							    EAModell.setTaggedValue(attribute, "sequenceNumber", taggedValueWert);
							    m_taggedValueAnz = m_taggedValueAnz + 1;
						    }

						    for (int j = 0; j < element.Connectors.Count; j++)
						    {
							    EA.Connector connector = element.Connectors.GetAt((short) j) as EA.Connector;
							    // Generalization connectors are skipped, so they take no number.
							    if(connector.Type.CompareTo("Generalization") != 0)
							    {
								    EA.ConnectorEnd connectorEnd;

								    // Picks the end on the far side of the connector: the supplier
								    // end when this element is the client, otherwise the client
								    // end.
								    if(connector.SupplierID != element.ElementID)
									    connectorEnd = connector.SupplierEnd;
								    else
									    connectorEnd = connector.ClientEnd;
							
								    // Ends with an empty role are skipped and do not consume a
								    // number.
								    if(connectorEnd.Role.CompareTo("") != 0)
								    {
									    string taggedValueWert;

									    taggedValueWert = Convert.ToString(sequenceNumber);
									    sequenceNumber ++;

									    EAModell.deleteTaggedValue(connectorEnd, "sequenceNumber");
									    EAModell.setTaggedValue(connectorEnd, "sequenceNumber", taggedValueWert);

									    m_taggedValueAnz = m_taggedValueAnz + 1;
								    }
							    }
						    }
                        }

						i++;
					}
					while (i < package.Elements.Count);
				}
			}

			textBoxAusgabe.Text = "Es wurden " + Convert.ToString(m_taggedValueAnz) + " Sequence Numbers gesetzt";
		}
	}
}
