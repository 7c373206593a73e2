/*
 * Checks how EAModell.getElementTypeNew maps an element's stereotype and element type to
 * ELEMENT_TYPE. A table of cases is written as elements into the Bauwerke package before the model
 * file is opened. Each opened element is then found by its index-based name and its computed type
 * is compared with the expected one.
 */
using System.Xml.Linq;
using Xunit;

public class ElementTypTests
{
	[Fact]
	public void StereotypSchreibweisenErgebenDenModelltyp()
	{
		// The stereotype's spelling counts: FeatureType and featureType expect different results,
		// and an empty stereotype expects TYPE. An Interface with FeatureType expects UNKNOWN, so
		// the element type matters as well as the stereotype.
		var faelle = new[]
		{
			new { Stereotype = "FeatureType", Type = "Class", Erwartet = ELEMENT_TYPE.FEATURE_TYPE },
			new { Stereotype = "featureType", Type = "Class", Erwartet = ELEMENT_TYPE.FEAT },
			new { Stereotype = "TopLevelFeatureType", Type = "Class", Erwartet = ELEMENT_TYPE.ET_FEATURE_TYPE },
			new { Stereotype = "DataType", Type = "Class", Erwartet = ELEMENT_TYPE.DATATYPE },
			new { Stereotype = "Type", Type = "Class", Erwartet = ELEMENT_TYPE.GML_ELEMENT },
			new { Stereotype = "ObjectType", Type = "Class", Erwartet = ELEMENT_TYPE.ET_OBJECT_TYPE_WITH_DM },
			new { Stereotype = "", Type = "Class", Erwartet = ELEMENT_TYPE.TYPE },
			new { Stereotype = "Enumeration", Type = "Enumeration", Erwartet = ELEMENT_TYPE.ENUM },
			new { Stereotype = "CodeList", Type = "Class", Erwartet = ELEMENT_TYPE.ET_CODELIST },
			new { Stereotype = "Union", Type = "Class", Erwartet = ELEMENT_TYPE.CHOICE },
			new { Stereotype = "Unbekannt", Type = "Class", Erwartet = ELEMENT_TYPE.ET_NOTSPECIFIED },
			new { Stereotype = "FeatureType", Type = "Interface", Erwartet = ELEMENT_TYPE.UNKNOWN },
		};
		TestModell modell = new TestModell(m =>
		{
			XElement paket = TestModell.Paket(m, "Bauwerke");
			// The names Fall0, Fall1 and so on follow the table index, so the search below finds
			// case i by name.
			for (int i = 0; i < faelle.Length; i++)
				paket.Add(new XElement("Element", new XAttribute("Name", "Fall" + i), new XAttribute("Type", faelle[i].Type), new XAttribute("Stereotype", faelle[i].Stereotype)));
		});

		for (int i = 0; i < faelle.Length; i++)
		{
			EA.Element element = null;
			foreach (EA.Element kandidat in modell.EAModell.getPackage(modell.Element("Gebaeude")).Elements)
				if (kandidat.Name == "Fall" + i)
					element = kandidat;
			Assert.Equal(faelle[i].Erwartet, EAModell.getElementTypeNew(element));
		}
	}
}
