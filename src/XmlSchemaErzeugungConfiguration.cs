/*
 * Holds the settings for generating XML schemas and documentation, and a table that maps UML basic
 * type names to XsdData entries. A caller first sets folder names, flags and the model or output
 * folder. It then calls generateSchemaOutputFolders and generateDocumentationOutputFolders, which
 * build the absolute path fields from those settings, create the directories and copy bundled
 * files from the directory given by AppConfigPath. The path getters therefore return null, or
 * paths not under the output folder, until those two methods have run. readTransformItems fills
 * the type table from an ini file, and transformStandardType looks types up in it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Collections;


/// <summary>
/// The Dispose methods only call an empty releaseResources, so disposing has no effect on the
/// settings or the type table.
/// </summary>
public class XmlSchemaErzeugungConfiguration : IDisposable
  {
    // UI Eingabedaten
    protected String modelPathFolder;
    /// <summary>
    /// Base directory under which the schema and documentation folders are created;
    /// setModelPathFolder overwrites it as well.
    /// </summary>
    protected String outputPathFolder;
    /// <summary>
    /// Absolute path derived as outputPathFolder plus schemaFolder; only
    /// generateSchemaOutputFolders assigns it.
    /// </summary>
    protected String schemaPathFolder;
    protected String documentationPathFolder;
    protected String schemaFolder;
    protected String documentationFolder;
    /// <summary>
    /// Assigned only by generateSchemaOutputFolders, and only when codeListDictionaries is true;
    /// otherwise it keeps its earlier value or null.
    /// </summary>
    protected String codeListDictionaryPathFolder;
    protected String codeListDictionaryFolder;
    protected String enumerationDictionaryPathFolder;
    protected String enumerationDictionaryFolder;
    protected String definitionsPathFolder;
    protected String definitionsFolder;
    protected String umlNotesDatei;
    /// <summary>
    /// Starts with the same text as enumerationDictionaryFolder, but the two are set independently
    /// afterwards.
    /// </summary>
    protected String enumerationDictionaryName;
    protected String xmlSchemaNamespace;
    protected String gmlNamespace;
    protected String adeHookName;
    protected String logoPath;
    protected String sprache;
    /// <summary>
    /// Null means no profile; isProfileActive tests only for null.
    /// </summary>
    protected String profil;
    protected bool schemaHeaders;
    protected bool elementDocumentation;
    protected bool attributeDocumentation;
    protected bool enumerationDocumentation;
    protected bool codeListDictionaries;
    protected bool enumerationDictionaries;
    protected bool definitions;
    protected bool addSuperclassProperties;
    protected bool generateReferenceAnnotation;
    protected bool generateCodelistAnnotation;
    protected bool generateQualifiedCodelistDictionaries;
    /// <summary>
    /// Keyed by UML type name with XsdData values; addTransformItem keeps the first entry added for
    /// each key.
    /// </summary>
    protected SortedList m_StandardTransformationMap;

    public XmlSchemaErzeugungConfiguration()
    {
      // Uebernahme der Standardwerte.
      modelPathFolder = null;
      outputPathFolder = null;
      schemaPathFolder = null;
      documentationPathFolder = null;
      schemaFolder = "Schema";
      documentationFolder = "Dokumentation";
      codeListDictionaryFolder = "Codelists";
      // A shared local makes the enumeration folder and the dictionary name start out equal.
      String enumerationDictionaryFolderP = "Enumerationen";
      enumerationDictionaryFolder = enumerationDictionaryFolderP;
      enumerationDictionaryName = enumerationDictionaryFolderP;
      definitionsFolder = "Definitions";
      umlNotesDatei = null;
      logoPath = null;
      profil = null;
      // Fixed value with no setter.
      xmlSchemaNamespace = "http://www.w3.org/2001/XMLSchema";
      // Stays null until setGmlVersion receives one of the two labels it recognises.
      gmlNamespace = null;
      sprache = "Deutsch";
      elementDocumentation = true;
      attributeDocumentation = true;
      enumerationDocumentation = true;
      codeListDictionaries = true;
      enumerationDictionaries = true;
      definitions = true;
      schemaHeaders = true;
      generateReferenceAnnotation = true;
      generateCodelistAnnotation = true;
      generateQualifiedCodelistDictionaries = false;
      // Umsetzungstabelle Grundtypen UML -> NAS XSD anlegen.
      m_StandardTransformationMap = new SortedList();
    }

    /// <summary>
    /// outputPathFolder must be set before this call, because Path.Combine throws on a null
    /// argument. For example, output "C:\out" with the defaults gives "C:\out\Schema",
    /// "C:\out\Schema\Codelists", "C:\out\Schema\Enumerationen" and "C:\out\Schema\Definitions".
    /// Each optional subfolder is created only when its flag is true. The GML and GmlProfile trees
    /// are always copied.
    /// </summary>
    public void generateSchemaOutputFolders()
    {
      String applicationSchemaPath = Path.Combine(outputPathFolder, schemaFolder);
      schemaPathFolder = applicationSchemaPath;
      if (!Directory.Exists(applicationSchemaPath))
      {
        Directory.CreateDirectory(schemaPathFolder);
      }
      if (codeListDictionaries)
      {
        String applicationCodeListDictionaryPath = Path.Combine(schemaPathFolder, codeListDictionaryFolder);
        codeListDictionaryPathFolder = applicationCodeListDictionaryPath;
        if (!Directory.Exists(applicationCodeListDictionaryPath))
        {
          Directory.CreateDirectory(codeListDictionaryPathFolder);
        }
      }
      if (enumerationDictionaries)
      {
        String applicationEnumerationDictionaryPath = Path.Combine(schemaPathFolder, enumerationDictionaryFolder);
        enumerationDictionaryPathFolder = applicationEnumerationDictionaryPath;
        if (!Directory.Exists(applicationEnumerationDictionaryPath))
        {
          Directory.CreateDirectory(enumerationDictionaryPathFolder);
        }
      }
      if (definitions)
      {
        String applicationDefinitionsPath = Path.Combine(schemaPathFolder, definitionsFolder);
        definitionsPathFolder = applicationDefinitionsPath;
        if (!Directory.Exists(applicationDefinitionsPath))
        {
          Directory.CreateDirectory(definitionsPathFolder);
        }
      }

      // The bundled xsd directories are read from the folder returned by AppConfigPath.
      String appPath = AppConfigPath.getInstance().getPath();

      // Verzeichnis fuer externe Schemas
      String pathGML = Path.Combine(schemaPathFolder, "GML");
      // Files are overwritten with the bundled copies; files that exist only in the target are
      // left in place.
      copyDirectory(Path.Combine(appPath, "xsd", "GML"), pathGML, true);

      // Verzeichnis fuer externe Namespaces
      String pathGMLProfile = Path.Combine(schemaPathFolder, "GmlProfile");
      copyDirectory(Path.Combine(appPath, "xsd", "GmlProfile"), pathGMLProfile, true);
    }

    /// <summary>
    /// Creates the documentation folder, then its html, xml, png and emf subfolders. It then copies
    /// FeatureCatalogue.xsd, overwriting any existing copy, and copies the logo if one is set.
    /// outputPathFolder must be non-null here, and the bundled FeatureCatalogue.xsd must exist, or
    /// File.Copy throws.
    /// </summary>
    public void generateDocumentationOutputFolders()
    {
      String applicationDocumentationPath = Path.Combine(outputPathFolder, documentationFolder);
      documentationPathFolder = applicationDocumentationPath;
      if (!Directory.Exists(applicationDocumentationPath))
      {
        Directory.CreateDirectory(documentationPathFolder);
      }
      // The subfolder getters build their paths from documentationPathFolder, so the assignment
      // just above must come first.
      String htmlFiles = getDocumentationHtmlFolder();
      if (!Directory.Exists(htmlFiles))
      {
        Directory.CreateDirectory(htmlFiles);
      }
      String xmlFiles = getDocumentationXmlFolder();
      if (!Directory.Exists(xmlFiles))
      {
        Directory.CreateDirectory(xmlFiles);
      }
      String pngFiles = getDocumentationPngFolder();
      if (!Directory.Exists(pngFiles))
      {
        Directory.CreateDirectory(pngFiles);
      }
      String emfFiles = getDocumentationEmfFolder();
      if (!Directory.Exists(emfFiles))
      {
        Directory.CreateDirectory(emfFiles);
      }

      // XML-Schema für Validierung der Feature-Catalogue ins Dokumentationsverzeichnis kopieren.
      String orgName = Path.Combine(AppConfigPath.getInstance().getPath(), "xsd", "FeatureCatalogue.xsd");
      String newName = Path.Combine(documentationPathFolder, @"FeatureCatalogue.xsd");
      File.Copy(orgName, newName, true);

      // Logo (wenn vorhanden) kopieren; ein Logo, das schon dort liegt, bleibt, wie es ist
      if (logoPath != null && File.Exists(logoPath))
      {
        String name = Path.GetFileName(logoPath);
        String bildName = Path.Combine(documentationPathFolder, name);
        // Comparing full paths catches a logo given by a relative path that already points into
        // the documentation folder, so the file is never copied onto itself.
        if (Path.GetFullPath(logoPath) != Path.GetFullPath(bildName))
          File.Copy(logoPath, bildName, true);
      }
    }

    /// <summary>
    /// Also resets the output folder to the model folder, so a separate output folder must be set
    /// after this call.
    /// </summary>
    public void setModelPathFolder(String modelPathFolderP)
    {
      this.modelPathFolder = modelPathFolderP;
      this.outputPathFolder = modelPathFolderP;
    }

    public String getModelPathFolder()
    {
      return modelPathFolder;
    }


    public void setOutputPathFolder(String outputPathFolderP)
    {
      this.outputPathFolder = outputPathFolderP;
    }
    public String getOutputPathFolder()
    {
      return outputPathFolder;
    }

    public void setSchemaFolder(String schemaFolderP)
    {
      this.schemaFolder = schemaFolderP;
    }

    public String getSchemaFolder()
    {
      return schemaFolder;
    }

    public void setDocumentationFolder(String folderP)
    {
      this.documentationFolder = folderP;
    }

    public String getDocumentationFolder()
    {
      return documentationFolder;
    }

    public void setUMLNotesDateiName(String dateiName)
    {
      umlNotesDatei = dateiName;
    }
    /// <summary>
    /// Both documentationPathFolder and umlNotesDatei must be non-null, or Path.Combine throws. A
    /// rooted file name is returned unchanged, because Path.Combine drops the first part in that
    /// case.
    /// </summary>
    public String getUMLNotesDateiPath()
    {
      return Path.Combine(documentationPathFolder, umlNotesDatei);
    }

    public void setEnumerationDictionaryName(String dateiName)
    {
      enumerationDictionaryName = dateiName;
    }

    public String getEnumerationDictionaryName()
    {
      return enumerationDictionaryName;
    }

    public void setProfil(string profilP)
    {
      this.profil = profilP;
    }
    public string getProfil()
    {
      return profil;
    }
    /// <summary>
    /// Any non-null value counts as active, including an empty string.
    /// </summary>
    public bool isProfileActive()
    {
      return profil != null;
    }

    public String getSchemaPathFolder()
    {
      return schemaPathFolder;
    }
    public String getDocumentationPathFolder()
    {
      return documentationPathFolder;
    }

    public String getCodeListDictionaryPathFolder()
    {
      return codeListDictionaryPathFolder;
    }
    public String getEnumerationDictionaryPathFolder()
    {
      return enumerationDictionaryPathFolder;
    }
    public String getDefinitionsPathFolder()
    {
      return definitionsPathFolder;
    }
    /// <summary>
    /// The result ends with a separator, for example "C:\out\Dokumentation\xml\". It is meaningful
    /// only after generateDocumentationOutputFolders has set documentationPathFolder.
    /// </summary>
    public String getDocumentationXmlFolder()
    {
      return documentationPathFolder + Path.DirectorySeparatorChar + "xml" + Path.DirectorySeparatorChar;
    }
    public String getDocumentationHtmlFolder()
    {
      return documentationPathFolder + Path.DirectorySeparatorChar + "html" + Path.DirectorySeparatorChar;
    }
    public String getDocumentationPngFolder()
    {
      return documentationPathFolder + Path.DirectorySeparatorChar + "png" + Path.DirectorySeparatorChar;
    }
    public String getDocumentationEmfFolder()
    {
      return documentationPathFolder + Path.DirectorySeparatorChar + "emf" + Path.DirectorySeparatorChar;
    }
    public void setLogoPath(String path)
    {
      logoPath = path;
    }

    public String getLogoPath()
    {
      return logoPath;
    }

    public void setAddSuperclassProperties(bool b)
    {
      addSuperclassProperties = b;
    }
    public bool getAddSuperclassProperties()
    {
      return addSuperclassProperties;
    }
    public void setDefinitionsFolder(String str)
    {
      definitionsFolder = str;
    }

    public String getDefinitionsFolder()
    {
      return definitionsFolder;
    }
    public void setCodeListDictionaryFolder(String str)
    {
      codeListDictionaryFolder = str;
    }

    public String getCodeListDictionaryFolder()
    {
      return codeListDictionaryFolder;
    }
    public void setEnumerationDictionaryFolder(String str)
    {
      enumerationDictionaryFolder = str;
    }

    public String getEnumerationDictionaryFolder()
    {
      return enumerationDictionaryFolder;
    }
    public String getXmlSchemaNamespace()
    {
      return xmlSchemaNamespace;
    }

    /// <summary>
    /// Only the exact labels "GML 3.1.1" and "GML 3.2.1" set a namespace. Any other text leaves the
    /// previous value, which is null by default. A null argument throws when CompareTo is called on
    /// it.
    /// </summary>
    public void setGmlVersion(String gmlVersion)
    {
      if (gmlVersion.CompareTo("GML 3.1.1") == 0)
      {
        gmlNamespace = "http://www.opengis.net/gml/3.1.1";
      }
      else if (gmlVersion.CompareTo("GML 3.2.1") == 0)
      {
        gmlNamespace = "http://www.opengis.net/gml/3.2";
      }
    }
    public String getGmlNamespace()
    {
      return gmlNamespace;
    }
   
    public void setADEHookName(String name)
    {
      adeHookName = name;
    }
  
    public String getADEHookName()
    {
      return adeHookName;
    }
    
    public void setAddSchemaHeaders(bool b)
    {
      this.schemaHeaders = b;
    }

    public bool getAddSchemaHeaders()
    {
      return schemaHeaders;
    }

    public void setAddElementDocumentation(bool b)
    {
      this.elementDocumentation = b;
    }

    public bool getAddElementDocumentation()
    {
      return elementDocumentation;
    }

    public void setAddAttributeDocumentation(bool b)
    {
      this.attributeDocumentation = b;
    }

    public bool getAddAttributeDocumentation()
    {
      return attributeDocumentation;
    }

    public void setAddEnumerationDocumentation(bool b)
    {
      this.enumerationDocumentation = b;
    }

    public bool getAddEnumerationDocumentation()
    {
      return enumerationDocumentation;
    }
    
    public void setGenerateCodeListDictionaries(bool b)
    {
      this.codeListDictionaries = b;
    }

    public bool getGenerateCodeListDictionaries()
    {
      return codeListDictionaries;
    }

    public void setGenerateEnumerationDictionaries(bool b)
    {
      this.enumerationDictionaries = b;
    }

    public bool getGenerateEnumerationDictionaries()
    {
      return enumerationDictionaries;
    }
    
    public void setGenerateDefinitions(bool b)
    {
      this.definitions = b;
    }

    public bool getGenerateDefinitions()
    {
      return definitions;
    }

    /// <summary>
    /// A type that is already mapped is ignored without notice, so the first mapping added for a
    /// UML type wins, including against later ini lines.
    /// </summary>
    public void addTransformItem(String umlTyp, XsdData xsdData)
    {
      if (m_StandardTransformationMap.IndexOfKey(umlTyp) < 0)
      {
        m_StandardTransformationMap.Add(umlTyp, xsdData);
      }
    }

    /// <summary>
    /// Reads the type map of the program's ini file: one line "UML-Typ=xsdTyp,xsdElement,isSimpleType,hasPropertyType"
    /// per type; empty lines, sections and ';' comments are skipped.
    /// </summary>
    public void readTransformItems(String iniFile)
    {
      // The whole file is read at once. An exception on any line stops processing, but the items
      // added before that line stay in the map.
      foreach (String line in File.ReadAllLines(iniFile))
      {
        String[] item = line.Split('=');
        // Lines that do not split into exactly two parts on '=' are skipped, which covers empty
        // lines and section headers. Lines starting with ';' are skipped even when they contain
        // one '='.
        if (item.Length != 2 || line.StartsWith(";"))
          continue;
        // At least four comma-separated fields are required, or indexing throws. For example,
        // "CharacterString=string,,true,false" yields xsdTyp "string", xsdElement null,
        // isSimpleType true and hasPropertyType false.
        String[] fields = item[1].Split(',');
        XsdData xsdData = new XsdData();
        xsdData.xsdTyp = fields[0].Trim() == "" ? null : fields[0].Trim();
        xsdData.xsdElement = fields[1].Trim() == "" ? null : fields[1].Trim();
        // bool.Parse accepts only true or false in any letter case and throws FormatException on
        // other text.
        xsdData.isSimpleType = bool.Parse(fields[2]);
        xsdData.hasPropertyType = bool.Parse(fields[3]);
        // The key is trimmed, so "Integer = int,..." maps the key "Integer".
        addTransformItem(item[0].Trim(), xsdData);
      }
    }

    /// <summary>
    /// Returns null for an unmapped name. A mapped name returns the instance stored in the table,
    /// so changes the caller makes to it affect later lookups too.
    /// </summary>
    public XsdData transformStandardType(String typeNameUML)
    {
      int indexPosition = m_StandardTransformationMap.IndexOfKey(typeNameUML);
      if (indexPosition >= 0)
      {
        return m_StandardTransformationMap.GetByIndex(indexPosition) as XsdData;
      }
      else
      {
        return null;
      }
    }

    public void setSprache(String spracheP)
    {
      this.sprache = spracheP;
    }

    public String getSprache()
    {
      return sprache;
    }

    public void setGenerateReferenceAnnotation(bool b)
    {
      this.generateReferenceAnnotation = b;
    }

    public bool getGenerateReferenceAnnotation()
    {
      return generateReferenceAnnotation;
    }

    public void setGenerateCodelistAnnotation(bool b)
    {
      this.generateCodelistAnnotation = b;
    }

    public bool getGenerateCodelistAnnotation()
    {
      return generateCodelistAnnotation;
    }

    public void setQualifiedCodelistDictionaries(bool b)
    {
      this.generateQualifiedCodelistDictionaries = b;
    }

    public bool getQualifiedCodelistDictionaries()
    {
      return generateQualifiedCodelistDictionaries;
    }

    /// <summary>
    /// Copies every file from the source into the destination, overwriting files of the same name,
    /// and recurses into subdirectories when copySubDirectories is true. A missing source directory
    /// makes GetDirectories throw before anything is created. The length checks before each
    /// do-while loop stop an empty directory from indexing element 0.
    /// </summary>
    public static void copyDirectory(string sourceDirectory, string destDirectory, bool copySubDirectories)
    {
      DirectoryInfo currentDirectory = new DirectoryInfo(sourceDirectory);
      // The child directory list is taken before the destination is created.
      DirectoryInfo[] childDirectoryList = currentDirectory.GetDirectories();

      if (!Directory.Exists(destDirectory))
      {
        Directory.CreateDirectory(destDirectory);
      }

      Array fileList = currentDirectory.GetFiles();
      int i = 0;
      if (0 < fileList.Length)
      {
        do
        {
          FileInfo childFile = (FileInfo)fileList.GetValue(i);
          String name = Path.Combine(destDirectory, childFile.Name);
          childFile.CopyTo(name, true);
          ++i;
        } while (i < fileList.Length);
      }
      if (copySubDirectories)
      {
        i = 0;
        if (0 < childDirectoryList.Length)
        {
          do
          {
            DirectoryInfo childDirectory = (DirectoryInfo)childDirectoryList.GetValue(i);
            String newDestForChildDirectory = Path.Combine(destDirectory, childDirectory.Name);
            // The same flag is passed down, so the whole tree below the source is copied.
            copyDirectory(childDirectory.FullName, newDestForChildDirectory, copySubDirectories);
            ++i;
          } while (i < childDirectoryList.Length);
        }
      }
    }
    #region IDisposable-Member
    /// <summary>
    /// With disposing false, as from a finalizer, nothing is released.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
      if (disposing)
      {
        releaseResources();
      }
    }

    private void releaseResources()
    {
    }

    public void Dispose()
    {
      Dispose(true);
      // Stops a finalizer from running for an object that has already been disposed.
      GC.SuppressFinalize(this);
    }
    #endregion
  }
