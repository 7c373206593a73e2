/// <summary>
/// The document properties of the workbook that DocumentationWriterExcel writes.
/// </summary>
partial class DocumentationWriterExcel
{
	/// <summary>
	/// Title (the application schema's name) and creation date of the workbook.
	/// </summary>
	protected void writeDocumentProperties()
	{
		m_writer.WriteStartElement("DocumentProperties", "urn:schemas-microsoft-com:office:office");
		m_writer.WriteElementString("Title", m_ApplicationSchema.Name);
		m_writer.WriteElementString("Created", System.DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ"));
		m_writer.WriteEndElement(); //DocumentProperties
	}
}
