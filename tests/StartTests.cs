/*
 * Drives the main window and two dialogs through their controls, found by name, then checks the
 * effects on the configuration and the model file. Each form is shown first, then its controls are
 * set and its buttons clicked with PerformClick. Afterwards the configuration, the output folder
 * or the model files are inspected.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

public class StartTests
{
	private static T Steuerelement<T>(Form form, string name) where T : Control
	{
		// The search includes nested containers; Single fails the test when no control, or more
		// than one, has the name.
		return (T)form.Controls.Find(name, true).Single();
	}

	[Fact]
	public void HauptfensterOeffnetModellUndGibtJobsNachSchemawahlFrei()
	{
		TestModell vorlage = new TestModell();
		using (Hauptfenster fenster = new Hauptfenster(vorlage.ModellPfad))
		{
			fenster.Show();
			ComboBox schemas = Steuerelement<ComboBox>(fenster, "comboBoxApplikationsschema");
			Button xmlSchema = Steuerelement<Button>(fenster, "buttonXmlSchema");
			// Gebaeudemodell is the only application schema offered, and the XML schema job stays
			// disabled until one is selected.
			Assert.Equal(new object[] { "Gebaeudemodell" }, schemas.Items.Cast<object>().ToArray());
			Assert.False(xmlSchema.Enabled);

			schemas.SelectedIndex = 0;

			Assert.True(xmlSchema.Enabled);
			Assert.True(Steuerelement<Button>(fenster, "buttonTaggedValues").Enabled);
			// Selecting a schema also fills the comparison schema name with it.
			Assert.Equal("Gebaeudemodell", Steuerelement<TextBox>(fenster, "textBoxVergleichsschema").Text);
			fenster.Close();
		}
	}

	[Fact]
	public void EinstellungenWerdenUebernommen()
	{
		TestModell modell = new TestModell();
		string ziel = Path.Combine(modell.Ordner, "Ausgabe");
		using (ConfigDialog dialog = new ConfigDialog(modell.Konfiguration))
		{
			dialog.Show();
			Steuerelement<TextBox>(dialog, "textBoxAusgabeOrdner").Text = ziel;
			Steuerelement<TextBox>(dialog, "textBoxSchemaFolder").Text = "XSD";
			// Definitions are switched off and superclass properties on, while the enumeration
			// dictionaries box is left alone and is expected to stay true afterwards.
			Steuerelement<CheckBox>(dialog, "checkBoxDefinitions").Checked = false;
			Steuerelement<CheckBox>(dialog, "checkBoxSuperclassProperties").Checked = true;
			Steuerelement<Button>(dialog, "buttonUebernehmen").PerformClick();
		}

		Assert.Equal(ziel, modell.Konfiguration.getOutputPathFolder());
		// Taking over the settings creates the output folder.
		Assert.True(Directory.Exists(ziel));
		Assert.Equal("XSD", modell.Konfiguration.getSchemaFolder());
		Assert.False(modell.Konfiguration.getGenerateDefinitions());
		Assert.True(modell.Konfiguration.getAddSuperclassProperties());
		Assert.True(modell.Konfiguration.getGenerateEnumerationDictionaries());
	}

	[Fact]
	public void TaggedValuesBearbeitenUndModellUeberschreiben()
	{
		TestModell modell = new TestModell();
		// The dialog edits the opened model at ModellPfad. When it closes with overwrite checked,
		// original is expected to hold the edited model, and its earlier content survives as
		// Original_original.eap.
		string original = Path.Combine(modell.Ordner, "Original.eap");
		File.Copy(modell.ModellPfad, original);
		using (CPPExample.TaggedValues dialog = new CPPExample.TaggedValues(modell.Schema, original, modell.ModellPfad, modell.Ausgaben))
		{
			dialog.Show();
			TextBox name = Steuerelement<TextBox>(dialog, "textBoxTaggetValueName");
			TextBox wert = Steuerelement<TextBox>(dialog, "textBoxTaggedValueWert");
			Button ausfuehren = Steuerelement<Button>(dialog, "buttonAusfuehren");

			Steuerelement<RadioButton>(dialog, "radioButtonElemente").Checked = true;
			name.Text = "status";
			wert.Text = "neu";
			// Adding with Elemente selected gives the tag to classes, checked here on Dachform and
			// Person.
			ausfuehren.PerformClick();
			Assert.Equal("neu", EAModell.getTaggedValue(modell.Element("Dachform"), "status"));
			Assert.Equal("neu", EAModell.getTaggedValue(modell.Element("Person"), "status"));

			Steuerelement<RadioButton>(dialog, "radioButtonUmbenennen").Checked = true;
			name.Text = "status";
			wert.Text = "zustand";
			ausfuehren.PerformClick();
			// After the rename no status tag is left, so getTaggedValue returns an empty string
			// for it.
			Assert.Equal("", EAModell.getTaggedValue(modell.Element("Person"), "status"));
			Assert.Equal("neu", EAModell.getTaggedValue(modell.Element("Person"), "zustand"));

			Steuerelement<RadioButton>(dialog, "radioButtonDeleteTaggedValue").Checked = true;
			name.Text = "zustand";
			ausfuehren.PerformClick();
			Assert.Equal(0, EAModell.getTaggedValueAnz(modell.Element("Person"), "zustand"));

			Steuerelement<RadioButton>(dialog, "radioButtonSequenceNumbers").Checked = true;
			// Renumbering from 10 gives Person's attributes 10 and 11, and the referenced end of
			// its association 12.
			Steuerelement<TextBox>(dialog, "textBoxSequenceNumbersStart").Text = "10";
			ausfuehren.PerformClick();
			Assert.Equal(new[] { "10", "11", "12" }, modell.Element("Person").Attributes.Cast<EA.Attribute>().Select(a => EAModell.getTaggedValue(a, "sequenceNumber")).Concat(
				new[] { EAModell.getTaggedValue(EAModell.getReferencedEnd(modell.Element("Person"), modell.Element("Person").Connectors.Cast<EA.Connector>().Single(c => c.Type == "Association")), "sequenceNumber") }));
			// A start that is not an integer only writes a message and leaves the numbers as they
			// were.
			Steuerelement<TextBox>(dialog, "textBoxSequenceNumbersStart").Text = "zehn";
			ausfuehren.PerformClick();
			Assert.Equal("Der Start der Sequence Numbers ist keine ganze Zahl", Steuerelement<TextBox>(dialog, "textBoxAusgabe").Text);
			Assert.Equal("10", EAModell.getTaggedValue(modell.Element("Person").Attributes.GetAt(0) as EA.Attribute, "sequenceNumber"));

			Steuerelement<CheckBox>(dialog, "checkBoxModellueberschreiben").Checked = true;
			Steuerelement<Button>(dialog, "buttonBeenden").PerformClick();
		}

		Assert.Equal(File.ReadAllText(modell.ModellPfad), File.ReadAllText(original));
		Assert.Contains("Value=\"12\"", File.ReadAllText(original));
		Assert.DoesNotContain("Value=\"12\"", File.ReadAllText(Path.Combine(modell.Ordner, "Original_original.eap")));
	}
}
