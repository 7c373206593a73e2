/*
 * Generates the GML application schema of the example model with XmlSchemaErzeugung and inspects
 * the XSD and dictionary files written under the model folder's Schema folder. The helper creates
 * the output folders, hands over the configuration and runs the generation. Each test first
 * changes the model file, for example by removing tagged values, adding packages or excluding
 * elements in a profile, then checks which files and types come out.
 */
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

public class XmlSchemaTests
{
	private static readonly XNamespace Xsd = "http://www.w3.org/2001/XMLSchema";
	private static readonly XNamespace Gml = "http://www.opengis.net/gml/3.2";

	private static void erzeugen(TestModell modell, string profil = "")
	{
		// Creates the output folders that the generated files are read from below.
		modell.Konfiguration.generateSchemaOutputFolders();
		XmlSchemaErzeugung erzeugung = new XmlSchemaErzeugung(modell.Repository, modell.Schema, modell.EAModell, "GML 3.2.1", profil, modell.Ausgaben);
		erzeugung.setConfiguration(modell.Konfiguration);
		erzeugung.schemaErzeugen();
	}

	private static XDocument schema(TestModell modell, string datei)
	{
		return XDocument.Load(Path.Combine(modell.Ordner, "Schema", datei));
	}

	private static XElement typ(XDocument schema, string name)
	{
		// Single fails when a top-level schema component with that name is missing or repeated.
		return schema.Root.Elements().Single(e => (string)e.Attribute("name") == name);
	}

	[Fact]
	public void SchemaUndWoerterbuecherWerdenErzeugt()
	{
		TestModell modell = new TestModell();
		erzeugen(modell);

		XDocument container = schema(modell, "gebaeudemodell.xsd");
		Assert.Equal("http://www.example.org/gebaeudemodell/1.0", (string)container.Root.Attribute("targetNamespace"));
		// Packages with an xsdDocument tag get a file of their own, which the container schema
		// pulls in by include.
		Assert.Equal(new[] { "basisklassen.xsd", "bauwerke.xsd" }, container.Root.Elements(Xsd + "include").Select(e => (string)e.Attribute("schemaLocation")));

		XDocument bauwerke = schema(modell, "bauwerke.xsd");
		XElement gebaeude = typ(bauwerke, "GebaeudeType");
		Assert.Equal("geb:ObjektType", (string)gebaeude.Descendants(Xsd + "extension").Single().Attribute("base"));
		XElement[] eigenschaften = gebaeude.Descendants(Xsd + "sequence").Single().Elements(Xsd + "element").ToArray();
		// Properties appear in this order, and the checks below use their positions: index 1 is
		// geschosse, 4 grundriss, 5 funktion, 6 dachform and 8 eigentuemer.
		Assert.Equal(new[] { "bezeichnung", "geschosse", "denkmalgeschuetzt", "baujahr", "grundriss", "funktion", "dachform", "anschrift", "eigentuemer" },
			eigenschaften.Select(e => (string)e.Attribute("name")));
		Assert.Equal("integer", (string)eigenschaften[1].Attribute("type"));
		Assert.Equal("gml:SurfacePropertyType", (string)eigenschaften[4].Attribute("type"));
		Assert.Equal("geb:Gebaeudefunktion", (string)eigenschaften[5].Attribute("type"));
		Assert.Equal("unbounded", (string)eigenschaften[5].Attribute("maxOccurs"));
		Assert.Equal("gml:CodeType", (string)eigenschaften[6].Attribute("type"));
		Assert.Equal("geb:PersonPropertyType", (string)eigenschaften[8].Attribute("type"));
		Assert.Equal(new[] { "1000", "2000", "9999" },
			typ(bauwerke, "Gebaeudefunktion").Descendants(Xsd + "enumeration").Select(e => (string)e.Attribute("value")));

		// Enumeration values go into one GML dictionary, each definition identified by enumeration
		// name and code joined by an underscore. The code list gets a file of its own, whose
		// identifiers join name and code with a colon.
		XDocument enumerationen = XDocument.Load(Path.Combine(modell.Ordner, "Schema", "Enumerationen", "Enumerationen.xml"));
		Assert.Equal(Gml + "Dictionary", enumerationen.Root.Name);
		Assert.Equal(new[] { "Gebaeudefunktion_1000", "Gebaeudefunktion_2000", "Gebaeudefunktion_9999" },
			enumerationen.Descendants(Gml + "Definition").Select(d => (string)d.Attribute(Gml + "id")));
		XDocument codeliste = XDocument.Load(Path.Combine(modell.Ordner, "Schema", "Codelists", "Dachform.xml"));
		Assert.Equal(new[] { "Dachform:1000", "Dachform:2000" }, codeliste.Descendants(Gml + "Definition").Select(d => (string)d.Element(Gml + "identifier")));
	}

	[Fact]
	public void OhneXsdDocumentEinesUnterpaketsWirdAllesInEineDateiGeschrieben()
	{
		// Without the xsdDocument tag on Bauwerke, all classes go into the container file, which
		// then includes nothing.
		TestModell modell = new TestModell(m => TestModell.Paket(m, "Bauwerke").Elements("TaggedValue").Single(t => (string)t.Attribute("Name") == "xsdDocument").Remove());
		erzeugen(modell);

		XDocument einzig = schema(modell, "gebaeudemodell.xsd");
		Assert.Empty(einzig.Root.Elements(Xsd + "include"));
		Assert.NotNull(typ(einzig, "PersonType"));
		Assert.NotNull(typ(einzig, "GebaeudeType"));
		Assert.False(File.Exists(Path.Combine(modell.Ordner, "Schema", "bauwerke.xsd")));
	}

	[Fact]
	public void UnterpaketOhneXsdDocumentUndAusgeschlossenesPaket()
	{
		TestModell modell = new TestModell(m =>
		{
			// Nebengebaeude has no xsdDocument tag, so Garage goes into the file of its parent
			// Bauwerke. Planung names its own file but is excluded in profile Basis, so no file is
			// written for it and it is not included.
			TestModell.Paket(m, "Bauwerke").Add(new XElement("Package", new XAttribute("Name", "Nebengebaeude"),
				new XElement("Element", new XAttribute("Name", "Garage"), new XAttribute("Type", "Class"), new XAttribute("Stereotype", "FeatureType"))));
			TestModell.Paket(m, "Gebaeudemodell").Add(new XElement("Package", new XAttribute("Name", "Planung"),
				new XElement("TaggedValue", new XAttribute("Name", "xsdDocument"), new XAttribute("Value", "planung.xsd")),
				new XElement("TaggedValue", new XAttribute("Name", "excludedInProfile"), new XAttribute("Value", "Basis"))));
		});
		erzeugen(modell, "Basis");

		Assert.Equal(new[] { "basisklassen.xsd", "bauwerke.xsd" }, schema(modell, "gebaeudemodell.xsd").Root.Elements(Xsd + "include").Select(e => (string)e.Attribute("schemaLocation")));
		Assert.False(File.Exists(Path.Combine(modell.Ordner, "Schema", "planung.xsd")));
		XDocument bauwerke = schema(modell, "bauwerke.xsd");
		Assert.NotNull(typ(bauwerke, "GebaeudeType"));
		Assert.NotNull(typ(bauwerke, "GarageType"));
	}

	[Fact]
	public void ImProfilAusgeschlosseneKlasseFehltImSchema()
	{
		// The tag lists several profiles separated by semicolons. Basis is one of them, so the
		// class is left out, while the enumeration it uses still appears.
		TestModell modell = new TestModell(m => TestModell.Klasse(m, "Gebaeude").AddFirst(new XElement("TaggedValue", new XAttribute("Name", "excludedInProfile"), new XAttribute("Value", "Kurz;Basis"))));
		erzeugen(modell, "Basis");

		XDocument bauwerke = schema(modell, "bauwerke.xsd");
		Assert.DoesNotContain(bauwerke.Root.Elements(), e => (string)e.Attribute("name") == "GebaeudeType");
		Assert.NotNull(typ(bauwerke, "Gebaeudefunktion"));
		Assert.Contains("Element Gebaeude durch das Profil ausgeschlossen", modell.AusgabeZeilen);
	}

	[Fact]
	public void FehlendesPflichtTaggedValueBeendetMitMeldung()
	{
		// Without targetNamespace, generation stops with a message and writes no container file.
		TestModell modell = new TestModell(m => TestModell.Paket(m, "Gebaeudemodell").Elements("TaggedValue").Single(t => (string)t.Attribute("Name") == "targetNamespace").Remove());
		erzeugen(modell);

		Assert.Contains("Fehlendes UML Tagged Element \"targetNamespace\"", modell.AusgabeZeilen);
		Assert.False(File.Exists(Path.Combine(modell.Ordner, "Schema", "gebaeudemodell.xsd")));
	}

	[Fact]
	public void VoidableEigenschaftMitObjektartTypBekommtTypUndEineAnnotation()
	{
		TestModell modell = new TestModell(m =>
		{
			// Person gains a voidable attribute of a class type, and the model's single
			// SupplierEnd, checked below as eigentuemer, is made voidable too.
			TestModell.Klasse(m, "Person").Add(new XElement("Attribute", new XAttribute("Name", "wohnhaus"), new XAttribute("Type", "Gebaeude"),
				new XAttribute("LowerBound", "1"), new XAttribute("UpperBound", "1"), new XAttribute("Stereotype", "voidable"),
				new XElement("TaggedValue", new XAttribute("Name", "sequenceNumber"), new XAttribute("Value", "4"))));
			m.Descendants("SupplierEnd").Single().SetAttributeValue("Stereotype", "voidable");
		});
		erzeugen(modell);

		XElement person = typ(schema(modell, "basisklassen.xsd"), "PersonType");
		XElement wohnhaus = person.Descendants(Xsd + "element").Single(e => (string)e.Attribute("name") == "wohnhaus");
		// A voidable property becomes nillable, keeps the property type of its class and gets
		// exactly one annotation.
		Assert.Equal("true", (string)wohnhaus.Attribute("nillable"));
		Assert.Equal("geb:GebaeudePropertyType", (string)wohnhaus.Attribute("type"));
		Assert.Single(wohnhaus.Elements(Xsd + "annotation"));
		XElement eigentuemer = typ(schema(modell, "bauwerke.xsd"), "GebaeudeType").Descendants(Xsd + "element").Single(e => (string)e.Attribute("name") == "eigentuemer");
		Assert.Equal("geb:PersonPropertyType", (string)eigentuemer.Attribute("type"));
		Assert.Single(eigentuemer.Elements(Xsd + "annotation"));
	}
}
