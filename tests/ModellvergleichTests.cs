/*
 * Compares a changed copy of the example model with an unchanged copy using UMLModelCompareModule,
 * then reads the text report it writes. The helper returns null when no report file exists, which
 * the last test expects when the named schema is missing from the comparison model.
 */
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

public class ModellvergleichTests
{
	private static string[] vergleichen(TestModell modell, string vergleichsmodell, string schemaName = "Gebaeudemodell")
	{
		UMLModelCompareModule vergleich = new UMLModelCompareModule(modell.Repository, modell.Schema, modell.ModellPfad, modell.Ausgaben);
		string ergebnis = Path.Combine(modell.Ordner, "Modellvergleich.txt");
		vergleich.setCompModelPath(vergleichsmodell);
		vergleich.setCompModelApplicationSchemaName(schemaName);
		vergleich.setResultsPath(ergebnis);
		// With this check on, the report lines carry the minor revision ratings that the first
		// test filters on.
		vergleich.setCheckUpwardCompatibility(true);
		vergleich.compareModels();
		return File.Exists(ergebnis) ? File.ReadAllLines(ergebnis) : null;
	}

	[Fact]
	public void UnterschiedeMitIhrerBewertung()
	{
		// Four changes give four rated lines. The new class, the new enumeration entry and the
		// lower bound of geschosse lowered from 1 to 0 are allowed; the removed attribute is not.
		TestModell modell = new TestModell(m =>
		{
			TestModell.Paket(m, "Bauwerke").Add(new XElement("Element", new XAttribute("Name", "Garage"), new XAttribute("Type", "Class"), new XAttribute("Stereotype", "FeatureType"), new XAttribute("Notes", "Garage.")));
			XElement gebaeude = TestModell.Klasse(m, "Gebaeude");
			gebaeude.Elements("Attribute").Single(a => (string)a.Attribute("Name") == "baujahr").Remove();
			gebaeude.Elements("Attribute").Single(a => (string)a.Attribute("Name") == "geschosse").SetAttributeValue("LowerBound", "0");
			TestModell.Klasse(m, "Gebaeudefunktion").Add(new XElement("Attribute", new XAttribute("Name", "Lager"), new XAttribute("Default", "3000"), new XAttribute("Notes", "Lagerhalle.")));
		});
		string[] ergebnis = vergleichen(modell, new TestModell().ModellPfad);

		Assert.Equal(new[]
		{
			"Neue Klasse (zulässig in einer Minor Revision)",
			"Property geschosse unterschiedliche Kardinalitäten: 0..1 / 1..1 (zulässig in einer Minor Revision)",
			"Entferntes Attribut baujahr vom Typ Date (nicht zulässig in einer Minor Revision)",
			"Neuer Enumerations-Eintrag: 3000 (Lager) (zulässig in einer Minor Revision)",
		}, ergebnis.Where(z => z.Contains("Minor Revision")));
		Assert.Equal(new[] { "Garage", "Gebaeude", "Gebaeudefunktion" }, ergebnis.Where((z, i) => i + 1 < ergebnis.Length && ergebnis[i + 1] == new string('=', z.Length) && i > 1));
		Assert.Equal(4, ergebnis.Count(z => z.EndsWith(": Keine Unterschiede")));
	}

	[Fact]
	public void GleicheModelleOhneUnterschied()
	{
		TestModell modell = new TestModell();
		string[] ergebnis = vergleichen(modell, new TestModell().ModellPfad);

		// With identical models, six lines report no differences and no line carries a rating.
		Assert.Equal(6, ergebnis.Count(z => z.EndsWith(": Keine Unterschiede")));
		Assert.DoesNotContain(ergebnis, z => z.Contains("Minor Revision"));
	}

	[Fact]
	public void VergleichsmodellOhneDasSchemaBrichtMitMeldungAb()
	{
		TestModell modell = new TestModell();
		string[] ergebnis = vergleichen(modell, new TestModell().ModellPfad, "Strassenmodell");

		Assert.Null(ergebnis);
		Assert.Contains("Applikationsschema Strassenmodell im Vergleichsmodell nicht gefunden", modell.AusgabeZeilen);
	}
}
