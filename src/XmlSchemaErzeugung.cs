/*
 * Generates XML Schema files, and optionally a GML-style dictionary of enumerations, from a UML
 * application-schema package held in a Repository. schemaErzeugen checks the root package's tags
 * and folds mixin superclasses into their subclasses in the model itself. It then either writes
 * all packages into one file, or writes a container file of include/import entries and recurses so
 * that each tagged subpackage gets its own file. The package walkers pass each element to
 * transformFeatureOrDataType, transformEnumeration or transformCodeList, which call the add...
 * helpers to write properties, annotations and ADE hooks through the shared XmlTextWriter.
 * Progress and error text goes to m_ListBoxAusgaben, and setConfiguration must be called before
 * schemaErzeugen because the generation steps read m_Configuration.
 */
using System;
using System.Xml;
using System.Collections;
using System.Windows.Forms;

using EA;
using Attribute = EA.Attribute;

internal partial class XmlSchemaErzeugung : System.IDisposable
{
    /// <summary>
    /// Used by addRelation and addADERelation to look up the element at the far end of a connector
    /// by its ID.
    /// </summary>
    protected Repository m_Repository;
    /// <summary>
    /// Root package whose tags xsdDocument, targetNamespace, xmlns and version drive
    /// schemaErzeugen; eliminateMultipleInheritance also collects its elements recursively.
    /// </summary>
    protected Package m_ApplicationSchema;
    /// <summary>
    /// Model helper. Its instance methods resolve namespace prefixes, referenced elements and
    /// property lists, and the class's static methods read tags and profile membership.
    /// </summary>
    protected EAModell m_EAModell;
    /// <summary>
    /// Null after construction. setConfiguration must supply it before schemaErzeugen, which reads
    /// the output folder from it; the transform steps read its switches for headers, documentation,
    /// annotations and dictionaries.
    /// </summary>
    protected XmlSchemaErzeugungConfiguration m_Configuration;
    /// <summary>
    /// Log target. Most steps append a message and set SelectedIndex to the last item, so the
    /// newest line is selected and scrolled into view.
    /// </summary>
    protected ListBox m_ListBoxAusgaben;
    /// <summary>
    /// Compared with the exact strings "GML 3.2.1" and "GML 3.1.1" in transformFeatureOrDataType.
    /// Any other value leaves classes without a modelled base class with no GML base at all.
    /// </summary>
    protected string m_GMLVersion;
    /// <summary>
    /// Profile name passed unchanged to every EAModell profile check, including when it is an empty
    /// string.
    /// </summary>
    protected string m_Profile;
    protected string m_identifierCodespace;
    /// <summary>
    /// Set only by the constructor and read only to decide whether the profile name is logged.
    /// </summary>
    protected bool m_ProfileActive;
    /// <summary>
    /// Second output, filled alongside the schema by transformEnumeration. It is touched only while
    /// getGenerateEnumerationDictionaries is true, and schemaErzeugen ends its open element,
    /// flushes it and closes it after all schema files are written.
    /// </summary>
    protected XmlTextWriter m_EnumerationDictionaryWriter;
    // Konstruktor
    public XmlSchemaErzeugung(Repository pRepository,Package pApplicationSchema,EAModell pEAModell,string gmlVersion,string profile,ListBox listBoxAusgaben)
    {
        // profile must not be null, because CompareTo is called on it below; the other references
        // are stored as given.
        m_Repository = pRepository;
        m_ApplicationSchema = pApplicationSchema;
        m_ListBoxAusgaben = listBoxAusgaben;
        m_EAModell = pEAModell;
        m_GMLVersion = gmlVersion;
        m_Profile = profile;
        // Any non-empty profile name turns on profile logging. For example, "" gives false and
        // "P1" gives true.
        if (profile.CompareTo("") != 0)
        {
            m_ProfileActive = true;
        }
        else
        {
            m_ProfileActive = false;
        }
        // Stays null until setConfiguration is called; schemaErzeugen dereferences it without a
        // check.
        m_Configuration = null;
        // Codespace for dictionary identifiers, built from the prefix that m_EAModell returns for
        // the application schema. For example, prefix "ns" gives "urn:ns".
        m_identifierCodespace = "urn:" + m_EAModell.getNamespaceKuerzel(m_ApplicationSchema);
    } // constructor
    // Destruktor
    // -----------
    private void releaseResources()
    {
       // Speicherbereinigung
   } // endof releaseResources
    /// <summary>
    /// Entry point. Each of the three required tags is checked in turn; a missing or empty one adds
    /// one message and ends the run before the model is changed or any file is opened. When all
    /// three are present, the innermost else block carries the whole generation, and version may be
    /// empty.
    /// </summary>
    public void schemaErzeugen()
    {
        XmlTextWriter writer;
        ArrayList listOfPackages;
        string xsdDocPath;
        string msg;
        string targetNamespace;
        string targetNamespaceKuerzel;
        string version;
        // xsdDocument is the file name of the root schema, joined below with the configured output
        // folder.
        string xsdDocument = EAModell.getTaggedValue(m_ApplicationSchema, "xsdDocument");

        // Checks run in a fixed order, so only the first missing tag is reported in one run.
        if (xsdDocument.CompareTo("") == 0)
        {
            m_ListBoxAusgaben.Items.Add("Fehlendes UML Tagged Element \"xsdDocument\"");
            m_ListBoxAusgaben.SelectedIndex = m_ListBoxAusgaben.Items.Count - 1;
        }
        else
        {
        targetNamespace = EAModell.getTaggedValue(m_ApplicationSchema, "targetNamespace");
        if (targetNamespace.CompareTo("") == 0)
        {
            m_ListBoxAusgaben.Items.Add("Fehlendes UML Tagged Element \"targetNamespace\"");
            m_ListBoxAusgaben.SelectedIndex = m_ListBoxAusgaben.Items.Count - 1;
        }
        else
        {
        // The prefix is read from the tag "xmlns", although the message refers to it as
        // targetNamespaceKuerzel.
        targetNamespaceKuerzel = EAModell.getTaggedValue(m_ApplicationSchema, "xmlns");
        if (targetNamespaceKuerzel.CompareTo("") == 0)
        {
            m_ListBoxAusgaben.Items.Add("Fehlendes UML Tagged Element \"targetNamespaceKuerzel\"");
            m_ListBoxAusgaben.SelectedIndex = m_ListBoxAusgaben.Items.Count - 1;
        }
        else
        {
        version = EAModell.getTaggedValue(m_ApplicationSchema, "version");

        // For example, folder "out" and xsdDocument "plan.xsd" give "out/plan.xsd" where the
        // separator is '/'. The files of one run all go into this same folder.
        xsdDocPath = m_Configuration.getSchemaPathFolder() + System.IO.Path.DirectorySeparatorChar + xsdDocument;

        // The dictionary writer must exist before any enumeration is transformed, so it is set up
        // before the model is changed or the schema writer is opened.
        if (m_Configuration.getGenerateEnumerationDictionaries()) {
            initializeEnumerationDictionaryGeneration();
        }

        msg = "Auflösung von Mehrfachvererbungen ...";
        m_ListBoxAusgaben.Items.Add(msg);
        // Runs before any schema text is written because it changes the model in the repository.
        // Mixin attributes and associations are copied into subclasses and the mixin
        // generalizations are removed; transformFeatureOrDataType later reads only the first
        // remaining base class.
        eliminateMultipleInheritance();
        msg = "Beendet";
        m_ListBoxAusgaben.Items.Add(msg);
        m_ListBoxAusgaben.SelectedIndex = m_ListBoxAusgaben.Items.Count - 1;

        msg = "Generierung XML-Schema aus Applikations-Schema " + m_ApplicationSchema.Name;
        m_ListBoxAusgaben.Items.Add(msg);
        if (m_ProfileActive)
        {
                msg = "Berücksichtigtes Profil: " + m_Profile;
                m_ListBoxAusgaben.Items.Add(msg);
        }
        msg = "\nStart Generierung Schema-Datei " + xsdDocPath;
        m_ListBoxAusgaben.Items.Add(msg);

        // XmlTextWriter creates the file at xsdDocPath or overwrites it; output is indented by two
        // spaces per level.
        writer = new XmlTextWriter(xsdDocPath, System.Text.Encoding.UTF8);
        writer.Formatting = Formatting.Indented;
        writer.Indentation = 2;
        writer.IndentChar = ' ';
        // startXmlSchemaDocument leaves an element open, and each branch below closes it with
        // WriteEndElement before flushing and closing the file.
        this.startXmlSchemaDocument(m_ApplicationSchema, writer, targetNamespace, targetNamespaceKuerzel, version);

        listOfPackages = new ArrayList();
        // getPackages fills listOfPackages and returns a count; zero means the whole schema goes
        // into the root file.
        int noOfPackages = EAModell.getPackages(m_ApplicationSchema, listOfPackages);
        if (noOfPackages == 0)
        {
            // No subpackages: the root's own elements go into the root file and the writer is
            // closed at once.
            transformUMLToXmlSchema(m_ApplicationSchema, writer);
            writer.WriteEndElement(); // "schema"
            writer.Flush();
            writer.Close();
            msg = "Ende Generierung Schema-Datei " + xsdDocPath;
            m_ListBoxAusgaben.Items.Add(msg);
            m_ListBoxAusgaben.SelectedIndex = m_ListBoxAusgaben.Items.Count - 1;

        }
        else
        {
            // nun muss jedes Element des Pakets ein xsd-Dokument erzeugen
            // bzw. angehängt werden
            // fehlt in irgend einem Paket das xsdDokument-Tag, dann wird in die
            // Schemadatei der Zielschemas weitergeschrieben
            int noOfIncludes = 0;
            // Counts the listed subpackages that name their own schema file through a non-empty
            // xsdDocument tag.
            IEnumerator itor = listOfPackages.GetEnumerator();
            if (itor.MoveNext())
            {
                do
                {
                    Package xPackage = itor.Current as Package;
                    xsdDocument = EAModell.getTaggedValue(xPackage, "xsdDocument");
                    if (xsdDocument.CompareTo("") != 0)
                    {
                        noOfIncludes++;
                    }
                } while (itor.MoveNext());
            }
            // The root becomes a container only when that count equals the number reported by
            // getPackages. Its file then holds just include or import entries, and each subpackage
            // gets its own file. For example, three subpackages with two tagged give 2 != 3, and
            // all content goes into the root file instead.
            if (noOfIncludes == noOfPackages) {
                this.transformUMLToXmlSchemaContainer(m_ApplicationSchema, writer, targetNamespace);
                // The root file is finished and closed before any subpackage file is opened, so
                // schema writers are never nested.
                writer.WriteEndElement(); // "schema"
                writer.Flush();
                writer.Close();
                msg = "Ende Generierung Schema-Datei " + xsdDocPath;
                m_ListBoxAusgaben.Items.Add(msg);
                m_ListBoxAusgaben.SelectedIndex = m_ListBoxAusgaben.Items.Count - 1;

                // A fresh enumerator is taken because the counting loop above has already run the
                // first one to its end.
                itor = listOfPackages.GetEnumerator();
                if (itor.MoveNext())
                {
                    do
                    {
                        Package subPackage = itor.Current as Package;
                        // Each subpackage starts from the root's namespace, prefix and version;
                        // its own non-empty tags override them inside the call.
                        this.transformUMLToXmlSchema(subPackage, targetNamespace, targetNamespaceKuerzel, version);
                    } while (itor.MoveNext());
                }
            }
            else {
                // Mixed tagging: the two-argument walker writes the root's elements and every
                // nested package into this one file, and the subpackages' xsdDocument tags are not
                // used.
                this.transformUMLToXmlSchema(m_ApplicationSchema, writer);
                writer.WriteEndElement(); // "schema"
                writer.Flush();
                writer.Close();
                msg = "Start der Generierung der Schema-Datei " + xsdDocPath;
                m_ListBoxAusgaben.Items.Add(msg);
            }
        }
        // The dictionary is finished only after all schema output, since enumerations in any of
        // the files above add entries to it.
        if (m_Configuration.getGenerateEnumerationDictionaries()) {
            m_EnumerationDictionaryWriter.WriteEndElement(); // "schema"
            m_EnumerationDictionaryWriter.Flush();
            m_EnumerationDictionaryWriter.Close();
        }
    }
    }
    }
    }

    /// <summary>
    /// Must be called before schemaErzeugen. The object is kept by reference and read throughout
    /// the run.
    /// </summary>
    public void setConfiguration(XmlSchemaErzeugungConfiguration pConfiguration)
    {
        m_Configuration = pConfiguration;
    }
    /// <summary>
    /// Ends the element left open by startXmlSchemaDocument, then flushes and closes the writer,
    /// the same three steps the generation paths write inline.
    /// </summary>
    protected void closeXmlSchemaDocument(XmlTextWriter pWriter)
    {
        pWriter.WriteEndElement(); // "schema"
        pWriter.Flush();
        pWriter.Close();
    }
    /// <summary>
    /// Writes one subpackage to its own schema file and recurses the same way schemaErzeugen does
    /// for the root. It is reached only from a container branch, after the caller counted an
    /// xsdDocument tag for as many listed packages as getPackages reported. The namespace, prefix
    /// and version arguments come from the parent; a non-empty tag on this package replaces each
    /// one for this file and for every call below it.
    /// </summary>
    protected void transformUMLToXmlSchema(Package pPackage, string targetNamespace, string targetNamespaceKuerzel, string version)
    {
        XmlTextWriter writer;
        string msg;
        string xsdDocument;
        string xsdDocPath;
        string tns;
        string tnsk;
        string ver;

        // A package excluded by the profile gets no file, and its subpackages are skipped with it
        // because all further work sits in the else branch. The container that lists it writes no
        // include for it either.
        if (EAModell.includedInProfile(m_Profile, pPackage) == false)
        {
            msg = "Package: " + pPackage.Name + " durch das Profil ausgeschlossen";
            m_ListBoxAusgaben.Items.Add(msg);
            m_ListBoxAusgaben.SelectedIndex = m_ListBoxAusgaben.Items.Count - 1;
            msg = "";
            m_ListBoxAusgaben.Items.Add(msg);
        }
        else
        {
            xsdDocument = EAModell.getTaggedValue(pPackage, "xsdDocument");

            // For example, parent namespace "urn:a" and this package tagged "urn:b" give "urn:b"
            // here and for its children; an empty tag keeps "urn:a".
            tns = EAModell.getTaggedValue(pPackage, "targetNamespace");
            if (tns.CompareTo("") != 0)
            {
                targetNamespace = tns;
            }
            tnsk = EAModell.getTaggedValue(pPackage, "xmlns");
            if (tnsk.CompareTo("") != 0)
            {
                targetNamespaceKuerzel = tnsk;
            }
            ver = EAModell.getTaggedValue(pPackage, "version");
            if (ver.CompareTo("") != 0)
            {
                version = ver;
            }

            // Built from this package's own xsdDocument tag, which the caller counted as
            // non-empty.
            xsdDocPath = m_Configuration.getSchemaPathFolder() + System.IO.Path.DirectorySeparatorChar + xsdDocument;

            msg = "Generierung XML-Schema aus Package " + pPackage.Name;
            m_ListBoxAusgaben.Items.Add(msg);

            msg = "Start Generierung Schema-Datei " + xsdDocPath;
            m_ListBoxAusgaben.Items.Add(msg);
            m_ListBoxAusgaben.SelectedIndex = m_ListBoxAusgaben.Items.Count - 1;

            // Each package file gets its own writer, and every branch below closes it before the
            // method returns.
            writer = new XmlTextWriter(xsdDocPath, System.Text.Encoding.UTF8);
            writer.Formatting = Formatting.Indented;
            writer.Indentation = 2;
            writer.IndentChar = ' ';

            this.startXmlSchemaDocument(pPackage, writer, targetNamespace, targetNamespaceKuerzel, version);

            ArrayList listOfPackages = new ArrayList();
            // The same all-or-nothing rule as in schemaErzeugen decides between a container file
            // and a single file for this package's subtree.
            int noOfPackages = EAModell.getPackages(pPackage, listOfPackages);
            if (noOfPackages == 0)
            {
                transformUMLToXmlSchema(pPackage, writer);
                writer.WriteEndElement(); // "schema"
                writer.Flush();
                writer.Close();
                msg = "Ende Generierung Schema-Datei " + xsdDocPath;
                m_ListBoxAusgaben.Items.Add(msg);
                m_ListBoxAusgaben.SelectedIndex = m_ListBoxAusgaben.Items.Count - 1;

            }
            else
            {
                // nun muss jedes Element des Pakets ein xsd-Dokument erzeugen
                // bzw. angehängt werden
                // fehlt in irgend einem Paket das xsdDokument-Tag, dann wird in die
                // Schemadatei der Zielschemas weitergeschrieben
                int noOfIncludes = 0;
                IEnumerator itor = listOfPackages.GetEnumerator();
                if (itor.MoveNext())
                {
                    do
                    {
                        Package xPackage = itor.Current as Package;
                        xsdDocument = EAModell.getTaggedValue(xPackage, "xsdDocument");
                        if (xsdDocument.CompareTo("") != 0)
                        {
                            noOfIncludes++;
                        }
                    } while (itor.MoveNext());
                }
                // All subpackages are tagged: this file lists them with include or import and is
                // closed, then each subpackage recurses with the namespace, prefix and version
                // chosen above.
                if (noOfIncludes == noOfPackages)
                {
                    transformUMLToXmlSchemaContainer(pPackage, writer, targetNamespace);
                    writer.WriteEndElement(); // "schema"
                    writer.Flush();
                    writer.Close();
                    msg = "Ende Generierung Schema-Datei " + xsdDocPath;
                    m_ListBoxAusgaben.Items.Add(msg);
                    m_ListBoxAusgaben.SelectedIndex = m_ListBoxAusgaben.Items.Count - 1;

                    itor = listOfPackages.GetEnumerator();
                    if (itor.MoveNext())
                    {
                        do
                        {
                            Package subPackage = itor.Current as Package;
                            // Recursion depth follows the package nesting, and each level closes
                            // its file before going down.
                            this.transformUMLToXmlSchema(subPackage, targetNamespace, targetNamespaceKuerzel, version);
                        } while (itor.MoveNext());
                    }
                }
                else
                {
                    // The package's own elements and all its nested packages are written into
                    // this package's open writer, as schemaErzeugen does for the root.
                    this.transformUMLToXmlSchema(pPackage, writer);
                    writer.WriteEndElement(); // "schema"
                    writer.Flush();
                    writer.Close();
                    msg = "Ende Generierung der Schema-Datei " + xsdDocPath;
                    m_ListBoxAusgaben.Items.Add(msg);
                    m_ListBoxAusgaben.SelectedIndex = m_ListBoxAusgaben.Items.Count - 1;
                }
            }
        }
    }


    // Separate Methode, die das Schema aus den im Package befindlichen
    // Elementen erzeugt
    //  ====================================================================================
    protected void transformUMLToXmlSchema(Package pPackage, XmlTextWriter pWriter)
    {
        // Writes every element of pPackage into pWriter, then recurses into all nested packages
        // with the same writer, so a whole subtree ends up in one file. It opens and closes no
        // file itself; the caller owns the writer and the root element.
        string msg;

        // Profile exclusion drops the package and its whole subtree, since the recursion below is
        // inside the else branch.
        if (EAModell.includedInProfile(m_Profile, pPackage) == false)
        {
            msg = "Package: " + pPackage.Name + " durch das Profil ausgeschlossen";
            m_ListBoxAusgaben.Items.Add(msg);
            m_ListBoxAusgaben.SelectedIndex = m_ListBoxAusgaben.Items.Count - 1;
            msg = "";
            m_ListBoxAusgaben.Items.Add(msg);
        }
        else
        {
            msg = "Transformiere Package: " + pPackage.Name;
            m_ListBoxAusgaben.Items.Add(msg);
            m_ListBoxAusgaben.SelectedIndex = m_ListBoxAusgaben.Items.Count - 1;

            msg = "";
            m_ListBoxAusgaben.Items.Add(msg);

            int i = 0;
            // The count check guards the do-while because its body always runs once;
            // Elements.Count is read again on every pass.
            if (pPackage.Elements.Count > 0)
            {
                do
                {
                    // The index is cast to short for GetAt, so positions are limited to the short
                    // range.
                    Element pElement = pPackage.Elements.GetAt((short)i) as Element;
                    ELEMENT_TYPE elementtype = EAModell.getElementTypeNew(pElement);
                    // Elements whose type is CLASS are skipped without a message; only the
                    // stereotyped kinds in the switch below produce schema text.
                    if (elementtype != ELEMENT_TYPE.CLASS)
                    {
                        msg = pElement.Name;
                        // Each element is checked against the profile separately from its package.
                        // An excluded element gets one message and nothing else.
                        if (EAModell.includedInProfile(
                                                       m_Profile, pElement) == false)
                        {
                            msg = "Element " + pElement.Name + " durch das Profil ausgeschlossen";
                            m_ListBoxAusgaben.Items.Add(msg);
                            m_ListBoxAusgaben.SelectedIndex = m_ListBoxAusgaben.Items.Count - 1;
                        }
                        else
                        {
                            msg = "Transformiere " + msg;
                            m_ListBoxAusgaben.Items.Add(msg);
                            m_ListBoxAusgaben.SelectedIndex = m_ListBoxAusgaben.Items.Count - 1;

                            // knownStereotype stays true for the three handled groups. An unknown
                            // type gets its own error line and no extra ok or Fehler line.
                            bool transformationResult = false;
                            bool knownStereotype = true;
                            switch (elementtype)
                            {
                                // Feature collections, features, data types, ADE classes, GML
                                // elements and choices share one generator, which varies its
                                // output by element type.
                                case ELEMENT_TYPE.FEATURE_COLLECTION:
                                case ELEMENT_TYPE.FEAT:
                                case ELEMENT_TYPE.DATATYPE:
                                case ELEMENT_TYPE.ADE:
                                case ELEMENT_TYPE.GML_ELEMENT:
                                case ELEMENT_TYPE.CHOICE:
                                    transformationResult = this.transformFeatureOrDataType(pElement, pWriter);
                                    break;
                                case ELEMENT_TYPE.ENUM:
                                    transformationResult = this.transformEnumeration(pElement, pWriter);
                                    break;
                                case ELEMENT_TYPE.CODELIST:
                                    // transformCodeList receives only the element; pWriter is not
                                    // passed to it.
                                    transformationResult = this.transformCodeList(pElement);
                                    break;
                                default:
                                    // msg still holds "Transformiere <name>", so the log line is
                                    // that text directly followed by the error text and the
                                    // stereotype.
                                    msg = "" + msg + "Unbekannter Stereotype eines Elements: " + pElement.Stereotype;
                                    m_ListBoxAusgaben.Items.Add(msg);
                                    knownStereotype = false;
                                    break;
                            }

                            // The outcome is added as a line of its own.
                            if (knownStereotype)
                            {
                                // For example, a feature that is written successfully logs
                                // "Transformiere Building ok"; a false result logs the same text
                                // with " Fehler !!!!".
                                if (transformationResult)
                                {
                                    m_ListBoxAusgaben.Items.Add(msg + " ok");
                                }
                                else
                                {
                                    m_ListBoxAusgaben.Items.Add(msg + " Fehler !!!!");
                                }
                            }
                        }
                    }
                    i++;
                } while (i < pPackage.Elements.Count);
            }

            msg = "";
            m_ListBoxAusgaben.Items.Add(msg);
            msg = "Transformation beendet Package: " + pPackage.Name;
            m_ListBoxAusgaben.Items.Add(msg);
            m_ListBoxAusgaben.SelectedIndex = m_ListBoxAusgaben.Items.Count - 1;

            // Subpackages are visited after the package's own elements, so their definitions
            // follow in the file.
            i = 0;
            if (pPackage.Packages.Count > 0)
            {
                do
                {
                    Package subPackage = pPackage.Packages.
                                         GetAt((short)i) as Package;
                    // Each subpackage is checked against the profile again at the top of this
                    // call.
                    this.transformUMLToXmlSchema(subPackage, pWriter);
                    i++;
                } while (i < pPackage.Packages.Count);
            }
        }
    }

    /*
     * Diese Methode transformiert die Inhalte von Application Schema Container
     *
     */
    //  ====================================================================================
    protected void transformUMLToXmlSchemaContainer(Package pPackage, XmlTextWriter pWriter,string packageNamespace) {

      // Writes one include or import into the container file for each subpackage of pPackage that
      // the profile keeps; no element content is written here. A package with no subpackages gets
      // no entries.
      if (pPackage.Packages.Count > 0) {
         int i = 0;
         do {
             string xsdDocument;
             Package subPackage = pPackage.Packages.GetAt((short) i) as Package;

             xsdDocument = EAModell.getTaggedValue(subPackage, "xsdDocument");
             string subPackageNs = EAModell.getTaggedValue(subPackage, "targetNamespace");
             if (EAModell.includedInProfile(m_Profile, subPackage) == false) {
                 // A package excluded by the profile gets no file, so nothing refers to it.
             }
             else if (subPackageNs.CompareTo("") != 0 && subPackageNs.CompareTo(packageNamespace) != 0) {
                 // A subpackage with its own, different namespace is imported with that namespace.
                 // For example, container "urn:a" and subpackage "urn:b" give import
                 // namespace="urn:b"; a subpackage whose tag is empty or "urn:a" falls through to
                 // include.
                 pWriter.WriteStartElement("import");
                 pWriter.WriteAttributeString("namespace",subPackageNs);
                 // schemaLocation is the bare xsdDocument file name. Every file of a run is
                 // written to the same configured folder, so it resolves relative to the
                 // container.
                 pWriter.WriteAttributeString("schemaLocation", xsdDocument);
                 pWriter.WriteEndElement();  
             }
             else {                    
                 // Same namespace or none declared: the schema is included, which XML Schema
                 // allows only for the same or no target namespace.
                 pWriter.WriteStartElement("include");
                 pWriter.WriteAttributeString("schemaLocation", xsdDocument);
                 pWriter.WriteEndElement();  
             }       
             i++;
        }
        while (i < pPackage.Packages.Count);
        }
    }

    //  =====================================================================================
    // Separate Methode, in der die Transformation eines Elements stattfindet
    // Ausgeklammert aus der Transformation des Packages
    //
    //Rückgabewerte:
    //
    //true: Transformation erfolgreich
    //false: Transformation nicht erfolgreich
    //
    //                      -------***-------
    //  =====================================================================================
    protected bool transformFeatureOrDataType(Element pElement, XmlTextWriter pWriter)
    {
        // Writes the global element, its complexType and the property types for one class; for an
        // ADE class it writes only substitutable property elements. It returns false when a
        // namespace prefix cannot be found or an ADE class has no base class. These checks all run
        // before the first write, so a false result leaves the writer untouched.
        string msg, str4;
        String ns;

        string super = null;
        string superType = null;

        // Mixins produce no schema text and count as success; eliminateMultipleInheritance has
        // already copied their content into subclasses that had more than one base. Only the
        // lowercase "true" matches here, while the three flags below also accept "True".
        string tagValue = EAModell.getTaggedValue(pElement, "gmlMixin");
        if (tagValue.CompareTo("true") == 0) {
            return true;
        }
        // byValuePropertyType adds a second property type, <Name>PropertyByValueType, at the end
        // of the output.
        string byValuePropertyType = EAModell.getTaggedValue(pElement, "byValuePropertyType");
        bool hasByValuePropertyType;
        if (byValuePropertyType.CompareTo("true") == 0  || byValuePropertyType.CompareTo("True") == 0) {
            hasByValuePropertyType = true;
        }
        else {
            hasByValuePropertyType = false;
        }
        // noPropertyType suppresses the usual <Name>PropertyType complexType.
        string noPropertyType = EAModell.getTaggedValue(pElement, "noPropertyType");
        bool hasNoPropertyType;
        if (noPropertyType.CompareTo("true") == 0 || noPropertyType.CompareTo("True") == 0) {
               hasNoPropertyType = true;
        }
        else {
               hasNoPropertyType = false;
        }
        // adeHook adds an open slot to the class content and declares the abstract hook element
        // that ADE properties substitute for.
        tagValue = EAModell.getTaggedValue(pElement, "adeHook");
        bool adeHook;
        if (tagValue.CompareTo("true") == 0 || tagValue.CompareTo("True") == 0) {
            adeHook = true;
        }
        else {
            adeHook = false;
        }

        // The model stores the abstract flag as a string, and only "1" counts as abstract.
        bool isAbstract = pElement.Abstract.CompareTo("1") == 0;
        // Für Subclass von FeatureType müssen überprüft werden, ob es einen
        // generalizes gibt (siehe Bedeutung von Generalizes in MSG)
        Element superClass;
        // Only the first base class is used. Classes with several bases were already reduced by
        // eliminateMultipleInheritance where the extra bases were mixins.
        if (pElement.BaseClasses.Count == 0)
        {
            superClass = null;
        }
        else {
            superClass = pElement.BaseClasses.GetAt(0) as Element;
            ns = m_EAModell.getNamespaceKuerzel(superClass);
            if (ns == null) {
                msg = "Unbekannte Basisklasse von " + pElement.Name + ": " + superClass.Name;
                m_ListBoxAusgaben.Items.Add(msg);
                m_ListBoxAusgaben.SelectedIndex = m_ListBoxAusgaben.Items.Count - 1;
                return false;
            }
            // For example, base class "Place" with prefix "ns" gives substitution group "ns:Place"
            // and base type "ns:PlaceType", or "ns:" plus the base's deviantTypeName tag when that
            // tag is set.
            super = ns + ":" + superClass.Name;
            str4 = EAModell.getTaggedValue(superClass, "deviantTypeName");
            if (str4 != null && str4 != "") {
                superType = ns + ":" + str4;
            }
            else {
                superType = super + "Type";
            }
        }

        // The class's own prefix is required for elementRef. Unlike the base-class error, this
        // path does not move the list selection.
        ns = m_EAModell.getNamespaceKuerzel(pElement);
        if (ns == null)
        {
            msg = "Unbekannte Klasse: " + pElement.Name;
            m_ListBoxAusgaben.Items.Add(msg);
            return false;
        }

        ELEMENT_TYPE elementType = EAModell.getElementTypeNew(pElement);

        string name = pElement.Name;

        // elementRef is the qualified element name that the property types below point to.
        string elementRef = ns + ":" + name;

        string type;
        // For example, class "Building" with prefix "ns" gives element "Building", type
        // "BuildingType" and typeRef "ns:BuildingType"; a deviantTypeName tag "BldgType" gives
        // type "BldgType" instead.
        str4 = EAModell.getTaggedValue(pElement, "deviantTypeName");
        if (str4 != null && str4 != "") {
            type = str4;
        }
        else {
            type = name + "Type";
        }
        string typeRef = ns + ":" + type;

        // propertyType stays null when noPropertyType is set, and the <Name>PropertyType block
        // below is then skipped.
        string propertyType = null;
        if (! hasNoPropertyType) {
            str4 = EAModell.getTaggedValue(pElement, "deviantPropertyTypeName");
            if (str4 != null && str4 != "") {
                propertyType = str4;
            }
            else {
                propertyType = name + "PropertyType";
            }
        }
      string propertyByValueType = null;
      if (hasByValuePropertyType) {
          // The by-value name has no deviant-name tag. addAttribute and addRelation build the same
          // <prefix>:<Name>PropertyByValueType when they choose it.
          propertyByValueType = name + "PropertyByValueType";
      }

      // Without a modelled base class, the GML base depends on the element type and the exact GML
      // version string. With a version matching neither string, super stays null and the class is
      // written without substitutionGroup or extension.
      if (superClass == null)
      {
            switch (elementType)
            {
                case ELEMENT_TYPE.FEATURE_COLLECTION:
                    if (m_GMLVersion.CompareTo("GML 3.2.1") == 0)
                    {
                        super = "gml:AbstractFeatureCollection";
                        superType = "gml:AbstractFeatureCollectionType";
                    }
                    else if (m_GMLVersion.CompareTo("GML 3.1.1") == 0)
                    {
                        super = "gml:_FeatureCollection";
                        superType = "gml:AbstractFeatureCollectionType";
                    }  
                    break;
                case ELEMENT_TYPE.FEAT:    
                    // Both versions use the same type name; only the head element differs, for
                    // example gml:AbstractFeature in 3.2.1 against gml:_Feature in 3.1.1.
                    if (m_GMLVersion.CompareTo("GML 3.2.1") == 0)
                    {
                        super = "gml:AbstractFeature";
                        superType = "gml:AbstractFeatureType";
                    }
                    else if (m_GMLVersion.CompareTo("GML 3.1.1") == 0)
                    {
                        super = "gml:_Feature";
                        superType = "gml:AbstractFeatureType";
                    }
                    break;
                // Data types and choices are standalone types with no substitution group and no
                // base type.
                case ELEMENT_TYPE.DATATYPE:
                case ELEMENT_TYPE.CHOICE:
                         super = null;
                         superType = null;
                         break;
                case ELEMENT_TYPE.GML_ELEMENT:
                    if (m_GMLVersion.CompareTo("GML 3.2.1") == 0)
                    {
                        super = "gml:AbstractGML";
                        superType = "gml:AbstractGMLType";
                    }
                    else if (m_GMLVersion.CompareTo("GML 3.1.1") == 0)
                    {
                        super = "gml:_GML";
                        superType = "gml:AbstractGMLType";
                    }
                   break;
                // An ADE class needs a base class because its properties substitute into that base
                // class's hook; without one it fails before anything is written.
                case ELEMENT_TYPE.ADE:
                    msg = "Ein ADE-Element muss von einer Basisklasse abgeleitet werden: " + pElement.Name;
                    m_ListBoxAusgaben.Items.Add(msg);
                    m_ListBoxAusgaben.SelectedIndex = m_ListBoxAusgaben.Items.Count - 1;
                    return false;
             }
      }

        // The optional banner comment precedes all output for the class, ADE classes included.
        if (m_Configuration.getAddSchemaHeaders()) {
            addSchemaHeader(pElement, pWriter);
        }
        // XML-Element schreiben
        if (elementType != ELEMENT_TYPE.ADE) {
            // ADE classes skip the element and complexType entirely; their properties are written
            // directly at schema level as global elements.
            pWriter.WriteStartElement("element");
            if (isAbstract) {
                pWriter.WriteAttributeString("abstract", "true");
            }
            pWriter.WriteAttributeString("name", name);
            pWriter.WriteAttributeString("type", typeRef);
            // substitutionGroup links the element to its base head, for example
            // substitutionGroup="gml:AbstractFeature".
            if (super != null)
                pWriter.WriteAttributeString("substitutionGroup", super);
            pWriter.WriteEndElement();

            // Jetzt folgt die complex Definition des Types
            pWriter.WriteStartElement("complexType");
            if (isAbstract) {
                pWriter.WriteAttributeString("abstract", "true");
            }
            pWriter.WriteAttributeString("name", type);
            // Documentation must come before complexContent, because XML Schema allows annotation
            // only as the first child of complexType.
            if (m_Configuration.getAddElementDocumentation()) {
               addElementDocumentation(pElement, pWriter);
            }
            // With a base, the content becomes an extension of superType. The two matching end
            // elements are written after the properties.
            if (super != null)
            {
                pWriter.WriteStartElement("complexContent");
                pWriter.WriteStartElement("extension");

                pWriter.WriteAttributeString("base", superType);
            }
        } // ELEMENT_TYPE.ADE

        SortedList attributeAndProperties = new SortedList();
        SortedList associationRoleOrders = new SortedList();
        // attributeAndProperties holds both attributes and connectors in one SortedList, so they
        // are written in its key order, mixed together; the return value is the number of entries
        // walked below.
        int numberOfProperties = m_EAModell.getElementAttributesAndRelations(pElement, attributeAndProperties, associationRoleOrders);

        if (numberOfProperties > 0)
        {
            // Choices wrap their properties in choice, and other non-ADE classes in sequence. ADE
            // classes need no wrapper because each property becomes a global element; the single
            // WriteEndElement below closes whichever wrapper was opened.
            if (elementType == ELEMENT_TYPE.CHOICE) {
                  pWriter.WriteStartElement("choice");
            }
            else if (elementType != ELEMENT_TYPE.ADE) {
               pWriter.WriteStartElement("sequence");
            }
            int i = 0;
            // Jetzt laufen Attribute und Relationen gemeinsam sortiert
            if (numberOfProperties > 0)
            {
                do
                {
                    // Each entry is either an Attribute or a Connector; the as-cast tells them
                    // apart, and null means a connector.
                    Attribute pEAAttribute = attributeAndProperties.GetByIndex(i) as Attribute;
                    if (pEAAttribute != null)
                    {
                        // Attributes left out by the profile are dropped silently. ADE classes
                        // route the rest to addADEElement, with the base class passed for the
                        // substitution group.
                        if (EAModell.includedInProfile(m_Profile, pEAAttribute)) {
                            if (elementType == ELEMENT_TYPE.ADE)  {
                               addADEElement(superClass, pElement, pEAAttribute, pWriter);
                            }
                            else {
                               addAttribute(pElement, pEAAttribute, pWriter);
                            }
                        }
                    }
                    else
                    {
                        Connector pEAConnector = attributeAndProperties.GetByIndex(i) as Connector;
                        // Connectors are checked against the profile together with the owning
                        // element, then routed the same way as attributes.
                        if (EAModell.includedInProfile(m_Profile, pElement, pEAConnector)) {
                            if (elementType == ELEMENT_TYPE.ADE) {
                              addADERelation(superClass, pElement, pEAConnector,
                                                 pWriter);
                            }
                            else
                            {
                                addRelation(pElement, pEAConnector, pWriter);
                            }
                        }
                    }
                    i++;
                } while (i < numberOfProperties);
            }
            // The hook slot comes after all properties, as the last particle of the sequence or
            // choice.
            if (adeHook) {
                if (elementType == ELEMENT_TYPE.ADE) {
                    // nicht behandelt
                }
                else {
                   this.addADEHookAttribute(pElement, pWriter);
                }
            }
            if (elementType != ELEMENT_TYPE.ADE) {
                pWriter.WriteEndElement(); // "sequence"
            }
        }
        else {
           // A class with no properties but with adeHook still needs a sequence to hold the hook
           // slot; without adeHook the complexType stays empty.
           if (adeHook) {
              pWriter.WriteStartElement("sequence");
              this.addADEHookAttribute(pElement, pWriter);
              pWriter.WriteEndElement(); // "sequence"
           }
        }


        
        if (elementType != ELEMENT_TYPE.ADE) {
            if (super != null)
            {
                pWriter.WriteEndElement(); // "extension"
                pWriter.WriteEndElement(); // "complexContent"
            }
            pWriter.WriteEndElement(); // "complexType"

            // The hook element is a global declaration, so it is written after the complexType is
            // closed; its name comes from generateADEHookName.
            if (adeHook) {
                this.addADEHookElement(pElement, pWriter); // "Es wird das Zentrale Element im ADE generiert
            }
        }
      // For example, Building with prefix ns gives complexType BuildingPropertyType with a
      // sequence holding an optional ref to ns:Building. The gml:AssociationAttributeGroup is
      // added for every kind except data types and choices.
      if (elementType != ELEMENT_TYPE.ADE) {
         // jetzt folgen noch das PropertyType-ComplexType
         if (! hasNoPropertyType) {
            pWriter.WriteStartElement("complexType");
            pWriter.WriteAttributeString("name", propertyType);
            pWriter.WriteStartElement("sequence");
            pWriter.WriteStartElement("element");
            pWriter.WriteAttributeString("ref", elementRef);
            // minOccurs 0 lets a property carry no inline object.
            pWriter.WriteAttributeString("minOccurs", "0");
            pWriter.WriteEndElement();  // "element"
            pWriter.WriteEndElement(); // "sequence"
            switch (elementType) {
               case ELEMENT_TYPE.DATATYPE:
               case ELEMENT_TYPE.CHOICE:
                  break;
               default: 
               pWriter.WriteStartElement("attributeGroup");
               pWriter.WriteAttributeString("ref", "gml:AssociationAttributeGroup");
               pWriter.WriteEndElement();  // "attributeGroup"
               break;
            }
            pWriter.WriteEndElement();  // complexType
         }
            // jetzt folgen noch das PropertyType-ComplexType
         if (hasByValuePropertyType) {
            // The by-value type requires the inline object: it has no minOccurs and no association
            // attributes.
            pWriter.WriteStartElement("complexType");
            pWriter.WriteAttributeString("name", propertyByValueType);
            pWriter.WriteStartElement("sequence");
            pWriter.WriteStartElement("element");
            pWriter.WriteAttributeString("ref", elementRef);
            pWriter.WriteEndElement();   // "element"
            pWriter.WriteEndElement();   // "sequence"
            pWriter.WriteEndElement();   // complexType
               }
            }
       // Reached for every class not rejected above, so each written class reports true.
       return true;
    }
    //  =====================================================================================
    // Separate Methode, in der die Transformation einer Enumeration stattfindet
    // Ausgeklammert aus der Transformation des Packages
    //  =====================================================================================
    protected bool transformEnumeration(Element pElement, XmlTextWriter pWriter)
    {
        // Writes an enumeration as a simpleType restricting string, with one enumeration facet per
        // profile-included attribute. When dictionaries are enabled, it also writes a matching
        // DefinitionCollection to m_EnumerationDictionaryWriter, relying on schemaErzeugen having
        // set that writer up. The only return is true.
        string enumName = null;
        string fullEnumName = null;
        string fullEnumValue = null;

        if (m_Configuration.getGenerateEnumerationDictionaries()) {
            enumName = pElement.Name;
            string enumDocumentation = pElement.Notes;

            // gml:id is an XML ID and cannot contain ':', so colons become underscores; for
            // example "a:Status" gives "a_Status".
            string enumId = enumName.Replace(":","_");
            m_EnumerationDictionaryWriter.WriteStartElement("dictionaryEntry");
            m_EnumerationDictionaryWriter.WriteStartElement("DefinitionCollection");
            m_EnumerationDictionaryWriter.WriteAttributeString("gml:id", enumId);
            m_EnumerationDictionaryWriter.WriteStartElement("description");
            m_EnumerationDictionaryWriter.WriteString(enumDocumentation);
            m_EnumerationDictionaryWriter.WriteEndElement();    // description
            m_EnumerationDictionaryWriter.WriteStartElement("identifier");
            m_EnumerationDictionaryWriter.WriteAttributeString("codeSpace",m_identifierCodespace);
            m_EnumerationDictionaryWriter.WriteString(enumName);
            m_EnumerationDictionaryWriter.WriteEndElement();    // identifier
        }
        if (m_Configuration.getAddSchemaHeaders()) {
        addSchemaHeader(pElement, pWriter);
        }

        pWriter.WriteStartElement("simpleType");
        pWriter.WriteAttributeString("name", pElement.Name);
        if (m_Configuration.getAddElementDocumentation()) {
                addElementDocumentation(pElement, pWriter);
        }
        pWriter.WriteStartElement("restriction");
        pWriter.WriteAttributeString("base", "string");
        // The count check guards the do-while, as in the package walker; the short cast limits the
        // index range the same way.
        int i = 0;
        if (pElement.Attributes.Count > 0)
        {
            do
            {
                Attribute pEAAttribute =
               pElement.Attributes.GetAt((short)i) as Attribute;
                if (EAModell.includedInProfile(m_Profile, pEAAttribute)) {
                   pWriter.WriteStartElement("enumeration");
                   // An attribute's initial value, when set, becomes the facet value, and its name
                   // is kept only as a comment when enumeration documentation is on; otherwise the
                   // name is the value. For example, attribute "Residential" with default "1000"
                   // gives value="1000", and with no default it gives value="Residential".
                   if (pEAAttribute.Default.CompareTo("") == 0)
                   {
                        if (m_Configuration.getGenerateEnumerationDictionaries()) {
                            // Dictionary example: enumeration "Use" and attribute "Residential"
                            // give identifier "Use:Residential", gml:id "Use_Residential" and name
                            // "Residential".
                            fullEnumValue = enumName + ":" + pEAAttribute.Name;
                            fullEnumName = pEAAttribute.Name;
                        }
                        pWriter.WriteAttributeString("value",
                        pEAAttribute.Name);
                        // The facet annotation is written only when the switch is on and Notes is
                        // not empty.
                        if (m_Configuration.getAddEnumerationDocumentation() && pEAAttribute.Notes.CompareTo("") != 0) {
                            pWriter.WriteStartElement("annotation");
                            pWriter.WriteStartElement("documentation");
                            pWriter.WriteString(pEAAttribute.Notes);
                            pWriter.WriteEndElement();   // documentation
                            pWriter.WriteEndElement();    // annotation
                        }
                        if (m_Configuration.getGenerateEnumerationDictionaries()) {
                            string enumDef = pEAAttribute.Notes;
                            string enumDefId = fullEnumValue.Replace(":", "_");
                            m_EnumerationDictionaryWriter.WriteStartElement("definitionMember");
                            m_EnumerationDictionaryWriter.WriteStartElement("Definition");
                            m_EnumerationDictionaryWriter.WriteAttributeString("gml:id",enumDefId);
                            m_EnumerationDictionaryWriter.WriteElementString("description",enumDef);
                            m_EnumerationDictionaryWriter.WriteStartElement("identifier");
                            m_EnumerationDictionaryWriter.WriteAttributeString("codeSpace", m_identifierCodespace);
                            m_EnumerationDictionaryWriter.WriteString(fullEnumValue);
                            m_EnumerationDictionaryWriter.WriteEndElement();    // identifier
                            m_EnumerationDictionaryWriter.WriteElementString("name",fullEnumName); // description
                            m_EnumerationDictionaryWriter.WriteEndElement();    // definition
                            m_EnumerationDictionaryWriter.WriteEndElement();    // definitionMember
                        }
                    }
                    else
                    {
                        if (m_Configuration.getGenerateEnumerationDictionaries()) {
                            // Same dictionary entry as the branch above, but built from the
                            // initial value; for example "Use" and "1000" give identifier
                            // "Use:1000" and gml:id "Use_1000".
                            fullEnumValue = enumName + ":" + pEAAttribute.Default;
                            fullEnumName = pEAAttribute.Default;
                        }
                        pWriter.WriteAttributeString("value",
                        pEAAttribute.Default);
                        if (m_Configuration.getAddEnumerationDocumentation()) {
                            pWriter.WriteComment(pEAAttribute.Name);
                            if (pEAAttribute.Notes.CompareTo("") != 0) {
                                pWriter.WriteStartElement("annotation");
                                pWriter.WriteStartElement("documentation");
                                pWriter.WriteString(pEAAttribute.Notes);
                                pWriter.WriteEndElement();    // documentation
                                pWriter.WriteEndElement();    // annotation
                            }
                        }
                        if (m_Configuration.getGenerateEnumerationDictionaries()) {
                            string enumDef = pEAAttribute.Notes;
                            string enumDefId = fullEnumValue.Replace(":", "_");
                            m_EnumerationDictionaryWriter.WriteStartElement("definitionMember");
                            m_EnumerationDictionaryWriter.WriteStartElement("Definition");
                            m_EnumerationDictionaryWriter.WriteAttributeString("gml:id", enumDefId);
                            m_EnumerationDictionaryWriter.WriteElementString("description", enumDef);
                            m_EnumerationDictionaryWriter.WriteStartElement("identifier");
                            m_EnumerationDictionaryWriter.WriteAttributeString("codeSpace", m_identifierCodespace);
                            m_EnumerationDictionaryWriter.WriteString(fullEnumValue);
                            m_EnumerationDictionaryWriter.WriteEndElement();    // identifier
                            m_EnumerationDictionaryWriter.WriteElementString("name", fullEnumName); // description
                            m_EnumerationDictionaryWriter.WriteEndElement();    // definition
                            m_EnumerationDictionaryWriter.WriteEndElement();    // definitionMember
                        }
                    }
                    pWriter.WriteEndElement();  // enumeration
                }
                i++;
            }
            while (i < pElement.Attributes.Count);
        }
        // Closes the DefinitionCollection and dictionaryEntry opened at the start, after all their
        // definitionMember children.
        if (m_Configuration.getGenerateEnumerationDictionaries()) {
            m_EnumerationDictionaryWriter.WriteEndElement();    // "definitionCollection"
            m_EnumerationDictionaryWriter.WriteEndElement();    // dictionaryEntry
        }
        // Closes restriction and simpleType in the reverse order of opening.
        pWriter.WriteEndElement();      // "restriction"
        pWriter.WriteEndElement();      // "simpleType"
        return true;
    }
    // Zusätzliche Hilfsmethoden
    // Hier gibt es keinen Sinn, irgendwelche Details hier auszuwählen, wie ausgewählt
    // werden kann, wird in der definierten Konfiguration festgelegt.
    //  =====================================================================================
    protected void addSchemaHeader(Element pElement,XmlTextWriter pWriter) {
       // Three separate XML comments, a rule line, the element name and another rule line, so each
       // class starts with a visible banner.
       pWriter.WriteComment("=========================================================================================");
        pWriter.WriteComment(pElement.Name);
        pWriter.WriteComment("=========================================================================================");
    }
    protected void addElementDocumentation(Element pElement,XmlTextWriter pWriter) {
        // An annotation is written only for non-empty Notes, so elements without notes get no
        // empty annotation.
        if (pElement.Notes.CompareTo("") != 0) {
            pWriter.WriteStartElement("annotation");
            pWriter.WriteStartElement("documentation");
            pWriter.WriteString(pElement.Notes);
            pWriter.WriteEndElement();    // documentation
            pWriter.WriteEndElement();    // annotation
        }
    }
    protected void addAttributeDocumentation(Attribute pAttribute,XmlTextWriter pWriter) {
        // Same rule as addElementDocumentation, applied to an attribute's Notes.
        if (pAttribute.Notes.CompareTo("") != 0) {
            pWriter.WriteStartElement("annotation");
            pWriter.WriteStartElement("documentation");
            pWriter.WriteString(pAttribute.Notes);
            pWriter.WriteEndElement();    // documentation
            pWriter.WriteEndElement();    // annotation
        }
    }
    protected void addRelationDocumentation(ConnectorEnd pReferencedEnd,XmlTextWriter pWriter) {
        // Same rule, applied to the role note on the connector end the property points to.
        if (pReferencedEnd.RoleNote.CompareTo("") != 0) {
            pWriter.WriteStartElement("annotation");
            pWriter.WriteStartElement("documentation");
            pWriter.WriteString(pReferencedEnd.RoleNote);
            pWriter.WriteEndElement();    // documentation
            pWriter.WriteEndElement();    // annotation
        }
    }
    // Jetzt kommen die Funktionen zum Schreiben der entsprechenden xs-Elemente
    // Hier kommt die Differenziation mit der Vielzahl der angereicherten
    // Tagged-Values
    //  =====================================================================================
    protected void addAttribute(Element pElement, Attribute pAttribute, XmlTextWriter pWriter)
    {
        // Writes one xs:element for a UML attribute. The XSD type is found in this order: a
        // standard type from the configuration, then a model element looked up by classifier ID
        // and then by type name, and finally the UML type string as it stands. The element's shape
        // then depends on typeOnly (a mapped type without a property type, wrapped as a ref),
        // nillable (the voidable stereotype) and hasSimpleContentType.
        ELEMENT_TYPE attributeType = default(ELEMENT_TYPE);
        Element referencedElement = null;
        string type;
        string name;
        Boolean byReference = false;
        Boolean hasSimpleContentType = false;
        Boolean nillable;
        Boolean isCodelist = false;
        String cardinality;
        string lowerBound, upperBound, def;
        Boolean typeOnly;

        XsdData xsdData;
        typeOnly = false;
        nillable = false;
        lowerBound = null;
        upperBound = null;
        referencedElement = null;

        name = pAttribute.Name;
        // For example, bounds "0" and "*" give minOccurs="0" and maxOccurs="unbounded"; bounds "1"
        // and "1" give neither attribute, since 1 is the XML Schema default.
        lowerBound = pAttribute.LowerBound;
        def = pAttribute.Default;
        if (pAttribute.UpperBound.CompareTo("*") == 0 )
        {
            upperBound = "unbounded";
        }
        else
        {
            upperBound = pAttribute.UpperBound;
        }
        // A profile that makes the attribute mandatory forces lowerBound to "1", so minOccurs is
        // then omitted.
        if (EAModell.isMandatoryInProfile(pAttribute, m_Profile)) {
            lowerBound = "1";
        }
        // Only the stereotype spellings "voidable" and "Voidable" make the element nillable.
        if (pAttribute.Stereotype.CompareTo("voidable") == 0 ||  pAttribute.Stereotype.CompareTo("Voidable") == 0) {
            nillable = true;
        }
        else {
            nillable = false;
        }
        type = pAttribute.Type;
        // transformStandardType returns null for types the configuration does not map. For mapped
        // types, hasPropertyType chooses between xsdTyp as the element type and xsdElement wrapped
        // as a ref; cardinality holds whichever is chosen.
        xsdData = m_Configuration.transformStandardType(type);
        if (xsdData != null)
        {
            hasSimpleContentType = xsdData.isSimpleType;
            if (! xsdData.hasPropertyType) {
                cardinality = xsdData.xsdElement;
                typeOnly = true;
            }
            else {
                cardinality = xsdData.xsdTyp;
            }
        }
        else
        {
            cardinality = null;
        }
        if (cardinality == null)
        {
            // ClassifierID is tried first; the type-name lookup is used only when the ID finds
            // nothing.
            Int32 referencedElementId = pAttribute.ClassifierID;
            referencedElement = m_EAModell.getUMLElementFromAttributId(pElement,referencedElementId);
            if (referencedElement == null) {
                referencedElement = m_EAModell.getUMLElementFromAttributTyp(pElement,type);
            }
            // An unmapped type that resolves to no model element is written exactly as the type
            // string in the model.
            if (referencedElement == null) {
                cardinality = type;
            }
            else {
                attributeType = EAModell.getElementTypeNew(referencedElement);
                // Class-like targets get complex content. Enumerations, code lists and any other
                // kind count as simple content for the nillable wrapper below.
                switch (attributeType)
                {
                    case ELEMENT_TYPE.FEATURE_COLLECTION:
                    case ELEMENT_TYPE.FEAT:
                    case ELEMENT_TYPE.GML_ELEMENT:
                    case ELEMENT_TYPE.DATATYPE:
                    case ELEMENT_TYPE.CHOICE:
                        hasSimpleContentType = false;
                        break;
                    default: 
                        hasSimpleContentType = true;
                        break;
                }
                String attributePrefix = m_EAModell.getNamespaceKuerzel(referencedElement);
                // type passes through removeNamespaceKuerzel, and the referenced element's prefix
                // is prepended when the qualified name is built below.
                type = m_EAModell.removeNamespaceKuerzel(type);
                switch (attributeType)
                {
                    case ELEMENT_TYPE.FEATURE_COLLECTION:
                    case ELEMENT_TYPE.FEAT:
                    case ELEMENT_TYPE.GML_ELEMENT:
                    case ELEMENT_TYPE.DATATYPE:
                    case ELEMENT_TYPE.CHOICE:
                        {
                            // inlineOrByReference on the attribute picks the property form. For
                            // target Building with prefix ns: "inline" gives
                            // ns:BuildingPropertyByValueType when Building's byValuePropertyType
                            // tag is exactly "true", otherwise ns:BuildingPropertyType;
                            // "byReference" gives gml:ReferenceType; with no tag the result is
                            // ns:BuildingPropertyType, and the attribute still counts as by
                            // reference for the annotation.
                            String inlineOrByReference = EAModell.getTaggedValue(pAttribute,"inlineOrByReference");
                            if (inlineOrByReference.CompareTo("inline") == 0) {
                                if (EAModell.getTaggedValue(referencedElement, "byValuePropertyType") == "true")   {
                                   cardinality = attributePrefix + ":" + type + "PropertyByValueType";
                                }
                                else {
                                      // deviantPropertyTypeName on the target replaces the default
                                      // <Name>PropertyType, keeping the target's prefix.
                                      String deviatingPropertyTypeName = EAModell.getTaggedValue(referencedElement, "deviantPropertyTypeName");
                                      if (deviatingPropertyTypeName != null && deviatingPropertyTypeName.CompareTo("") != 0) {
                                         cardinality = attributePrefix + ":" + deviatingPropertyTypeName;
                                      }
                                      else {
                                         cardinality = attributePrefix + ":" + type + "PropertyType";
                                      }
                                }
                                byReference = false;
                            }
                            else if (inlineOrByReference.CompareTo("byReference") == 0)
                            {
                                cardinality = "gml:ReferenceType";
                                byReference = true;
                            }
                            else
                            {
                                String deviatingPropertyTypeName = EAModell.getTaggedValue(referencedElement,"deviantPropertyTypeName");
                                if (deviatingPropertyTypeName != null && deviatingPropertyTypeName.CompareTo("") != 0) {
                                    cardinality = attributePrefix + ":" + deviatingPropertyTypeName;
                                }
                                else {
                                     cardinality = attributePrefix + ":" + type + "PropertyType";
                                }
                                byReference = true;
                            }
                            break;
                        }
                    case ELEMENT_TYPE.ENUM:
                        // Enumerations are referenced by their simpleType name, for example
                        // ns:Status.
                        cardinality = attributePrefix + ":" + type;
                        break;
                    case ELEMENT_TYPE.CODELIST:
                        // Every code list maps to gml:CodeType; isCodelist selects the code-list
                        // annotation below.
                        cardinality = "gml:CodeType";
                        isCodelist = true;
                        break;
                }
            }
        }
        pWriter.WriteStartElement("element");
        pWriter.WriteAttributeString("name", name);
        // minOccurs and maxOccurs are omitted for empty bounds and for "1".
        if (lowerBound.CompareTo("") != 0 && lowerBound.CompareTo("1") != 0)
        {
            pWriter.WriteAttributeString("minOccurs", lowerBound);
        }
        if (upperBound.CompareTo("") != 0 && upperBound.CompareTo("1") != 0)
        {
           pWriter.WriteAttributeString("maxOccurs", upperBound);
        }
        // The model's initial value becomes a default, except when the attribute's type is an
        // enumeration or a code list.
        if (def.CompareTo("") != 0) {
            if ((attributeType != ELEMENT_TYPE.ENUM) && (attributeType != ELEMENT_TYPE.CODELIST)) {
                pWriter.WriteAttributeString("default", def);
            }
        }

        // XmlTextWriter accepts attributes only before any child content, so every branch writes
        // nillable and type before the annotation and any nested complexType.
        if (! typeOnly) {
            if (nillable) {
                // bei den simple-typen muss hier ein Behälter angehängt werden in den jetzt
                // nil hereingelegt werden kann
                pWriter.WriteAttributeString("nillable", "true");
                // For class-like targets other than data types and choices, the named property
                // type stays as type next to nillable. Simple-content, data-type and choice
                // targets instead get an anonymous complexType below that extends the base type
                // with a nilReason attribute.
                if (!hasSimpleContentType && attributeType != ELEMENT_TYPE.DATATYPE && attributeType != ELEMENT_TYPE.CHOICE) {
                    pWriter.WriteAttributeString("type", cardinality);
                }
                // At most one annotation is written: the reference annotation for by-reference
                // targets, else the code-list annotation, else plain documentation, each only when
                // its switch is on.
                if (byReference && m_Configuration.getGenerateReferenceAnnotation()) {
                  addAttributeAnnotation(pAttribute,referencedElement,pWriter);
                }
                else if (isCodelist && m_Configuration.getGenerateCodelistAnnotation()) {
                  addCodeListAttributeAnnotation(pAttribute, referencedElement, pWriter);
                }
                else if (m_Configuration.getAddAttributeDocumentation()) {
                  addAttributeDocumentation(pAttribute, pWriter);
                }
                // For example, a voidable attribute of enumeration ns:Status gives nillable="true"
                // and a complexType/simpleContent/extension with base="ns:Status" holding the
                // attribute nilReason of type gml:NilReasonType.
                if (hasSimpleContentType) {
                   pWriter.WriteStartElement("complexType");
                   pWriter.WriteStartElement("simpleContent");
                   pWriter.WriteStartElement("extension");
                   pWriter.WriteAttributeString("base", cardinality);
                   pWriter.WriteStartElement("attribute");
                   pWriter.WriteAttributeString("name", "nilReason");
                   pWriter.WriteAttributeString("type", "gml:NilReasonType");
                   pWriter.WriteEndElement();   // attribute
                   pWriter.WriteEndElement();   // extension
                   pWriter.WriteEndElement();   // simpleContent
                   pWriter.WriteEndElement();   // complexType
                }
                else {
                    // Data types and choices extend their property type in complexContent, since
                    // that base is complex.
                    switch (attributeType) {
                        case ELEMENT_TYPE.DATATYPE:
                        case ELEMENT_TYPE.CHOICE:
                        {
                            pWriter.WriteStartElement("complexType");
                            pWriter.WriteStartElement("complexContent");
                            pWriter.WriteStartElement("extension");
                            pWriter.WriteAttributeString("base", cardinality);
                            pWriter.WriteStartElement("attribute");
                            pWriter.WriteAttributeString("name", "nilReason");
                            pWriter.WriteAttributeString("type", "gml:NilReasonType");
                            pWriter.WriteEndElement();   // attribute
                            pWriter.WriteEndElement();   // extension
                            pWriter.WriteEndElement();   // complexContent
                            pWriter.WriteEndElement();   // complexType
                            break;
                        }
                        default:
                            // For features and other reference types, the nillable element keeps a
                            // named type, which already allows nilReason; it is written above.
                            break;
                    }
                }
            }
            else {
                // The plain case: a type attribute and an optional annotation, with no nested
                // content.
                pWriter.WriteAttributeString("type", cardinality);
                if (byReference && m_Configuration.getGenerateReferenceAnnotation()) {
                   addAttributeAnnotation(pAttribute,referencedElement,pWriter);
                }
                else if (isCodelist && m_Configuration.getGenerateCodelistAnnotation()) {
                   addCodeListAttributeAnnotation(pAttribute, referencedElement, pWriter);
                }
                else if (m_Configuration.getAddAttributeDocumentation()) {
                   addAttributeDocumentation(pAttribute, pWriter);
                }
            }
        }
        else {
            // Mapped types without a property type get an anonymous complexType whose sequence
            // holds a ref to the configured element, plus a nilReason attribute when voidable. For
            // example, xsdElement "x:Elem" gives complexType, sequence, element ref="x:Elem".
            if (nillable) {
                pWriter.WriteAttributeString("nillable", "true");
            }
            if (byReference && m_Configuration.getGenerateReferenceAnnotation()) {
                addAttributeAnnotation(pAttribute, referencedElement, pWriter);
            }
            else if (isCodelist && m_Configuration.getGenerateCodelistAnnotation()) {
                addCodeListAttributeAnnotation(pAttribute, referencedElement, pWriter);
            }
            else if (m_Configuration.getAddAttributeDocumentation()) {
                addAttributeDocumentation(pAttribute, pWriter);
            }
            pWriter.WriteStartElement("complexType");
            pWriter.WriteStartElement("sequence");
            pWriter.WriteStartElement("element");
            pWriter.WriteAttributeString("ref", cardinality);
            pWriter.WriteEndElement();
            pWriter.WriteEndElement();
            if (nillable) {
                pWriter.WriteStartElement("attribute");
                pWriter.WriteAttributeString("name", "nilReason");
                pWriter.WriteAttributeString("type", "gml:NilReasonType");
                pWriter.WriteEndElement();
            }
            pWriter.WriteEndElement();
        }
        // Closes the element opened at the start of the output.
        pWriter.WriteEndElement();
    }
    //  =====================================================================================
    protected void addRelation(Element pElement, Connector pConnector, XmlTextWriter pWriter)
    {
        // Writes one xs:element for the far end of an association as seen from pElement. The
        // element name is the far end's role, the bounds come from its cardinality string, and the
        // type follows the same rules as addAttribute, with inlineOrByReference read from the
        // connector end. Nothing is written when targetElement is null.
        Element targetElement;
        XsdData xsdData;
        string cardinality;
        string name;
        ConnectorEnd referencedEnd;
        ConnectorEnd pSelfEnd;
        ELEMENT_TYPE elementType;
        string tagValue;
        Boolean byReference = false;
        Boolean isNillable = false;
        Boolean hasSimpleContentType = false;
        Boolean isCodelist = false;
        Boolean typeOnly = false;

        string lowerBound = null;
        string upperBound = null;

        // Self-association: both ends belong to pElement, so the end with a role is taken as the
        // far end, falling back to the client end when the supplier has no role. The target is the
        // element itself either way.
        if (pConnector.ClientID == pConnector.SupplierID)
        {
            if (pConnector.SupplierEnd.Role.CompareTo("") != 0)
            {
                referencedEnd = pConnector.SupplierEnd;
                pSelfEnd = pConnector.ClientEnd;
            }
            else
            {
                referencedEnd = pConnector.ClientEnd;
                pSelfEnd = pConnector.SupplierEnd;
            }
            targetElement = m_Repository.GetElementByID(pConnector.SupplierID);
        }
        else
        {
            // Otherwise the far end is the end that does not belong to pElement; for example,
            // pElement as client makes the supplier end the referenced one.
            if (pConnector.SupplierID != pElement.ElementID)
            {
                referencedEnd = pConnector.SupplierEnd;
                pSelfEnd = pConnector.ClientEnd;
                targetElement = m_Repository.GetElementByID(pConnector.SupplierID);
            }
            else
            {
                referencedEnd = pConnector.ClientEnd;
                pSelfEnd = pConnector.SupplierEnd;
                targetElement = m_Repository.GetElementByID(pConnector.ClientID);
            }
        }

        if (targetElement != null)
        {
            String attributePrefix = m_EAModell.getNamespaceKuerzel(targetElement);
            String type = targetElement.Name;

            name = referencedEnd.Role;
            cardinality = referencedEnd.Cardinality;
            // An empty cardinality leaves both bounds null, so neither minOccurs nor maxOccurs is
            // written; a non-empty one is split by getLowerBound and getUpperBound.
            if (cardinality.CompareTo("") != 0)
            {
                lowerBound = EAModell.getLowerBound(cardinality);
                upperBound = EAModell.getUpperBound(cardinality);
                // A profile that makes the end mandatory forces lowerBound to "1".
                if (EAModell.mandatoryInProfile(m_Profile, referencedEnd)) {
                    lowerBound = "1";
                }
            }
            if (referencedEnd.Stereotype.CompareTo("voidable") == 0  || referencedEnd.Stereotype.CompareTo("Voidable") == 0) {
                isNillable = true;
            }
            else {
                isNillable = false;
            }
            elementType = EAModell.getElementTypeNew(targetElement);
            switch (elementType) {
                case ELEMENT_TYPE.FEATURE_COLLECTION:
                case ELEMENT_TYPE.FEAT:
                case ELEMENT_TYPE.GML_ELEMENT:
                case ELEMENT_TYPE.DATATYPE:
                case ELEMENT_TYPE.CHOICE:
                    hasSimpleContentType = false;
                    tagValue = EAModell.getTaggedValue(referencedEnd, "inlineOrByReference");
                    if (tagValue.CompareTo("inline") == 0)
                    {

                        // For inline, only an exact "true" on the target selects the by-value
                        // type. Otherwise a configured standard type for the target's name wins
                        // over the derived property type.
                        if (EAModell.getTaggedValue(targetElement, "byValuePropertyType") == "true")
                        {
                            cardinality = attributePrefix + ":" + type + "PropertyByValueType";
                            byReference = false;
                        } else {
                           xsdData = m_Configuration.transformStandardType(type);
                           if (xsdData != null)
                           {
                               hasSimpleContentType = xsdData.isSimpleType;
                               if (!xsdData.hasPropertyType) {
                                   cardinality = xsdData.xsdElement;
                                   typeOnly = true;
                               }
                               else {
                                   cardinality = xsdData.xsdTyp;
                               }
                           }
                           else {
                              cardinality = null;
                           }
                            if (cardinality == null) {
                                tagValue = EAModell.getTaggedValue(targetElement, "deviantPropertyTypeName");
                                if (tagValue != null && tagValue != "") {
                                    cardinality = attributePrefix + ":" + tagValue;
                                }
                                else {
                                    cardinality = attributePrefix + ":" + type + "PropertyType";
                                }
                            }
                        }

                    }
                    else if (tagValue.CompareTo("byReference") == 0)
                    {
                        cardinality = "gml:ReferenceType";
                        byReference = true;
                    }
                    else {
                        // With no tag or another value, the standard mapping or the derived
                        // property type is used, and byReference makes the reference annotation
                        // apply.
                        xsdData = m_Configuration.transformStandardType(type);
                        if (xsdData != null) {
                            if (! xsdData.hasPropertyType) {
                            cardinality = xsdData.xsdElement;
                            typeOnly = true;
                            }
                            else {
                            cardinality = xsdData.xsdTyp;

                            }
                        }
                        else {
                            cardinality = null;
                        }
                        if (cardinality == null)  {
                            tagValue = EAModell.getTaggedValue(targetElement, "deviantPropertyTypeName");
                            if (tagValue != null && tagValue != "") {
                                cardinality = attributePrefix + ":" + tagValue;
                            }
                            else {
                                cardinality = attributePrefix + ":" + type + "PropertyType";
                            }
                        }
                        byReference = true;
                    }
                    break;
                // Enumerations and code lists are simple content, so a voidable end gets the
                // simpleContent wrapper with nilReason.
                case ELEMENT_TYPE.ENUM:
                    hasSimpleContentType = true;
                    cardinality = attributePrefix + ":" + type;
                    break;
                case ELEMENT_TYPE.CODELIST:
                    cardinality = "gml:CodeType";
                    isCodelist = true;
                    hasSimpleContentType = true;
                    break;
                default:
                    // Other target kinds leave cardinality null.
                    cardinality = null;
                    break;
            }
            
            pWriter.WriteStartElement("element");
            pWriter.WriteAttributeString("name", name);
            // Bounds are omitted when null or "1".
            if (lowerBound != null && lowerBound.CompareTo("1") != 0)
            {
                pWriter.WriteAttributeString("minOccurs", lowerBound);
            }
            if (upperBound != null && upperBound.CompareTo("1") != 0)
            {
                pWriter.WriteAttributeString("maxOccurs", upperBound);
            }
            // The output shapes mirror addAttribute: nillable properties, plain typed properties
            // and ref-wrapped standard elements, with the connector end's role note used as
            // documentation.
            if (! typeOnly) {
                 if (isNillable) {
                     pWriter.WriteAttributeString("nillable", "true");
                     if (!hasSimpleContentType && elementType != ELEMENT_TYPE.DATATYPE && elementType != ELEMENT_TYPE.CHOICE) {
                         pWriter.WriteAttributeString("type", cardinality);
                     }
                     // Reference annotations also need pSelfEnd so they can name the reverse
                     // property.
                     if (byReference && m_Configuration.getGenerateReferenceAnnotation()) {
                         addReferenceAnnotation(pElement, pSelfEnd, referencedEnd, targetElement, pWriter);
                     }
                     else if (isCodelist && m_Configuration.getGenerateCodelistAnnotation()) {
                         addCodeListReferenceAnnotation(referencedEnd, targetElement, pWriter);
                     }
                     else if (m_Configuration.getAddAttributeDocumentation()) {
                         addRelationDocumentation(referencedEnd,pWriter);
                     }
                    if (hasSimpleContentType) {
                        pWriter.WriteStartElement("complexType");
                        pWriter.WriteStartElement("simpleContent");
                        pWriter.WriteStartElement("extension");
                        pWriter.WriteAttributeString("base", cardinality);
                        pWriter.WriteStartElement("attribute");
                        pWriter.WriteAttributeString("name", "nilReason");
                        pWriter.WriteAttributeString("type", "gml:NilReasonType");
                        pWriter.WriteEndElement();   // attribute
                        pWriter.WriteEndElement();   // extension
                        pWriter.WriteEndElement();   // simpleContent
                        pWriter.WriteEndElement();   // complexType
                     }
                    else {
                        switch (elementType) {
                            case ELEMENT_TYPE.DATATYPE:
                            case ELEMENT_TYPE.CHOICE: {
                                pWriter.WriteStartElement("complexType");
                                pWriter.WriteStartElement("complexContent");
                                pWriter.WriteStartElement("extension");
                                pWriter.WriteAttributeString("base", cardinality);
                                pWriter.WriteStartElement("attribute");
                                pWriter.WriteAttributeString("name", "nilReason");
                                pWriter.WriteAttributeString("type", "gml:NilReasonType");
                                pWriter.WriteEndElement();   // attribute
                                pWriter.WriteEndElement();   // extension
                                pWriter.WriteEndElement();   // complexContent
                                pWriter.WriteEndElement();   // complexType
                                break;
                            }
                            default: {
                                break;
                            }
                        }
                    }
                } else {
                     pWriter.WriteAttributeString("type", cardinality);
                    if (byReference && m_Configuration.getGenerateReferenceAnnotation()) {
                        addReferenceAnnotation(pElement, pSelfEnd, referencedEnd, targetElement, pWriter);
                    }
                    else if (isCodelist && m_Configuration.getGenerateCodelistAnnotation()) {
                        addCodeListReferenceAnnotation(referencedEnd, targetElement, pWriter);
                    }
                    else if (m_Configuration.getAddAttributeDocumentation()) {
                        addRelationDocumentation(referencedEnd,pWriter);
                    }
                }
            }
            else {
                 if (isNillable) {
                     pWriter.WriteAttributeString("nillable", "true");
                    }
                    if (byReference && m_Configuration.getGenerateReferenceAnnotation()) {
                        addReferenceAnnotation(pElement, pSelfEnd, referencedEnd, targetElement, pWriter);
                    }
                    else if (isCodelist && m_Configuration.getGenerateCodelistAnnotation()) {
                        addCodeListReferenceAnnotation(referencedEnd, targetElement, pWriter);
                    }
                    else if (m_Configuration.getAddAttributeDocumentation()) {
                        addRelationDocumentation(referencedEnd,pWriter);
                    }
                    pWriter.WriteStartElement("complexType");
                    pWriter.WriteStartElement("sequence");
                    pWriter.WriteStartElement("element");
                    pWriter.WriteAttributeString("ref", cardinality);
                    pWriter.WriteEndElement();
                    pWriter.WriteEndElement();
                    if (isNillable) {
                        pWriter.WriteStartElement("attribute");
                        pWriter.WriteAttributeString("name", "nilReason");
                        pWriter.WriteAttributeString("type", "gml:NilReasonType");
                        pWriter.WriteEndElement();
                    }
                    pWriter.WriteEndElement();
            }
            pWriter.WriteEndElement();
        } // targetElement != null
    }
    //  =====================================================================================
    // Behandlung von Attributen und Relationen im Auto-Generierten Severice Module
    //  =====================================================================================
    protected void addADEElement(Element pBaseClass, Element pElement,
    Attribute pAttribute, XmlTextWriter pWriter)
    {
        // Writes one attribute of an ADE class as a global element in the substitution group of
        // the base class's hook, so it can appear in that class's hook slot. No minOccurs or
        // maxOccurs is written, because the slot declared by addADEHookAttribute is itself
        // optional and unbounded.
        string msg;
        string name = null;
        Element referencedElement = null;
        string type = null;
        string attributeTypeName;
        string typePrefix;
        Boolean isCodelist = false;

        // Without the base prefix the hook's qualified name cannot be formed, so only an error
        // line is logged and nothing is written.
        typePrefix = m_EAModell.getNamespaceKuerzel(pBaseClass);
        if (typePrefix == null) {
            msg = "Basisklasse eines ADE-Elements ist unbekannt: " + pBaseClass.Name;
            m_ListBoxAusgaben.Items.Add(msg);
            return;
        }
        // The hook is the one the base class declares in addADEHookElement.
        String substitutionGroup = typePrefix + ":" + generateADEHookName(pBaseClass);

        name = pAttribute.Name;
        attributeTypeName = pAttribute.Type;
        // A mapped standard type always uses xsdTyp here; hasPropertyType is not consulted.
        XsdData xsdData = m_Configuration.transformStandardType(attributeTypeName);
        if (xsdData != null) {
            type = xsdData.xsdTyp;
        }
        else {
            type = null;
        }
        if (type == null) {
            Int32 referencedElementId = pAttribute.ClassifierID;
            referencedElement = m_EAModell.getUMLElementFromAttributId(pElement,referencedElementId);
            if (referencedElement == null) {
                referencedElement = m_EAModell.getUMLElementFromAttributTyp(pElement,attributeTypeName);
            }
            if (referencedElement == null) {
                type = attributeTypeName;
            }
            else {
                ELEMENT_TYPE attributeType = EAModell.getElementTypeNew(referencedElement);
                String attributePrefix = m_EAModell.getNamespaceKuerzel(referencedElement);

                // Class-like targets, ADE classes included, use the target's PropertyType or its
                // deviant name; enumerations use their own type, code lists gml:CodeType, and
                // other kinds leave type null.
                switch (attributeType)
                {
                    case ELEMENT_TYPE.FEATURE_COLLECTION:
                    case ELEMENT_TYPE.FEAT:
                    case ELEMENT_TYPE.ADE:
                    case ELEMENT_TYPE.GML_ELEMENT:
                    case ELEMENT_TYPE.DATATYPE:
                    case ELEMENT_TYPE.CHOICE:
                    {
                        String deviatingPropertyTypeName = EAModell.getTaggedValue(referencedElement,"deviantPropertyTypeName");
                        if (deviatingPropertyTypeName != null && deviatingPropertyTypeName.CompareTo("") != 0) {
                           // As in addAttribute, the deviant name takes the namespace prefix.
                           type = attributePrefix + ":" + deviatingPropertyTypeName;
                        }
                        else {
                            type = attributePrefix + ":" + attributeTypeName + "PropertyType";
                        }
                        break;
                    }
                    case ELEMENT_TYPE.ENUM:
                    {
                        type = attributePrefix + ":" + attributeTypeName;
                        break;
                    }
                    case ELEMENT_TYPE.CODELIST:
                    {
                        type = "gml:CodeType";
                        isCodelist = true;
                        break;
                    }
                    default:
                        type = null;
                        break;
                }
            }
        } // type == null
        // For example, base "Place" with prefix "ns" and attribute "height" mapped to xsdTyp
        // "double" give element name="height" type="double", with substitutionGroup set to "ns:"
        // plus Place's hook name.
        pWriter.WriteStartElement ("element");
        pWriter.WriteAttributeString("name", name);
        pWriter.WriteAttributeString("type", type);
        pWriter.WriteAttributeString("substitutionGroup", substitutionGroup);
        // Only the code-list annotation or plain documentation can apply here, since attributes of
        // ADE classes are never treated as by reference.
        if (isCodelist && m_Configuration.getGenerateCodelistAnnotation()) {
              addCodeListAttributeAnnotation(pAttribute, referencedElement, pWriter);
        }
        else if (m_Configuration.getAddAttributeDocumentation()) {
              addAttributeDocumentation(pAttribute, pWriter);
        }
        pWriter.WriteEndElement();  // element
    } // End of addADEElement
    //  =====================================================================================
    protected void addADERelation(Element pBaseClass, Element pElement, Connector pConnector, XmlTextWriter pWriter)
    {
        // Counterpart of addADEElement for associations: the far end's role becomes a global
        // element in the base class's hook substitution group. The far end is the one not
        // belonging to pElement; self-associations get no special choice here.
        string msg;
        string name = null;
        Element targetElement;
        string type = null;
        string superPrefix;
        ELEMENT_TYPE targetType;
        string tagValue;
        Boolean isCodelist = false;
        XsdData xsdData;

        Boolean byReference = false;

        // The base prefix is checked before any end is looked at; without it only an error line is
        // logged.
        superPrefix = m_EAModell.getNamespaceKuerzel(pBaseClass);
        if (superPrefix == null) {
            msg = "Basisklasse eines ADE-Elements ist unbekannt: " + pBaseClass.Name;
            m_ListBoxAusgaben.Items.Add(msg);
            return;
        }
        String substitutionGroup = superPrefix + ":" + generateADEHookName(pBaseClass);

        ConnectorEnd referencedEnd;
        ConnectorEnd selfEnd;
        if (pConnector.SupplierID != pElement.ElementID)
        {
            referencedEnd = pConnector.SupplierEnd;
            selfEnd = pConnector.ClientEnd;
            targetElement = m_Repository.GetElementByID(pConnector.SupplierID);
        }
        else
        {
            referencedEnd = pConnector.ClientEnd;
            selfEnd = pConnector.SupplierEnd;
            targetElement = m_Repository.GetElementByID(pConnector.ClientID);
        }

        String typePrefix = m_EAModell.getNamespaceKuerzel(targetElement);
        String targetName = targetElement.Name;
        name = referencedEnd.Role;

        targetType = EAModell.getElementTypeNew(targetElement);
        // Data types and choices always use <Name>PropertyType, with no deviant-name lookup.
        // Feature-like targets follow the end's inlineOrByReference tag, where "inline" always
        // gives the by-value type. Other target kinds leave type null.
        switch (targetType) {
            case ELEMENT_TYPE.DATATYPE:
            case ELEMENT_TYPE.CHOICE:
                type = typePrefix + ":" + targetName + "PropertyType";
                break;
            case ELEMENT_TYPE.ENUM:
                type = typePrefix + ":" + targetName;
                break;
            case ELEMENT_TYPE.CODELIST:
                type = "gml:CodeType";
                isCodelist = true;
                break;
            case ELEMENT_TYPE.FEATURE_COLLECTION:
            case ELEMENT_TYPE.FEAT:
            case ELEMENT_TYPE.ADE:
            case ELEMENT_TYPE.GML_ELEMENT:
                tagValue = EAModell.getTaggedValue(referencedEnd, "inlineOrByReference");
                if (tagValue.CompareTo("inline") == 0) {
                    type = typePrefix + ":" + targetName + "PropertyByValueType";
                }
                else if (tagValue.CompareTo("byReference") == 0)
                {
                    type = "gml:ReferenceType";
                    byReference = true;
                }
                else
                {
                    // With no tag, a configured standard type for the target's name is used,
                    // otherwise the deviant or derived property type, and the end is treated as by
                    // reference.
                    xsdData = m_Configuration.transformStandardType(targetName);
                    if (xsdData != null) {
                        type = xsdData.xsdTyp;
                    }
                    else {
                        type = null;
                    }
                    if (type == null)
                    {
                        // The fallback reads deviantPropertyTypeName, as addRelation does.
                        tagValue = EAModell.getTaggedValue(targetElement,"deviantPropertyTypeName");
                        if (tagValue != null && tagValue != "") {
                            type = typePrefix + ":" + tagValue;
                        }
                        else {
                            type = typePrefix + ":" + targetName + "PropertyType";
                        }
                    }
                    byReference = true;
                }
                break;
        }

        pWriter.WriteStartElement("element");
        pWriter.WriteAttributeString("name", name);
        pWriter.WriteAttributeString("type", type);
        pWriter.WriteAttributeString("substitutionGroup", substitutionGroup);
        // At most one annotation, in the same order of precedence as addRelation.
        if (byReference && m_Configuration.getGenerateReferenceAnnotation()) {
               addReferenceAnnotation(pElement, selfEnd, referencedEnd, targetElement, pWriter);
        }
        else if (isCodelist && m_Configuration.getGenerateCodelistAnnotation()) {
               addCodeListReferenceAnnotation(referencedEnd, targetElement, pWriter);
        }
        else if (m_Configuration.getAddAttributeDocumentation()) {
                  addRelationDocumentation(referencedEnd,pWriter);
        }
        pWriter.WriteEndElement();
    } // End of addADERelation
    //  =====================================================================================
    protected void addReferenceAnnotation(Element pElement, ConnectorEnd pSelfEnd, ConnectorEnd pReferencedEnd, Element pReferencedElement, XmlTextWriter pWriter) {
        // Writes annotation/appinfo naming the target element and, when the near end has a role,
        // the reverse property; the role note follows as documentation inside the same annotation
        // when attribute documentation is on. For example, target "Parcel" with prefix "ns" and
        // pElement with prefix "ns" and near-end role "building" give targetElement "ns:Parcel"
        // and reversePropertyName "ns:building".
        string targetElement;
        string reversePropertyName = null;

        string targetPrefix = m_EAModell.getNamespaceKuerzel(pReferencedElement);
        // reversePropertyName starts as pElement's namespace prefix and becomes prefix:role only
        // when the near end has a role.
        if (pElement != null) {
            reversePropertyName = m_EAModell.getNamespaceKuerzel(pElement);
        }
        pWriter.WriteStartElement("annotation");
        pWriter.WriteStartElement("appinfo");
        targetElement = targetPrefix + ":" + pReferencedElement.Name;
        pWriter.WriteStartElement("gml:targetElement");
        pWriter.WriteString(targetElement);
        pWriter.WriteEndElement();
        if (pSelfEnd != null && pSelfEnd.Role.CompareTo("") != 0) {
            reversePropertyName = reversePropertyName + ":" + pSelfEnd.Role;
            pWriter.WriteStartElement("gml:reversePropertyName");
            pWriter.WriteString(reversePropertyName);
            pWriter.WriteEndElement();
        }
        pWriter.WriteEndElement();  //appinfo
        // XML Schema allows appinfo and documentation in any order inside one annotation, so the
        // documentation can follow appinfo here.
        if (m_Configuration.getAddAttributeDocumentation()) {
            if (pReferencedEnd.RoleNote.CompareTo("") != 0) {
                 pWriter.WriteStartElement("documentation");
                 pWriter.WriteString(pReferencedEnd.RoleNote);
                 pWriter.WriteEndElement();    // documentation
               }
        }
        pWriter.WriteEndElement();    // annotation
    }
    //  =====================================================================================
    protected void addAttributeAnnotation(Attribute pAttribute, Element pReferencedElement, XmlTextWriter pWriter) {
        // Attribute counterpart of addReferenceAnnotation. It writes only targetElement, because
        // an attribute has no opposite role, and the documentation comes from the attribute's
        // Notes.
        string targetElement;

        string targetPrefix = m_EAModell.getNamespaceKuerzel(pReferencedElement);
        pWriter.WriteStartElement("annotation");
        pWriter.WriteStartElement("appinfo");
        targetElement = targetPrefix + ":" + pReferencedElement.Name;
        pWriter.WriteStartElement("gml:targetElement");
        pWriter.WriteString(targetElement);
        pWriter.WriteEndElement();
        pWriter.WriteEndElement();  //appinfo
        if (m_Configuration.getAddAttributeDocumentation()) {
            if (pAttribute.Notes.CompareTo("") != 0) {
                pWriter.WriteStartElement("documentation");
                pWriter.WriteString(pAttribute.Notes);
                pWriter.WriteEndElement();    // documentation
            }
        }
        pWriter.WriteEndElement();    // annotation
    }
    //  =====================================================================================
    protected void addCodeListAttributeAnnotation(Attribute pAttribute, Element pElement, XmlTextWriter pWriter) {
        string targetElement;
        // Names the code list in an appinfo child "referenzierteCodelist"; for example, code list
        // "Colour" with prefix "ns" gives "ns:Colour". The attribute's Notes follow as
        // documentation when enabled.
        string targetPrefix = m_EAModell.getNamespaceKuerzel(pElement);
        pWriter.WriteStartElement("annotation");
        pWriter.WriteStartElement("appinfo");
        targetElement = targetPrefix + ":" + pElement.Name;
        pWriter.WriteStartElement("referenzierteCodelist");
        pWriter.WriteString(targetElement);
        pWriter.WriteEndElement();
        pWriter.WriteEndElement();  //appinfo
        if (m_Configuration.getAddAttributeDocumentation()) {
            if (pAttribute.Notes.CompareTo("") != 0) {
                pWriter.WriteStartElement("documentation");
                pWriter.WriteString(pAttribute.Notes);
                pWriter.WriteEndElement();    // documentation
            }
        }
        pWriter.WriteEndElement();    // annotation
    }
    //  =====================================================================================
    protected void addCodeListReferenceAnnotation(ConnectorEnd pReferencedEnd, Element pElement, XmlTextWriter pWriter) {
        string targetElement;
        // Same output as addCodeListAttributeAnnotation, with the documentation taken from the
        // connector end's RoleNote.
        string targetPrefix = m_EAModell.getNamespaceKuerzel(pElement);
        pWriter.WriteStartElement("annotation");
        pWriter.WriteStartElement("appinfo");
        targetElement = targetPrefix + ":" + pElement.Name;
        pWriter.WriteStartElement("referenzierteCodelist");
        pWriter.WriteString(targetElement);
        pWriter.WriteEndElement();
        pWriter.WriteEndElement();  //appinfo
        if (m_Configuration.getAddAttributeDocumentation()) {
            if (pReferencedEnd.RoleNote.CompareTo("") != 0) {
                pWriter.WriteStartElement("documentation");
                pWriter.WriteString(pReferencedEnd.RoleNote);
                pWriter.WriteEndElement();    // documentation
            }
        }
        pWriter.WriteEndElement();    // annotation
    }
    //  =====================================================================================
    protected void addADEHookAttribute(Element pElement, XmlTextWriter pWriter) {
          // Adds to the class content an optional, repeatable ref to the class's own hook, so any
          // number of ADE elements can fill it. A null prefix returns without writing anything and
          // without a log message.
          string typePrefix = m_EAModell.getNamespaceKuerzel(pElement);
          if (typePrefix == null) return;
          // The name of addADEHookElement plus the prefix, e.g. "ns:_GenBau".
          string superType = typePrefix + ":" + generateADEHookName(pElement);
          pWriter.WriteStartElement("element");
          pWriter.WriteAttributeString("ref", superType);
          pWriter.WriteAttributeString("minOccurs","0");
          pWriter.WriteAttributeString("maxOccurs", "unbounded");
          pWriter.WriteEndElement();
    }
    //  =====================================================================================
    protected void addADEHookElement(Element pElement, XmlTextWriter pWriter) {
        // Declares the hook as a global, abstract element of type anyType; because it is abstract,
        // only substituting ADE elements can appear in its place. The name is unprefixed, so the
        // element belongs to the schema's target namespace.
        string hookName = generateADEHookName(pElement);
        pWriter.WriteStartElement("element");
        pWriter.WriteAttributeString("name", hookName);
        pWriter.WriteAttributeString("type", "anyType");
        pWriter.WriteAttributeString("abstract", "true");
        pWriter.WriteEndElement();
    }
    //  =====================================================================================
    // Name of the hook element of a class: with hook prefix "_Gen" and class "Bau" it is
    // "_GenBau"; a deviantADEHookName tag replaces "Bau".
    protected string generateADEHookName(Element pElement) {
        // A null or empty tag falls back to the element name, and the configured hook prefix is
        // always prepended.
        string hookName = EAModell.getTaggedValue(pElement, "deviantADEHookName");
        if (hookName == null || hookName == "") {
            hookName = pElement.Name;
        }
        return m_Configuration.getADEHookName() + hookName;
    }
    //  =====================================================================================
    protected string generateCodeListDictionaryName(Element pCodeListElement) {
        // Gives the dictionary name of a code list. With qualified dictionaries, prefix and name
        // are joined by "_", so "ns" and "Colour" give "ns_Colour"; otherwise the result is just
        // "Colour".
        String dictionaryPrefix;
        String file;

        dictionaryPrefix = m_EAModell.getNamespaceKuerzel(pCodeListElement);
        if (m_Configuration.getQualifiedCodelistDictionaries()) {
            file = dictionaryPrefix + "_" + pCodeListElement.Name;
        } else {
            file = pCodeListElement.Name;
        }
        return file;
    }
    //  =====================================================================================
    // Hilfsmethode für die Multiple Vererbung
    // Im HALE-Schema wurden häufig multiple Vererbungen verwendet, diese müssen
    // in Single-Vererbungen umgewandelt werden.
    // Vorgehensweise:  Prüfe die Vererbungsstruktur auf Mehrfachvererbungen
    // falls vorhanden, prüfe Kandidaten(s), falls Kandidaten darin enthalten sind,
    // werden alle direkten und indirekten Superklassen abgesucht, alle gefundenen
    // Fatures, Relationen und Assoziationen werden in die Klasse hineinkopiert und
    // die Gerneralisierung entfernt.
    //  =====================================================================================
    protected void eliminateMultipleInheritance() {
        // Changes the model in the repository itself, not only the output. For each collected
        // class with more than one base class, every base tagged gmlMixin "true" is dissolved: the
        // attributes and the Association and Aggregation connectors of the mixin and of all its
        // own superclasses are added to the class, and the generalization to the mixin is removed.
        // Bases not tagged as mixins stay in place.
        Element pSuperElement;
        Element pModelElement;
        Attribute pEAAttribute;
        int i;
        int j;
        int k;
        int no;
        ArrayList superClasses = null;
        SortedList listOfUMLElements;
        Connector pEAConnector;
        String type;
        String msg;
        IEnumerator itor;
        Package pEACurrentPackage = null;
        String elementName=null;
        String superElementName=null;

        Package appSchema = m_ApplicationSchema;
        // The root's xmlns prefix is passed to getUMLElementsRecursive when the classes are
        // collected.
        if (appSchema != null) {
            String prefix = EAModell.getTaggedValue(appSchema, "xmlns");
            listOfUMLElements = new SortedList();
            EAModell.getUMLElementsRecursive(m_ApplicationSchema, prefix, listOfUMLElements);
            superClasses = new ArrayList();
            no = 0;
            if (listOfUMLElements.Count > 0) {
                do {
                    pModelElement = listOfUMLElements.GetByIndex(no) as Element;
                        elementName = pModelElement.Name;
                        // Classes with zero or one base class are left unchanged, even when the
                        // single base is a mixin.
                        if (pModelElement.BaseClasses.Count > 1)
                        {
                            k = 0;
                            if (pModelElement.BaseClasses.Count > 0)
                            {
                                do
                                {
                                    pSuperElement = pModelElement.BaseClasses.GetAt((short)k) as Element;
                                    superElementName = pSuperElement.Name;
                                    if (EAModell.getTaggedValue(pSuperElement, "gmlMixin").CompareTo("true") == 0) {
                                        pEACurrentPackage = m_EAModell.getPackage(pModelElement);
                                        // superClasses is reused for each mixin, so it is cleared
                                        // first; the mixin itself is added last, after its
                                        // recursive superclasses.
                                        superClasses.Clear();
                                        EAModell.getSuperclassesRecursive(pSuperElement, superClasses);
                                        superClasses.Add(pSuperElement);
                                        itor = superClasses.GetEnumerator();
                                        if (itor.MoveNext()) {
                                            do {
                                                pSuperElement = itor.Current as Element;
                                                superElementName = pSuperElement.Name;
                                                // Attributes are walked from the last index down to
                                                // 0.
                                                i = pSuperElement.Attributes.Count - 1;
                                                if (i >= 0)
                                                {
                                                    do
                                                    {
                                                        pEAAttribute = pSuperElement.Attributes.
                                                                   GetAt((short)i) as Attribute;
                                                        type = pEAAttribute.Type;
                                                        // An attribute type that the configuration does not
                                                        // map and that contains no ':' is qualified with the
                                                        // superclass's prefix and saved with Update on the
                                                        // superclass's own attribute before it is copied.
                                                        // For example, "Address" in a superclass with prefix
                                                        // "ns" becomes "ns:Address".
                                                        if (m_Configuration.transformStandardType(type) == null) {
                                                           if (type.IndexOf(":") < 0) {
                                                                type = m_EAModell.getNamespaceKuerzel(pSuperElement);
                                                                if (type != null && type.CompareTo("") != 0) {
                                                                    pEAAttribute.Type = type + ":" + pEAAttribute.Type;
                                                                    pEAAttribute.Update();
                                                                }
                                                            }
                                                        }
                                                        EAModell.addAttributeToElement(
                                                                               pModelElement, pEAAttribute);
                                                        i = i - 1;
                                                    } while (i >= 0);
                                                }
                                                j = 0;
                                                if (pSuperElement.Connectors.Count > 0)
                                                {
                                                    do
                                                    {
                                                        pEAConnector = pSuperElement.Connectors.GetAt((short)j) as Connector;
                                                        type = pEAConnector.Type;
                                                        // Only Association and Aggregation connectors are
                                                        // copied; generalizations and other connector kinds
                                                        // stay with the superclass.
                                                        if (type.CompareTo("Association") == 0 || type.CompareTo("Aggregation") == 0) {
                                                            EAModell.addConnectorToElement(pModelElement, pSuperElement, pEAConnector);
                                                        }
                                                        j = j + 1;
                                                    } while (j < pSuperElement.Connectors.Count);
                                                }
                                                // One log line is written for each superclass
                                                // copied, mixin included.
                                                msg = "Attribute und Relationen von " + superElementName + " kopiert in Klasse " + elementName;
                                                m_ListBoxAusgaben.Items.Add(msg);
                                                m_ListBoxAusgaben.SelectedIndex = m_ListBoxAusgaben.Items.Count - 1;
                                            } while (itor.MoveNext());
                                        }
                                        // pSuperElement was reassigned in the loop above and now
                                        // holds the last list entry, which is the mixin itself, so
                                        // this removes the generalization to the mixin.
                                        EAModell.removeGeneralization(pModelElement, pSuperElement);
                                    }
                                    k = k + 1;
                                } while (k < pModelElement.BaseClasses.Count);
                            }
                            // Refresh and Update store the changed base-class list and the class;
                            // the package is updated when one was found for a mixin.
                            pModelElement.BaseClasses.Refresh();
                            pModelElement.Update();
                            if (pEACurrentPackage != null) {
                                pEACurrentPackage.Update();
                            }
                        }
                    no = no + 1;
                } while (no < listOfUMLElements.Count);
            }
        }
    } // endof eliminateMultipleInheritance
    /// <summary>
    /// Standard dispose pattern. There are no unmanaged resources, and releaseResources does nothing.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        // disposing is true only when called from Dispose(), and only then does releaseResources
        // run.
        if (disposing)
        {
            this.releaseResources();
        }
    } // endOf Dispose
    public void Dispose()
    {
        this.Dispose(true);
        // Tells the runtime not to finalize this object once Dispose has run.
        System.GC.SuppressFinalize(this);
    } // endOf Dispose
}
