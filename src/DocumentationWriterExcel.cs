/*
 * Writes a SpreadsheetML workbook that documents a model: one worksheet for each package, with a
 * row for each element and, beneath it, rows for its attributes and connector roles. writeExcel
 * opens the output file and stores the XmlTextWriter in m_writer. It then calls writeHeader,
 * writeDocumentProperties, writeStyles and writePackage in that order, and all of them append to
 * that one shared writer, so none of them may run before writeExcel has set it. writeHeader leaves
 * the Workbook element open, and writeExcel closes it after the last worksheet. Note text goes
 * through modifyDocumentation, and the bordered styles from writeStyles are chosen by row and
 * column so each worksheet's table gets a heavier outer frame.
 */
using System;
using System.Xml;
using EA;
using System.Collections;
using System.Windows.Forms;

partial class DocumentationWriterExcel : IDisposable
{
  protected Repository m_Repository;
  /// <summary>
  /// Root package of the export; it and the packages gathered below it each become one worksheet.
  /// </summary>
  protected Package m_ApplicationSchema;
  /// <summary>
  /// Receives progress text; writeExcel adds an end message once all worksheets are written.
  /// </summary>
  protected ListBox m_ListBoxAusgaben;
  protected XmlSchemaErzeugungConfiguration m_Configuration;
	protected EAModell m_EAModell;
	/// <summary>
	/// Shared output writer, null from the constructor until writeExcel creates it; every write
	/// method appends to it.
	/// </summary>
	protected XmlTextWriter m_writer;
	/// <summary>
	/// Widths written into each worksheet's three Column elements: element name, attribute or role
	/// name, and notes.
	/// </summary>
	protected int column1Width;
	protected int column2Width;
	protected int column3Width;

	
	/// <summary>
	/// Stores the collaborators and sets the column widths to 200, 200 and 800; no file is opened
	/// here, so output starts only with writeExcel.
	/// </summary>
	public DocumentationWriterExcel(Repository pRepository, Package pApplicationSchema, EAModell pEAModell, XmlSchemaErzeugungConfiguration pConf, ListBox listBoxAusgaben)
	{
		m_Repository = pRepository;
		m_ApplicationSchema = pApplicationSchema;
		m_ListBoxAusgaben = listBoxAusgaben;
		m_EAModell = pEAModell;
		m_Configuration = pConf;
		column1Width = 200;
		column2Width = 200;
		column3Width = 800;
		m_writer = null;
	}

	/// <summary>
	/// Setzt die Konfiguration
	/// </summary>
	public void setConfiguration(XmlSchemaErzeugungConfiguration pConf)
	{
		// Replaces the stored configuration for later calls; the writer and the column widths stay
		// as they are.
		this.m_Configuration = pConf;
	}

	/// <summary>
	/// Writes the whole workbook in one pass; the XmlTextWriter constructor creates the file at
	/// outputPath or overwrites an existing one.
	/// </summary>
	public void writeExcel(string outputPath)
	{
		XmlTextWriter writer = new XmlTextWriter(outputPath, System.Text.Encoding.UTF8);
		m_writer = writer;
		// Indenting by two spaces only changes the layout of the XML text, not the spreadsheet
		// content.
		writer.Formatting = Formatting.Indented;
		writer.Indentation = 2;
		writer.IndentChar = ' ';

		// Order matters: the header opens the Workbook root, document properties and styles come
		// before any worksheet, and the style IDs must be defined before cells refer to them.
		writeHeader();
		writeDocumentProperties();
		writeStyles();
		// The list starts with the schema package itself, so it gets the first worksheet;
		// getPackagesRecursive is handed the same list to append the packages found below it.
		ArrayList packages = new ArrayList();
    packages.Add(m_ApplicationSchema);
    EAModell.getPackagesRecursive(m_ApplicationSchema, packages);

		foreach (var p in packages)
		{
      // The ArrayList holds plain objects, so each entry is cast back to Package before its
      // worksheet is written.
      Package package = p as Package;
			writePackage(package);
		}

    // The progress message appears after all worksheets are written, just before the file is
    // closed.
    this.m_ListBoxAusgaben.Items.Add("Ende Excel Tabelle");
		// Closes the Workbook element left open by writeHeader; Flush and Close then write out the
		// buffer and release the file.
		writer.WriteEndElement();
		writer.Flush();
		writer.Close();
	}

	/// <summary>
	/// Emits the XML declaration, a generator comment and the opening Workbook tag with its
	/// namespace declarations; the tag stays open for the rest of the export.
	/// </summary>
	protected void writeHeader()
	{
		m_writer.WriteStartDocument();
		m_writer.WriteComment("Erzeugt mit Beispielinstitut (www.beispielinstitut.example) UmlToXmlTransformation-Software");
		m_writer.WriteStartElement("Workbook");
		// Namespaces are written as ordinary attributes, so the ss:, x: and o: prefixes used in
		// later attribute names resolve against these declarations; the default namespace equals
		// the ss one, so unprefixed elements fall in the spreadsheet namespace.
		m_writer.WriteAttributeString("xmlns", "urn:schemas-microsoft-com:office:spreadsheet");
		m_writer.WriteAttributeString("xmlns:o", "urn:schemas-microsoft-com:office:office");
		m_writer.WriteAttributeString("xmlns:x", "urn:schemas-microsoft-com:office:excel");
		m_writer.WriteAttributeString("xmlns:ss", "urn:schemas-microsoft-com:office:spreadsheet");
		m_writer.WriteAttributeString("xmlns:html", "http://www.w3.org/TR/REC-html40");
	}

	/// <summary>
	/// Defines the named cell styles that writePackage refers to through ss:StyleID. Default
	/// centres text vertically and sets an 11-point black Calibri font; ColumnStyle adds text
	/// wrapping and is given to all three columns.
	/// </summary>
	protected void writeStyles()
	{
		m_writer.WriteStartElement("Styles");
		m_writer.WriteStartElement("Style");
		m_writer.WriteAttributeString("ss:ID", "Default");
		m_writer.WriteAttributeString("ss:Name", "Normal");
		m_writer.WriteStartElement("Alignment");
		m_writer.WriteAttributeString("ss:Vertical", "Center");
		m_writer.WriteEndElement(); //Alignment
		m_writer.WriteStartElement("Font");
		m_writer.WriteAttributeString("ss:FontName", "Calibri");
		m_writer.WriteAttributeString("x:Family", "Swiss");
		m_writer.WriteAttributeString("ss:Size", "11");
		m_writer.WriteAttributeString("ss:Color", "#000000");
		m_writer.WriteEndElement(); //Font
		m_writer.WriteEndElement(); //Style

		m_writer.WriteStartElement("Style");
		m_writer.WriteAttributeString("ss:ID", "ColumnStyle");
		m_writer.WriteStartElement("Alignment");
		m_writer.WriteAttributeString("ss:Vertical", "Center");
		m_writer.WriteAttributeString("ss:WrapText", "1");
		m_writer.WriteEndElement(); //Alignment
		m_writer.WriteEndElement(); //Style

    // The nine bordered styles that follow all centre and wrap text and differ in which sides get
    // weight 2 instead of 1, so that, placed together, they draw a heavy outline around a
    // worksheet's table. Here the top and left sides are heavy, for the top-left cell.
    m_writer.WriteStartElement("Style");
    m_writer.WriteAttributeString("ss:ID", "ol");
    m_writer.WriteStartElement("Alignment");
    m_writer.WriteAttributeString("ss:Vertical", "Center");
    m_writer.WriteAttributeString("ss:WrapText", "1");
    m_writer.WriteEndElement(); //Alignment
    m_writer.WriteStartElement("Borders");
    m_writer.WriteStartElement("Border");
    m_writer.WriteAttributeString("ss:Position", "Bottom");
    m_writer.WriteAttributeString("ss:LineStyle", "Continuous");
    m_writer.WriteAttributeString("ss:Weight", "1");
    m_writer.WriteEndElement(); //Border
    m_writer.WriteStartElement("Border");
    m_writer.WriteAttributeString("ss:Position", "Left");
    m_writer.WriteAttributeString("ss:LineStyle", "Continuous");
    m_writer.WriteAttributeString("ss:Weight", "2");
    m_writer.WriteEndElement(); //Border
    m_writer.WriteStartElement("Border");
    m_writer.WriteAttributeString("ss:Position", "Right");
    m_writer.WriteAttributeString("ss:LineStyle", "Continuous");
    m_writer.WriteAttributeString("ss:Weight", "1");
    m_writer.WriteEndElement(); //Border
    m_writer.WriteStartElement("Border");
    m_writer.WriteAttributeString("ss:Position", "Top");
    m_writer.WriteAttributeString("ss:LineStyle", "Continuous");
    m_writer.WriteAttributeString("ss:Weight", "2");
    m_writer.WriteEndElement(); //Border
    m_writer.WriteEndElement(); //Borders
    m_writer.WriteEndElement(); //Style

    // Heavy top only, for the middle cell of the first row.
    m_writer.WriteStartElement("Style");
    m_writer.WriteAttributeString("ss:ID", "o");
    m_writer.WriteStartElement("Alignment");
    m_writer.WriteAttributeString("ss:Vertical", "Center");
    m_writer.WriteAttributeString("ss:WrapText", "1");
    m_writer.WriteEndElement(); //Alignment
    m_writer.WriteStartElement("Borders");
    m_writer.WriteStartElement("Border");
    m_writer.WriteAttributeString("ss:Position", "Bottom");
    m_writer.WriteAttributeString("ss:LineStyle", "Continuous");
    m_writer.WriteAttributeString("ss:Weight", "1");
    m_writer.WriteEndElement(); //Border
    m_writer.WriteStartElement("Border");
    m_writer.WriteAttributeString("ss:Position", "Left");
    m_writer.WriteAttributeString("ss:LineStyle", "Continuous");
    m_writer.WriteAttributeString("ss:Weight", "1");
    m_writer.WriteEndElement(); //Border
    m_writer.WriteStartElement("Border");
    m_writer.WriteAttributeString("ss:Position", "Right");
    m_writer.WriteAttributeString("ss:LineStyle", "Continuous");
    m_writer.WriteAttributeString("ss:Weight", "1");
    m_writer.WriteEndElement(); //Border
    m_writer.WriteStartElement("Border");
    m_writer.WriteAttributeString("ss:Position", "Top");
    m_writer.WriteAttributeString("ss:LineStyle", "Continuous");
    m_writer.WriteAttributeString("ss:Weight", "2");
    m_writer.WriteEndElement(); //Border
    m_writer.WriteEndElement(); //Borders
    m_writer.WriteEndElement(); //Style
    
    // Heavy top and right, for the top-right cell.
    m_writer.WriteStartElement("Style");
    m_writer.WriteAttributeString("ss:ID", "or");
    m_writer.WriteStartElement("Alignment");
    m_writer.WriteAttributeString("ss:Vertical", "Center");
    m_writer.WriteAttributeString("ss:WrapText", "1");
    m_writer.WriteEndElement(); //Alignment
    m_writer.WriteStartElement("Borders");
    m_writer.WriteStartElement("Border");
    m_writer.WriteAttributeString("ss:Position", "Bottom");
    m_writer.WriteAttributeString("ss:LineStyle", "Continuous");
    m_writer.WriteAttributeString("ss:Weight", "1");
    m_writer.WriteEndElement(); //Border
    m_writer.WriteStartElement("Border");
    m_writer.WriteAttributeString("ss:Position", "Left");
    m_writer.WriteAttributeString("ss:LineStyle", "Continuous");
    m_writer.WriteAttributeString("ss:Weight", "1");
    m_writer.WriteEndElement(); //Border
    m_writer.WriteStartElement("Border");
    m_writer.WriteAttributeString("ss:Position", "Right");
    m_writer.WriteAttributeString("ss:LineStyle", "Continuous");
    m_writer.WriteAttributeString("ss:Weight", "2");
    m_writer.WriteEndElement(); //Border
    m_writer.WriteStartElement("Border");
    m_writer.WriteAttributeString("ss:Position", "Top");
    m_writer.WriteAttributeString("ss:LineStyle", "Continuous");
    m_writer.WriteAttributeString("ss:Weight", "2");
    m_writer.WriteEndElement(); //Border
    m_writer.WriteEndElement(); //Borders
    m_writer.WriteEndElement(); //Style

    // Heavy right only, for third-column cells of inner rows.
    m_writer.WriteStartElement("Style");
    m_writer.WriteAttributeString("ss:ID", "r");
    m_writer.WriteStartElement("Alignment");
    m_writer.WriteAttributeString("ss:Vertical", "Center");
    m_writer.WriteAttributeString("ss:WrapText", "1");
    m_writer.WriteEndElement(); //Alignment
    m_writer.WriteStartElement("Borders");
    m_writer.WriteStartElement("Border");
    m_writer.WriteAttributeString("ss:Position", "Bottom");
    m_writer.WriteAttributeString("ss:LineStyle", "Continuous");
    m_writer.WriteAttributeString("ss:Weight", "1");
    m_writer.WriteEndElement(); //Border
    m_writer.WriteStartElement("Border");
    m_writer.WriteAttributeString("ss:Position", "Left");
    m_writer.WriteAttributeString("ss:LineStyle", "Continuous");
    m_writer.WriteAttributeString("ss:Weight", "1");
    m_writer.WriteEndElement(); //Border
    m_writer.WriteStartElement("Border");
    m_writer.WriteAttributeString("ss:Position", "Right");
    m_writer.WriteAttributeString("ss:LineStyle", "Continuous");
    m_writer.WriteAttributeString("ss:Weight", "2");
    m_writer.WriteEndElement(); //Border
    m_writer.WriteStartElement("Border");
    m_writer.WriteAttributeString("ss:Position", "Top");
    m_writer.WriteAttributeString("ss:LineStyle", "Continuous");
    m_writer.WriteAttributeString("ss:Weight", "1");
    m_writer.WriteEndElement(); //Border
    m_writer.WriteEndElement(); //Borders
    m_writer.WriteEndElement(); //Style

    // Heavy bottom and right, for the bottom-right cell.
    m_writer.WriteStartElement("Style");
    m_writer.WriteAttributeString("ss:ID", "ur");
    m_writer.WriteStartElement("Alignment");
    m_writer.WriteAttributeString("ss:Vertical", "Center");
    m_writer.WriteAttributeString("ss:WrapText", "1");
    m_writer.WriteEndElement(); //Alignment
    m_writer.WriteStartElement("Borders");
    m_writer.WriteStartElement("Border");
    m_writer.WriteAttributeString("ss:Position", "Bottom");
    m_writer.WriteAttributeString("ss:LineStyle", "Continuous");
    m_writer.WriteAttributeString("ss:Weight", "2");
    m_writer.WriteEndElement(); //Border
    m_writer.WriteStartElement("Border");
    m_writer.WriteAttributeString("ss:Position", "Left");
    m_writer.WriteAttributeString("ss:LineStyle", "Continuous");
    m_writer.WriteAttributeString("ss:Weight", "1");
    m_writer.WriteEndElement(); //Border
    m_writer.WriteStartElement("Border");
    m_writer.WriteAttributeString("ss:Position", "Right");
    m_writer.WriteAttributeString("ss:LineStyle", "Continuous");
    m_writer.WriteAttributeString("ss:Weight", "2");
    m_writer.WriteEndElement(); //Border
    m_writer.WriteStartElement("Border");
    m_writer.WriteAttributeString("ss:Position", "Top");
    m_writer.WriteAttributeString("ss:LineStyle", "Continuous");
    m_writer.WriteAttributeString("ss:Weight", "1");
    m_writer.WriteEndElement(); //Border
    m_writer.WriteEndElement(); //Borders
    m_writer.WriteEndElement(); //Style

    // Heavy bottom only, for the middle cell of the bottom row.
    m_writer.WriteStartElement("Style");
    m_writer.WriteAttributeString("ss:ID", "u");
    m_writer.WriteStartElement("Alignment");
    m_writer.WriteAttributeString("ss:Vertical", "Center");
    m_writer.WriteAttributeString("ss:WrapText", "1");
    m_writer.WriteEndElement(); //Alignment
    m_writer.WriteStartElement("Borders");
    m_writer.WriteStartElement("Border");
    m_writer.WriteAttributeString("ss:Position", "Bottom");
    m_writer.WriteAttributeString("ss:LineStyle", "Continuous");
    m_writer.WriteAttributeString("ss:Weight", "2");
    m_writer.WriteEndElement(); //Border
    m_writer.WriteStartElement("Border");
    m_writer.WriteAttributeString("ss:Position", "Left");
    m_writer.WriteAttributeString("ss:LineStyle", "Continuous");
    m_writer.WriteAttributeString("ss:Weight", "1");
    m_writer.WriteEndElement(); //Border
    m_writer.WriteStartElement("Border");
    m_writer.WriteAttributeString("ss:Position", "Right");
    m_writer.WriteAttributeString("ss:LineStyle", "Continuous");
    m_writer.WriteAttributeString("ss:Weight", "1");
    m_writer.WriteEndElement(); //Border
    m_writer.WriteStartElement("Border");
    m_writer.WriteAttributeString("ss:Position", "Top");
    m_writer.WriteAttributeString("ss:LineStyle", "Continuous");
    m_writer.WriteAttributeString("ss:Weight", "1");
    m_writer.WriteEndElement(); //Border
    m_writer.WriteEndElement(); //Borders
    m_writer.WriteEndElement(); //Style

    // Heavy bottom and left, for the bottom-left cell.
    m_writer.WriteStartElement("Style");
    m_writer.WriteAttributeString("ss:ID", "ul");
    m_writer.WriteStartElement("Alignment");
    m_writer.WriteAttributeString("ss:Vertical", "Center");
    m_writer.WriteAttributeString("ss:WrapText", "1");
    m_writer.WriteEndElement(); //Alignment
    m_writer.WriteStartElement("Borders");
    m_writer.WriteStartElement("Border");
    m_writer.WriteAttributeString("ss:Position", "Bottom");
    m_writer.WriteAttributeString("ss:LineStyle", "Continuous");
    m_writer.WriteAttributeString("ss:Weight", "2");
    m_writer.WriteEndElement(); //Border
    m_writer.WriteStartElement("Border");
    m_writer.WriteAttributeString("ss:Position", "Left");
    m_writer.WriteAttributeString("ss:LineStyle", "Continuous");
    m_writer.WriteAttributeString("ss:Weight", "2");
    m_writer.WriteEndElement(); //Border
    m_writer.WriteStartElement("Border");
    m_writer.WriteAttributeString("ss:Position", "Right");
    m_writer.WriteAttributeString("ss:LineStyle", "Continuous");
    m_writer.WriteAttributeString("ss:Weight", "1");
    m_writer.WriteEndElement(); //Border
    m_writer.WriteStartElement("Border");
    m_writer.WriteAttributeString("ss:Position", "Top");
    m_writer.WriteAttributeString("ss:LineStyle", "Continuous");
    m_writer.WriteAttributeString("ss:Weight", "1");
    m_writer.WriteEndElement(); //Border
    m_writer.WriteEndElement(); //Borders
    m_writer.WriteEndElement(); //Style

    // Heavy left only, for first-column cells of inner rows.
    m_writer.WriteStartElement("Style");
    m_writer.WriteAttributeString("ss:ID", "l");
    m_writer.WriteStartElement("Alignment");
    m_writer.WriteAttributeString("ss:Vertical", "Center");
    m_writer.WriteAttributeString("ss:WrapText", "1");
    m_writer.WriteEndElement(); //Alignment
    m_writer.WriteStartElement("Borders");
    m_writer.WriteStartElement("Border");
    m_writer.WriteAttributeString("ss:Position", "Bottom");
    m_writer.WriteAttributeString("ss:LineStyle", "Continuous");
    m_writer.WriteAttributeString("ss:Weight", "1");
    m_writer.WriteEndElement(); //Border
    m_writer.WriteStartElement("Border");
    m_writer.WriteAttributeString("ss:Position", "Left");
    m_writer.WriteAttributeString("ss:LineStyle", "Continuous");
    m_writer.WriteAttributeString("ss:Weight", "2");
    m_writer.WriteEndElement(); //Border
    m_writer.WriteStartElement("Border");
    m_writer.WriteAttributeString("ss:Position", "Right");
    m_writer.WriteAttributeString("ss:LineStyle", "Continuous");
    m_writer.WriteAttributeString("ss:Weight", "1");
    m_writer.WriteEndElement(); //Border
    m_writer.WriteStartElement("Border");
    m_writer.WriteAttributeString("ss:Position", "Top");
    m_writer.WriteAttributeString("ss:LineStyle", "Continuous");
    m_writer.WriteAttributeString("ss:Weight", "1");
    m_writer.WriteEndElement(); //Border
    m_writer.WriteEndElement(); //Borders
    m_writer.WriteEndElement(); //Style

    // All four sides thin, for middle cells of inner rows.
    m_writer.WriteStartElement("Style");
    m_writer.WriteAttributeString("ss:ID", "m");
    m_writer.WriteStartElement("Alignment");
    m_writer.WriteAttributeString("ss:Vertical", "Center");
    m_writer.WriteAttributeString("ss:WrapText", "1");
    m_writer.WriteEndElement(); //Alignment
    m_writer.WriteStartElement("Borders");
    m_writer.WriteStartElement("Border");
    m_writer.WriteAttributeString("ss:Position", "Bottom");
    m_writer.WriteAttributeString("ss:LineStyle", "Continuous");
    m_writer.WriteAttributeString("ss:Weight", "1");
    m_writer.WriteEndElement(); //Border
    m_writer.WriteStartElement("Border");
    m_writer.WriteAttributeString("ss:Position", "Left");
    m_writer.WriteAttributeString("ss:LineStyle", "Continuous");
    m_writer.WriteAttributeString("ss:Weight", "1");
    m_writer.WriteEndElement(); //Border
    m_writer.WriteStartElement("Border");
    m_writer.WriteAttributeString("ss:Position", "Right");
    m_writer.WriteAttributeString("ss:LineStyle", "Continuous");
    m_writer.WriteAttributeString("ss:Weight", "1");
    m_writer.WriteEndElement(); //Border
    m_writer.WriteStartElement("Border");
    m_writer.WriteAttributeString("ss:Position", "Top");
    m_writer.WriteAttributeString("ss:LineStyle", "Continuous");
    m_writer.WriteAttributeString("ss:Weight", "1");
    m_writer.WriteEndElement(); //Border
    m_writer.WriteEndElement(); //Borders
    m_writer.WriteEndElement(); //Style

		// Closes Styles; this block must be written once, before any Worksheet element.
		m_writer.WriteEndElement(); //Styles
	}

	/// <summary>
	/// Writes one Worksheet for the package with three fixed-width columns. Each element gets a row
	/// with its name on the left and its notes on the right. Below it comes one row per attribute
	/// or connector found for that element, with the name or role in the middle column and the
	/// notes on the right.
	/// </summary>
	protected void writePackage(Package pPackage)
	{
		int i;
    SortedList elementList = new SortedList();
    SortedList attributeList;
		SortedList relationList = new SortedList();
		int j;
		string name;
		string notes;
		Connector relation;
		Element client;
		ConnectorEnd supplierEnd;

		EA.Attribute attribut;

    attributeList = new SortedList();
    name = pPackage.Name;
		// The package name is used unchanged as the sheet name.
		m_writer.WriteStartElement("Worksheet");
		m_writer.WriteAttributeString("ss:Name", name);
		m_writer.WriteStartElement("Table");
		m_writer.WriteStartElement("Column");
		m_writer.WriteAttributeString("ss:StyleID", "ColumnStyle");
		m_writer.WriteAttributeString("ss:Width", XmlConvert.ToString(column1Width));
		m_writer.WriteEndElement();
		m_writer.WriteStartElement("Column");
		m_writer.WriteAttributeString("ss:StyleID", "ColumnStyle");
		m_writer.WriteAttributeString("ss:Width", XmlConvert.ToString(column2Width));
		m_writer.WriteEndElement();
		m_writer.WriteStartElement("Column");
		m_writer.WriteAttributeString("ss:StyleID", "ColumnStyle");
		m_writer.WriteAttributeString("ss:Width", XmlConvert.ToString(column3Width));
		m_writer.WriteEndElement();


    // Fills elementList with the package's elements; rows come out in the SortedList's key order,
    // whatever keys getUMLElements uses.
    EAModell.getUMLElements(pPackage, "", elementList);

		for (i = 0; i < elementList.Count; i++)
		{
			client = elementList.GetByIndex(i) as Element;
			name = client.Name;
			notes = modifyDocumentation(client.Notes);

			m_writer.WriteStartElement("Row");
			m_writer.WriteStartElement("Cell");
			// Element rows take their border styles from their position: the first element gets
			// ol/o/or, the last gets ul/u/ur, and all others get l/m/r. With a single element, i
			// is both 0 and Count-1, and the i == 0 branch is checked first and wins.
			if (i == 0)
			{
				m_writer.WriteAttributeString("ss:StyleID", "ol");
			}
			else if (i == elementList.Count - 1)
			{
				m_writer.WriteAttributeString("ss:StyleID", "ul");
			}
			else
			{
				m_writer.WriteAttributeString("ss:StyleID", "l");
			}
			m_writer.WriteStartElement("Data");
			m_writer.WriteAttributeString("ss:Type", "String");
			m_writer.WriteString(name);
			m_writer.WriteEndElement();
			m_writer.WriteEndElement();
			// Element rows leave the middle column blank by writing a single space.
			m_writer.WriteStartElement("Cell");
			if (i == 0)
			{
				m_writer.WriteAttributeString("ss:StyleID", "o"); 
			}
			else if (i == elementList.Count - 1)
			{
				m_writer.WriteAttributeString("ss:StyleID", "u");
			}
			else
			{
				m_writer.WriteAttributeString("ss:StyleID", "m");
			}
			m_writer.WriteStartElement("Data");
			m_writer.WriteAttributeString("ss:Type", "String");
			m_writer.WriteString(" ");
			m_writer.WriteEndElement(); 
			m_writer.WriteEndElement();
			m_writer.WriteStartElement("Cell");
			if (i == 0)
			{
				m_writer.WriteAttributeString("ss:StyleID", "or");
			}
			else if (i == elementList.Count - 1)
			{
				m_writer.WriteAttributeString("ss:StyleID", "ur");
			}
			else
			{
				m_writer.WriteAttributeString("ss:StyleID", "r");
			}
			m_writer.WriteStartElement("Data");
			m_writer.WriteAttributeString("ss:Type", "String");
			m_writer.WriteString(notes);
			m_writer.WriteEndElement(); 
			m_writer.WriteEndElement();
			m_writer.WriteEndElement();

			// Both lists are reused for every element, so they are emptied before this element's
			// entries are fetched; otherwise the previous element's rows would appear again.
			attributeList.Clear();
			relationList.Clear();

			m_EAModell.getElementAttributesAndRelations(client, attributeList, relationList);

			// Each entry of attributeList is tried first as EA.Attribute and then as Connector; an
			// entry of any other type writes no row.
			for (j = 0; j < attributeList.Count; j++)
			{
				attribut = attributeList.GetByIndex(j) as EA.Attribute;
				if (attribut != null)
				{
					name = attribut.Name;
					notes = modifyDocumentation(attribut.Notes);

					m_writer.WriteStartElement("Row");
					m_writer.WriteStartElement("Cell");
					// Only the last entry of the last element uses ul/u/ur to close the table;
					// every other attribute or role row uses l/m/r. Example with elements A (one
					// attribute) and B (none): A's row gets ol/o/or, A's attribute l/m/r, and B's
					// row ul/u/ur.
					if (i == elementList.Count - 1 && j == attributeList.Count - 1)
					{
						m_writer.WriteAttributeString("ss:StyleID", "ul");
					}
					else
					{
						m_writer.WriteAttributeString("ss:StyleID", "l");
					}
					m_writer.WriteStartElement("Data");
					m_writer.WriteAttributeString("ss:Type", "String");
					// The first column is blank (a single space), so the attribute name sits in
					// the middle column under its element's row.
					m_writer.WriteString(" ");
					m_writer.WriteEndElement();
					m_writer.WriteEndElement();
					m_writer.WriteStartElement("Cell");
					if (i == elementList.Count - 1 && j == attributeList.Count - 1)
					{
						m_writer.WriteAttributeString("ss:StyleID", "u");
					}
					else
					{
						m_writer.WriteAttributeString("ss:StyleID", "m");
					}
					m_writer.WriteStartElement("Data");
					m_writer.WriteAttributeString("ss:Type", "String");
					m_writer.WriteString(name);
					m_writer.WriteEndElement();
					m_writer.WriteEndElement();
					m_writer.WriteStartElement("Cell");
					if (i == elementList.Count - 1 && j == attributeList.Count - 1)
					{
						m_writer.WriteAttributeString("ss:StyleID", "ur");
					}
					else
					{
						m_writer.WriteAttributeString("ss:StyleID", "r");
					}
					m_writer.WriteStartElement("Data");
					m_writer.WriteAttributeString("ss:Type", "String");
					m_writer.WriteString(notes);
					m_writer.WriteEndElement();
					m_writer.WriteEndElement();
					m_writer.WriteEndElement();
				}
				else
				{
					relation = attributeList.GetByIndex(j) as Connector;
					if (relation != null)
					{
						// The role shown is that of the far end. If the element is not the
						// connector's supplier, the supplier end is used; otherwise the client end
						// is used. Example: for a connector from X (client) to Y (supplier), X's
						// rows show Y's end and Y's rows show X's end.
						if (relation.SupplierID != client.ElementID)
						{
							supplierEnd = relation.SupplierEnd;
						}
						else
						{
							supplierEnd = relation.ClientEnd;
						}

						// Role and role note of the chosen end fill the middle and right cells,
						// and the note is cleaned the same way as element notes.
						name = supplierEnd.Role;
						notes = modifyDocumentation(supplierEnd.RoleNote);

						m_writer.WriteStartElement("Row");
						m_writer.WriteStartElement("Cell");
						// Same position rule as for attribute rows: only the last entry of the
						// last element gets the bottom styles.
						if (i == elementList.Count - 1 && j == attributeList.Count - 1)
						{
							m_writer.WriteAttributeString("ss:StyleID", "ul");
						}
						else
						{
							m_writer.WriteAttributeString("ss:StyleID", "l");
						}
						m_writer.WriteStartElement("Data");
						m_writer.WriteAttributeString("ss:Type", "String");
						m_writer.WriteString(" ");
						m_writer.WriteEndElement();
						m_writer.WriteEndElement();
						m_writer.WriteStartElement("Cell");
						if (i == elementList.Count - 1 && j == attributeList.Count - 1)
						{
							m_writer.WriteAttributeString("ss:StyleID", "u");
						}
						else
						{
							m_writer.WriteAttributeString("ss:StyleID", "m");
						}
						m_writer.WriteStartElement("Data");
						m_writer.WriteAttributeString("ss:Type", "String");
						m_writer.WriteString(name);
						m_writer.WriteEndElement();
						m_writer.WriteEndElement();
						m_writer.WriteStartElement("Cell");
						if (i == elementList.Count - 1 && j == attributeList.Count - 1)
						{
							m_writer.WriteAttributeString("ss:StyleID", "ur");
						}
						else
						{
							m_writer.WriteAttributeString("ss:StyleID", "r");
						}
						m_writer.WriteStartElement("Data");
					  m_writer.WriteAttributeString("ss:Type", "String");
						m_writer.WriteString(notes);
						m_writer.WriteEndElement();
						m_writer.WriteEndElement();
						m_writer.WriteEndElement();
					}
				}
			}
		}

		// Closes Table and then Worksheet for this package.
		m_writer.WriteEndElement();
		m_writer.WriteEndElement();
	}

	/// <summary>
	/// Turns model notes into plain cell text. The escaped brackets &amp;lt; and &amp;gt; are
	/// decoded first so that escaped markup is stripped as well. Then each span from a '&lt;' to
	/// the next '&gt;' after it is removed, and finally carriage returns and line feeds are
	/// dropped. notes must not be null, since Replace is called on it directly.
	/// </summary>
	protected string modifyDocumentation(string notes)
	{
		string erg;
		int index;
		int index2;

		erg = notes.Replace("&lt;", "<");
		erg = erg.Replace("&gt;", ">");
		// index2 is searched only from index onward, so a '>' before the first '<' is kept;
		// Math.Max keeps the start at 0 when there is no '<'. The loop stops once a '<' has no '>'
		// after it, leaving that part as it is. Example: "a <b>x</b> y" loses "<b>" and then
		// "</b>" and becomes "a x y".
		index = erg.IndexOf("<");
		index2 = erg.IndexOf(">", Math.Max(index, 0));
		if (index >= 0 && index2 >= 0)
		{
			do
			{
				erg = erg.Remove(index, index2 - index + 1);
				index = erg.IndexOf("<");
				index2 = erg.IndexOf(">", Math.Max(index, 0));
			} while (index >= 0 && index2 >= 0);
		}
		// Line breaks are removed without a replacement space, so "one\r\ntwo" becomes "onetwo".
		erg = erg.Replace("\n", "");
		erg = erg.Replace("\r", "");

		return erg;
	}

	/// <summary>
	/// Hook of the dispose pattern with an empty body; a subclass that holds resources can override
	/// it. The output file is closed by writeExcel, not here.
	/// </summary>
	protected virtual void Dispose(bool disposing)
	{
	}

	/// <summary>
	/// Calls Dispose(true) and then tells the garbage collector that no finalizer needs to run for
	/// this object.
	/// </summary>
	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}
}
