/*
 * Runs the application schema test on copies of the example model that carry deliberate faults,
 * then reads the XML protocol the test writes. The helper testen sets the test switches, calls
 * testApplikationsschema and loads the file named by m_ProtokollDatei. Further tests check the
 * profile errors and the correction of sequence numbers in the model file. The last test checks
 * that the settings dialog copies its check boxes and protocol path into the test object.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Xunit;

public class ModelltestTests
{
	/// <summary>
	/// Profile testing is switched on exactly when a profile name is given; with the default null,
	/// m_ProfilTesten is false and m_Profile stays null.
	/// </summary>
	private static XDocument testen(TestModell modell, bool konsistenz, bool iso, bool dokumentation, bool korrigieren = false, string profil = null)
	{
		// Creates the output folders under the model folder; the protocol path expected in the
		// first test lies in its Dokumentation folder.
		modell.Konfiguration.generateDocumentationOutputFolders();
		ApplikationsschemaTest test = new ApplikationsschemaTest(modell.Repository, modell.Schema, modell.EAModell, modell.Ausgaben, modell.Konfiguration);
		test.m_AllgemeineKonsistenzTesten = konsistenz;
		test.m_IsoKonformitateTesten = iso;
		test.m_DokumentationTesten = dokumentation;
		test.m_SequenceNumbersKorrigieren = korrigieren;
		test.m_ProfilTesten = profil != null;
		test.m_Profile = profil;
		test.testApplikationsschema();
		return XDocument.Load(test.m_ProtokollDatei);
	}

	private static XElement tag(XElement besitzer, string name)
	{
		return besitzer.Elements("TaggedValue").Single(t => (string)t.Attribute("Name") == name);
	}

	private static XElement attribut(XDocument modell, string klasse, string name)
	{
		return TestModell.Klasse(modell, klasse).Elements("Attribute").Single(a => (string)a.Attribute("Name") == name);
	}

	[Fact]
	public void ProtokollEnthaeltGenauDieFehlerDesModells()
	{
		TestModell modell = new TestModell(m =>
		{
			TestModell.Klasse(m, "Anschrift").SetAttributeValue("Notes", null);
			tag(attribut(m, "Gebaeude", "geschosse"), "sequenceNumber").SetAttributeValue("Value", "1");
			attribut(m, "Person", "name").SetAttributeValue("Type", "Zeichenkette");
			tag(TestModell.Paket(m, "Gebaeudemodell"), "version").Remove();
		});
		XDocument protokoll = testen(modell, true, true, true);

		// The protocol must hold exactly these four entries in this order, one for each change
		// made to the model, so any further error in the example model breaks the comparison.
		Assert.Equal(new[] { "PackageTaggedValueError", "ElementDocumentationError", "AttributeOtherError", "SequenceNumberError" },
			protokoll.Root.Elements().Select(e => e.Name.LocalName));
		Assert.Equal("version", (string)protokoll.Root.Element("PackageTaggedValueError").Element("taggedValueName"));
		Assert.Equal("Anschrift", (string)protokoll.Root.Element("ElementDocumentationError").Attribute("elementName"));
		Assert.Equal("UnknownAttributeType", (string)protokoll.Root.Element("AttributeOtherError").Attribute("otherAttributeErrorType"));
		Assert.Equal("geschosse", (string)protokoll.Root.Element("SequenceNumberError").Attribute("attributeName"));
		// The closing message carries the full protocol path, built from the model folder that
		// TestModell gave the configuration.
		Assert.Contains("Ende Test, Protokoll: " + Path.Combine(modell.Ordner, "Dokumentation", "TestProtokoll.xml"), modell.AusgabeZeilen);
	}

	[Fact]
	public void ProfiltestFindetVerweisAufAusgeschlosseneKlasse()
	{
		// Anschrift is excluded in profile Basis while Gebaeude and Person still use it as an
		// attribute type, so each of these two yields one AttributeTypeError naming geb:Anschrift.
		TestModell modell = new TestModell(m => TestModell.Klasse(m, "Anschrift").AddFirst(new XElement("TaggedValue", new XAttribute("Name", "excludedInProfile"), new XAttribute("Value", "Basis"))));
		XDocument protokoll = testen(modell, true, true, true, false, "Basis");

		XElement[] fehler = protokoll.Root.Element("profileErrors").Elements().ToArray();
		Assert.Equal(new[] { "Gebaeude", "Person" }, fehler.Select(f => (string)f.Attribute("elementName")));
		Assert.All(fehler, f => Assert.Equal("AttributeTypeError", f.Name.LocalName));
		Assert.All(fehler, f => Assert.Equal("geb:Anschrift", (string)f.Attribute("attributeType")));
	}

	[Fact]
	public void ProfiltestMitRautenvererbungUndAssoziationsendeOhneKardinalitaet()
	{
		TestModell modell = new TestModell(m =>
		{
			XElement bauwerke = TestModell.Paket(m, "Bauwerke");
			foreach (string name in new[] { "Wohnhaus", "Denkmal", "Villa" })
				bauwerke.Add(new XElement("Element", new XAttribute("Name", name), new XAttribute("Type", "Class"), new XAttribute("Stereotype", "FeatureType")));
			// Builds a diamond: Villa derives from Wohnhaus and Denkmal, and both derive from
			// Gebaeude. Excluding all but Villa leaves it with three excluded ancestors. Each is
			// expected once as an InheritanceError, in the order Denkmal, Gebaeude, Wohnhaus,
			// although Gebaeude is reached on two paths.
			foreach (string[] paar in new[] { new[] { "Wohnhaus", "Gebaeude" }, new[] { "Denkmal", "Gebaeude" }, new[] { "Villa", "Wohnhaus" }, new[] { "Villa", "Denkmal" } })
				bauwerke.Add(new XElement("Connector", new XAttribute("Type", "Generalization"), new XAttribute("Client", paar[0]), new XAttribute("Supplier", paar[1])));
			foreach (string name in new[] { "Gebaeude", "Wohnhaus", "Denkmal" })
				TestModell.Klasse(m, name).AddFirst(new XElement("TaggedValue", new XAttribute("Name", "excludedInProfile"), new XAttribute("Value", "Basis")));
			// The model has one ClientEnd; it loses its cardinality and is excluded in the
			// profile, which the test expects as a CardinalityError for Person.
			XElement besitzt = m.Descendants("ClientEnd").Single();
			besitzt.SetAttributeValue("Cardinality", null);
			besitzt.Add(new XElement("TaggedValue", new XAttribute("Name", "excludedInProfile"), new XAttribute("Value", "Basis")));
		});
		XElement fehler = testen(modell, false, false, false, false, "Basis").Root.Element("profileErrors");

		Assert.Equal(new[] { "Denkmal", "Gebaeude", "Wohnhaus" }, fehler.Elements("InheritanceError").Select(f => (string)f.Attribute("elementName")));
		Assert.All(fehler.Elements("InheritanceError"), f => Assert.Equal("geb:Villa", (string)f.Attribute("derivedElementName")));
		Assert.Equal("Person", (string)fehler.Element("CardinalityError").Attribute("elementName"));
	}

	[Fact]
	public void SequenceNumbersWerdenKorrigiertStattProtokolliert()
	{
		// Setting geschosse to 1 breaks the numbering. With correction on, nothing is logged and
		// the attributes of Gebaeude end up numbered 0 to 7 in their order.
		TestModell modell = new TestModell(m => tag(attribut(m, "Gebaeude", "geschosse"), "sequenceNumber").SetAttributeValue("Value", "1"));
		XDocument protokoll = testen(modell, true, false, false, true);

		Assert.Empty(protokoll.Root.Elements());
		string[] nummern = modell.Element("Gebaeude").Attributes.Cast<EA.Attribute>().Select(a => EAModell.getTaggedValue(a, "sequenceNumber")).ToArray();
		Assert.Equal(new[] { "0", "1", "2", "3", "4", "5", "6", "7" }, nummern);
		// The corrected numbers reach the model file on disk, not just the opened repository.
		Assert.Contains("<TaggedValue Name=\"sequenceNumber\" Value=\"7\" />", File.ReadAllText(modell.ModellPfad));
	}

	[Fact]
	public void DialogUebertraegtEinstellungenInDenTest()
	{
		TestModell modell = new TestModell();
		modell.Konfiguration.generateDocumentationOutputFolders();
		ApplikationsschemaTest test = new ApplikationsschemaTest(modell.Repository, modell.Schema, modell.EAModell, modell.Ausgaben, modell.Konfiguration);
		using (TestModuleConfiguration dialog = new TestModuleConfiguration(test))
		{
			dialog.setProfile("Basis");
			dialog.Show();
			// The sequence number box depends on the consistency box and stays disabled until that
			// box is checked.
			CheckBox sequenceNumbers = (CheckBox)dialog.Controls.Find("checkBoxSequenceNumbers", true).Single();
			Assert.False(sequenceNumbers.Enabled);
			((CheckBox)dialog.Controls.Find("checkBoxKonsistenz", true).Single()).Checked = true;
			Assert.True(sequenceNumbers.Enabled);
			sequenceNumbers.Checked = true;
			((CheckBox)dialog.Controls.Find("checkBoxISO", true).Single()).Checked = true;
			((TextBox)dialog.Controls.Find("textBoxProtokollDatei", true).Single()).Text = Path.Combine(modell.Ordner, "Protokoll.xml");
			((Button)dialog.Controls.Find("buttonAusfuehren", true).Single()).PerformClick();
		}

		// Only the boxes checked here end up true. Although setProfile gave Basis, profile testing
		// stays off and m_Profile ends up empty.
		Assert.True(test.m_AllgemeineKonsistenzTesten);
		Assert.True(test.m_SequenceNumbersKorrigieren);
		Assert.True(test.m_IsoKonformitateTesten);
		Assert.False(test.m_DokumentationTesten);
		Assert.False(test.m_ProfilTesten);
		Assert.Equal("", test.m_Profile);
		Assert.Equal(Path.Combine(modell.Ordner, "Protokoll.xml"), test.m_ProtokollDatei);
	}
}
