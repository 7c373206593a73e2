using System.Collections;
using System.Xml;
using EA;

/// <summary>
/// Runs the checks of ApplikationsschemaTest chosen in the test dialog and writes their findings to the log.
/// </summary>
public partial class ApplikationsschemaTest
{
	/// <summary>
	/// Opens the log m_ProtokollDatei and runs either the profile test or the package checks on the application
	/// schema and every package below it in the profile.
	/// </summary>
	public void testApplikationsschema()
	{
		this.m_ListBoxAusgaben.Items.Add("Start Test des Applikationsschemas " + this.m_ApplicationSchema.Name + ", Protokoll: " + this.m_ProtokollDatei);
		this.m_ListBoxAusgaben.SelectedIndex = this.m_ListBoxAusgaben.Items.Count - 1;

		this.m_ProtokollWriter = new XmlTextWriter(this.m_ProtokollDatei, System.Text.Encoding.UTF8);
		this.m_ProtokollWriter.Formatting = Formatting.Indented;
		this.m_ProtokollWriter.Indentation = 2;
		this.m_ProtokollWriter.IndentChar = ' ';
		this.m_ProtokollWriter.WriteStartDocument();
		this.m_ProtokollWriter.WriteStartElement("TestProtokoll");
		this.m_ProtokollWriter.WriteAttributeString("applicationSchema", this.m_ApplicationSchema.Name);

		if (this.m_ProfilTesten)
			this.testProfile();
		else
		{
			string xmlns = EAModell.getTaggedValue(this.m_ApplicationSchema, "xmlns");
			ArrayList packages = new ArrayList();
			packages.Add(this.m_ApplicationSchema);
			EAModell.getPackagesRecursive(this.m_ApplicationSchema, packages, this.m_Profile);
			foreach (Package package in packages)
				this.testPackage(package, xmlns);
		}

		this.m_ProtokollWriter.WriteEndElement(); // TestProtokoll
		this.m_ProtokollWriter.Close();
		this.m_ProtokollWriter = null;

		this.m_ListBoxAusgaben.Items.Add("Ende Test, Protokoll: " + this.m_ProtokollDatei);
		this.m_ListBoxAusgaben.SelectedIndex = this.m_ListBoxAusgaben.Items.Count - 1;
	}

	/// <summary>
	/// Closes the log if a run left it open.
	/// </summary>
	private void releaseResources()
	{
		if (this.m_ProtokollWriter != null)
		{
			this.m_ProtokollWriter.Close();
			this.m_ProtokollWriter = null;
		}
	}
}
