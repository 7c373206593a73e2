/*
 * Compares one UML element of a model with its counterpart in a comparison model and reports each
 * difference. Each difference is marked as allowed or not allowed in a minor revision.
 * compareElements is the entry point: it checks stereotypes, superclasses, tagged values and
 * notes, then dispatches by stereotype to a property, enumeration or codelist comparison. Every
 * check appends to two parallel ArrayLists: a message in differences and, at the same index, a
 * bool in allowedInMinorRevision. Properties and items are paired by name or code and flagged
 * processed when paired; the unpaired ones on each side are reported as added or removed. Results
 * go to m_writer and the list box, and the constructor leaves the writer and both EAModell fields
 * null, so they must be set before any comparison runs.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Windows.Forms;
using EA;

public partial class UMLModelCompareModule : IDisposable
{
    #region Attribute

    /// <summary>
    /// Repository of the current model; its IDs resolve connector ends of the elements being
    /// compared.
    /// </summary>
    protected Repository m_pRepository;
    protected Package m_pApplicationSchema;
    /// <summary>
    /// Model helper for the current side; compareElementProperties and compareElementProperty call
    /// it, so it must be non-null by then.
    /// </summary>
    protected EAModell m_pEAModell;
    protected string m_xmlns;

    /// <summary>
    /// Comparison-side counterparts of the fields above; connector ends of comparison elements are
    /// resolved against m_pRepositoryComp, not m_pRepository.
    /// </summary>
    protected Repository m_pRepositoryComp;
    protected Package m_pApplicationSchemaComp;
    protected EAModell m_pEAModellComp;
    protected string m_applicationSchemaCompName;
    protected string m_modelPath;
    protected string m_compModelPath;
    protected string m_resultsPath;
    /// <summary>
    /// Report file writer; the constructor sets it to null, so it must be opened before
    /// compareElements writes to it.
    /// </summary>
    protected StreamWriter m_writer;

    /// <summary>
    /// Defaults to true in the constructor and is changed only through the setter below.
    /// </summary>
    protected bool m_checkUpwardCompatibility;

    /// <summary>
    /// Output list box that writeAusgabe appends to and scrolls.
    /// </summary>
    protected ListBox m_listBoxAusgaben;

    #endregion


    #region Konstruktoren

    /// <summary>
    /// Stores the current-side repository, package, path and list box; every comparison-side
    /// reference, the model helpers and the writer start as null.
    /// </summary>
    public UMLModelCompareModule(Repository pRepository, Package pApplicationSchema, string modelPath, ListBox listBoxAusgaben)
    {
        m_pRepository = pRepository;
        m_pApplicationSchema = pApplicationSchema;
        m_pEAModell = null;
        m_modelPath = modelPath;

        m_pRepositoryComp = null;
        m_pApplicationSchemaComp = null;
        m_pEAModellComp = null;
        m_compModelPath = null;
        m_writer = null;
        m_checkUpwardCompatibility = true;

        m_listBoxAusgaben = listBoxAusgaben;
    }

    #endregion

    private void cleanUp()
    {
    }

    public void setCompModelApplicationSchemaName(string modelName)
    {
        m_applicationSchemaCompName = modelName;
    }

    public string getCompModelApplicationSchemaName()
    {
        return m_applicationSchemaCompName;
    }

    public void setCompModelPath(string path)
    {
        m_compModelPath = path;
    }

    public string getCompModelPath()
    {
        return m_compModelPath;
    }

    public void setResultsPath(string path)
    {
        m_resultsPath = path;
    }

    public string getResultsPath()
    {
        return m_resultsPath;
    }

    public void setCheckUpwardCompatibility(bool b)
    {
        m_checkUpwardCompatibility = b;
    }

    public bool getCheckUpwardCompatibility()
    {
        return m_checkUpwardCompatibility;
    }
    
    /// <summary>
    /// Builds the parallel difference and flag lists for one element pair, then writes either the
    /// differences or a single "no differences" line.
    /// </summary>
    protected void compareElements(Element pElement, Element pElementComp)
    {
        ArrayList differences = new ArrayList();
        ArrayList allowedInMinorRevision = new ArrayList();

        string stereotypeName = pElement.Stereotype;
        string stereotypeNameComp = pElementComp.Stereotype;
        string difference;
        bool stereotypesEqual;

        // vergleiche Stereotypes
        if (stereotypeName.ToUpper().CompareTo(stereotypeNameComp.ToUpper()) != 0)
        {
            difference = "Unterschiedliche Stereotypes: " + stereotypeName + " // " + stereotypeNameComp;
            differences.Add(difference);
            allowedInMinorRevision.Add(false);
            stereotypesEqual = false;
        }
        else
        {
            stereotypesEqual = true;
        }

        // vergleiche Oberklassen
        compareSuperClasses(pElement, pElementComp, differences, allowedInMinorRevision);
        
        // vergleiche Tagged Values
        if (stereotypesEqual)
        {
            compareTaggedValues(pElement, pElementComp, differences, allowedInMinorRevision);
        }

        // vergleiche Notes ("Def:")
        if (pElement.Notes.CompareTo(pElementComp.Notes) != 0)
        {
            differences.Add("Geänderte Definition");
            allowedInMinorRevision.Add(true);
        }

        if (stereotypesEqual) {
            // vergleiche Eigenschaften / zusätzliche Eigenschaften
            if (stereotypeName.ToUpper().CompareTo("FEATURETYPE") == 0 ||
                stereotypeName.ToUpper().CompareTo("DATATYPE") == 0 ||
                stereotypeName.ToUpper().CompareTo("TYPE") == 0)
            {
                compareElementProperties(pElement, pElementComp, differences, allowedInMinorRevision);
            }
            else if (stereotypeName.ToUpper().CompareTo("ENUMERATION") == 0)
            {
                compareEnumerations(pElement, pElementComp, differences, allowedInMinorRevision);
            }
            else if (stereotypeName.ToUpper().CompareTo("CODELIST") == 0)
            {
                compareCodelists(pElement, pElementComp, differences, allowedInMinorRevision);
            }
        }

        // schreibe Differenzen in Datei und Output-Liste
        if (differences.Count > 0)
        {
            writeDifferences(pElement.Name, differences, allowedInMinorRevision);
        }
        else
        {
            string underline;

            // The underline is sized to the bare name, not the whole line; for an element "Foo"
            // the line is "Foo: Keine Unterschiede" followed by "===".
            int elemNameLength = pElement.Name.Length;
            string elemName = pElement.Name + ": Keine Unterschiede"; 

            writeDatei(elemName, 0, false);
            writeAusgabe(elemName, 0);

            underline = new string('=', elemNameLength);
            m_writer.WriteLine(underline);
            m_writer.WriteLine();
        }
    }
    
    /// <summary>
    /// Finds superclass names present on only one side; names are compared case-sensitively and
    /// only by name, so a renamed superclass shows as one added and one removed.
    /// </summary>
    protected void compareSuperClasses(Element pElement,
                                       Element pElementComp,
                                       ArrayList differences,
                                       ArrayList allowedInMinorRevision)
    {
        // alle Superklassen des zu vergleichenden Elements holen
        ArrayList superclasses = new ArrayList();
        int numSuperclasses = EAModell.getSuperclasses(pElement, superclasses);

        // alle Superklassen des Vergleichselements holen
        ArrayList superclassesComp = new ArrayList();
        int numSuperclassesComp = EAModell.getSuperclasses(pElementComp, superclassesComp);

        string difference;

        // j is declared outside the inner loop so its final value tells whether a break occurred;
        // j equal to the count means no comparison superclass had this name.
        for (int i = 0, j = 0; i < numSuperclasses; ++i)
        {
            string superclassName = (superclasses[i] as Element).Name;

            for (j = 0; j < numSuperclassesComp; ++j)
            {
                string superclassNameComp = (superclassesComp[j] as Element).Name;

                if (superclassName.CompareTo(superclassNameComp) == 0)
                    break;
            }

            if (j == numSuperclassesComp)
            {
                // neue Superklasse
                difference = "Neue Oberklasse: " + superclassName;

                differences.Add(difference);
                allowedInMinorRevision.Add(false);
            }
        }

        // Reverse pass, using Count rather than the returned count, reports comparison
        // superclasses absent from the current element.
        for (int i = 0, j = 0; i < superclassesComp.Count; ++i)
        {
            string superclassNameComp = (superclassesComp[i] as Element).Name;

            for (j = 0; j < superclasses.Count; ++j)
            {
                if ((superclasses[j] as Element).Name.CompareTo(superclassNameComp) == 0)
                    break;
            }

            if (j == superclasses.Count)
            {
                // Superklasse wurde entfernt
                difference = "Entfernte Oberklasse: " + superclassNameComp;

                differences.Add(difference);
                allowedInMinorRevision.Add(false);
            }
        }
    }

    /// <summary>
    /// Checks two tagged values, but only when the current element is classified as a data type,
    /// enumeration or codelist.
    /// </summary>
    protected void compareTaggedValues(Element pElement,
                                       Element pElementComp,
                                       ArrayList differences,
                                       ArrayList allowedInMinorRevision)
    {
        ELEMENT_TYPE elementType = EAModell.getElementTypeNew(pElement);

        if ((elementType == ELEMENT_TYPE.DATATYPE) || (elementType == ELEMENT_TYPE.ENUMERATION) || (elementType == ELEMENT_TYPE.CODELIST))
        {
            string taggedValueOwn = EAModell.getTaggedValue(pElement, "byValuePropertyType");
            string taggedValueComp = EAModell.getTaggedValue(pElementComp, "byValuePropertyType");

            // A changed byValuePropertyType is allowed in a minor revision, whereas a changed
            // noPropertyType below is not.
            if (taggedValueOwn.CompareTo(taggedValueComp) != 0)
            {
                string difference =
                    "Unterschiedliche Werte des Tagged Value \"byValuePropertyType\": " + taggedValueOwn +
                    " / " + taggedValueComp;

                differences.Add(difference);
                allowedInMinorRevision.Add(true);
            }

            taggedValueOwn = EAModell.getTaggedValue(pElement, "noPropertyType");
            taggedValueComp = EAModell.getTaggedValue(pElementComp, "noPropertyType");

            if (taggedValueOwn.CompareTo(taggedValueComp) != 0)
            {
                string difference =
                    "Unterschiedliche Werte des Tagged Value \"noPropertyType\": " + taggedValueOwn +
                    " / " + taggedValueComp;

                differences.Add(difference);
                allowedInMinorRevision.Add(false);
            }
        }
    }

    /// <summary>
    /// Collects attributes and connectors of both elements into ElementPropertyStruct lists, pairs
    /// them by name, compares each pair and reports the unpaired ones.
    /// </summary>
    protected void compareElementProperties(Element pElement,
                                            Element pElementComp,
                                            ArrayList differences,
                                            ArrayList allowedInMinorRevision)
    {
        ArrayList ownProperties = new ArrayList();
        ArrayList otherProperties = new ArrayList();

        SortedList eaAttributesAndRelations = new SortedList();
        SortedList eaAttributesAndRelationsComp = new SortedList();
        SortedList processedElements = new SortedList();
        SortedList processedElementsComp = new SortedList();

        int numAttributesAndRelations;
        int numAttributesAndRelationsComp;

        // alle Elementeigenschaften bzw. -beziehungen aus interner Struktur ermitteln
        numAttributesAndRelations = m_pEAModell.getElementAttributesAndRelations(pElement, eaAttributesAndRelations, processedElements);

        for (int i = 0; i < numAttributesAndRelations; ++i)
        {
            ElementPropertyStruct elementProperty = new ElementPropertyStruct();
            elementProperty.position = i;

            ownProperties.Add(elementProperty);

            // An entry that is not an EA.Attribute is treated as an EA.Connector.
            EA.Attribute eaProperty = eaAttributesAndRelations.GetByIndex(i) as EA.Attribute;

            if (eaProperty != null)
            {
                extractEAAttributeProperties(m_pEAModell, pElement, eaProperty, elementProperty);
            }
            else
            {
                EA.Connector eaConnectorProperty = eaAttributesAndRelations.GetByIndex(i) as EA.Connector;
                // Connectors on the current side are resolved in m_pRepository, since element IDs
                // belong to one repository.
                extractEAConnectorProperties(eaConnectorProperty, elementProperty, pElement, m_pRepository);
            }
        }

        // alle Elementeigenschaften bzw. -beziehungen des zu vergleichenden Elements aus interner Struktur ermitteln
        numAttributesAndRelationsComp = m_pEAModellComp.getElementAttributesAndRelations(pElementComp, eaAttributesAndRelationsComp, processedElementsComp);
        for (int i = 0; i < numAttributesAndRelationsComp; ++i)
        {
            ElementPropertyStruct elementPropertyComp = new ElementPropertyStruct();
            elementPropertyComp.position = i;

            otherProperties.Add(elementPropertyComp);

            EA.Attribute eaPropertyComp = eaAttributesAndRelationsComp.GetByIndex(i) as EA.Attribute;

            if (eaPropertyComp != null)
            {
                extractEAAttributeProperties(m_pEAModellComp, pElementComp, eaPropertyComp, elementPropertyComp);
            }
            else
            {
                EA.Connector eaConnectorPropertyComp = eaAttributesAndRelationsComp.GetByIndex(i) as EA.Connector;
                extractEAConnectorProperties(eaConnectorPropertyComp, elementPropertyComp, pElementComp, m_pRepositoryComp);
            }
        }

        // paarweiser Vergleich
        for (int i = 0; i < ownProperties.Count; ++i)
        {
            ElementPropertyStruct property = ownProperties[i] as ElementPropertyStruct;
            string propertyName = property.propertyName;

            for (int j = 0; j < otherProperties.Count; ++j)
            {
                ElementPropertyStruct propertyComp = otherProperties[j] as ElementPropertyStruct;
                string propertyNameComp = propertyComp.propertyName;

                if (propertyName.CompareTo(propertyNameComp) == 0)
                {
                    compareElementProperty(property, propertyComp, differences, allowedInMinorRevision);
                    break;
                }
            }
        }

        // suche nach neuen / entfernten Eigenschaften
        for (int i = 0; i < ownProperties.Count; ++i)
        {
            ElementPropertyStruct property = ownProperties[i] as ElementPropertyStruct;

            if (!property.processed)
            {
                string difference = null;

                // The struct's property kind selects the message wording, attribute versus
                // relation.
                switch (property.umlPropertyType)
                {
                    case ElementPropertyStruct.UML_PROPERTY_TYPE.Attribute:
                        difference = "Neues Attribut " + property.propertyName + " vom Typ " + property.propertyType;
                        break;

                    case ElementPropertyStruct.UML_PROPERTY_TYPE.Connector:
                        difference = "Neue Relation " + property.propertyName + " auf " + property.propertyType;
                        break;
                }

                differences.Add(difference);

                if (property.lowerBound.CompareTo("0") == 0)
                {
                    allowedInMinorRevision.Add(true);
                }
                else
                {
                    allowedInMinorRevision.Add(false);
                }
            }
        }

        // Unprocessed comparison properties are removals, which are never allowed in a minor
        // revision.
        for (int i = 0; i < otherProperties.Count; ++i)
        {
            ElementPropertyStruct propertyComp = otherProperties[i] as ElementPropertyStruct;

            if (!propertyComp.processed)
            {
                string difference = null;

                switch (propertyComp.umlPropertyType)
                {
                    case ElementPropertyStruct.UML_PROPERTY_TYPE.Attribute:
                        difference = "Entferntes Attribut " + propertyComp.propertyName + " vom Typ " + propertyComp.propertyType;
                        break;

                    case ElementPropertyStruct.UML_PROPERTY_TYPE.Connector:
                        difference = "Entfernte Relation " + propertyComp.propertyName + " auf " + propertyComp.propertyType;
                        break;
                }

                differences.Add(difference);
                allowedInMinorRevision.Add(false);
            }
        }
    }

    /// <summary>
    /// Pairs enumeration items by code, comparing long name and definition, and reports added items
    /// as allowed and removed items as not allowed.
    /// </summary>
    protected void compareEnumerations(Element pElement,
                                       Element pElementComp,
                                       ArrayList differences,
                                       ArrayList allowedInMinorRevision)
    {
        ArrayList ownItems = new ArrayList();
        ArrayList otherItems = new ArrayList();

        EnumerationItemStruct enumItemStruct;

        // alle Items der Enumeration des zu vergleichenden Elements holen
        for (int i = 0; i < pElement.Attributes.Count; ++i)
        {
            enumItemStruct = new EnumerationItemStruct();
            ownItems.Add(enumItemStruct);

            // The collection index is cast to short, as GetAt takes a short index.
            EA.Attribute eaEnumProperty = pElement.Attributes.GetAt((short) i) as EA.Attribute;

            enumItemStruct.code =       eaEnumProperty.Default;
            enumItemStruct.longname =   eaEnumProperty.Name;
            enumItemStruct.definition = eaEnumProperty.Notes;

            // An item's code is its default value, or its name when the default is empty; an item
            // named "a" with no default gets code "a".
            if (enumItemStruct.code.CompareTo("") == 0)
            {
                enumItemStruct.code = enumItemStruct.longname;
            }
        }

        // alle Items der Enumeration des Vergleichselements holen
        for (int i = 0; i < pElementComp.Attributes.Count; ++i)
        {
            enumItemStruct = new EnumerationItemStruct();
            otherItems.Add(enumItemStruct);

            EA.Attribute eaEnumProperty = pElementComp.Attributes.GetAt((short) i) as EA.Attribute;

            enumItemStruct.code =       eaEnumProperty.Default;
            enumItemStruct.longname =   eaEnumProperty.Name;
            enumItemStruct.definition = eaEnumProperty.Notes;

            if (enumItemStruct.code.CompareTo("") == 0)
            {
                enumItemStruct.code = enumItemStruct.longname;
            }
        }

        // paarweiser Vergleich
        for (int i = 0; i < ownItems.Count; ++i)
        {
            enumItemStruct = ownItems[i] as EnumerationItemStruct;
            string itemCode = enumItemStruct.code;

            for (int j = 0; j < otherItems.Count; ++j)
            {
                EnumerationItemStruct enumItemStructComp = otherItems[j] as EnumerationItemStruct;
                string itemCodeComp = enumItemStructComp.code;

                if (itemCode.CompareTo(itemCodeComp) == 0)
                {
                    compareEnumItem(enumItemStruct, enumItemStructComp, differences, allowedInMinorRevision);
                    break;
                }
            }
        }
        
        // suche nach neuen / entfernten Eigenschaften
        for (int i = 0; i < ownItems.Count; ++i)
        {
            enumItemStruct = ownItems[i] as EnumerationItemStruct;

            if (!enumItemStruct.processed)
            {
                string difference = "Neuer Enumerations-Eintrag: " + enumItemStruct.code + " (" + enumItemStruct.longname + ")";

                differences.Add(difference);
                allowedInMinorRevision.Add(true);
            }
        }

        for (int i = 0; i < otherItems.Count; ++i)
        {
            enumItemStruct = otherItems[i] as EnumerationItemStruct;

            if (!enumItemStruct.processed)
            {
                string difference = "Entfernter Enumerations-Eintrag: " + enumItemStruct.code + " (" + enumItemStruct.longname + ")";

                differences.Add(difference);
                allowedInMinorRevision.Add(false);
            }
        }


    }

    /// <summary>
    /// Like compareEnumerations, but a codelist item's code is its name alone and only the
    /// definition is compared.
    /// </summary>
    protected void compareCodelists(Element pElement,
                                    Element pElementComp,
                                    ArrayList differences,
                                    ArrayList allowedInMinorRevision)
    {
        ArrayList ownItems = new ArrayList();
        ArrayList otherItems = new ArrayList();

        EnumerationItemStruct enumItemStruct;

        // alle Items der Codeliste des zu vergleichenden Elements holen
        for (int i = 0; i < pElement.Attributes.Count; ++i)
        {
            enumItemStruct = new EnumerationItemStruct();
            ownItems.Add(enumItemStruct);

            EA.Attribute eaEnumProperty = pElement.Attributes.GetAt((short)i) as EA.Attribute;

            // No long name is set here, so compareCodelistItem compares definitions only.
            enumItemStruct.code =       eaEnumProperty.Name;
            enumItemStruct.definition = eaEnumProperty.Notes;
        }

        // alle Items der Codeliste des Vergleichselements holen
        for (int i = 0; i < pElementComp.Attributes.Count; ++i)
        {
            enumItemStruct = new EnumerationItemStruct();
            otherItems.Add(enumItemStruct);

            EA.Attribute eaEnumProperty = pElementComp.Attributes.GetAt((short)i) as EA.Attribute;

            enumItemStruct.code =       eaEnumProperty.Name;
            enumItemStruct.definition = eaEnumProperty.Notes;
        }

        // paarweiser Vergleich
        for (int i = 0; i < ownItems.Count; ++i)
        {
            enumItemStruct = ownItems[i] as EnumerationItemStruct;
            string itemCode = enumItemStruct.code;

            for (int j = 0; j < otherItems.Count; ++j)
            {
                EnumerationItemStruct enumItemStructComp = otherItems[j] as EnumerationItemStruct;
                string itemCodeComp = enumItemStructComp.code;

                if (itemCode.CompareTo(itemCodeComp) == 0)
                {
                    compareCodelistItem(enumItemStruct, enumItemStructComp, differences, allowedInMinorRevision);
                    break;
                }
            }
        }

        // suche nach neuen / entfernten Eigenschaften
        for (int i = 0; i < ownItems.Count; ++i)
        {
            enumItemStruct = ownItems[i] as EnumerationItemStruct;

            if (!enumItemStruct.processed)
            {
                string difference = "Neuer Coelist-Eintrag: " + enumItemStruct.code;

                differences.Add(difference);
                allowedInMinorRevision.Add(true);
            }
        }

        for (int i = 0; i < otherItems.Count; ++i)
        {
            enumItemStruct = otherItems[i] as EnumerationItemStruct;

            if (!enumItemStruct.processed)
            {
                string difference = "Entfernter Enumerations-Eintrag: " + enumItemStruct.code;

                differences.Add(difference);
                allowedInMinorRevision.Add(false);
            }
        }
    }


    /// <summary>
    /// Fills a property struct from an attribute, resolving the attribute's type name to a UML
    /// element through the given model helper.
    /// </summary>
    protected void extractEAAttributeProperties(EAModell pEAModel, Element pElement, EA.Attribute pAttribute, ElementPropertyStruct pElementProperty)
    {
        string lowerBound;
        string upperBound;

        pElementProperty.umlPropertyType = ElementPropertyStruct.UML_PROPERTY_TYPE.Attribute;
        pElementProperty.propertyName = pAttribute.Name;
        pElementProperty.propertyType = pAttribute.Type;
        pElementProperty.referencedElement = pEAModel.getUMLElementFromAttributTyp(pElement, pAttribute.Type);

        lowerBound = pAttribute.LowerBound;
        pElementProperty.lowerBound = lowerBound;
        // An empty lower or upper bound is stored as "1", so an attribute with no multiplicity
        // compares as 1..1.
        if (lowerBound.CompareTo("") == 0)
        {
            pElementProperty.lowerBound = "1";
        }

        upperBound = pAttribute.UpperBound;
        pElementProperty.upperBound = upperBound;
        if (upperBound.CompareTo("") == 0)
        {
            pElementProperty.upperBound = "1";
        }

        pElementProperty.definition = pAttribute.Notes;
        // The encoding is the attribute's inlineOrByReference tagged value.
        pElementProperty.encoding = EAModell.getTaggedValue(pAttribute, "inlineOrByReference");
    }

    /// <summary>
    /// Fills a property struct from the far end of a connector, as seen from pElement, and returns
    /// false if the referenced element cannot be found.
    /// </summary>
    protected bool extractEAConnectorProperties(EA.Connector pConnector, ElementPropertyStruct pElementProperty, Element pElement, Repository pRepository)
    {
        ConnectorEnd relationEnd;

        pElementProperty.umlPropertyType = ElementPropertyStruct.UML_PROPERTY_TYPE.Connector;

        int indClient = pConnector.ClientID;
        int indSupplier = pConnector.SupplierID;

        // For a self-association both IDs match, so the end is chosen by role: the supplier end if
        // it has a role, otherwise the client end; the referenced element is the supplier either
        // way.
        if (indClient == indSupplier)
        {
            if (pConnector.SupplierEnd.Role.CompareTo("") != 0)
            {
                relationEnd = pConnector.SupplierEnd;
            }
            else
            {
                relationEnd = pConnector.ClientEnd;
            }

            pElementProperty.referencedElement = pRepository.GetElementByID(pConnector.SupplierID);
        }
        else
        {
            // Otherwise the end away from pElement is used: the supplier end when pElement is not
            // the supplier, else the client end, with the referenced element taken from that same
            // side.
            if (pConnector.SupplierID != pElement.ElementID)
            {
                relationEnd = pConnector.SupplierEnd;

                pElementProperty.referencedElement = pRepository.GetElementByID(pConnector.SupplierID);
            }
            else
            {
                relationEnd = pConnector.ClientEnd;

                pElementProperty.referencedElement = pRepository.GetElementByID(pConnector.ClientID);
            }
        }

        // On an unresolved element this returns before setting name, type, bounds, definition and
        // encoding.
        if (pElementProperty.referencedElement == null)
            return false;

        pElementProperty.propertyName = relationEnd.Role;
        pElementProperty.propertyType = pElementProperty.referencedElement.Name;

        string cardinality = relationEnd.Cardinality;

        // A non-empty cardinality is split into bounds by EAModell; an empty one becomes 1..1,
        // matching the attribute default.
        if (cardinality.CompareTo("") != 0)
        {
            pElementProperty.lowerBound = EAModell.getLowerBound(cardinality);
            pElementProperty.upperBound = EAModell.getUpperBound(cardinality);
        }
        else
        {
            pElementProperty.lowerBound = "1";
            pElementProperty.upperBound = "1";
        }
        

        pElementProperty.definition = relationEnd.RoleNote;
        pElementProperty.encoding = EAModell.getTaggedValue(relationEnd, "inlineOrByReference");

        return true;
    }

    /// <summary>
    /// Compares one paired property on type, cardinality, encoding and definition, adding one
    /// difference and one flag per mismatch, then marks both sides processed.
    /// </summary>
    protected void compareElementProperty(ElementPropertyStruct pProperty,
                                          ElementPropertyStruct pPropertyComp,
                                          ArrayList differences,
                                          ArrayList allowedInMinorRevision)
    {
        string difference;


        if (pProperty.propertyType.CompareTo(pPropertyComp.propertyType) != 0)
        {
            difference = "Unterschiedliche Typen von Property " + pProperty.propertyName + " : " + pProperty.propertyType + " / " + pPropertyComp.propertyType;
            differences.Add(difference);

            bool isSubclass = false;

            // A type change is allowed only if the comparison type's name is among the classes
            // derived, recursively, from the current type's element; if either side's element is
            // unresolved it stays disallowed.
            if ((pProperty.referencedElement != null) && (pPropertyComp.referencedElement != null))
            {
                SortedList derivedClasses = new SortedList();
                string compTypeName = pPropertyComp.propertyType;

                int numDerivedClasses =
                    m_pEAModell.getDerivedClassesRecursive(pProperty.referencedElement, derivedClasses, false);

                for (int j = 0; j < numDerivedClasses; ++j)
                {
                    if ((derivedClasses.GetByIndex(j) as EA.Element).Name.CompareTo(compTypeName) == 0)
                    {
                        isSubclass = true;
                        break;
                    }
                }
            }

            allowedInMinorRevision.Add(isSubclass);
        }

        string lowerBound;
        string upperBound;
        string comparisonLowerBound;
        string comparisonUpperBound;

        // Null bounds are read as empty strings so the CompareTo calls below cannot be made on
        // null.
        if (pProperty.lowerBound != null)
            lowerBound = pProperty.lowerBound;
        else
            lowerBound = "";

        if (pPropertyComp.lowerBound != null)
            comparisonLowerBound = pPropertyComp.lowerBound;
        else
            comparisonLowerBound = "";

        if (pProperty.upperBound != null)
            upperBound = pProperty.upperBound;
        else
            upperBound = "";

        if (pPropertyComp.upperBound != null)
            comparisonUpperBound = pPropertyComp.upperBound;
        else
            comparisonUpperBound = "";

        if ((lowerBound.CompareTo(comparisonLowerBound) != 0) ||
            (upperBound.CompareTo(comparisonUpperBound) != 0))
        {
            difference =
                "Property " + pProperty.propertyName + " unterschiedliche Kardinalitäten: " +
                pProperty.lowerBound + ".." + pProperty.upperBound + " / " +
                pPropertyComp.lowerBound + ".." + pPropertyComp.upperBound;

            differences.Add(difference);

            // Two cardinality changes are allowed: dropping the lower bound to "0" with the same
            // upper, e.g. 1..1 against 0..1, or raising the upper to "*" with the same lower, e.g.
            // 1..1 against 1..*. Changing both, e.g. 1..1 against 0..*, falls to false.
            if ((upperBound.CompareTo(comparisonUpperBound) == 0) &&
                (comparisonLowerBound.CompareTo("0") != 0) &&
                (lowerBound.CompareTo("0") == 0))
            {
                allowedInMinorRevision.Add(true);
            }
            else if ((lowerBound.CompareTo(comparisonLowerBound) == 0) &&
                     (comparisonUpperBound.CompareTo("*") != 0) &&
                     (upperBound.CompareTo("*") == 0))
            {
                allowedInMinorRevision.Add(true);
            }
            else
            {
                allowedInMinorRevision.Add(false);
            }
        }

        if (pProperty.encoding.CompareTo(pPropertyComp.encoding) != 0)
        {
            difference = "Property " + pProperty.propertyName + " unterschiedliches Encoding: " +
                            pProperty.encoding + " / " + pPropertyComp.encoding;

            differences.Add(difference);

            // An encoding change is allowed unless the current property's value is the literal
            // "inlineOrByReference".
            if (pProperty.encoding.CompareTo("inlineOrByReference") != 0)
            {
                allowedInMinorRevision.Add(true);
            }
            else
            {
                allowedInMinorRevision.Add(false);
            }
        }

        if (pProperty.definition.CompareTo(pPropertyComp.definition) != 0)
        {
            difference = "Property " + pProperty.propertyName + " unterschiedliches Definitionen";

            differences.Add(difference);
            allowedInMinorRevision.Add(true);
        }

        // Setting processed on both structs is what keeps them out of the added/removed passes in
        // the caller.
        pProperty.processed = true;
        pPropertyComp.processed = true;

    }

    /// <summary>
    /// Compares a paired enumeration item on long name and definition; both changes are allowed in
    /// a minor revision.
    /// </summary>
    protected void compareEnumItem(EnumerationItemStruct pEnumItem, EnumerationItemStruct pEnumItemComp,
                                   ArrayList differences, ArrayList allowedInMinorRevision)
    {
        string difference;

        if (pEnumItem.longname.CompareTo(pEnumItemComp.longname) != 0)
        {
            difference = "Geänderter Langname von Code " + pEnumItem.code + ": " + pEnumItem.longname + " / " + pEnumItemComp.longname;

            differences.Add(difference);
            allowedInMinorRevision.Add(true);
        }

        if (pEnumItem.definition.CompareTo(pEnumItemComp.definition) != 0)
        {
            difference = "Geänderte Definition von Code " + pEnumItem.code + " (" + pEnumItem.longname + ")";

            differences.Add(difference);
            allowedInMinorRevision.Add(true);
        }

        pEnumItem.processed = true;
        pEnumItemComp.processed = true;
    }

    /// <summary>
    /// Compares a paired codelist item on its definition only.
    /// </summary>
    protected void compareCodelistItem(EnumerationItemStruct pEnumItem, EnumerationItemStruct pEnumItemComp,
                                       ArrayList differences, ArrayList allowedInMinorRevision)
    {
        string difference;

        if (pEnumItem.definition.CompareTo(pEnumItemComp.definition) != 0)
        {
            difference = "Geänderte Definition von Code " + pEnumItem.code;

            differences.Add(difference);
            allowedInMinorRevision.Add(true);
        }

        pEnumItem.processed = true;
        pEnumItemComp.processed = true;
    }

    /// <summary>
    /// Writes a line to the report file, optionally underlined with '=' of the same length,
    /// followed by numNewlines blank lines.
    /// </summary>
    protected void writeDatei(string STR, int numNewlines, bool underline)
    {
        int i;
        string underlineStr = new string('=', STR.Length);

        m_writer.WriteLine(STR);
        if (underline)
            m_writer.WriteLine(underlineStr);

        // The guard is needed because a do-while runs once before testing, so a count of zero
        // would write a blank line and then count down from -1.
        if (numNewlines > 0)
        {
            i = numNewlines;
            do
            {
                m_writer.WriteLine();
            } while (--i != 0);
        }

    }

    /// <summary>
    /// Writes a line of numCharacters '=' signs to the report file.
    /// </summary>
    protected void writeUnderlineCharacters(int numCharacters)
    {
        string underlineStr = new string('=', numCharacters);

        m_writer.WriteLine(underlineStr);
    }

    /// <summary>
    /// Adds a line and numNewlines empty entries to the list box, then selects the last entry so
    /// the list shows the newest output.
    /// </summary>
    protected void writeAusgabe(string STR, int numNewlines)
    {
        m_listBoxAusgaben.Items.Add(STR);

        if (numNewlines > 0)
        {
            int i = numNewlines;

            do
            {
                m_listBoxAusgaben.Items.Add("");
            } while (--i != 0);
        }

        m_listBoxAusgaben.SelectedIndex = m_listBoxAusgaben.Items.Count - 1; 
    }

    protected void writeNewline()
    {
        m_writer.WriteLine();
    }

    /// <summary>
    /// Sends the same text to the report file and to the list box; the underline option applies to
    /// the file only.
    /// </summary>
    protected void writeBoth(string STR, int numNewlines, bool underline)
    {
        writeDatei(STR, numNewlines, underline);
        writeAusgabe(STR, numNewlines);
    }

    #region IDisposable members

    /// <summary>
    /// Calls cleanUp only for explicit disposal, when disposing is true.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            cleanUp();
        }
    }

    /// <summary>
    /// Suppressing finalization keeps the garbage collector from also running a finalizer on this
    /// object after explicit disposal.
    /// </summary>
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    #endregion
}
