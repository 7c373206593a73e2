/*
 * Turns a UML application schema held in an EA repository into documentation: it walks the package
 * tree from m_ApplicationSchema, writes XML describing packages, types, properties and enumeration
 * values, then runs XSLT stylesheets to make HTML pages, plus a frameset and a header page. All
 * XML goes through the one shared m_writer. In EINZELN mode, writeElement and writePackage each
 * open, fill and close their own file. In GESAMT mode, writeFeatureCatalogue opens a single file,
 * and writePackage recurses into it, nesting subpackages and types inline. The XML must be written
 * before transformToHTML or transformFeatureCatalogueToHTML reads it. writeFeatureList must run
 * before the HTML step, because the frameset's left frame points at its page.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Xsl;
using EA;
using Attribute = EA.Attribute;

internal partial class DocumentationWriter : IDisposable
{
    /// <summary>
    /// Used to resolve the far end of an association by element ID and to reach the project
    /// interface for diagram image export.
    /// </summary>
    protected Repository m_Repository;
    /// <summary>
    /// Root of every package walk; its namespace prefix and Name also form the frameset, header and
    /// feature list file names.
    /// </summary>
    protected Package m_ApplicationSchema;
    /// <summary>
    /// Progress output: each step appends a line and selects it, so the list scrolls to the newest
    /// entry.
    /// </summary>
    protected ListBox m_ListBoxAusgaben;
    protected XmlSchemaErzeugungConfiguration m_Configuration;
    /// <summary>
    /// Passed to every includedInProfile and mandatoryInProfile check; an empty string is what the
    /// constructor treats as "no profile".
    /// </summary>
    protected string m_Profile;
    protected bool m_ProfileActive;
    /// <summary>
    /// Instance used for lookups that take model state, such as namespace prefixes, an element's
    /// package, derived classes and superpackages; the static EAModell calls need no instance.
    /// </summary>
    protected EAModell m_EAModell;
    /// <summary>
    /// Shared writer that the write methods point at whichever XML file is current; it stays null
    /// until one of them opens a file.
    /// </summary>
    protected XmlTextWriter m_writer;
    /// <summary>
    /// Ends with a directory separator, so a stylesheet file name can be appended directly.
    /// </summary>
    protected string m_StylesheetFolder;
    /// <summary>
    /// Chooses between one XML file per package and type (EINZELN) and one combined catalogue
    /// (GESAMT); it changes both file handling and how links are written (file names versus ids).
    /// </summary>
    protected DocumentationType m_DocumentationType;
    /// <summary>
    /// Read only in EINZELN mode, where it turns on diagram entries and PNG/EMF export per package.
    /// </summary>
    protected bool m_einfuegenDiagramme;
    /// <summary>
    /// When true, property names are prefixed with the owning name, as in "xp:Building.height"
    /// instead of "xp:height".
    /// </summary>
    protected bool m_qualifizierterAttributName;

    /// <summary>
    /// Only stores settings and derives the stylesheet folder and mode; no file is opened until a
    /// write method runs.
    /// </summary>
    public DocumentationWriter(Repository pRepository, Package pApplicationSchema, EAModell pEAModell, string profile,
        XmlSchemaErzeugungConfiguration pConf, bool einfuegenDiagramme, bool qualifizierterAttributName,
        ListBox listBoxAusgaben, string documentationType)
    {
        m_Repository = pRepository;
        m_ApplicationSchema = pApplicationSchema;
        m_ListBoxAusgaben = listBoxAusgaben;
        m_EAModell = pEAModell;
        m_Configuration = pConf;
        m_einfuegenDiagramme = einfuegenDiagramme;
        m_qualifizierterAttributName = qualifizierterAttributName;

        m_Profile = profile;
        // CompareTo("") is an exact comparison, so only the empty string counts as "no profile";
        // whitespace counts as a profile name.
        if (profile.CompareTo("") != 0)
            m_ProfileActive = true;
        else
            m_ProfileActive = false;

        AppConfigPath pathObject = AppConfigPath.getInstance();
        string path = pathObject.getPath();
        // For example, a path "C:\App" gives "C:\App\xsl\" on Windows; all stylesheet names are
        // appended to this.
        m_StylesheetFolder = path + System.IO.Path.DirectorySeparatorChar + "xsl" + System.IO.Path.DirectorySeparatorChar;

        // No writer is open yet; each write method creates its own before writing.
        m_writer = null;

        // Only the exact label "HTML-Gesamtdokument" selects GESAMT; "Verteilte HTML-Dateien" and
        // any other or misspelled label fall back to EINZELN.
        if (documentationType.CompareTo("Verteilte HTML-Dateien") == 0)
            m_DocumentationType = DocumentationType.EINZELN;
        else if (documentationType.CompareTo("HTML-Gesamtdokument") == 0)
            m_DocumentationType = DocumentationType.GESAMT;
        else
            m_DocumentationType = DocumentationType.EINZELN;
    }

    /// <summary>
    /// Folder getters are called at each write, so a new configuration applies to every file
    /// written after this call.
    /// </summary>
    public void setConfiguration(XmlSchemaErzeugungConfiguration pConf)
    {
        m_Configuration = pConf;
    }

    /// <summary>
    /// Gathers the types of every package reachable from the root, then writes one type document
    /// per type that is in the profile; enumerations, code lists and unspecified types get no page
    /// of their own, because writeEnumeration inlines their values into the properties that use
    /// them.
    /// </summary>
    public void writeElements()
    {
        int i;
        SortedList allTypeElements = new SortedList();
        // The root package's "xmlns" tagged value is passed to every getUMLElements call for the
        // collection.
        String applicationSchemaNamespaceKuerzel = EAModell.getTaggedValue(m_ApplicationSchema, "xmlns");

        ArrayList allPackages = new ArrayList();
        allPackages.Add(m_ApplicationSchema);
        // The root is added first, so the package list is never empty and the do-while body below
        // runs at least once.
        EAModell.getPackagesRecursive(m_ApplicationSchema, allPackages, m_Profile);
        IEnumerator packagesEnum = allPackages.GetEnumerator();
        
        // The MoveNext guard before the do-while makes it behave like a plain while loop over the
        // enumerator.
        if (packagesEnum.MoveNext())
        do
        {
            var element = packagesEnum.Current as Package;
            // Packages whose gmlMixin tagged value is exactly "true" contribute no types; the
            // comparison is case-sensitive, so "True" does not exclude them.
            if (EAModell.getTaggedValue(element, "gmlMixin").CompareTo("true") != 0)
                EAModell.getUMLElements(element, applicationSchemaNamespaceKuerzel, allTypeElements);
        } while (packagesEnum.MoveNext());

        // SortedList keeps its entries in key order, so types are written in that order, and
        // GetByIndex walks them by position.
        for (i = 0; i < allTypeElements.Count; i++)
        {
            Element typeElement = allTypeElements.GetByIndex(i) as Element;
            var typeElementType = EAModell.getElementTypeNew(typeElement);

            switch (typeElementType)
            {
                case ELEMENT_TYPE.ET_ENUMERATION:
                    break;
                case ELEMENT_TYPE.ET_CODELIST:
                    break;
                case ELEMENT_TYPE.ET_NOTSPECIFIED:
                    break;
                default:
                    // In EINZELN mode writeElement opens its own file per type; in GESAMT mode it
                    // writes into the already open m_writer.
                    if (EAModell.includedInProfile(m_Profile, typeElement))
                        writeElement(typeElement);
                    break;
            }
        }
    }

    /// <summary>
    /// Calls writePackage for every package in the profile, each with level 0; the level is only
    /// written in GESAMT mode, so this pass is meant for EINZELN, where each package gets its own
    /// file.
    /// </summary>
    public void writePackages()
    {
        ArrayList allPackages = new ArrayList();
        allPackages.Add(m_ApplicationSchema);
        EAModell.getPackagesRecursive(m_ApplicationSchema, allPackages, m_Profile);
        IEnumerator packagesEnum = allPackages.GetEnumerator();

        if (packagesEnum.MoveNext())
        do
        {
            var element = packagesEnum.Current as Package;
            // A package outside the profile gets no file, even though links to it can still be
            // written elsewhere.
            if (EAModell.includedInProfile(m_Profile, element))
                writePackage(element, 0);
        } while (packagesEnum.MoveNext());
    }

    /// <summary>
    /// Writes the navigation list shown in the frameset's left frame: one featureType entry with
    /// display name and HTML file name for each admitted, non-mixin type in the profile.
    /// </summary>
    public void writeFeatureList()
    {
        string applicationSchemaNamespaceKuerzel = EAModell.getTaggedValue(m_ApplicationSchema, "xmlns");
        ArrayList allPackages = new ArrayList();
        SortedList allElements = new SortedList();

        allPackages.Add(m_ApplicationSchema);
        EAModell.getPackagesRecursive(m_ApplicationSchema, allPackages, m_Profile);
        IEnumerator packagesEnum = allPackages.GetEnumerator();
        if (packagesEnum.MoveNext())
        do
        {
            var element = packagesEnum.Current as Package;
            // Unlike writeElements, packages marked gmlMixin are not skipped here; mixin types are
            // filtered individually below.
            EAModell.getUMLElements(element, applicationSchemaNamespaceKuerzel, allElements);
        } while (packagesEnum.MoveNext());

        // Reassigns the shared m_writer, so this must not run while another document is still
        // being written through it.
        m_writer = new XmlTextWriter(
          (m_Configuration.getDocumentationXmlFolder()) + generateFeatureListFilename(".xml"), System.Text.Encoding.UTF8);
        m_writer.Formatting = Formatting.Indented;
        m_writer.Indentation = 2;
        m_writer.IndentChar = ' ';
        // writeDocumentationFileHeader("FeatureList") is balanced by the single WriteEndElement at
        // the end of the method.
        writeDocumentationFileHeader("FeatureList");

        for (int i = 0; i < allElements.Count; i++)
        {
            Element element = allElements.GetByIndex(i) as Element;
            ELEMENT_TYPE elementType = EAModell.getElementTypeNew(element);

            switch (elementType)
            {
                // These five cases match the types that writeElement admits, so every listed type
                // has a page of its own.
                case ELEMENT_TYPE.ET_FEATURE_TYPE:
                case ELEMENT_TYPE.ET_OBJECT_TYPE_WITH_DM:
                case ELEMENT_TYPE.ET_DATA_TYPE:
                case ELEMENT_TYPE.ET_CLASS:
                case ELEMENT_TYPE.ET_UNION_TYPE_WITH_DM:
                    if (EAModell.getTaggedValue(element, "gmlMixin").CompareTo("true") != 0)
                        if (EAModell.includedInProfile(m_Profile, element))
                        {
                            m_writer.WriteStartElement("featureType");
                            string name = generateElementName(element);
                            m_writer.WriteStartElement("featureName");
                            m_writer.WriteString(name);
                            m_writer.WriteEndElement();
                            // The link is always an HTML file name, whatever the mode, because
                            // this list serves the per-file frameset.
                            string file = generateElementFilename(element, ".html");
                            m_writer.WriteStartElement("featureFile");
                            m_writer.WriteString(file);
                            m_writer.WriteEndElement();
                            m_writer.WriteEndElement();
                        }
                    break;
            }
        }
        
        m_writer.WriteEndElement();
        m_writer.Flush();
        m_writer.Close();
    }

    /// <summary>
    /// Builds the single GESAMT document: writePackage at level 1 recurses through the whole tree
    /// and writes each type inline. Only in GESAMT mode does writePackage write into this writer
    /// instead of opening its own file.
    /// </summary>
    public void writeFeatureCatalogue()
    {
        m_writer = new XmlTextWriter(
        (m_Configuration.getDocumentationXmlFolder()) + "FeatureCatalogue.xml", System.Text.Encoding.UTF8);
        m_writer.Formatting = Formatting.Indented;
        m_writer.Indentation = 2;
        m_writer.IndentChar = ' ';
        writeDocumentationFileHeader("FeatureCatalogue");

        writePackage(m_ApplicationSchema, 1);

        // Closes the root element that the FeatureCatalogue header call opened; writePackage
        // leaves the writer open in GESAMT mode.
        m_writer.WriteEndElement();
        m_writer.Flush();
        m_writer.Close();
    }

    /// <summary>
    /// Runs three XSLT passes (type pages, package pages, feature list) over the per-file XML. A
    /// failure on any single file is logged in the list box and the loop goes on, so one bad file
    /// does not stop the run.
    /// </summary>
    public void transformToHTML(string sprache)
    {
        string melDungsText, cXmlPath, cHtmlPath;
        EA.Element cElement;
        EA.Package cPackage;
        string cStylesheetPath;
        int i;
        ArrayList allPackages = new ArrayList();
        SortedList allElements = new SortedList();
        String applicationSchemaNamespaceKuerzel = EAModell.getTaggedValue(m_ApplicationSchema, "xmlns");

        allPackages.Add(m_ApplicationSchema);
        // Called without the profile here, and the types below are not profile-filtered. Types and
        // packages that the write passes left out have no XML file, so their transforms fail and
        // are reported as "Nicht generiert" instead of aborting.
        EAModell.getPackagesRecursive(m_ApplicationSchema, allPackages);
        IEnumerator packagesEnum = allPackages.GetEnumerator();
        if (packagesEnum.MoveNext())
            do
            {
                var element = packagesEnum.Current as Package;
                EAModell.getUMLElements(element, applicationSchemaNamespaceKuerzel, allElements);
            } while (packagesEnum.MoveNext());

        // Only the exact value "Englisch" picks the English stylesheets; any other language value
        // picks the German ones.
        if (sprache.CompareTo("Englisch") == 0)
            cStylesheetPath = m_StylesheetFolder + "stylesheetObjektartEnglisch.xsl";
        else
            cStylesheetPath = m_StylesheetFolder + "stylesheetObjektart.xsl";
        for (i = 0; i < allElements.Count; i++)
        {
            cElement = allElements.GetByIndex(i) as Element;
            ELEMENT_TYPE elementType = EAModell.getElementTypeNew(cElement);

            // The same three type kinds skipped by writeElements are skipped here, so the
            // attempted transforms match the files writeElements can produce.
            switch (elementType)
            {
                case ELEMENT_TYPE.ET_ENUMERATION:
                    break;
                case ELEMENT_TYPE.ET_CODELIST:
                    break;
                case ELEMENT_TYPE.ET_NOTSPECIFIED:
                    break;
                default:
                    {
                        // The XML and HTML paths differ only in folder and extension, so each page
                        // keeps the name that other pages link to.
                        cXmlPath = m_Configuration.getDocumentationXmlFolder() + generateElementFilename(cElement, ".xml");
                        cHtmlPath = m_Configuration.getDocumentationHtmlFolder() + generateElementFilename(cElement, ".html");
                        try
                        {
                            melDungsText = "HTML-File : " + cHtmlPath;
                            m_ListBoxAusgaben.Items.Add(melDungsText);
                            // Selecting the last item scrolls the list box to the message just
                            // added.
                            m_ListBoxAusgaben.SelectedIndex = m_ListBoxAusgaben.Items.Count - 1;
                            performXsltTransformation(cXmlPath, cHtmlPath, cStylesheetPath);
                        }
                        catch (Exception fehler)
                        {
                            melDungsText = "!!!! Nicht generiert: " + fehler.Message;
                            m_ListBoxAusgaben.Items.Add(melDungsText);
                            m_ListBoxAusgaben.SelectedIndex = m_ListBoxAusgaben.Items.Count - 1;
                        }
                        break;
                    }
            }
        }

        // Rewinds the package enumerator so the same list is reused for the package pass; the
        // while loop that follows then starts at the first package.
        packagesEnum.Reset();
        if (sprache.CompareTo("Englisch") == 0)
            cStylesheetPath = m_StylesheetFolder + "stylesheetPackageEnglisch.xsl";
        else
            cStylesheetPath = m_StylesheetFolder + "stylesheetPackage.xsl";
        while (packagesEnum.MoveNext())
        {
            cPackage = packagesEnum.Current as Package;
            cXmlPath = m_Configuration.getDocumentationXmlFolder() + generatePackageFilename(cPackage, ".xml");
            cHtmlPath = m_Configuration.getDocumentationHtmlFolder() + generatePackageFilename(cPackage, ".html");
            try
            {
                melDungsText = "HTML-File : " + cHtmlPath;
                m_ListBoxAusgaben.Items.Add(melDungsText);
                m_ListBoxAusgaben.SelectedIndex = m_ListBoxAusgaben.Items.Count - 1;
                performXsltTransformation(cXmlPath, cHtmlPath, cStylesheetPath);
            }
            catch (Exception fehler)
            {
                melDungsText = "!!!! Nicht generiert: " + fehler.Message;
                m_ListBoxAusgaben.Items.Add(melDungsText);
                m_ListBoxAusgaben.SelectedIndex = m_ListBoxAusgaben.Items.Count - 1;
            }
        }

        if (sprache.CompareTo("Englisch") == 0)
            cStylesheetPath = m_StylesheetFolder + "stylesheetFeatureListEnglisch.xsl";
        else
            cStylesheetPath = m_StylesheetFolder + "stylesheetFeatureList.xsl";
        // This reads the file that writeFeatureList wrote; if that step did not run, the failure
        // is only reported.
        cXmlPath = m_Configuration.getDocumentationXmlFolder() + generateFeatureListFilename(".xml");
        cHtmlPath = m_Configuration.getDocumentationHtmlFolder() + generateFeatureListFilename(".html");
        try
        {
            melDungsText = "HTML-File : " + cHtmlPath;
            m_ListBoxAusgaben.Items.Add(melDungsText);
            m_ListBoxAusgaben.SelectedIndex = m_ListBoxAusgaben.Items.Count - 1;
            performXsltTransformation(cXmlPath, cHtmlPath, cStylesheetPath);
        }
        catch (Exception fehler)
        {
            melDungsText = "!!!! Nicht generiert: " + fehler.Message;
            m_ListBoxAusgaben.Items.Add(melDungsText);
            m_ListBoxAusgaben.SelectedIndex = m_ListBoxAusgaben.Items.Count - 1;
        }
    }

    /// <summary>
    /// Transforms the GESAMT catalogue into one HTML page. Unlike transformToHTML it has no
    /// try/catch, so a missing stylesheet or XML file throws to the caller.
    /// </summary>
    public void transformFeatureCatalogueToHTML(string sprache)
    {
        string cStylesheetPath;
        if (sprache.CompareTo("Englisch") == 0)
            cStylesheetPath = m_StylesheetFolder + "StylesheetTotalEnglish.xsl";
        else
            cStylesheetPath = m_StylesheetFolder + "StylesheetTotal.xsl";

        string cXmlPath = m_Configuration.getDocumentationXmlFolder() + "FeatureCatalogue.xml";
        string cHtmlPath = m_Configuration.getDocumentationHtmlFolder() + "FeatureCatalogue.html";

        // The success message is logged before the transform, so it appears even when the
        // transform then throws.
        var melDungsText = "Erzeugter HTML-File : " + cHtmlPath;
        m_ListBoxAusgaben.Items.Add(melDungsText);
        m_ListBoxAusgaben.SelectedIndex = m_ListBoxAusgaben.Items.Count - 1;

        // The stylesheet is compiled on every call.
        XslCompiledTransform xslt = new XslCompiledTransform();
        xslt.Load(cStylesheetPath);
        xslt.Transform(cXmlPath, cHtmlPath);
    }

    /// <summary>
    /// Writes two hand-built pages. The first is the frameset in the documentation folder: a
    /// 100-pixel header row on top, and below it a 300-pixel feature list column and the root
    /// package page. The second is the header page in the HTML folder, with a home link and the
    /// title.
    /// </summary>
    public void writeFrameset(string sprache)
    {
        System.IO.StreamWriter htmlDatei;
        string frameString;
        string bildDatei;

        String framesetFilename = generateFramesetFilename();
        // The frameset goes in the documentation folder itself, not in the HTML folder.
        string szPath = m_Configuration.getDocumentationPathFolder() + System.IO.Path.DirectorySeparatorChar + framesetFilename;
        System.IO.StreamWriter cFrameFile = new System.IO.StreamWriter(szPath);

        cFrameFile.WriteLine("<html>");
        cFrameFile.WriteLine("<head>");

        string cTitleText;
        // The same title text is built again below for the header page; both must change together.
        if (sprache.CompareTo("Englisch") == 0)
            cTitleText = "Feature catalogue " + generatePackageName(m_ApplicationSchema);
        else
            cTitleText = "Objektartenkatalog " + generatePackageName(m_ApplicationSchema);
        cFrameFile.WriteLine("<title>");
        cFrameFile.WriteLine(cTitleText);
        cFrameFile.WriteLine("</title>");
        // StreamWriter writes UTF-8 by default, and the page declares it.
        cFrameFile.WriteLine("<meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\"> ");
        cFrameFile.WriteLine("</head>");
        // "100,*" gives the header row 100 pixels and the rest to the nested frameset, which
        // splits "300,*" into the list and main columns.
        cFrameFile.WriteLine("<frameset rows=\"100,*\" cols=\"*\" framespacing=\"0\" frameborder=\"NO\" border=\"0\">");

        // Frame sources use the relative prefix "html/", so the generated pages must sit in an
        // html subfolder beside the frameset file for these links to resolve.
        frameString = "<frame src=\"" + "html/" + generateHeaderFilename() + "\" name=\"topFrame\" scrolling=\"NO\" noresize/>";
        cFrameFile.WriteLine(frameString);

        cFrameFile.WriteLine("<frameset cols=\"300,*\" frameborder=\"NO\" border=\"0\" framespacing=\"0\">");

        frameString = "<frame src=\"" + "html/" + generateFeatureListFilename(".html") + "\" name=\"leftFrame\"/>";
        cFrameFile.WriteLine(frameString);

        // The main frame opens on the root package's page, the same name writePackage gives that
        // page in EINZELN mode.
        frameString = "<frame src=\"" + "html/" + generatePackageFilename(m_ApplicationSchema, ".html") + "\" name=\"mainFrame\"/>";
        cFrameFile.WriteLine(frameString);

        cFrameFile.WriteLine("</frameset>");
        cFrameFile.WriteLine("</frameset>");
        cFrameFile.WriteLine("</html>");

        cFrameFile.Flush();
        cFrameFile.Close();

        // The header page goes in the HTML folder, next to the pages it links to.
        htmlDatei = new System.IO.StreamWriter(m_Configuration.getDocumentationHtmlFolder() + generateHeaderFilename());

        htmlDatei.WriteLine("<html>");
        htmlDatei.WriteLine("<head>");
        htmlDatei.WriteLine("<meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\"> ");
        htmlDatei.WriteLine("<style type=\"text/css\">");
        htmlDatei.WriteLine("h1 {");
        htmlDatei.WriteLine("font-family: Arial, Helvetica, sans-serif;");
        htmlDatei.WriteLine(" font-size: 32px;");
        htmlDatei.WriteLine("text-align: center;");
        htmlDatei.WriteLine("}");
        htmlDatei.WriteLine("</style>");
        htmlDatei.WriteLine("</head>");

        htmlDatei.WriteLine("<body>");
        htmlDatei.WriteLine("<table width=\"800\" border=\"0\" cellspacing=\"3\">");
        htmlDatei.WriteLine("<tr>");
        // target="mainFrame" makes the home link load the root package page into the main frame
        // instead of replacing the frameset.
        frameString = "<td width=\"100\"> <a href=\"" + generatePackageFilename(m_ApplicationSchema, ".html") + "\" target=\"mainFrame\">";
        htmlDatei.WriteLine(frameString);

        // Only the logo's file name is kept, and it is referenced one folder up from the HTML
        // folder. The image must already be in that parent folder; only the reference is written
        // here.
        if (m_Configuration.getLogoPath() != null)
        {
            string logoFile = System.IO.Path.GetFileName(m_Configuration.getLogoPath());
            logoFile = "../" + logoFile;
            bildDatei = "<img src=\"" + logoFile + "\" height=\"50\">";
        }
        else
            bildDatei = "Home";
        htmlDatei.WriteLine(bildDatei);

        htmlDatei.WriteLine("</a> </td>");
        htmlDatei.WriteLine("<td>");
        htmlDatei.WriteLine("<h1>");
        if (sprache.CompareTo("Englisch") == 0)
            cTitleText = "Feature catalogue " + generatePackageName(m_ApplicationSchema);
        else
            cTitleText = "Objektartenkatalog " + generatePackageName(m_ApplicationSchema);
        htmlDatei.WriteLine(cTitleText);

        htmlDatei.WriteLine("</h1>");
        htmlDatei.WriteLine("</td>");
        htmlDatei.WriteLine("</tr>");
        htmlDatei.WriteLine("</table>");
        htmlDatei.WriteLine("</body>");
        htmlDatei.WriteLine("</html>");

        htmlDatei.Flush();
        htmlDatei.Close();
    }

    /// <summary>
    /// Unescapes &amp;lt; and &amp;gt; and turns each "\n" into "&lt;br&gt;". For example, "a
    /// &amp;lt;b&amp;gt;\nc" becomes "a &lt;b&gt;&lt;br&gt;c". Any "\r" stays in place. WriteString
    /// escapes the markup again when the result is written as XML text.
    /// </summary>
    public static string modifyDocumentation(string notes)
    {
        string lsText;
        // Veränderung der Dokumentation für das Ausgabeformat
        lsText = notes.Replace("&lt;", "<");
        lsText = lsText.Replace("&gt;", ">");
        lsText = lsText.Replace("\n", "<br>");
        return lsText;
    }

    /// <summary>
    /// Shared by all transform passes. It compiles the stylesheet on every call and throws on a
    /// missing or invalid file, which the callers in transformToHTML catch and log.
    /// </summary>
    public static void performXsltTransformation(string xmlPath, string htmlPath, string stylesheetPath)
    {
        XslCompiledTransform xslt = new XslCompiledTransform();
        xslt.Load(stylesheetPath);
        xslt.Transform(xmlPath, htmlPath);
    }

    /// <summary>
    /// Wraps the recursive package references in one TableOfContents element, starting at level 1
    /// for the root.
    /// </summary>
    protected void writeFeatureCatalogueTOC()
    {
        m_writer.WriteStartElement("TableOfContents");
        writeFeatureCatalogueTOCRecursive(m_ApplicationSchema, 1);
        m_writer.WriteEndElement();
    }

    /// <summary>
    /// Writes a PackageRef per package in the profile. Each subpackage's PackageRef is nested
    /// inside its parent's, because the parent's end element is only written after its subpackages
    /// and types. Level grows by one per depth: root 1, child 2, grandchild 3.
    /// </summary>
    protected void writeFeatureCatalogueTOCRecursive(Package package, 
      int level)
    {
    if (EAModell.includedInProfile(m_Profile, package))
    {
        ArrayList allPackages = new ArrayList();
        SortedList allMembers = new SortedList();
        string name;
        string cText;
        string lsId;
        int lLevel;

        lsId = generatePackageId(package);
        name = generatePackageName(package);
        cText = "Package " + name;
        m_ListBoxAusgaben.Items.Add(cText);
        m_ListBoxAusgaben.SelectedIndex = m_ListBoxAusgaben.Items.Count - 1;

        m_writer.WriteStartElement("PackageRef");
        m_writer.WriteStartElement("PackageName");
        m_writer.WriteString(name);
        m_writer.WriteEndElement();
        m_writer.WriteStartElement("PackageId");
        m_writer.WriteString(lsId);
        m_writer.WriteEndElement();
        m_writer.WriteStartElement("Level");
        m_writer.WriteString(XmlConvert.ToString(level));
        m_writer.WriteEndElement();

        allPackages = new ArrayList();
        // getPackages is used here, not getPackagesRecursive; depth comes from this method calling
        // itself.
        EAModell.getPackages(package, allPackages);
        IEnumerator packagesEnum = allPackages.GetEnumerator();

        if (packagesEnum.MoveNext())
            do
            {
                Package pSubPackage = packagesEnum.Current as Package;
                lLevel = level + 1;
                writeFeatureCatalogueTOCRecursive(pSubPackage, lLevel);
            } while (packagesEnum.MoveNext());

        allMembers = new SortedList();
        // The count that getUMLElements returns is used as the loop bound, so it must equal the
        // number of entries it added to allMembers.
        int nMembers = EAModell.getUMLElements(package, "", allMembers);
        for (int i = 0; i < nMembers; i++)
        {
            Element pElement = allMembers.GetByIndex(i) as Element;
            ELEMENT_TYPE lType = EAModell.getElementTypeNew(pElement);
            switch (lType)
            {
                case ELEMENT_TYPE.ET_CODELIST:
                    break;
                case ELEMENT_TYPE.ET_ENUMERATION:
                    break;
                default:
                    // Passes every non-feature type and passes feature types only when they are
                    // not gmlMixin. A mixin data type or class is still listed. Types here are not
                    // profile-checked, unlike in writePackage.
                    if ((lType != ELEMENT_TYPE.ET_FEATURE_TYPE) ||
                       (EAModell.getTaggedValue(pElement, "gmlMixin").CompareTo("true") != 0))
                    {
                        m_writer.WriteStartElement("ElementRef");
                        m_writer.WriteStartElement("ElementName");
                        name = generateElementName(pElement);
                        m_writer.WriteString(name);
                        m_writer.WriteEndElement();
                        m_writer.WriteStartElement("ElementId");
                        lsId = generateElementId(pElement);
                        m_writer.WriteString(lsId);
                        m_writer.WriteEndElement();
                        m_writer.WriteEndElement();
                    }
                    break;
            }
        }
        // Closes this package's PackageRef, after its subpackages and types, which gives the
        // nesting.
        m_writer.WriteEndElement();
    }
    }

    /// <summary>
    /// Writes one TypeDocumentation: id, name, description, abstract flag, classification, owning
    /// package, supertypes, non-mixin derived types, optionally inherited properties, then own
    /// properties. In EINZELN mode it owns its file from open to close; in GESAMT mode it only adds
    /// an element to the open writer.
    /// </summary>
    protected void writeElement(Element pElement)
    {
    bool isElementTypeAdmitted = false;
    ELEMENT_TYPE elementType = EAModell.getElementTypeNew(pElement);

    // Only these five kinds get a document; any other kind returns before a file is opened or
    // anything is written.
    switch (elementType)
    {
    case ELEMENT_TYPE.ET_FEATURE_TYPE:
    case ELEMENT_TYPE.ET_CLASS:
    case ELEMENT_TYPE.ET_DATA_TYPE:
    case ELEMENT_TYPE.ET_OBJECT_TYPE_WITH_DM:
    case ELEMENT_TYPE.ET_UNION_TYPE_WITH_DM:
        isElementTypeAdmitted = true;
        break;
    }

        if (isElementTypeAdmitted == false)
            return;

        string id;
        string name;
        string notes;
        string melDungsText;
        string abstractValue;

        if (m_DocumentationType == DocumentationType.EINZELN)
        {
            // Replaces m_writer with a new file named like the links that other pages use, for
            // example "xp_Building.xml" for prefix "xp" and name "Building".
            m_writer = new XmlTextWriter(
                (m_Configuration.getDocumentationXmlFolder()) + generateElementFilename(pElement, ".xml"), System.Text.Encoding.UTF8);
            m_writer.Formatting = Formatting.Indented;
            m_writer.Indentation = 2;
            m_writer.IndentChar = ' ';
        }
        // ET_CLASS types count as ADE types: their own properties are flagged isADEProperty, and
        // superclass properties are not added for them.
        bool isADEClass = (elementType == ELEMENT_TYPE.ET_CLASS);
        id = generateElementId(pElement);
        name = generateElementName(pElement);
        notes = modifyDocumentation(pElement.Notes);
        elementType = EAModell.getElementTypeNew(pElement);
        melDungsText = "Element " + name;
        m_ListBoxAusgaben.Items.Add(melDungsText);
        m_ListBoxAusgaben.SelectedIndex = m_ListBoxAusgaben.Items.Count - 1;

        // The header call and WriteStartElement are the two ways to open TypeDocumentation; the
        // single WriteEndElement near the end closes either one.
        if (m_DocumentationType == DocumentationType.EINZELN)
            writeDocumentationFileHeader("TypeDocumentation");
        else
            m_writer.WriteStartElement("TypeDocumentation");
        m_writer.WriteStartElement("id");
        m_writer.WriteString(id);
        m_writer.WriteEndElement();
        m_writer.WriteStartElement("name");
        m_writer.WriteString(name);
        m_writer.WriteEndElement();
        // Empty notes produce no description element.
        if (notes.CompareTo("") != 0)
        {
            m_writer.WriteStartElement("description");
            m_writer.WriteString(notes);
            m_writer.WriteEndElement();
        }
        m_writer.WriteStartElement("abstract");
        abstractValue = pElement.Abstract;
        // The Abstract string "1" maps to "true"; every other value, including "0" and "", maps to
        // "false".
        if (abstractValue.CompareTo("1") == 0)
            m_writer.WriteString("true");
        else
            m_writer.WriteString("false");
        m_writer.WriteEndElement();
        m_writer.WriteStartElement("classification");
        // The cases are exactly the five admitted kinds, so a classification string is written for
        // each type that gets this far.
        switch (elementType)
        {
            case ELEMENT_TYPE.ET_FEATURE_TYPE:
                m_writer.WriteString("featureType");
                break;
            case ELEMENT_TYPE.ET_CLASS: // im GML-Anwendungsschema entspricht einer UML-Klasse ein ADEType (ADEElement) 
                m_writer.WriteString("ADEElement");
                break;
            case ELEMENT_TYPE.ET_DATA_TYPE:
                m_writer.WriteString("dataType");
                break;
            case ELEMENT_TYPE.ET_OBJECT_TYPE_WITH_DM:
                m_writer.WriteString("objectType");
                break;
            case ELEMENT_TYPE.ET_UNION_TYPE_WITH_DM:
                m_writer.WriteString("unionType");
                break;
        }
        m_writer.WriteEndElement();

        {
        // Without an owning package, the package element is left out altogether.
        Package package = m_EAModell.getPackage(pElement);
        if (package != null)
        {
            m_writer.WriteStartElement("package");
            name = generatePackageName(package);
            m_writer.WriteStartElement("packageName");
            m_writer.WriteString(name);
            m_writer.WriteEndElement();
            // EINZELN links point to files and GESAMT links to ids. generatePackageId is
            // generatePackageFilename without the extension, for example "Package_xp_Basis" and
            // "Package_xp_Basis.html", so both address the same package.
            if (m_DocumentationType == DocumentationType.EINZELN)
                name = generatePackageFilename(package, ".html");
            else
                name = generatePackageId(package);
            m_writer.WriteStartElement("packageFile");
            m_writer.WriteString(name);
            m_writer.WriteEndElement();
            m_writer.WriteEndElement();
        }
        }

        for (int i = 0; i < pElement.BaseClasses.Count; i++)
        {
            // The EA collection is indexed by a short, hence the cast.
            Element baseElement = pElement.BaseClasses.GetAt((short)i) as Element;
            m_writer.WriteStartElement("supertype");
            name = generateElementName(baseElement);
            m_writer.WriteStartElement("supertypeName");
            m_writer.WriteString(name);
            m_writer.WriteEndElement();
            if (m_DocumentationType == DocumentationType.EINZELN)
                name = generateElementFilename(baseElement, ".html");
            else
                name = generateElementId(baseElement);
            m_writer.WriteStartElement("supertypeFile");
            m_writer.WriteString(name);
            m_writer.WriteEndElement();
            m_writer.WriteEndElement();
        }

        {
        SortedList derivedClasses = new SortedList();
	    int i;
        Element dClass;

            m_EAModell.getDerivedClasses(pElement, derivedClasses, false); // erbende Typen auf gleicher Hierarchiestufe ermitteln
            for (i = 0; i < derivedClasses.Count; i++)
            {
                dClass = derivedClasses.GetByIndex(i) as Element;
                // Derived types marked gmlMixin are left out of the derived type list.
                if (EAModell.getTaggedValue(dClass, "gmlMixin").CompareTo("true") != 0)
                {
                    m_writer.WriteStartElement("derivedtype");
                    name = generateElementName(dClass);
                    m_writer.WriteStartElement("derivedtypeName");
                    m_writer.WriteString(name);
                    m_writer.WriteEndElement();
                    if (m_DocumentationType == DocumentationType.EINZELN)
                        name = generateElementFilename(dClass, ".html");
                    else
                        name = generateElementId(dClass);
                    m_writer.WriteStartElement("derivedtypeFile");
                    m_writer.WriteString(name);
                    m_writer.WriteEndElement();
                    m_writer.WriteEndElement();
                }
            }
        }

        SortedList allMembers = new SortedList();
        SortedList allMembersStereotypes = new SortedList();
        // Inherited properties are written before the type's own ones, and only when the
        // configuration asks for them and the type is not an ADE class.
        bool superClassesProperties = m_Configuration.getAddSuperclassProperties();

        // Ergänzung der Attribute von Superklassen
        if (superClassesProperties == true && isADEClass == false)
        {
            ArrayList allSuperclasses = new ArrayList();
            int n;
            EAModell.getAllSuperclasses(pElement, allSuperclasses);
            IEnumerator classesEnum = allSuperclasses.GetEnumerator();
            if (classesEnum.MoveNext())
                do
                {
                    var superclassElement = classesEnum.Current as Element;
                    // The two lists are reused for each superclass and must be emptied, or earlier
                    // superclasses' members would be written again.
                    allMembers.Clear();
                    allMembersStereotypes.Clear();
                    // The two lists are read in parallel by position: entry i of the stereotype
                    // list belongs to member i. The returned count bounds the loop.
                    n = m_EAModell.getElementAttributesAndRelations(superclassElement, allMembers, allMembersStereotypes);
                    {
                        Attribute theAttribute;
                        Connector theConnector;
                        string stereotypString;
                        for (int i = 0; i < n; i++)
                        {
                            theAttribute = allMembers.GetByIndex(i) as Attribute;
                            stereotypString = allMembersStereotypes.GetByIndex(i) as string;
                            // Members are either Attributes or Connectors; a failed Attribute cast
                            // means the entry is taken as a Connector.
                            if (theAttribute != null)
                                writeElementAttribute(superclassElement, theAttribute, false, true, stereotypString);
                            else
                            {
                                theConnector = allMembers.GetByIndex(i) as Connector;
                                writeElementAssociation(superclassElement, theConnector, false, true, stereotypString);
                            }
                        }
                    }
                } while (classesEnum.MoveNext());
        }

        // Empties the lists again, because the superclass pass may have left entries in them.
        allMembers.Clear();
        allMembersStereotypes.Clear();
        int nn = m_EAModell.getElementAttributesAndRelations(pElement, allMembers, allMembersStereotypes);

        {
            Attribute lAttr;
            Connector lConn;
            string stereotypString;
            for (int i = 0; i < nn; i++)
            {
                lAttr = allMembers.GetByIndex(i) as Attribute;
                stereotypString = allMembersStereotypes.GetByIndex(i) as string;
                if (lAttr != null)
                    writeElementAttribute(pElement, lAttr, isADEClass, false, stereotypString);
                else
                {
                    lConn = allMembers.GetByIndex(i) as Connector;
                    writeElementAssociation(pElement, lConn, isADEClass, false, stereotypString);
                }
            }
        }

        // Closes TypeDocumentation. Only EINZELN closes the file; in GESAMT mode the writer must
        // stay open for the enclosing package.
        m_writer.WriteEndElement();
        if (m_DocumentationType == DocumentationType.EINZELN)
        {
            m_writer.Flush();
            m_writer.Close();
        }
    }

    /// <summary>
    /// Writes one PackageDocumentation. In EINZELN mode it has its own file, lists subpackages and
    /// types as links, and can add diagrams. In GESAMT mode it nests inside the open document,
    /// recursing into subpackages and writing types inline, with a level element for depth.
    /// </summary>
    protected void writePackage(Package pPackage,
      int level)
    {
    string lsId;
    string name;
    Element pElement;
    string superPackageText;
    ELEMENT_TYPE typeElement;
    int nMembers;
    string typeNamespace;
    string typeXsd;
    string typeDocVersion;

    Package pSubPackage;
    string pPackageText;
    string dName;
    string packageFile;

    ArrayList allPackages = new ArrayList();
    ArrayList allDiagrams = new ArrayList();
    SortedList allMembers = new SortedList();
    string melDungsText;
    string cStereotype;
    string cKurzel;
    string cText;
    string packageDescription;
    int i;

    lsId = generatePackageId(pPackage);
    name = generatePackageName(pPackage);
    melDungsText = "Package " + name;
    m_ListBoxAusgaben.Items.Add(melDungsText);
    m_ListBoxAusgaben.SelectedIndex = m_ListBoxAusgaben.Items.Count - 1;

    // Mirrors writeElement: header call with a new file in EINZELN mode, plain start element in
    // GESAMT mode, balanced by the close at the end.
    if (m_DocumentationType == DocumentationType.EINZELN)
    {
        m_writer = new XmlTextWriter(
            (m_Configuration.getDocumentationXmlFolder()) + generatePackageFilename(pPackage, ".xml"), System.Text.Encoding.UTF8);
        m_writer.Formatting = Formatting.Indented;
        m_writer.Indentation = 2;
        m_writer.IndentChar = ' ';
        writeDocumentationFileHeader("PackageDocumentation");
    }
    else
        m_writer.WriteStartElement("PackageDocumentation");

    m_writer.WriteStartElement("id");
    m_writer.WriteString(lsId);
    m_writer.WriteEndElement();
		  
    m_writer.WriteStartElement("name");
    m_writer.WriteString(name);
    m_writer.WriteEndElement();

    // The level element appears only in the combined document, where it tells how deep the package
    // sits: 1 for the root when called from writeFeatureCatalogue.
    if (m_DocumentationType == DocumentationType.GESAMT)
    {
        m_writer.WriteStartElement("level");
        m_writer.WriteString(XmlConvert.ToString(level));
        m_writer.WriteEndElement();
    }

    // Notes are only transformed when non-empty.
    if (pPackage.Notes.CompareTo("") != 0)
    {
        packageDescription = modifyDocumentation(pPackage.Notes);
        m_writer.WriteStartElement("description");
        m_writer.WriteString(packageDescription);
        m_writer.WriteEndElement();
    }

    // The stereotype comes from the element that represents the package.
    cStereotype = pPackage.Element.Stereotype;
    if (cStereotype.CompareTo("") != 0)
    {
        m_writer.WriteStartElement("stereotype");
        m_writer.WriteString(cStereotype);
        m_writer.WriteEndElement();
    }

    // Each of these tagged values produces an element only when it is non-empty.
    typeNamespace = EAModell.getTaggedValue(pPackage, "targetNamespace");
    if (typeNamespace.CompareTo("") != 0)
    {
        m_writer.WriteStartElement("targetNamespace");
        m_writer.WriteString(typeNamespace);
        m_writer.WriteEndElement();
    }

    cKurzel = EAModell.getTaggedValue(pPackage, "xmlns");
    if (cKurzel.CompareTo("") != 0)
    {
        m_writer.WriteStartElement("kuerzel");
        m_writer.WriteString(cKurzel);
        m_writer.WriteEndElement();
    }

    typeDocVersion = EAModell.getTaggedValue(pPackage, "version");
    if (typeDocVersion.CompareTo("") != 0)
    {
        m_writer.WriteStartElement("version");
        m_writer.WriteString(typeDocVersion);
        m_writer.WriteEndElement();
    }

    typeXsd = EAModell.getTaggedValue(pPackage, "xsdDocument");
    if (typeXsd.CompareTo("") != 0)
    {
        m_writer.WriteStartElement("xsdDocument");
        m_writer.WriteString(typeXsd);
        m_writer.WriteEndElement();
    }

    // Direct subpackages only. In GESAMT mode their full documentation is nested here, before this
    // package's superPackage and type entries.
    EAModell.getPackages(pPackage, allPackages);
    IEnumerator packagesEnum = allPackages.GetEnumerator();
    if (packagesEnum.MoveNext())
        do
        {
            pSubPackage = packagesEnum.Current as Package;
            // Subpackages outside the profile are neither linked nor written.
            if (EAModell.includedInProfile(m_Profile, pSubPackage))
            {
                if (m_DocumentationType == DocumentationType.EINZELN)
                {
                    m_writer.WriteStartElement("package");
                    pPackageText = generatePackageName(pSubPackage);
                    m_writer.WriteStartElement("packageName");
                    m_writer.WriteString(pPackageText);
                    m_writer.WriteEndElement();
                    packageFile = generatePackageFilename(pSubPackage, ".html");
                    m_writer.WriteStartElement("packageFile");
                    m_writer.WriteString(packageFile);
                    m_writer.WriteEndElement();
                    m_writer.WriteEndElement();
                }
                else
                {
                    writePackage(pSubPackage, level + 1);
                }
            }
        } while (packagesEnum.MoveNext());

    // pSubPackage is reused here to hold the parent package, not a child.
    pSubPackage = m_EAModell.getSuperPackage(pPackage);
    if (pSubPackage != null)
    {

        m_writer.WriteStartElement("superPackage");
        superPackageText = generatePackageName(pSubPackage);
        m_writer.WriteStartElement("packageName");
        m_writer.WriteString(superPackageText);
        m_writer.WriteEndElement();
        // When the parent is a gmlMixin package, only its name is written and no link target.
        if (EAModell.getTaggedValue(pSubPackage, "gmlMixin").CompareTo("true") != 0)
        {
            if (m_DocumentationType == DocumentationType.EINZELN)
                superPackageText = generatePackageFilename(pSubPackage, ".html");
            else
                superPackageText = generatePackageId(pSubPackage);
            m_writer.WriteStartElement("packageFile");
            m_writer.WriteString(superPackageText);
            m_writer.WriteEndElement();
        }
        m_writer.WriteEndElement();
    }

    // Type entries follow the same filter as the TOC, plus a profile check: no code lists or
    // enumerations, and no mixin feature types.
    nMembers = EAModell.getUMLElements(pPackage, "", allMembers);
    for (i = 0; i < nMembers; i++)
    {
        pElement = allMembers.GetByIndex(i) as Element;
        typeElement = EAModell.getElementTypeNew(pElement);
        switch (typeElement)
        {
            case ELEMENT_TYPE.ET_CODELIST:
                break;
            case ELEMENT_TYPE.ET_ENUMERATION:
                break;
            default:
                if ((typeElement != ELEMENT_TYPE.ET_FEATURE_TYPE) ||
                   (EAModell.getTaggedValue(pElement, "gmlMixin").CompareTo("true") != 0))
                {
                    if (EAModell.includedInProfile(m_Profile, pElement))
                    {
                        if (m_DocumentationType == DocumentationType.EINZELN)
                        {
                            m_writer.WriteStartElement("valueType");
                            cText = generateElementName(pElement);
                            m_writer.WriteStartElement("valueTypeName");
                            m_writer.WriteString(cText);
                            m_writer.WriteEndElement();
                            cText = generateElementFilename(pElement, ".html");
                            m_writer.WriteStartElement("valueTypeFile");
                            m_writer.WriteString(cText);
                            m_writer.WriteEndElement();
                            m_writer.WriteEndElement();
                        }
                        else
                            writeElement(pElement);
                    }
                }
                break;
        }
    }

    // Diagrams are written only for per-file output when m_einfuegenDiagramme is set. Each gets an
    // entry naming its PNG file, and is exported as both PNG and EMF.
    if (m_DocumentationType == DocumentationType.EINZELN)
    {
        if (m_einfuegenDiagramme == true)
        {
            EAModell.getUMLDiagrams(pPackage, allDiagrams);
            // packagesEnum is reused to walk diagrams.
            packagesEnum = allDiagrams.GetEnumerator();
            if (packagesEnum.MoveNext())
                do
                {
                    var pDiagram = packagesEnum.Current as Diagram;
                    m_writer.WriteStartElement("diagram");
                    dName = generateDiagramName(pPackage, pDiagram);
                    m_writer.WriteStartElement("diagramName");
                    m_writer.WriteString(dName);
                    m_writer.WriteEndElement();
                    packageFile = generateDiagramFilename(pPackage, pDiagram, ".png");
                    m_writer.WriteStartElement("diagramFile");
                    m_writer.WriteString(packageFile);
                    m_writer.WriteEndElement();
                    m_writer.WriteEndElement();
                    exportDiagramPng(pPackage, pDiagram);
                    exportDiagramEmf(pPackage, pDiagram);
                } while (packagesEnum.MoveNext());
        }
        // EINZELN closes this package's own file; the parent's file, if any, was already closed.
        m_writer.Flush();
        m_writer.Close();
    }
    else
    {
        // GESAMT only closes this package's element; the writer stays open for the caller.
        m_writer.WriteEndElement();
    }
    }

    /// <summary>
    /// Writes one property element for an attribute in the profile: id, name, description,
    /// inherited and ADE flags, cardinality, type with an optional link, stereotype of the type, a
    /// voidable flag, and for code list or enumeration types the inlined values.
    /// </summary>
    protected void writeElementAttribute(Element pElement,
      Attribute pAttribute,
      bool isADEProperty,
      bool isSuperclassProperty,
      string elementName)
    {
        if (EAModell.includedInProfile(m_Profile, pAttribute))
        {
            m_writer.WriteStartElement("property");
            string id;
            string name;
            string cCardinality;
            string notes;
            ELEMENT_TYPE typeElement;
            int classifierID;
            string cText;

            id = generateAttributeId(pElement, pAttribute);
            name = generateAttributeName(pElement, pAttribute, elementName);
            notes = modifyDocumentation(pAttribute.Notes);
            m_writer.WriteStartElement("id");
            m_writer.WriteString(id);
            m_writer.WriteEndElement();
            m_writer.WriteStartElement("name");
            m_writer.WriteString(name);
            m_writer.WriteEndElement();
            if (notes.CompareTo("") != 0)
            {
                m_writer.WriteStartElement("description");
                m_writer.WriteString(notes);
                m_writer.WriteEndElement();
            }
            m_writer.WriteStartElement("inheritedProperty");
            if (isSuperclassProperty)
                m_writer.WriteString("true");
            else
                m_writer.WriteString("false");
            m_writer.WriteEndElement();
            m_writer.WriteStartElement("isADEProperty");
            if (isADEProperty)
                m_writer.WriteString("true");
            else
                m_writer.WriteString("false");
            m_writer.WriteEndElement();

            // überprüft, ob es für das Attribut eine Klasse gibt. Wenn ja, dann bestimmt er deren Typ, falls nein wird ET_NOTSPECIFIED verwendet
            classifierID = pAttribute.ClassifierID;
            // The type is resolved first by classifier ID, then by the attribute's type name; if
            // both fail, it is ET_NOTSPECIFIED and no stereotype or link is written.
            Element pAttributeElement = m_EAModell.getUMLElementFromAttributId(pElement, classifierID);
            if (pAttributeElement == null)
            {
                pAttributeElement = m_EAModell.getUMLElementFromAttributTyp(pElement, pAttribute.Type);
                if (pAttributeElement != null)
                    typeElement = EAModell.getElementTypeNew(pAttributeElement);
                else
                    typeElement = ELEMENT_TYPE.ET_NOTSPECIFIED;
            }
            else
                typeElement = EAModell.getElementTypeNew(pAttributeElement);

            // Kardinalität
            string lowerBound = pAttribute.LowerBound;
            // A lower bound of "0" is raised to "1" when the profile makes the attribute
            // mandatory. An empty lower or upper bound means 1.
            if (lowerBound.CompareTo("0") == 0)
            {
                if (EAModell.mandatoryInProfile(m_Profile, pAttribute) == true)
                    lowerBound = "1";
            }
            if (lowerBound.CompareTo("") == 0)
                lowerBound = "1";
            string upperBound = pAttribute.UpperBound;
            if (upperBound.CompareTo("") == 0)
                upperBound = "1";
            // Equal bounds collapse to one value. Traces: "0" and "*" give "0..*"; "" and "" give
            // "1"; "0" with mandatory and "1" gives "1".
            if (lowerBound.CompareTo(upperBound) == 0)
                cCardinality = lowerBound;
            else
                cCardinality = lowerBound + ".." + upperBound;
            m_writer.WriteStartElement("cardinality");
            m_writer.WriteString(cCardinality);
            m_writer.WriteEndElement();

            m_writer.WriteStartElement("propertyType");
            m_writer.WriteStartElement("propertyTypeName");
            // The name shown is the attribute's type string, even when it was resolved to a model
            // element.
            m_writer.WriteString(pAttribute.Type);
            m_writer.WriteEndElement();
            if (pAttributeElement != null)
            {
                // A link is written only for types inside the application schema that are not code
                // lists or enumerations, which are the only ones with pages of their own.
                if (m_EAModell.isInApplicationSchema(pAttributeElement) == true &&
                   typeElement != ELEMENT_TYPE.ET_CODELIST && typeElement != ELEMENT_TYPE.ET_ENUMERATION)
                {
                    m_writer.WriteStartElement("propertyTypeFile");
                    if (m_DocumentationType == DocumentationType.EINZELN)
                    {
                        cText = generateElementFilename(pAttributeElement, ".html");
                        m_writer.WriteString(cText);
                    }
                    else
                    {
                        cText = generateElementId(pAttributeElement);
                        m_writer.WriteString(cText);
                    }
                    m_writer.WriteEndElement();
                }
            }
            m_writer.WriteEndElement();

            if (typeElement != ELEMENT_TYPE.ET_NOTSPECIFIED)
            {
                // Stereotyp aus dem Typ des Attributs
                // entspricht dem UML-Modell angepasst auf das Format des GML Anwendungsschemas
                m_writer.WriteStartElement("stereotype");
                m_writer.WriteString(EAModell.getElementTypeAsString(typeElement));
                m_writer.WriteEndElement();
            }
            // Only the spellings "voidable" and "Voidable" set the flag.
            if (pAttribute.Stereotype.CompareTo("voidable") == 0 ||
                pAttribute.Stereotype.CompareTo("Voidable") == 0)
            {
                m_writer.WriteStartElement("voidable");
                m_writer.WriteString("true");
                m_writer.WriteEndElement();
            }

            // Values of code list and enumeration types are inlined into the property, except for
            // a type named "Boolean".
            if (pAttributeElement != null)
                if (typeElement == ELEMENT_TYPE.ET_CODELIST || typeElement == ELEMENT_TYPE.ET_ENUMERATION)
                {
                    if (pAttributeElement.Name.CompareTo("Boolean") != 0)
                        writeEnumeration(pElement.Name, pAttribute.Name, pAttributeElement);
                }
            m_writer.WriteEndElement();
        }
    }

    /// <summary>
    /// Writes one property element for an association end. The end on the far side of the
    /// connector, from pElement's point of view, supplies the role, cardinality and type.
    /// </summary>
    protected void writeElementAssociation(Element pElement,
      Connector pConnector,
      bool isADEProperty,
      bool isSuperclassProperty,
      string elementName)
    {
        if (EAModell.includedInProfile(m_Profile, pElement, pConnector))
        {
            Element pEnd;
            ConnectorEnd pConnectorEnd;

            m_writer.WriteStartElement("property");
            // For a self-association both ends are pElement. The supplier end is used if it has a
            // role name, otherwise the client end.
            if (pConnector.SupplierID == pConnector.ClientID)
            {
                pEnd = pElement;
                if (pConnector.SupplierEnd.Role.CompareTo("") != 0)
                    pConnectorEnd = pConnector.SupplierEnd;
                else
                    pConnectorEnd = pConnector.ClientEnd;
            }
            else if (pConnector.SupplierID != pElement.ElementID)
            {
                pConnectorEnd = pConnector.SupplierEnd;
                pEnd = m_Repository.GetElementByID(pConnector.SupplierID);
            }
            else
            {
                pConnectorEnd = pConnector.ClientEnd;
                pEnd = m_Repository.GetElementByID(pConnector.ClientID);
            }
            ELEMENT_TYPE lType = EAModell.getElementTypeNew(pEnd);


            string id;
            string name;
            string cCardinality;
            string roleNote;
            string cText;

            id = generateAssociationId(pElement, pConnectorEnd);
            name = generateAssociationName(pElement, pConnectorEnd, elementName);
            m_writer.WriteStartElement("id");
            m_writer.WriteString(id);
            m_writer.WriteEndElement();
            m_writer.WriteStartElement("name");
            m_writer.WriteString(name);
            m_writer.WriteEndElement();
            if (pConnectorEnd.RoleNote.CompareTo("") != 0)
            {
                roleNote = modifyDocumentation(pConnectorEnd.RoleNote);
                m_writer.WriteStartElement("description");
                m_writer.WriteString(roleNote);
                m_writer.WriteEndElement();
            }
            m_writer.WriteStartElement("inheritedProperty");
            if (isSuperclassProperty)
                m_writer.WriteString("true");
            else
                m_writer.WriteString("false");
            m_writer.WriteEndElement();
            m_writer.WriteStartElement("isADEProperty");
            if (isADEProperty)
                m_writer.WriteString("true");
            else
                m_writer.WriteString("false");
            m_writer.WriteEndElement();

            // Kardinalität
            m_writer.WriteStartElement("cardinality");
            // A null lower bound becomes "", which is then read as 1.
            string lowerBound = EAModell.getLowerBound(pConnectorEnd.Cardinality) ?? "";
            if (lowerBound.CompareTo("0") == 0)
            {
                if (EAModell.mandatoryInProfile(m_Profile, pConnectorEnd) == true)
                    lowerBound = "1";
            }
            if (lowerBound.CompareTo("") == 0)
                lowerBound = "1";
            string upperBound = EAModell.getUpperBound(pConnectorEnd.Cardinality);
            // A single value such as "*" or "2" is both bounds.
            if (upperBound == null)
                upperBound = lowerBound;
            if (upperBound.CompareTo("") == 0)
                upperBound = "1";
            if (upperBound.CompareTo("unbounded") == 0)
                upperBound = "*";
            if (lowerBound.CompareTo(upperBound) == 0)
            {
                if (lowerBound.CompareTo("*") == 0)
                    cCardinality = "0..*";
                else
                    cCardinality = lowerBound;
            }
            else
                cCardinality = lowerBound + ".." + upperBound;
            m_writer.WriteString(cCardinality);
            m_writer.WriteEndElement();

            m_writer.WriteStartElement("propertyType");
            m_writer.WriteStartElement("propertyTypeName");
            m_writer.WriteString(pEnd.Name);
            m_writer.WriteEndElement();
            // Unlike attributes, any end type that is not a code list or enumeration gets a link,
            // with no application schema check.
            switch (lType)
            {
                case ELEMENT_TYPE.ET_CODELIST:
                    break;
                case ELEMENT_TYPE.ET_ENUMERATION:
                    break;
                default:
                    m_writer.WriteStartElement("propertyTypeFile");
                    if (m_DocumentationType == DocumentationType.EINZELN)
                    {
                        cText = generateElementFilename(pEnd, ".html");
                        m_writer.WriteString(cText);
                    }
                    else
                    {
                        cText = generateElementId(pEnd);
                        m_writer.WriteString(cText);
                    }
                    m_writer.WriteEndElement();
                    break;
            }

            // Here the stereotype and voidable elements are written before propertyType is closed,
            // so they end up inside it; in writeElementAttribute they sit beside it.
            if (lType != ELEMENT_TYPE.ET_NOTSPECIFIED)
            {
                // Stereotyp aus dem Typ des Attributs
                // entspricht dem UML-Modell angepasst auf das Format des GML Anwendungsschemas
                m_writer.WriteStartElement("stereotype");
                m_writer.WriteString(EAModell.getElementTypeAsString(lType));
                m_writer.WriteEndElement();
            }
            if (pConnectorEnd.Stereotype.CompareTo("voidable") == 0 ||
                pConnectorEnd.Stereotype.CompareTo("Voidable") == 0)
            {
                m_writer.WriteStartElement("voidable");
                m_writer.WriteString("true");
                m_writer.WriteEndElement();
            }

            m_writer.WriteEndElement();
            // The values are written after propertyType is closed, inside the property element;
            // the role name is passed as the attribute name.
            if (lType == ELEMENT_TYPE.ET_CODELIST || lType == ELEMENT_TYPE.ET_ENUMERATION)
                writeEnumeration(pElement.Name, pConnectorEnd.Role, pEnd);
            m_writer.WriteEndElement();
        }
    }

    /// <summary>
    /// Writes one enumerationItem per value in the profile; the id is the value's Default (initial
    /// value) when set, and its Name otherwise.
    /// </summary>
    protected void writeEnumeration(string elementName,
      string attributeName,
      Element pEnumeration)
    {
        m_writer.WriteStartElement("enumeration");
        for (int i = 0; i < pEnumeration.Attributes.Count; i++)
        {
            Attribute pAttribute = pEnumeration.Attributes.GetAt((short)i) as Attribute;
            if (EAModell.includedInProfile(m_Profile, pAttribute))
            {
                m_writer.WriteStartElement("enumerationItem");
                string id;
                string name;
                string notes;

                // For example, a value named "open" with Default "1000" gets id "1000" and name
                // "open".
                if (pAttribute.Default.CompareTo("") == 0)
                    id = pAttribute.Name;
                else
                    id = pAttribute.Default;
                name = pAttribute.Name;
                notes = modifyDocumentation(pAttribute.Notes);
                m_writer.WriteStartElement("id");
                m_writer.WriteString(id);
                m_writer.WriteEndElement();
                m_writer.WriteStartElement("name");
                m_writer.WriteString(name);
                m_writer.WriteEndElement();
                if (notes.CompareTo("") != 0)
                {
                    m_writer.WriteStartElement("description");
                    m_writer.WriteString(notes);
                    m_writer.WriteEndElement();
                }
                m_writer.WriteEndElement();
            }
        }
        m_writer.WriteEndElement();
    }

    /// <summary>
    /// With prefix "xp" and root name "Plan", this gives "Objektartenkatalog_xp_Plan.html". A null
    /// prefix is concatenated as empty, giving "Objektartenkatalog__Plan.html".
    /// </summary>
    protected string generateFramesetFilename()
    {
        return "Objektartenkatalog_" +
          m_EAModell.getNamespaceKuerzel(m_ApplicationSchema)
          + "_" + m_ApplicationSchema.Name + ".html";
    }

    /// <summary>
    /// The XML and HTML versions share this base name, so the transform finds its input by
    /// extension alone.
    /// </summary>
    protected string generateFeatureListFilename(string extension)
    {
        return "FeatureList_" +
          m_EAModell.getNamespaceKuerzel(m_ApplicationSchema)
          + "_" + m_ApplicationSchema.Name + extension;
    }

    protected string generateHeaderFilename()
    {
        return "Header_" +
          m_EAModell.getNamespaceKuerzel(m_ApplicationSchema)
          + "_" + m_ApplicationSchema.Name + ".html";
    }

    /// <summary>
    /// Uses Name, not Alias, so file names stay the same when display names change.
    /// </summary>
    protected string generatePackageFilename(Package pPackage, string extension)
    {
        return "Package_" +
          m_EAModell.getNamespaceKuerzel(pPackage)
          + "_" + pPackage.Name + extension;
    }

    protected string generatePackageId(Package pPackage)
    {
        string namespaceKuerzel = m_EAModell.getNamespaceKuerzel(pPackage);
        return "Package_" + namespaceKuerzel + "_" + pPackage.Name;
    }

    /// <summary>
    /// Display name: Alias if non-empty, otherwise Name, prefixed with the namespace. Alias "Base",
    /// prefix "xp" gives "xp:Base"; a null prefix gives just "Base".
    /// </summary>
    protected string generatePackageName(Package pPackage)
    {
        string packageName;
        if (pPackage.Alias != null && pPackage.Alias.CompareTo("") != 0)
            packageName = pPackage.Alias;
        else
            packageName = pPackage.Name;

        string namespaceKuerzel = m_EAModell.getNamespaceKuerzel(pPackage);
        string name;
        if (namespaceKuerzel == null)
            name = packageName;
        else
            name = namespaceKuerzel + ":" + packageName;
        return name;
    }

    /// <summary>
    /// Matches generateElementId plus the extension, so EINZELN file links and GESAMT id links name
    /// the same type.
    /// </summary>
    protected string generateElementFilename(Element pElement,
      string extension)
    {
        string namespaceKuerzel = m_EAModell.getNamespaceKuerzel(pElement);
        return namespaceKuerzel + "_" + pElement.Name + extension;
    }

    protected string generateElementId(Element pElement)
    {
        string namespaceKuerzel = m_EAModell.getNamespaceKuerzel(pElement);
        return namespaceKuerzel + "_" + pElement.Name;
    }

    /// <summary>
    /// Same rule as generatePackageName: Alias wins over Name, and the prefix is added with ":"
    /// when not null.
    /// </summary>
    protected string generateElementName(Element pElement)
    {
        string elementName;
        if (pElement.Alias != null && pElement.Alias.CompareTo("") != 0)
            elementName = pElement.Alias;
        else
            elementName = pElement.Name;

        string namespaceKuerzel = m_EAModell.getNamespaceKuerzel(pElement);
        string name;
        if (namespaceKuerzel == null)
            name = elementName;
        else
            name = namespaceKuerzel + ":" + elementName;
        return name;
    }

    /// <summary>
    /// Built from the attribute's Name, while the displayed name can come from its Style.
    /// </summary>
    protected string generateAttributeId(Element pElement,
      Attribute pAttribute)
    {
        string namespaceKuerzel = m_EAModell.getNamespaceKuerzel(pElement);
        return namespaceKuerzel + "_" + pElement.Name + "_" + pAttribute.Name;
    }

    /// <summary>
    /// A non-empty Style replaces Name for display. Qualified with prefix "xp", elementName
    /// "Building" and attribute "height", this gives "xp:Building.height"; unqualified,
    /// "xp:height".
    /// </summary>
    protected string generateAttributeName(Element pElement, 
      Attribute pAttribute, string elementName)
    {
        string attributeName;
        if (pAttribute.Style != null && pAttribute.Style.CompareTo("") != 0)
            attributeName = pAttribute.Style;
        else
            attributeName = pAttribute.Name;

        string name;
        string namespaceKuerzel = m_EAModell.getNamespaceKuerzel(pElement);
        if (namespaceKuerzel == null)
        {
            if (m_qualifizierterAttributName == true)
                name = elementName + "." + attributeName;
            else
                name = attributeName;
        }
        else
        {
            if (m_qualifizierterAttributName == true)
                name = namespaceKuerzel + ":" + elementName + "." + attributeName;
            else
                name = namespaceKuerzel + ":" + attributeName;
        }
        return name;
    }

    /// <summary>
    /// Keyed on the role name, so two ends of one type with the same role would share an id.
    /// </summary>
    protected string generateAssociationId(Element pElement, 
      ConnectorEnd pConnectorEnd)
    {
        string namespaceKuerzel = m_EAModell.getNamespaceKuerzel(pElement);
        return namespaceKuerzel + "_" + pElement.Name + "_" + pConnectorEnd.Role;
    }

    /// <summary>
    /// Same layout as attribute names, with the end's Alias preferred over its Role.
    /// </summary>
    protected string generateAssociationName(Element pElement, 
      ConnectorEnd pConnectorEnd, string elementName)
    {
        string associationName;
        if (pConnectorEnd.Alias != null && pConnectorEnd.Alias.CompareTo("") != 0)
            associationName = pConnectorEnd.Alias;
        else
            associationName = pConnectorEnd.Role;

        string name;
        string namespaceKuerzel = m_EAModell.getNamespaceKuerzel(pElement);
        if (namespaceKuerzel == null)
        {
            if (m_qualifizierterAttributName == true)
                name = elementName + "." + associationName;
            else
                name = associationName;
        }
        else
        {
            if (m_qualifizierterAttributName == true)
                name = namespaceKuerzel + ":" + elementName + "." + associationName;
            else
                name = namespaceKuerzel + ":" + associationName;
        }
        return name;
    }

    protected string generateDiagramName(Package pPackage, Diagram pDiagram)
    {
        return m_EAModell.getNamespaceKuerzel(pPackage) + "_" +
          pDiagram.Name;
    }

    /// <summary>
    /// The diagram entry's diagramFile and the PNG export use this same name, which keeps the XML
    /// link and the exported image in step.
    /// </summary>
    protected string generateDiagramFilename(Package pPackage, Diagram pDiagram,
      string extension)
    {
        return m_EAModell.getNamespaceKuerzel(pPackage) + "_" +
          pPackage.Name + "_" + pDiagram.Name + extension;
    }

    /// <summary>
    /// Renders the diagram to a PNG in the PNG folder; format argument 1 goes with the .png name,
    /// as 0 does with .emf below.
    /// </summary>
    protected void exportDiagramPng(Package pPackage, Diagram pDiagram)
    {
        Project proj = m_Repository.GetProjectInterface();
        string diagXML;
        string pngName = m_Configuration.getDocumentationPngFolder() +
          generateDiagramFilename(pPackage, pDiagram, ".png");
        diagXML = proj.GUIDtoXML(pDiagram.DiagramGUID);
        proj.PutDiagramImageToFile(diagXML, pngName, 1);
    }

    protected void exportDiagramEmf(Package pPackage, Diagram pDiagram)
    {
        Project proj = m_Repository.GetProjectInterface();
        string diagXML;
        string emfName = m_Configuration.getDocumentationEmfFolder() +
          generateDiagramFilename(pPackage, pDiagram, ".emf");
        diagXML = proj.GUIDtoXML(pDiagram.DiagramGUID);
        proj.PutDiagramImageToFile(diagXML, emfName, 0);
    }

    /// <summary>
    /// GESAMT: one combined catalogue document. EINZELN: a separate XML/HTML file per package and
    /// type.
    /// </summary>
    protected enum DocumentationType
    {
        GESAMT,
        EINZELN
    }

    #region IDisposable Member

    /// <summary>
    /// Only the disposing path reaches releaseResources. An open m_writer is not closed here, so
    /// every write method must close its own writer.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            this.releaseResources();
        }
    }

    private void releaseResources()
    {
    }

    public void Dispose()
    {
        this.Dispose(true);
        // Finalization is suppressed because disposal has already run.
        GC.SuppressFinalize(this);
    }
    #endregion
}
