/*
 * Dialog that edits the options of an ApplikationsschemaTest. The constructor copies its flags and
 * log-file path into the controls, Ausführen writes the controls back into the same object and
 * closes, and Beenden closes without writing anything. Checkbox handlers enable dependent controls
 * only where they apply: sequence-number correction needs the consistency check, and a ticked
 * profile check enables its text box while disabling the other checks.
 */
using System.ComponentModel;

using System;
using System.Windows.Forms;

public class TestModuleConfiguration : Form
{

	private System.Windows.Forms.GroupBox groupBox1;
	private System.Windows.Forms.CheckBox checkBoxDokumentation;
	private System.Windows.Forms.CheckBox checkBoxISO;
	private System.Windows.Forms.CheckBox checkBoxKonsistenz;
	private System.Windows.Forms.CheckBox checkBoxSequenceNumbers;
	private System.Windows.Forms.TextBox textBoxProtokollDatei;
	private System.Windows.Forms.Label label3;
	private System.Windows.Forms.Button buttonAendernProtokolldatei;
	private System.Windows.Forms.Button buttonAusfuehren;
	private System.Windows.Forms.Button buttonAbbrechen;
    private SaveFileDialog saveProtokolldateiDialog;
    private TextBox textBoxProfil;
    private CheckBox checkBoxProfil;

	private ApplikationsschemaTest m_pAppTest;
    private String m_profile;

        private System.ComponentModel.Container components = null;

	public TestModuleConfiguration(ApplikationsschemaTest pAppTest)
	{
		InitializeComponent();
		m_pAppTest=pAppTest;
		textBoxProtokollDatei.Text=pAppTest.m_ProtokollDatei;
		this.checkBoxKonsistenz.Checked=pAppTest.m_AllgemeineKonsistenzTesten;
		this.checkBoxISO.Checked=pAppTest.m_IsoKonformitateTesten;
		this.checkBoxDokumentation.Checked=pAppTest.m_DokumentationTesten;
        // When this turns the box on, its handler disables the other checks, overriding what the
        // Konsistenz handler enabled one step earlier.
        this.checkBoxProfil.Checked = pAppTest.m_ProfilTesten;
		this.checkBoxSequenceNumbers.Checked=pAppTest.m_SequenceNumbersKorrigieren;
		// Handlers run only on a change, so controls whose option starts off are disabled
		// explicitly here.
		if(!pAppTest.m_AllgemeineKonsistenzTesten)
		{
			this.checkBoxSequenceNumbers.Enabled=false;
		}
		if (!pAppTest.m_ProfilTesten)
		{
			this.textBoxProfil.Enabled = false;
		}

        // The profile text is not loaded from the test object; setProfile sets this field and the
        // text box.
        m_profile = "";
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			if (components != null)
			{
				components.Dispose();
			}
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Builds the controls and wires the click and CheckedChanged handlers; it must run before the
	/// constructor sets any control.
	/// </summary>
	private void InitializeComponent()
	{
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.checkBoxSequenceNumbers = new System.Windows.Forms.CheckBox();
            this.checkBoxKonsistenz = new System.Windows.Forms.CheckBox();
            this.checkBoxDokumentation = new System.Windows.Forms.CheckBox();
            this.checkBoxISO = new System.Windows.Forms.CheckBox();
            this.textBoxProtokollDatei = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.buttonAendernProtokolldatei = new System.Windows.Forms.Button();
            this.buttonAusfuehren = new System.Windows.Forms.Button();
            this.buttonAbbrechen = new System.Windows.Forms.Button();
            this.saveProtokolldateiDialog = new System.Windows.Forms.SaveFileDialog();
            this.textBoxProfil = new System.Windows.Forms.TextBox();
            this.checkBoxProfil = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.textBoxProfil);
            this.groupBox1.Controls.Add(this.checkBoxProfil);
            this.groupBox1.Controls.Add(this.checkBoxSequenceNumbers);
            this.groupBox1.Controls.Add(this.checkBoxKonsistenz);
            this.groupBox1.Controls.Add(this.checkBoxDokumentation);
            this.groupBox1.Controls.Add(this.checkBoxISO);
            this.groupBox1.Location = new System.Drawing.Point(17, 15);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(4);
            this.groupBox1.Size = new System.Drawing.Size(416, 180);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Prüfungsumfang";
            // 
            // checkBoxSequenceNumbers
            // 

            this.checkBoxSequenceNumbers.AutoSize = true;
            this.checkBoxSequenceNumbers.Location = new System.Drawing.Point(180, 56);
            this.checkBoxSequenceNumbers.Margin = new System.Windows.Forms.Padding(4);
            this.checkBoxSequenceNumbers.Name = "checkBoxSequenceNumbers";
            this.checkBoxSequenceNumbers.Size = new System.Drawing.Size(227, 21);
            this.checkBoxSequenceNumbers.TabIndex = 1;
            this.checkBoxSequenceNumbers.Text = "Sequence Numbers korrigieren";
            this.checkBoxSequenceNumbers.UseVisualStyleBackColor = true;
            // 
            // checkBoxKonsistenz
            // 
            this.checkBoxKonsistenz.AutoSize = true;
            this.checkBoxKonsistenz.Location = new System.Drawing.Point(9, 27);
            this.checkBoxKonsistenz.Margin = new System.Windows.Forms.Padding(4);
            this.checkBoxKonsistenz.Name = "checkBoxKonsistenz";
            this.checkBoxKonsistenz.Size = new System.Drawing.Size(237, 21);
            this.checkBoxKonsistenz.TabIndex = 4;
            this.checkBoxKonsistenz.Text = "Allgemeine Konsistenzprüfungen";
            this.checkBoxKonsistenz.UseVisualStyleBackColor = true;
            this.checkBoxKonsistenz.CheckedChanged += new System.EventHandler(this.checkBoxKonsistenz_CheckedChanged);
            // 
            // checkBoxDokumentation
            // 
            this.checkBoxDokumentation.AutoSize = true;
            this.checkBoxDokumentation.Location = new System.Drawing.Point(9, 101);
            this.checkBoxDokumentation.Margin = new System.Windows.Forms.Padding(4);
            this.checkBoxDokumentation.Name = "checkBoxDokumentation";
            this.checkBoxDokumentation.Size = new System.Drawing.Size(125, 21);
            this.checkBoxDokumentation.TabIndex = 3;
            this.checkBoxDokumentation.Text = "Dokumentation";
            this.checkBoxDokumentation.UseVisualStyleBackColor = true;
            // 
            // checkBoxISO
            // 
            this.checkBoxISO.AutoSize = true;
            this.checkBoxISO.Location = new System.Drawing.Point(9, 70);
            this.checkBoxISO.Margin = new System.Windows.Forms.Padding(4);
            this.checkBoxISO.Name = "checkBoxISO";
            this.checkBoxISO.Size = new System.Drawing.Size(130, 21);
            this.checkBoxISO.TabIndex = 1;
            this.checkBoxISO.Text = "ISO-Konformität";
            this.checkBoxISO.UseVisualStyleBackColor = true;
            // 
            // textBoxProtokollDatei
            // 
            this.textBoxProtokollDatei.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxProtokollDatei.Location = new System.Drawing.Point(17, 215);
            this.textBoxProtokollDatei.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxProtokollDatei.Name = "textBoxProtokollDatei";
            this.textBoxProtokollDatei.Size = new System.Drawing.Size(416, 22);
            this.textBoxProtokollDatei.TabIndex = 2;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(14, 245);
            this.label3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(94, 17);
            this.label3.TabIndex = 3;
            this.label3.Text = "Protokolldatei";
            // 
            // buttonAendernProtokolldatei
            // 
            this.buttonAendernProtokolldatei.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonAendernProtokolldatei.Location = new System.Drawing.Point(342, 245);
            this.buttonAendernProtokolldatei.Margin = new System.Windows.Forms.Padding(4);
            this.buttonAendernProtokolldatei.Name = "buttonAendernProtokolldatei";
            this.buttonAendernProtokolldatei.Size = new System.Drawing.Size(100, 28);
            this.buttonAendernProtokolldatei.TabIndex = 4;
            this.buttonAendernProtokolldatei.Text = "Ändern";
            this.buttonAendernProtokolldatei.UseVisualStyleBackColor = true;
            this.buttonAendernProtokolldatei.Click += new System.EventHandler(this.buttonAendernProtokolldatei_Click);
            // 
            // buttonAusfuehren
            // 
            this.buttonAusfuehren.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonAusfuehren.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonAusfuehren.Location = new System.Drawing.Point(342, 290);
            this.buttonAusfuehren.Margin = new System.Windows.Forms.Padding(4);
            this.buttonAusfuehren.Name = "buttonAusfuehren";
            this.buttonAusfuehren.Size = new System.Drawing.Size(100, 53);
            this.buttonAusfuehren.TabIndex = 5;
            this.buttonAusfuehren.Text = "Ausführen";
            this.buttonAusfuehren.UseVisualStyleBackColor = true;
            this.buttonAusfuehren.Click += new System.EventHandler(this.buttonAusfuehren_Click);
            // 
            // buttonAbbrechen
            // 
            this.buttonAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonAbbrechen.Location = new System.Drawing.Point(27, 315);
            this.buttonAbbrechen.Margin = new System.Windows.Forms.Padding(4);
            this.buttonAbbrechen.Name = "buttonAbbrechen";
            this.buttonAbbrechen.Size = new System.Drawing.Size(100, 28);
            this.buttonAbbrechen.TabIndex = 6;
            this.buttonAbbrechen.Text = "Beenden";
            this.buttonAbbrechen.UseVisualStyleBackColor = true;
            this.buttonAbbrechen.Click += new System.EventHandler(this.buttonAbbrechen_Click);
            // 
            // saveProtokolldateiDialog
            // 
            this.saveProtokolldateiDialog.Filter = "(*.xml)|*.xml";
            this.saveProtokolldateiDialog.Title = "Name der Protokolldatei";
            // 
            // checkBoxProfil
            // 
            this.checkBoxProfil.AutoSize = true;
            this.checkBoxProfil.Location = new System.Drawing.Point(9, 132);
            this.checkBoxProfil.Margin = new System.Windows.Forms.Padding(4);
            this.checkBoxProfil.Name = "checkBoxProfil";
            this.checkBoxProfil.Size = new System.Drawing.Size(62, 21);
            this.checkBoxProfil.TabIndex = 5;
            this.checkBoxProfil.Text = "Profil";
            this.checkBoxProfil.UseVisualStyleBackColor = true;
            this.checkBoxProfil.CheckedChanged += new System.EventHandler(this.checkBoxProfil_CheckedChanged);
            // 
            // textBoxProfil
            // 
            this.textBoxProfil.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxProfil.Location = new System.Drawing.Point(83, 132);
            this.textBoxProfil.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxProfil.Name = "textBoxProfil";
            this.textBoxProfil.Size = new System.Drawing.Size(324, 22);
            this.textBoxProfil.TabIndex = 6;
            // 
            // TestModuleConfiguration
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(449, 369);
            this.Controls.Add(this.buttonAbbrechen);
            this.Controls.Add(this.buttonAusfuehren);
            this.Controls.Add(this.buttonAendernProtokolldatei);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.textBoxProtokollDatei);
            this.Controls.Add(this.groupBox1);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TestModuleConfiguration";
            this.Text = "Konfiguration von Tests und Korrektur";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

    public void setProfile(String profile)
    {
        m_profile = profile;
        this.textBoxProfil.Text = profile;
    }

	/// <summary>
	/// Only a confirmed choice replaces the text; the box can also be edited by hand.
	/// </summary>
	private void buttonAendernProtokolldatei_Click(object sender, System.EventArgs e)
	{
		if(saveProtokolldateiDialog.ShowDialog() == DialogResult.OK)
		{
			textBoxProtokollDatei.Text=saveProtokolldateiDialog.FileName;
		}
	}

	private void buttonAusfuehren_Click(object sender, System.EventArgs e)
	{
		m_pAppTest.m_ProtokollDatei=textBoxProtokollDatei.Text;
		// Each flag follows the box's Checked state even when the box is disabled, because
		// disabling a box does not clear its tick.
		if(this.checkBoxSequenceNumbers.Checked)
		{
			m_pAppTest.m_SequenceNumbersKorrigieren=true;
		}
		else
		{
			m_pAppTest.m_SequenceNumbersKorrigieren=false;
		}
		if(this.checkBoxKonsistenz.Checked)
		{
			m_pAppTest.m_AllgemeineKonsistenzTesten=true;
		}
		else
		{
			m_pAppTest.m_AllgemeineKonsistenzTesten=false;
		}
		if(this.checkBoxISO.Checked)
		{
			m_pAppTest.m_IsoKonformitateTesten=true;
		}
		else
		{
			m_pAppTest.m_IsoKonformitateTesten=false;
		}
		if(this.checkBoxDokumentation.Checked)
		{
			m_pAppTest.m_DokumentationTesten=true;
		}
		else
		{
			m_pAppTest.m_DokumentationTesten=false;
		}
        if (this.checkBoxProfil.Checked)
        {
            m_pAppTest.m_ProfilTesten = true;
            // The profile text is handed over only with the profile check; otherwise an empty
            // string is stored.
            m_pAppTest.m_Profile = textBoxProfil.Text;
        }
        else
        {
            m_pAppTest.m_ProfilTesten = false;
            m_pAppTest.m_Profile = "";
        }

		this.Close();
	}

	/// <summary>
	/// Writes nothing back, so the test object keeps its prior settings.
	/// </summary>
	private void buttonAbbrechen_Click(object sender, System.EventArgs e)
	{
		this.Close();
	}

    /// <summary>
    /// A profile run excludes the other checks: they are disabled while it is ticked and re-enabled
    /// when it is cleared; sequence numbers are then offered only with consistency on.
    /// </summary>
    private void checkBoxProfil_CheckedChanged(object sender, EventArgs e)
    {
        if (this.checkBoxProfil.Checked)
        {
            this.textBoxProfil.Enabled = true;
            this.checkBoxDokumentation.Enabled = false;
            this.checkBoxISO.Enabled = false;
            this.checkBoxKonsistenz.Enabled = false;
            this.checkBoxSequenceNumbers.Enabled = false;
        }
        else
        {
            this.textBoxProfil.Enabled = false;
            this.checkBoxDokumentation.Enabled = true;
            this.checkBoxISO.Enabled = true;
            this.checkBoxKonsistenz.Enabled = true;
            this.checkBoxSequenceNumbers.Enabled = this.checkBoxKonsistenz.Checked;
        }
    }
	/// <summary>
	/// Disabling the sequence-number box keeps its tick, which buttonAusfuehren_Click still reads.
	/// </summary>
	private void checkBoxKonsistenz_CheckedChanged(object sender, EventArgs e)
	{
		if(this.checkBoxKonsistenz.Checked)
		{
			this.checkBoxSequenceNumbers.Enabled=true;
		}
		else
		{
			this.checkBoxSequenceNumbers.Enabled=false;
		}
	}
}
