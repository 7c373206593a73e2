/*
 * Generates one indented UTF-8 XML definition file for each UML element found under an Enterprise
 * Architect application schema package, skipping codelists, enumerations and association classes.
 * writeElements walks the package tree and hands each remaining element to writeElement.
 * writeElement opens a new file in the shared m_writer field and writes the header, description,
 * identifier and name. It then writes one gml:dictionaryEntry per attribute or association role
 * through writeElementAttribute or writeElementAssociation, followed by a classification and
 * supertype references, and closes the file. Properties typed by an enumeration or codelist also
 * get their listed values written inline by writeEnumeration, and the generate* helpers build
 * every URN, gml:id, name and file name from the abbreviation returned by getNamespaceKuerzel.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using System.Windows.Forms;

using EA;
using System.Xml;

partial class DefinitionsWriter : IDisposable
{
    // EA model parameter
    protected Repository m_Repository;
    /// <summary>
    /// Root package whose package tree writeElements walks; the m_writer field below is shared by
    /// every write method, and the nested writers assume writeElement has already opened it.
    /// </summary>
    protected Package m_ApplicationSchema;

    // control parameter
    protected ListBox m_ListBoxAusgaben;

    // configuration parameter
    protected XmlSchemaErzeugungConfiguration m_Configuration;

    // aktuelles UML-Modell
    protected EAModell m_EAModell;

    // XML-Schema Dateischreiber
    protected XmlTextWriter m_writer = null;

    /// <summary>
    /// Only stores references; m_writer stays null until writeElement opens a file, so disposing
    /// before any write closes nothing.
    /// </summary>
    public DefinitionsWriter(Repository pRepository, EA.Package pApplicationSchema, EAModell pEAModell, XmlSchemaErzeugungConfiguration pConf, ListBox listBoxAusgaben)
    {
        this.m_Repository = pRepository;
        this.m_ApplicationSchema = pApplicationSchema;
        m_ListBoxAusgaben = listBoxAusgaben;
        this.m_EAModell = pEAModell;
        this.m_Configuration = pConf;
        m_writer = null;
    }

    /// <summary>
    /// The output folder is read from the configuration on every writeElement call, so a
    /// replacement takes effect from the next element on.
    /// </summary>
    public void setConfiguration(XmlSchemaErzeugungConfiguration pConf)
    {
        this.m_Configuration = pConf;
    }

    /// <summary>
    /// Entry point: produces one definition file for every element of every package collected by
    /// EAModell.getPackagesRecursive starting at the application schema.
    /// </summary>
    public void writeElements()
    {
        ArrayList packagesInModel = new ArrayList();
        EAModell.getPackagesRecursive(m_ApplicationSchema, packagesInModel);

        IEnumerator myEnumerator = packagesInModel.GetEnumerator();
        while (myEnumerator.MoveNext())
        {
            EA.Package currentPackage = myEnumerator.Current as EA.Package;

            // EA collections are addressed through GetAt with a short index, hence the cast of the
            // loop counter.
            for (int i = 0; i < currentPackage.Elements.Count; i++)
            {
                EA.Element element = currentPackage.Elements.GetAt((short)i) as EA.Element;
                ELEMENT_TYPE type = EAModell.getElementTypeNew(element);

                // Codelists, enumerations and association classes get no file of their own;
                // enumeration and codelist values appear instead inside the files of the elements
                // whose properties use them.
                switch (type)
                {
                    case ELEMENT_TYPE.CODELIST:
                        break;
                    case ELEMENT_TYPE.ENUMERATION:
                        break;
                    case ELEMENT_TYPE.ASSOZISTATION_KLASSE:
                        break;
                    default:
                        this.writeElement(element);
                        break;
                };
            }
        }
    }

    /// <summary>
    /// Writes the complete definition file for one element, nesting each property as a
    /// gml:dictionaryEntry and closing the file at the end.
    /// </summary>
    protected void writeElement(EA.Element pElement)
    {
        // start the definition file
        m_writer = new XmlTextWriter(m_Configuration.getDefinitionsPathFolder() + "//" + generateElementFilename(pElement, ".xml"), UTF8Encoding.UTF8);
        m_writer.Formatting = Formatting.Indented;
        m_writer.Indentation = 2;
        m_writer.IndentChar = ' ';

        string elementName = generateElementName(pElement);
        ELEMENT_TYPE elementType = EAModell.getElementTypeNew(pElement);
        string elementGmlId = generateElementGmlId(pElement);
        string elementIdentifier = generateElementIdentifier(pElement);
        string elementDescription = pElement.Notes;
        string kuerzelPackage = m_EAModell.getNamespaceKuerzel(pElement);
        // The codeSpace is "urn:" plus the abbreviation; a null abbreviation concatenates as
        // empty, giving just "urn:".
        string namespacePackage = "urn:" + kuerzelPackage;

        writeDefinitionFileHeader(@"TypeDefinition", elementGmlId);

        m_writer.WriteStartElement(@"gml:description");
        m_writer.WriteString(elementDescription);
        m_writer.WriteEndElement();

        m_writer.WriteStartElement(@"gml:identifier");
        m_writer.WriteAttributeString("codeSpace", namespacePackage);
        m_writer.WriteString(elementIdentifier);
        m_writer.WriteEndElement();

        m_writer.WriteStartElement(@"gml:name");
        m_writer.WriteString(elementName);
        m_writer.WriteEndElement();

        // getElementAttributesAndRelations fills the sorted lists and returns the number of
        // entries; the loop below reads attributeAndRelationTypes by index, i.e. in key order, and
        // each value is either an EA.Attribute or an EA.Connector.
        SortedList attributeAndRelationTypes = new SortedList();
        SortedList attributeAndRelationNames = new SortedList();

        int numberOfAttributes = m_EAModell.getElementAttributesAndRelations(pElement, attributeAndRelationTypes, attributeAndRelationNames);

        // write the attributes as gml:dictionaryEntry
        for (int i = 0; i < numberOfAttributes; i++)
        {
            m_writer.WriteStartElement(@"gml:dictionaryEntry");

            // write type and values of attribute
            EA.Attribute attribute = attributeAndRelationTypes.GetByIndex(i) as EA.Attribute;
            // The as-cast yields null for connector entries, so everything that is not an
            // attribute is written as an association role.
            if (attribute != null)
            {
                writeElementAttribute(pElement, attribute);
            }
            else
            {
                EA.Connector pConnector = attributeAndRelationTypes.GetByIndex(i) as EA.Connector;
                writeElementAssociation(pElement, pConnector);
            }

            m_writer.WriteEndElement();
        }

        // The classification element is written even when empty, as for abstract feature types,
        // enumerations, codelists and any unlisted type; object types are classified as
        // featureType and data types as objectType.
        m_writer.WriteStartElement(@"def:classification");
        switch (elementType)
        {
            case ELEMENT_TYPE.FEATURE_TYPE:
            case ELEMENT_TYPE.RELATION_TYPE:
                m_writer.WriteString(@"featureType");
                break;
            case ELEMENT_TYPE.ABSTRACT_FEATURE_TYPE:
                break;
            case ELEMENT_TYPE.OBJECT_TYPE:
                m_writer.WriteString(@"featureType");
                break;
            case ELEMENT_TYPE.DATA_TYPE:
                m_writer.WriteString(@"objectType");
                break;
            case ELEMENT_TYPE.ENUMERATION:
                break;
            case ELEMENT_TYPE.CODELIST:
                break;
            case ELEMENT_TYPE.UNION:
                m_writer.WriteString(@"unionType");
                break;
        }
        m_writer.WriteEndElement();

        // Each base class becomes a def:supertypeRef with href
        // "urn:xplan:element:<abbreviation>:<name>"; a null abbreviation is replaced by the text
        // "null", giving for example "urn:xplan:element:null:Basis", whereas
        // generateElementIdentifier would leave that segment empty.
        if (pElement.BaseClasses.Count > 0)
        {
            for (int i = 0; i < pElement.BaseClasses.Count; i++)
            {
                EA.Element pBaseClassElement = pElement.BaseClasses.GetAt((short)i) as EA.Element;

                string elementPackageKuerzel = m_EAModell.getNamespaceKuerzel(pBaseClassElement);

                // write the reference to the base class as def:supertypeRef
                if (elementPackageKuerzel == null)
                {
                    elementPackageKuerzel = "null";
                };

                string href = "urn:xplan:element:" + elementPackageKuerzel + ":" + pBaseClassElement.Name;

                m_writer.WriteStartElement("def:supertypeRef");
                m_writer.WriteAttributeString("xlink:href", href);
                m_writer.WriteEndElement();
            }
        }

        // Every element opened in this method is already closed here, so this closes the element
        // still open from writeDefinitionFileHeader.
        m_writer.WriteEndElement();

        // Each finished element is logged, and selecting the last entry keeps the newest message
        // in view.
        string messageString = "Definitions generiert für Element " + elementName;
        m_ListBoxAusgaben.Items.Add(messageString);
        m_ListBoxAusgaben.SelectedIndex = m_ListBoxAusgaben.Items.Count - 1;

        // On success the writer is flushed and closed here; after an exception Dispose closes it.
        m_writer.Flush();
        m_writer.Close();
    }

    /// <summary>
    /// Writes a def:PropertyDefinition for one attribute into the gml:dictionaryEntry that
    /// writeElement has just opened.
    /// </summary>
    protected void writeElementAttribute(EA.Element pElement, EA.Attribute pAttribute)
    {
        String attributeName, attributeIdentifier;

        // generate the strings for the text of the xml attribute tags
        string attributeGmlId = generateAttributeGmlId(pElement, pAttribute);
        attributeName = generateAttributeName(pElement, pAttribute);
        attributeIdentifier = generateAttributeIdentifier(pElement, pAttribute);
        String attributeDescription = pAttribute.Notes;

        string kuerzelPackage = m_EAModell.getNamespaceKuerzel(pElement);
        string namespacePackage = "urn:" + kuerzelPackage;

        // begin of definition
        m_writer.WriteStartElement(@"def:PropertyDefinition");
        m_writer.WriteAttributeString("gml:id", attributeGmlId);

        m_writer.WriteStartElement(@"gml:description");
        m_writer.WriteString(attributeDescription);
        m_writer.WriteEndElement();

        m_writer.WriteStartElement(@"gml:identifier");
        m_writer.WriteAttributeString("codeSpace", namespacePackage);
        m_writer.WriteString(attributeIdentifier);
        m_writer.WriteEndElement();

        m_writer.WriteStartElement(@"gml:name");
        m_writer.WriteString(attributeName);
        m_writer.WriteEndElement();

        // The value type is looked up first by the attribute's classifier id and, if that fails,
        // by the type name; it may still be null, for example for a type not present in the model.
        int typId = pAttribute.ClassifierID;
        // search for the EA.Element for the Valuetype
        EA.Element valueTypElement = m_EAModell.getUMLElementFromAttributId(pElement, typId);
        if (valueTypElement == null)
        {
            // Element nicht gefunden, jetzt über den Namen suchen
            valueTypElement = m_EAModell.getUMLElementFromAttributTyp(pElement, pAttribute.Type);
        }

        // The default is only a placeholder, since valueTypElementType is only read below together
        // with a non-null valueTypElement.
        ELEMENT_TYPE valueTypElementType = default(ELEMENT_TYPE);
        if (valueTypElement != null)
        {
            valueTypElementType = EAModell.getElementTypeNew(valueTypElement);
        }

        // handle cardinalities
        string lower = pAttribute.LowerBound;
        if (lower.CompareTo("") == 0)
            lower = "1";
        
        string upper = pAttribute.UpperBound;
        if (upper.CompareTo("") == 0)
            upper = "1";

        string cardinality;
        // equal bounds are written as a single value
        if (upper.CompareTo(lower) == 0)
        {
                cardinality = lower;
        }
        else
        {   
            cardinality = lower + ".." + upper;
        }
        
        // Listed values are written before the cardinality and inside this PropertyDefinition, so
        // they end up nested in the property rather than at file level.
        if (valueTypElement != null)
        {
            // write additional infos in xml for type "enumeration"
            if (valueTypElementType == ELEMENT_TYPE.ENUMERATION || valueTypElementType == ELEMENT_TYPE.CODELIST)
            {
                this.writeEnumeration(pElement.Name, pAttribute.Name, valueTypElement);
            }
        }

        // write cardinality = min..max
        m_writer.WriteStartElement(@"def:cardinality");
        m_writer.WriteString(cardinality);
        m_writer.WriteEndElement();

        // use the ValueTypeRef to make a reference to the linked element override the ValueType from UML
        if (valueTypElement != null && valueTypElementType != ELEMENT_TYPE.ENUMERATION && valueTypElementType != ELEMENT_TYPE.CODELIST)
        {
            m_writer.WriteStartElement(@"def:valueTypeRef");
            String href = this.generateElementIdentifier(valueTypElement);
            m_writer.WriteAttributeString(@"xlink:href", href);
            m_writer.WriteEndElement();
        }
        else
        {
            // write name of the valueType from UML
            m_writer.WriteStartElement(@"def:valueTypeName");
            m_writer.WriteString(pAttribute.Type);
            m_writer.WriteEndElement();
        }


        // def:type distinguishes this entry from association roles, which writeElementAssociation
        // marks as "associationRole".
        m_writer.WriteStartElement(@"def:type");
        m_writer.WriteString(@"attribute");
        m_writer.WriteEndElement();

        // end of definition
        m_writer.WriteEndElement();
    }

    /// <summary>
    /// Writes a def:PropertyDefinition for the association role on the far side of the connector,
    /// as seen from pElement.
    /// </summary>
    protected void writeElementAssociation(EA.Element pElement, EA.Connector pConnector)
    {
        // assign the connector end and the element on the opposite side of the given association
        ConnectorEnd connectorEnd;
        EA.Element associationRoleElement;

        // If the supplier is another element, the supplier end and element are used; otherwise
        // pElement is the supplier and the client side is taken. In a self-association, where both
        // ids equal pElement's, the client end is chosen.
        if (pConnector.SupplierID != pElement.ElementID)
        {
            connectorEnd = pConnector.SupplierEnd;
            associationRoleElement = m_Repository.GetElementByID(pConnector.SupplierID);
        }
        else
        {
            connectorEnd = pConnector.ClientEnd;
            associationRoleElement = m_Repository.GetElementByID(pConnector.ClientID);
        }

        // The type of the opposite element decides further down whether listed values are inlined
        // and whether a name or a reference is written.
        ELEMENT_TYPE assoziationsRolleTyp = EAModell.getElementTypeNew(associationRoleElement);

        // generate the strings for the text of the xml attribute tags
        String gmlId = this.generateAssociationGmlId(pElement, connectorEnd);
        String assoziationsRolleName = this.generateAssociationName(pElement, connectorEnd);
        String assoziationsRolleIdentifier = this.generateAssociationIdentifier(pElement, connectorEnd);

        string kuerzelPackage = m_EAModell.getNamespaceKuerzel(pElement);
        string namespacePackage = "urn:" + kuerzelPackage;

        m_writer.WriteStartElement(@"def:PropertyDefinition");
        m_writer.WriteAttributeString("gml:id", gmlId);


        m_writer.WriteStartElement(@"gml:description");
        m_writer.WriteString(connectorEnd.RoleNote);
        m_writer.WriteEndElement();

        m_writer.WriteStartElement(@"gml:identifier");
        m_writer.WriteAttributeString("codeSpace", namespacePackage);
        m_writer.WriteString(assoziationsRolleIdentifier);
        m_writer.WriteEndElement();

        m_writer.WriteStartElement(@"gml:name");
        m_writer.WriteString(assoziationsRolleName);
        m_writer.WriteEndElement();

        if (assoziationsRolleTyp == ELEMENT_TYPE.ENUMERATION || assoziationsRolleTyp == ELEMENT_TYPE.CODELIST)
        {
            // write additional infos in xml for type "enumeration" into out-file
            this.writeEnumeration(pElement.Name, connectorEnd.Role, associationRoleElement);
        }

        // write type cardinality
        m_writer.WriteStartElement(@"def:cardinality");
        // The connector end's cardinality string is written unchanged, without the empty-to-1
        // defaulting applied to attributes.
        m_writer.WriteString(connectorEnd.Cardinality);
        m_writer.WriteEndElement();

        // Enumerations and codelists are named by their element name; every other role type is
        // referenced by its element URN.
        switch (assoziationsRolleTyp)
        {
            case ELEMENT_TYPE.ENUMERATION:
            case ELEMENT_TYPE.CODELIST:
                // write type name in UML
                m_writer.WriteStartElement(@"def:valueTypeName");
                m_writer.WriteString(associationRoleElement.Name);
                m_writer.WriteEndElement();
                break;
            default:
                // write valueTypeRef
                m_writer.WriteStartElement(@"def:valueTypeRef");
                String href = this.generateElementIdentifier(associationRoleElement);
                m_writer.WriteAttributeString("xlink:href", href);
                m_writer.WriteEndElement();
                break;
        }
        m_writer.WriteStartElement(@"def:type");
        m_writer.WriteString(@"associationRole");
        m_writer.WriteEndElement();

        // end of definition
        m_writer.WriteEndElement();
    }

    /// <summary>
    /// writes the values of the enumeration as gml:dictionaryEntry with ListedValueDefinition
    /// </summary>
    /// <param name="elementName">The name of the element, the given enumeration is used in</param>
    /// <param name="attributeName">The name of the attribute or association role typed by the enumeration</param>
    /// <param name="pEnumeration">The enumeration</param>
    protected void writeEnumeration(String elementName, String attributeName, EA.Element pEnumeration)
    {
        // generate the strings for the text of the xml attribute tags
        string kuerzelPackageEnum = m_EAModell.getNamespaceKuerzel(pEnumeration);
        // All listed values use the enumeration's own package abbreviation as codeSpace, whereas
        // their identifiers also carry the using element and property.
        String href = "urn:" + kuerzelPackageEnum;

        // Each UML attribute of the enumeration is treated as one listed value.
        foreach (EA.Attribute enumNameAndValue in pEnumeration.Attributes)
        {

            String identifier;
            String gmlId;

            // without a default value the name identifies the value, otherwise the default value
            if (enumNameAndValue.Default.CompareTo("") == 0)
            {
                // With abbreviation "ab", element "Foo", property "art", enumeration "ArtEnum" and
                // a value without default named "X", this yields
                // "urn:xplan:enum:ab:Foo:art:ArtEnum:X" and gml:id "ab_Foo_art_ArtEnum_X".
                identifier = "urn:xplan:enum:" + kuerzelPackageEnum + ":" + elementName + ":" + attributeName + ":" + pEnumeration.Name + ":" + enumNameAndValue.Name;
                gmlId = kuerzelPackageEnum + "_" + elementName + "_" + attributeName + "_" + pEnumeration.Name + "_" + enumNameAndValue.Name;
            }
            else
            {
                // A value with default "1000" uses that instead of its name, giving
                // "urn:xplan:enum:ab:Foo:art:ArtEnum:1000" and gml:id "ab_Foo_art_ArtEnum_1000";
                // gml:name still carries the attribute name.
                identifier = "urn:xplan:enum:" + kuerzelPackageEnum + ":" + elementName + ":" + attributeName + ":" + pEnumeration.Name + ":" + enumNameAndValue.Default;
                gmlId = kuerzelPackageEnum + "_" + elementName + "_" + attributeName + "_" + pEnumeration.Name + "_" + enumNameAndValue.Default;
            }
            // begin of definition
            m_writer.WriteStartElement(@"gml:dictionaryEntry");

  

            // write type
            m_writer.WriteStartElement(@"ListedValueDefinition");
            m_writer.WriteAttributeString("gml:id", gmlId);


            // The description element is left out entirely when the value has no notes, whereas
            // element and property descriptions are written even when empty.
            if (enumNameAndValue.Notes.CompareTo("") != 0)
            {
                m_writer.WriteStartElement(@"gml:description");
                m_writer.WriteString(enumNameAndValue.Notes);
                m_writer.WriteEndElement();
            }

            m_writer.WriteStartElement(@"gml:identifier");
            m_writer.WriteAttributeString("codeSpace", href);
            m_writer.WriteString(identifier);
            m_writer.WriteEndElement();

            m_writer.WriteStartElement(@"gml:name");
            m_writer.WriteString(enumNameAndValue.Name);
            m_writer.WriteEndElement();

            // Closes ListedValueDefinition; the call after it closes the gml:dictionaryEntry
            // opened for this value.
            m_writer.WriteEndElement();

            // end of definition
            m_writer.WriteEndElement();
        }
    }

    /// <summary>
    /// For abbreviation "ab" and element "Foo", the element helpers give identifier
    /// "urn:xplan:element:ab:Foo", file name "ab_Foo" plus extension, gml:id "ab_Foo" and name
    /// "ab:Foo".
    /// </summary>
    protected String generateElementIdentifier(EA.Element pElement)
    {
        String namespaceKuerzel = m_EAModell.getNamespaceKuerzel(pElement);
        String identifier = "urn:xplan:element:" + namespaceKuerzel + ":" + pElement.Name;
        return identifier;
    }

    protected String generateElementFilename(EA.Element pElement, String extension)
    {
        String namespaceKuerzel = m_EAModell.getNamespaceKuerzel(pElement);
        String name = namespaceKuerzel + "_" + pElement.Name + extension;
        return name;
    }

    protected String generateElementGmlId(EA.Element pElement)
    {
        String namespaceKuerzel = m_EAModell.getNamespaceKuerzel(pElement);
        String gmlId = namespaceKuerzel + "_" + pElement.Name;
        return gmlId;
    }

    protected String generateElementName(EA.Element pElement)
    {
        String namespaceKuerzel = m_EAModell.getNamespaceKuerzel(pElement);
        String name = namespaceKuerzel + ":" + pElement.Name;
        return name;
    }

    /// <summary>
    /// For attribute "bar" of "Foo" in "ab", the attribute helpers give
    /// "urn:xplan:element:ab:Foo:attribute:bar", gml:id "ab_Foo_bar" and name "ab:bar"; the
    /// abbreviation always comes from the owning element.
    /// </summary>
    protected String generateAttributeIdentifier(EA.Element pElement, EA.Attribute pAttribute)
    {
        String namespaceKuerzel = m_EAModell.getNamespaceKuerzel(pElement);
        String identifier = "urn:xplan:element:" + namespaceKuerzel + ":" + pElement.Name + ":attribute:" + pAttribute.Name;
        return identifier;
    }

    protected String generateAttributeGmlId(EA.Element pElement, EA.Attribute pAttribute)
    {
        String namespaceKuerzel = m_EAModell.getNamespaceKuerzel(pElement);
        String gmlId = namespaceKuerzel + "_" + pElement.Name + "_" + pAttribute.Name;
        return gmlId;
    }

    protected String generateAttributeName(EA.Element pElement, EA.Attribute pAttribute)
    {
        String namespaceKuerzel = m_EAModell.getNamespaceKuerzel(pElement);
        String name = namespaceKuerzel + ":" + pAttribute.Name;
        return name;
    }

    /// <summary>
    /// Role "plan" of "Foo" in "ab" gives "urn:xplan:element:ab:Foo:association-role:plan"; the
    /// gml:id and name helpers below follow the same pattern as the attribute ones.
    /// </summary>
    protected String generateAssociationIdentifier(EA.Element pElement, ConnectorEnd pConnectorEnd)
    {
        String namespaceKuerzel = m_EAModell.getNamespaceKuerzel(pElement);
        String identifier = "urn:xplan:element:" + namespaceKuerzel + ":" + pElement.Name + ":association-role:" + pConnectorEnd.Role;
        return identifier;
    }

    protected String generateAssociationGmlId(EA.Element pElement, ConnectorEnd pConnectorEnd)
    {
        String namespaceKuerzel = m_EAModell.getNamespaceKuerzel(pElement);
        String gmlId = namespaceKuerzel + "_" + pElement.Name + "_" + pConnectorEnd.Role;
        return gmlId;
    }

    protected String generateAssociationName(EA.Element pElement, ConnectorEnd pConnectorEnd)
    {
        String namespaceKuerzel = m_EAModell.getNamespaceKuerzel(pElement);
        String name = namespaceKuerzel + ":" + pConnectorEnd.Role;
        return name;
    }

    #region IDisposable Members

    /// <summary>
    /// m_writer still holds the last writer after writeElement returns, so Dispose closes whichever
    /// writer was opened last, including one left open when a write threw.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        if (disposing && m_writer != null)
            m_writer.Close();
    }

    public void Dispose()
    {
        Dispose(true);
        System.GC.SuppressFinalize(this);
    }

    #endregion

}; // end class DefinitionsWriter
