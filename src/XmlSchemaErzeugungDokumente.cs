using System.IO;
using System.Xml;

using EA;
using Attribute = EA.Attribute;

/// <summary>
/// Opens the schema and dictionary documents that schemaErzeugen and the transform methods write into.
/// </summary>
internal partial class XmlSchemaErzeugung
{
    /// <summary>
    /// Opens the "schema" element: the XSD namespace is the default one, so the body writes its elements
    /// without a prefix. GML is imported from the GML folder beside the schema files.
    /// </summary>
    protected void startXmlSchemaDocument(Package pPackage, XmlTextWriter pWriter, string targetNamespace, string targetNamespaceKuerzel, string version)
    {
        pWriter.WriteStartDocument();
        pWriter.WriteStartElement("schema", m_Configuration.getXmlSchemaNamespace());
        pWriter.WriteAttributeString("xmlns", targetNamespaceKuerzel, null, targetNamespace);
        pWriter.WriteAttributeString("xmlns", "gml", null, m_Configuration.getGmlNamespace());
        pWriter.WriteAttributeString("targetNamespace", targetNamespace);
        pWriter.WriteAttributeString("elementFormDefault", "qualified");
        pWriter.WriteAttributeString("version", version);
        pWriter.WriteStartElement("import");
        pWriter.WriteAttributeString("namespace", m_Configuration.getGmlNamespace());
        pWriter.WriteAttributeString("schemaLocation", "GML/gml.xsd");
        pWriter.WriteEndElement(); // "import"
    }

    /// <summary>
    /// Opens the enumeration dictionary and leaves its "Dictionary" root open for transformEnumeration.
    /// </summary>
    protected void initializeEnumerationDictionaryGeneration()
    {
        string name = m_Configuration.getEnumerationDictionaryName();
        m_EnumerationDictionaryWriter = startDictionary(m_Configuration.getEnumerationDictionaryPathFolder() + Path.DirectorySeparatorChar + name + ".xml",
            name, "", name);
    }

    /// <summary>
    /// A code list adds nothing to the schema, where its properties are of type gml:CodeType. With code-list
    /// dictionaries on it gets a dictionary file of its own, one definition per code in the profile.
    /// </summary>
    protected bool transformCodeList(Element pElement)
    {
        if (!m_Configuration.getGenerateCodeListDictionaries())
            return true;
        string codeListName = pElement.Name;
        XmlTextWriter writer = startDictionary(m_Configuration.getCodeListDictionaryPathFolder() + Path.DirectorySeparatorChar + generateCodeListDictionaryName(pElement) + ".xml",
            codeListName.Replace(":", "_"), pElement.Notes, codeListName);
        for (int i = 0; i < pElement.Attributes.Count; i++)
        {
            Attribute pEAAttribute = pElement.Attributes.GetAt((short)i) as Attribute;
            if (EAModell.includedInProfile(m_Profile, pEAAttribute))
            {
                // As for enumerations, the code is the initial value, else the attribute name.
                string code = pEAAttribute.Default.CompareTo("") == 0 ? pEAAttribute.Name : pEAAttribute.Default;
                string fullCode = codeListName + ":" + code;
                writer.WriteStartElement("dictionaryEntry");
                writer.WriteStartElement("Definition");
                writer.WriteAttributeString("gml:id", fullCode.Replace(":", "_"));
                writer.WriteElementString("description", pEAAttribute.Notes);
                writer.WriteStartElement("identifier");
                writer.WriteAttributeString("codeSpace", m_identifierCodespace);
                writer.WriteString(fullCode);
                writer.WriteEndElement();    // identifier
                writer.WriteElementString("name", code);
                writer.WriteEndElement();    // Definition
                writer.WriteEndElement();    // dictionaryEntry
            }
        }
        writer.WriteEndElement(); // "Dictionary"
        writer.Flush();
        writer.Close();
        return true;
    }

    /// <summary>
    /// Opens a GML dictionary file: GML is the default namespace, so the entries are written without a prefix.
    /// </summary>
    private XmlTextWriter startDictionary(string path, string gmlId, string description, string identifier)
    {
        XmlTextWriter writer = new XmlTextWriter(path, System.Text.Encoding.UTF8);
        writer.Formatting = Formatting.Indented;
        writer.Indentation = 2;
        writer.IndentChar = ' ';
        writer.WriteStartDocument();
        writer.WriteStartElement("Dictionary", m_Configuration.getGmlNamespace());
        writer.WriteAttributeString("xmlns", "gml", null, m_Configuration.getGmlNamespace());
        writer.WriteAttributeString("gml:id", gmlId);
        writer.WriteElementString("description", description);
        writer.WriteStartElement("identifier");
        writer.WriteAttributeString("codeSpace", m_identifierCodespace);
        writer.WriteString(identifier);
        writer.WriteEndElement();    // identifier
        return writer;
    }
}
