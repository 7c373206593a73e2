/*
 * xUnit tests that run the documentation, Excel and definitions writers over a small test model
 * and check the files they produce: HTML pages per feature type, package and feature list, one
 * whole-catalogue page, English output, profile exclusion, cardinality defaults, a SpreadsheetML
 * workbook and GML type definitions. The private helpers create the output folders, build a
 * DocumentationWriter and call its write steps, then the HTML transform and the frameset. Each
 * test builds its own TestModell; where a lambda is passed, it edits the model's XML.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Xunit;

public class DokumentationTests
{
	/// <summary>
	/// Output folders are generated before the writer is built, so the writer starts with its
	/// folder tree in place. The callers pass typ as "Verteilte HTML-Dateien" or
	/// "HTML-Gesamtdokument". An empty profil is passed through as is.
	/// </summary>
	private static DocumentationWriter schreiber(TestModell modell, string typ, string profil = "")
	{
		modell.Konfiguration.generateDocumentationOutputFolders();
		return new DocumentationWriter(modell.Repository, modell.Schema, modell.EAModell, profil, modell.Konfiguration, true, false, modell.Ausgaben, typ);
	}

	/// <summary>
	/// The XML for elements, packages and the feature list is written first, because
	/// transformToHTML and writeFrameset work on it. Tests later read both the XML under
	/// Dokumentation/xml and the HTML under Dokumentation/html.
	/// </summary>
	private static void verteilteDateien(TestModell modell, string sprache, string profil = "")
	{
		DocumentationWriter writer = schreiber(modell, "Verteilte HTML-Dateien", profil);
		writer.writeElements();
		writer.writePackages();
		writer.writeFeatureList();
		writer.transformToHTML(sprache);
		writer.writeFrameset(sprache);
	}

	private static string html(TestModell modell, string datei)
	{
		return File.ReadAllText(Path.Combine(modell.Ordner, "Dokumentation", "html", datei));
	}

	[Fact]
	public void VerteilteHtmlDokumentation()
	{
		TestModell modell = new TestModell();
		verteilteDateien(modell, "Deutsch");

		// Feature-type pages link other classes by relative file name, such as geb_Person.html.
		// Multi-sentence notes keep their break as <br>, and listed values show as "code – name".
		string gebaeude = html(modell, "geb_Gebaeude.html");
		Assert.Contains("Objektart: geb:Gebaeude", gebaeude);
		Assert.Contains("Ein dauerhaft errichtetes Bauwerk.<br>Es ist mit dem Boden fest verbunden.", gebaeude);
		Assert.Contains("<a href=\"geb_Person.html\">Person</a>", gebaeude);
		Assert.Contains("1000 – Wohngebaeude", gebaeude);
		Assert.Contains("<td>1..*</td>", gebaeude);
		string paket = html(modell, "Package_geb_Bauwerke.html");
		// The stub renders a blank 400×300 PNG for each diagram, so only the link and the file's
		// existence can be checked, not its content.
		Assert.Contains("<img src=\"../png/geb_Bauwerke_Gebaeude.png\"", paket);
		Assert.True(File.Exists(Path.Combine(modell.Ordner, "Dokumentation", "png", "geb_Bauwerke_Gebaeude.png")));
		Assert.Contains("<a href=\"geb_Gebaeude.html\">geb:Gebaeude</a>", paket);
		Assert.Contains("target=\"mainFrame\">geb:Person</a>", html(modell, "FeatureList_geb_Gebaeudemodell.html"));
		Assert.Contains("Objektartenkatalog geb:Gebaeudemodell", File.ReadAllText(Path.Combine(modell.Ordner, "Dokumentation", "Objektartenkatalog_geb_Gebaeudemodell.html")));
		Assert.DoesNotContain(modell.AusgabeZeilen, z => z.StartsWith("!!!!"));
	}

	[Fact]
	public void HtmlGesamtdokument()
	{
		TestModell modell = new TestModell();
		// Unlike the distributed pages, the whole catalogue is a single page. Its links are
		// in-page fragments such as #geb_Person, pointing at named anchors, not at separate files.
		DocumentationWriter writer = schreiber(modell, "HTML-Gesamtdokument");
		writer.writeFeatureCatalogue();
		writer.transformFeatureCatalogueToHTML("Deutsch");

		string gesamt = html(modell, "FeatureCatalogue.html");
		Assert.Contains("Objektartenkatalog geb:Gebaeudemodell", gesamt);
		Assert.Contains("<a name=\"geb_Gebaeude\">", gesamt);
		Assert.Contains("<a href=\"#geb_Person\">Person</a>", gesamt);
		Assert.Contains("<a href=\"#Package_geb_Bauwerke\">", gesamt);
	}

	[Fact]
	public void EnglischeStylesheets()
	{
		TestModell modell = new TestModell();
		verteilteDateien(modell, "Englisch");

		Assert.Contains("Feature type: geb:Gebaeude", html(modell, "geb_Gebaeude.html"));
		Assert.Contains("Parent package", html(modell, "Package_geb_Bauwerke.html"));
		Assert.Contains("Feature types", html(modell, "FeatureList_geb_Gebaeudemodell.html"));
		// The same model is reused after the distributed output, so the catalogue page is written
		// over the result of a first run.
		DocumentationWriter writer = schreiber(modell, "HTML-Gesamtdokument");
		writer.writeFeatureCatalogue();
		writer.transformFeatureCatalogueToHTML("Englisch");
		string gesamt = html(modell, "FeatureCatalogue.html");
		Assert.Contains("Feature catalogue geb:Gebaeudemodell", gesamt);
		Assert.Contains("<a href=\"#geb_Person\">Person</a>", gesamt);
	}

	[Fact]
	public void LogoDialogMitVerschobenemOderSchonKopiertemLogo()
	{
		TestModell modell = new TestModell();
		// The logo path names a file the test never creates. After the dialog has only been
		// constructed and disposed, the configuration must hold no logo path.
		modell.Konfiguration.setLogoPath(Path.Combine(modell.Ordner, "verschoben.png"));
		modell.Konfiguration.generateDocumentationOutputFolders();
		new CPPExample.DocumentationWriterConfiguration(modell.Konfiguration).Dispose();
		Assert.Null(modell.Konfiguration.getLogoPath());

		// Here the logo already sits in the Dokumentation folder under the name logo.png. After
		// the dialog is shown and closed with buttonBeenden, the path must be kept and the file
		// must not have been emptied.
		string logo = Path.Combine(modell.Ordner, "Dokumentation", "logo.png");
		using (Bitmap bild = new Bitmap(4, 4))
			bild.Save(logo, ImageFormat.Png);
		modell.Konfiguration.setLogoPath(logo);
		modell.Konfiguration.generateDocumentationOutputFolders();
		using (CPPExample.DocumentationWriterConfiguration dialog = new CPPExample.DocumentationWriterConfiguration(modell.Konfiguration))
		{
			dialog.Show();
			((Button)dialog.Controls.Find("buttonBeenden", true).Single()).PerformClick();
		}
		Assert.Equal(logo, modell.Konfiguration.getLogoPath());
		Assert.True(new FileInfo(logo).Length > 0);
	}

	[Fact]
	public void ProfilSchliesstObjektartAus()
	{
		// Person gets a leading excludedInProfile tag with the value Basis. Running with profile
		// "Basis" must then leave Person out of the XML, the feature list and its package page,
		// Basisklassen.
		TestModell modell = new TestModell(m => TestModell.Klasse(m, "Person").AddFirst(new XElement("TaggedValue", new XAttribute("Name", "excludedInProfile"), new XAttribute("Value", "Basis"))));
		verteilteDateien(modell, "Deutsch", "Basis");

		Assert.False(File.Exists(Path.Combine(modell.Ordner, "Dokumentation", "xml", "geb_Person.xml")));
		Assert.DoesNotContain("geb:Person", html(modell, "FeatureList_geb_Gebaeudemodell.html"));
		Assert.DoesNotContain("geb:Person", html(modell, "Package_geb_Basisklassen.html"));
	}

	[Fact]
	public void AssoziationsendeOhneKardinalitaetUndMitEinzelwert()
	{
		TestModell modell = new TestModell(m =>
		{
			// Worked case: the supplier end loses its Cardinality, and the client end gets "*".
			// The Gebaeude property geb:eigentuemer must then read "1", and the Person property
			// geb:besitzt must read "0..*".
			m.Descendants("SupplierEnd").Single().SetAttributeValue("Cardinality", null);
			m.Descendants("ClientEnd").Single().SetAttributeValue("Cardinality", "*");
		});
		verteilteDateien(modell, "Deutsch");

		XElement eigentuemer = XDocument.Load(Path.Combine(modell.Ordner, "Dokumentation", "xml", "geb_Gebaeude.xml")).Descendants("property").Single(p => (string)p.Element("name") == "geb:eigentuemer");
		Assert.Equal("1", (string)eigentuemer.Element("cardinality"));
		XElement besitzt = XDocument.Load(Path.Combine(modell.Ordner, "Dokumentation", "xml", "geb_Person.xml")).Descendants("property").Single(p => (string)p.Element("name") == "geb:besitzt");
		Assert.Equal("0..*", (string)besitzt.Element("cardinality"));
	}

	[Fact]
	public void ExcelTabelle()
	{
		TestModell modell = new TestModell();
		string datei = Path.Combine(modell.Ordner, "Gebaeudemodell.xml");
		// The Excel output is SpreadsheetML: the first DocumentProperties child carries the model
		// name. There is one worksheet per package, in the order model, Basisklassen, Bauwerke,
		// and the last sheet's cells include the class and attribute names.
		new DocumentationWriterExcel(modell.Repository, modell.Schema, modell.EAModell, modell.Konfiguration, modell.Ausgaben).writeExcel(datei);

		XNamespace ss = "urn:schemas-microsoft-com:office:spreadsheet";
		XDocument mappe = XDocument.Load(datei);
		Assert.Equal("Gebaeudemodell", (string)mappe.Root.Element((XNamespace)"urn:schemas-microsoft-com:office:office" + "DocumentProperties").Elements().First());
		Assert.Equal(new[] { "Gebaeudemodell", "Basisklassen", "Bauwerke" }, mappe.Root.Elements(ss + "Worksheet").Select(w => (string)w.Attribute(ss + "Name")));
		string[] zellen = mappe.Root.Elements(ss + "Worksheet").Last().Descendants(ss + "Data").Select(d => d.Value).ToArray();
		Assert.Contains("Gebaeude", zellen);
		Assert.Contains("geschosse", zellen);
		Assert.Contains("grundriss", zellen);
	}

	[Fact]
	public void Definitionen()
	{
		TestModell modell = new TestModell();
		// Schema folders are generated first because DefinitionsWriter writes into
		// Schema/Definitions.
		modell.Konfiguration.generateSchemaOutputFolders();
		new DefinitionsWriter(modell.Repository, modell.Schema, modell.EAModell, modell.Konfiguration, modell.Ausgaben).writeElements();

		string ordner = Path.Combine(modell.Ordner, "Schema", "Definitions");
		// There is one file per class, named prefix_Name.xml. The names are sorted because
		// Directory.GetFiles gives no fixed order.
		Assert.Equal(new[] { "geb_Anschrift.xml", "geb_Gebaeude.xml", "geb_Objekt.xml", "geb_Person.xml" }, Directory.GetFiles(ordner).Select(Path.GetFileName).OrderBy(n => n));
		XNamespace gml = "http://www.opengis.net/gml/3.2";
		XNamespace def = "urn:xplan:def";
		XDocument gebaeude = XDocument.Load(Path.Combine(ordner, "geb_Gebaeude.xml"));
		Assert.Equal(def + "TypeDefinition", gebaeude.Root.Name);
		Assert.Equal("geb_Gebaeude", (string)gebaeude.Root.Attribute(gml + "id"));
		Assert.Contains("geb:eigentuemer", gebaeude.Descendants(def + "PropertyDefinition").Select(p => (string)p.Element(gml + "name")));
		// The first three listed values of Gebaeude must appear in model order.
		Assert.Equal(new[] { "Wohngebaeude", "Buerogebaeude", "Sonstiges" }, gebaeude.Descendants(def + "ListedValueDefinition").Take(3).Select(v => (string)v.Element(gml + "name")));
	}
}
