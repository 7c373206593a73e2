/// <summary>
/// Opens the documentation files that the write methods of DocumentationWriter fill.
/// </summary>
internal partial class DocumentationWriter
{
    /// <summary>
    /// Writes the XML declaration and opens the root element, which the caller closes.
    /// </summary>
    protected void writeDocumentationFileHeader(string rootElementName)
    {
        m_writer.WriteStartDocument();
        m_writer.WriteStartElement(rootElementName);
    }
}
