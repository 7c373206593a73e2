using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;

// Windows Forms under Mono keeps shared state that is not safe for forms built on several threads at once.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The example model copied into a folder of its own, opened and mapped the way the main window does it; the
/// outputs of the jobs land in that folder.
/// </summary>
internal class TestModell
{
	public readonly string Ordner;
	public readonly string ModellPfad;
	public readonly EA.Repository Repository = new EA.Repository();
	public readonly EAModell EAModell;
	public readonly EA.Package Schema;
	public readonly XmlSchemaErzeugungConfiguration Konfiguration = new XmlSchemaErzeugungConfiguration();
	public readonly ListBox Ausgaben = new ListBox();

	/// <summary>
	/// The test host runs from the SDK's folder, where AppConfigPath would look for the configuration: it is
	/// pointed at the test's output folder, which holds a copy of AppConfig.
	/// </summary>
	static TestModell()
	{
		AppConfigPath pfad = new AppConfigPath();
		typeof(AppConfigPath).GetField("m_Path", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(pfad, AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar);
		typeof(AppConfigPath).GetField("m_AppPathInstance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, pfad);
	}

	/// <param name="aendern">changes the model file before it is opened</param>
	public TestModell(Action<XDocument> aendern = null, string dateiname = "Beispielmodell.eap")
	{
		Ordner = Path.Combine(Path.GetTempPath(), "uml-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(Ordner);
		ModellPfad = Path.Combine(Ordner, dateiname);
		XDocument modell = XDocument.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Beispielmodell.eap"));
		if (aendern != null)
			aendern(modell);
		modell.Save(ModellPfad);
		Assert(Repository.OpenFile(ModellPfad));
		EAModell = new EAModell(Ausgaben);
		EAModell.generateMaps(Repository, MODUS.XML_SCHEMA, Ausgaben);
		ArrayList schemas = new ArrayList();
		EAModell.getApplicationSchemas(Repository.Models.GetAt(0) as EA.Package, schemas);
		Schema = schemas[0] as EA.Package;
		EAModell.generateElementMapApplicationSchema(Schema);
		Konfiguration.readTransformItems(AppConfigPath.getInstance().getPath() + "UML-Transformation.ini");
		Konfiguration.setModelPathFolder(Ordner);
		Konfiguration.setGmlVersion("GML 3.2.1");
	}

	private static void Assert(bool condition)
	{
		if (!condition)
			throw new InvalidOperationException("Modell kann nicht geöffnet werden");
	}

	public string[] AusgabeZeilen
	{
		get { return Ausgaben.Items.Cast<object>().Select(o => o.ToString()).ToArray(); }
	}

	public EA.Element Element(string name)
	{
		return (EAModell.getElementNameMap().Values.Cast<EA.Element>()).First(e => e.Name == name);
	}

	/// <summary>The XML element of a class of the model file, for changes before opening.</summary>
	public static XElement Klasse(XDocument modell, string name)
	{
		return modell.Descendants("Element").First(e => (string)e.Attribute("Name") == name);
	}

	public static XElement Paket(XDocument modell, string name)
	{
		return modell.Descendants("Package").First(e => (string)e.Attribute("Name") == name);
	}
}
