using System.Linq;
using System.Windows.Forms;
using Xunit;

public class StartTests
{
	private static T Steuerelement<T>(Form form, string name) where T : Control
	{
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
			Assert.Equal(new object[] { "Gebaeudemodell" }, schemas.Items.Cast<object>().ToArray());
			Assert.False(xmlSchema.Enabled);

			schemas.SelectedIndex = 0;

			Assert.True(xmlSchema.Enabled);
			Assert.True(Steuerelement<Button>(fenster, "buttonTaggedValues").Enabled);
			Assert.Equal("Gebaeudemodell", Steuerelement<TextBox>(fenster, "textBoxVergleichsschema").Text);
			fenster.Close();
		}
	}
}
