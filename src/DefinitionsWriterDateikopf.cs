/// <summary>
/// Opens the definition files that DefinitionsWriter fills.
/// </summary>
partial class DefinitionsWriter
{
    // Namespace of the definition elements; the root makes it the default namespace as well.
    protected const string DefinitionsNamespace = "urn:xplan:def";

    /// <summary>
    /// XML declaration and the root element with its gml:id, declaring every prefix the body writes.
    /// </summary>
    protected void writeDefinitionFileHeader(string rootElementName, string gmlId)
    {
        m_writer.WriteStartDocument();
        m_writer.WriteStartElement(rootElementName, DefinitionsNamespace);
        m_writer.WriteAttributeString("xmlns", "def", null, DefinitionsNamespace);
        m_writer.WriteAttributeString("xmlns", "gml", null, m_Configuration.getGmlNamespace());
        m_writer.WriteAttributeString("xmlns", "xlink", null, "http://www.w3.org/1999/xlink");
        m_writer.WriteAttributeString("gml:id", gmlId);
    }
}
