/*
 * Checks a UML application schema held in an EA repository for general consistency, ISO
 * conformance, documentation and profile rules, and writes each finding as an XML element to
 * m_ProtokollWriter. A caller sets the public flags and then calls testPackage. testPackage runs
 * the package-level checks and passes each element it collects to testElement, which dispatches to
 * the stereotype, tagged-value, documentation, sequence-number, attribute and connector checks.
 * testProfile is a separate path: generateElementLists sorts the schema's elements into the shared
 * included and excluded lists for m_Profile, and the profile checks look names up in those lists
 * and raise m_ProfileErrorAnz. Every check writes to m_ProtokollWriter, which the constructor
 * leaves null, so the writer must be open before any test method runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using EA;
using Attribute = EA.Attribute;
using Element = EA.Element;

public partial class ApplikationsschemaTest : IDisposable
{
	/// <summary>
	/// Referenz auf das EA-Repository
	/// </summary>
	protected Repository m_Repository;

	/// <summary>
	/// Referenz auf das zu transformierende UML-Package
	/// </summary>
	protected Package m_ApplicationSchema;

	/// <summary>
	/// Referenz auf das UML-Modell
	/// </summary>
	protected EAModell m_EAModell;

	/// <summary>
	/// Referenz auf die Konfigurationsdaten
	/// </summary>
	protected XmlSchemaErzeugungConfiguration m_Configuration;

	/// <summary>
	/// Liste für die Ausgabe der Verarbeitungsschritte
	/// </summary>
	protected ListBox m_ListBoxAusgaben;

	/// <summary>
	/// Dateiname des Testprotokolles
	/// </summary>
	public string m_ProtokollDatei;

	/// <summary>
	/// XML-Variable für die Protokollierung der Validierungsfehler
	/// </summary>
	protected XmlTextWriter m_ProtokollWriter;

	/// <summary>
	/// Sortierte Liste für die im Profil ausgeschlossenen UML-Elemente
	/// </summary>
	protected SortedList m_ExcludedUMLElements;

	/// <summary>
	/// Sortierte Liste für die im Profil enthaltenen UML-Elemente
	/// </summary>
	protected SortedList m_IncludedUMLElements;

	/// <summary>
	/// Anzahl der im Profil festgestellten Fehler
	/// </summary>
	protected int m_ProfileErrorAnz;

	/// <summary>
	/// Gibt an, ob im Rahmen der Konsistenztests die jeweiligen Sequenznummern korrigiert werden sollen,
	/// sofern sie nicht eindeutig sind
	/// </summary>
	public bool m_SequenceNumbersKorrigieren;

	/// <summary>
	/// Gibt an, ob Konsistenztests ausgeführt werden sollen
	/// </summary>
	public bool m_AllgemeineKonsistenzTesten;

	/// <summary>
	/// Gibt an, ob Tests auf die Einhaltung von Konformitätsregeln durch implizite Stereotypen und Tagged-Values ausgeführt werden sollen
	/// </summary>
	public bool m_IsoKonformitateTesten;

	/// <summary>
	/// Gibt an, ob die Dokumentation im UML-Modell getestet werden soll
	/// </summary>
	public bool m_DokumentationTesten;

	/// <summary>
	/// Gibt an, ob die Konsistenz im profilierten UML-Modell getestet werden soll
	/// </summary>
	public bool m_ProfilTesten;

	/// <summary>
	/// Name des gewählten Profils
	/// </summary>
	public string m_Profile;
	/// <summary>
	/// Stores the repository, schema package, model helper, output list box and configuration.
	/// Every test flag starts false, so no check runs until the caller enables one, and m_Profile
	/// starts null.
	/// </summary>
	public ApplikationsschemaTest(Repository pRepository,
		Package pApplicationSchema,
		EAModell pEAModell,
		ListBox listBoxAusgaben,
		XmlSchemaErzeugungConfiguration pConfiguration)
	{
		this.m_Repository = pRepository;
		this.m_ApplicationSchema = pApplicationSchema;
		this.m_EAModell = pEAModell;
		this.m_ListBoxAusgaben = listBoxAusgaben;
		this.m_Configuration = pConfiguration;
		// Stays null here. Every test method writes to it without a null check, so it must be
		// assigned before the first test call.
		this.m_ProtokollWriter = null;
		// The protocol path is the configuration's documentation folder joined with the platform
		// separator and "TestProtokoll.xml".
		this.m_ProtokollDatei = pConfiguration.getDocumentationPathFolder() + System.IO.Path.DirectorySeparatorChar + "TestProtokoll.xml";
		this.m_SequenceNumbersKorrigieren = false;
		this.m_AllgemeineKonsistenzTesten = false;
		this.m_IsoKonformitateTesten = false;
		this.m_DokumentationTesten = false;
		this.m_ProfilTesten = false;
		this.m_Profile = null;
		this.m_ExcludedUMLElements = null;
		this.m_IncludedUMLElements = null;
		this.m_ProfileErrorAnz = 0;
	}

	/// <summary>
	/// Runs the enabled package-level checks and then tests each element that
	/// EAModell.getUMLElements collects for this package, passing the xmlns prefix through.
	/// Sub-packages are not visited here, so the caller must call it once for each package it wants
	/// tested.
	/// </summary>
	protected void testPackage(Package pPackage, string xmlns)
	{
		string packageName = pPackage.Name;
		// The stereotype and tagged-value checks read pPackage.Element. A package without one
		// therefore gets only a SevereError PackageError, and none of its elements are tested.
		if (pPackage.Element == null)
		{
			this.m_ProtokollWriter.WriteStartElement("PackageError");
			this.m_ProtokollWriter.WriteAttributeString("packageName", packageName);
			this.m_ProtokollWriter.WriteAttributeString("description", "UML-Package kann nicht analysiert werden");
			this.m_ProtokollWriter.WriteAttributeString("severity", "SevereError");
			this.m_ProtokollWriter.WriteEndElement();
		}
		else
		{
			// Runs testStereotype(Package) before testTaggedValuesISO(Package). Both read
			// pPackage.Element, which is known to be non-null on this branch.
			if (this.m_IsoKonformitateTesten == true)
			{
				this.testStereotype(pPackage);
				this.testTaggedValuesISO(pPackage);
			}

			if (this.m_DokumentationTesten == true)
			{
				// A null note and an empty note both count as missing documentation. A note that
				// holds only whitespace passes.
				if (pPackage.Notes == null || pPackage.Notes == "")
					this.addDocumentationError(pPackage);
			}

			// A fresh list is used for each call. Elements are then tested by SortedList index,
			// which is ascending key order, so the protocol entries follow that order.
			SortedList sortedListUMLElements = new SortedList();
			EAModell.getUMLElements(pPackage, xmlns, sortedListUMLElements);
			for (int n = 0; n < sortedListUMLElements.Count; n++)
			{
				Element element = sortedListUMLElements.GetByIndex(n) as Element;
				this.testElement(element, packageName);
			}
		}
	}

	/// <summary>
	/// Runs the enabled checks on one element in a fixed order: ISO conformance, then
	/// documentation, then general consistency. The attribute and connector lists are fetched once
	/// here and shared by all three stages.
	/// </summary>
	protected void testElement(Element pElement,
		string packageName)
	{
		ELEMENT_TYPE elementType = EAModell.getElementTypeNew(pElement);
		ArrayList listAttributes = new ArrayList();
		EAModell.getElementAttributes(pElement, listAttributes);
		ArrayList listConnectors = new ArrayList();
		EAModell.getElementConnectors(pElement, listConnectors);


		// The stereotype test applies to every element type. The tagged-value tests apply only to
		// application schema, type and feature type elements. For these, the element itself, each
		// attribute and each referenced association or aggregation end are checked.
		if (this.m_IsoKonformitateTesten == true)
		{
			this.testStereotype(pElement);
			switch (elementType)
			{
				case ELEMENT_TYPE.APPLICATION_SCHEMA:
				case ELEMENT_TYPE.TYPE:
				case ELEMENT_TYPE.FEATURE_TYPE:
				{
					this.testTaggedValuesISO(pElement, packageName);
					foreach (Attribute attribute in listAttributes)
						this.testTaggedValuesISO(pElement, attribute, packageName);
					foreach (Connector connector in listConnectors)
					{
						// Only connectors whose Type is exactly "Association" or "Aggregation" are
						// checked. Generalizations and other connector kinds are ignored by all
						// three stages.
						if (connector.Type.CompareTo("Association") == 0 || connector.Type.CompareTo("Aggregation") == 0)
						{
							// When getReferencedEnd returns null, the connector is skipped without
							// any protocol entry.
							ConnectorEnd referencedCE = EAModell.getReferencedEnd(pElement, connector);
							if (referencedCE != null)
								this.testTaggedValuesISO(pElement, referencedCE, packageName);
						}
					}

					break;
				}
			}
		}

		// Code lists and enumerations return here. They skip the element and connector
		// documentation checks and all consistency checks, although the ISO checks above have
		// already run for them.
		switch (elementType)
		{
			case ELEMENT_TYPE.CODELIST:
			case ELEMENT_TYPE.ENUMERATION:
				// Enumerationen sind nur auf Dokumentation hin zu überprüfen
				if (this.m_DokumentationTesten == true)
					this.testEnumerationDocumentation(pElement, packageName);
				return;
		}

		// Documentation checks cover the element's notes, each attribute's notes and the RoleNote
		// of each referenced association or aggregation end. Each gap gets its own
		// DocumentationError entry.
		if (this.m_DokumentationTesten == true)
		{
			if (pElement.Notes == null || pElement.Notes == "")
				this.addDocumentationError(pElement, packageName);
			foreach (Attribute attribute in listAttributes)
			{
				if (attribute.Notes == null || attribute.Notes == "")
					this.addDocumentationError(pElement, attribute, packageName);
			}

			foreach (Connector connector in listConnectors)
			{
				if (connector.Type.CompareTo("Association") == 0 || connector.Type.CompareTo("Aggregation") == 0)
				{
					ConnectorEnd referencedCE = EAModell.getReferencedEnd(pElement, connector);
					if (referencedCE != null)
					{
						if (referencedCE.RoleNote == null || referencedCE.RoleNote == "")
							this.addDocumentationError(pElement, referencedCE, packageName);
					}
				}
			}
		}

		// Consistency checks run in this order: sequence numbers across all attributes and
		// connector ends, then each attribute's type and cardinality, then each association or
		// aggregation through testConnector. With m_SequenceNumbersKorrigieren set, the first step
		// may rewrite tagged values in the model.
		if (this.m_AllgemeineKonsistenzTesten == true)
		{
			this.testSequenceNumbers(pElement, packageName);
			foreach (Attribute attribute in listAttributes)
				this.testAttribute(pElement, attribute, packageName);
			foreach (Connector connector in listConnectors)
			{
				if (connector.Type.CompareTo("Association") == 0 || connector.Type.CompareTo("Aggregation") == 0)
					this.testConnector(pElement, connector, packageName);
			}
		}
	}

	/// <summary>
	/// Checks that the profile named in m_Profile cuts out a consistent part of the schema, and
	/// wraps all findings in one profileErrors element. With an empty profile name nothing is
	/// written, not even the list box summary.
	/// </summary>
	protected void testProfile()
	{
		int n;
		ArrayList listAttributes = new ArrayList();
		ArrayList listConnectors = new ArrayList();
		ELEMENT_TYPE elementType;
		if (this.m_Profile.CompareTo("") != 0)
		{
			// Ergebnisse im Testprotokoll ausgeben
			this.m_ProtokollWriter.WriteStartElement("profileErrors");
			// From here until the closing WriteEndElement, every profile error written by the
			// helpers nests inside this profileErrors element.
			this.m_ProtokollWriter.WriteAttributeString("profileName", this.m_Profile);
			// Profilbezogene Informationen holen
			String xmlns = EAModell.getTaggedValue(this.m_ApplicationSchema, "xmlns");
			// These lists are fields because generateElementLists fills them and testInheritance,
			// testAttributeTypeInProfile and testConnectorEndInProfile read them. They are cleared
			// or created so that a repeated run does not keep entries from an earlier profile.
			SortedList excluded = this.m_ExcludedUMLElements;
			if (excluded != null)
				excluded.Clear();
			else
				this.m_ExcludedUMLElements = new SortedList();
			SortedList included = this.m_IncludedUMLElements;
			if (included != null)
				included.Clear();
			else
				this.m_IncludedUMLElements = new SortedList();
			// Für die testweise Transformation benötigt man eine Liste mit den im jeweiligen Profil enthaltenen bzw. nicht enthaltenen UML-Klassen
			this.m_ProfileErrorAnz = 0;
			// Must run before both loops below. Their lookups only make sense once every element
			// of the schema has been put into the included or the excluded list. m_ProfileErrorAnz
			// is reset just before, so the count covers this run only.
			this.generateElementLists(this.m_ApplicationSchema,
				xmlns);

			// Vererbungsüberprüfung
			for (n = 0; n < this.m_ExcludedUMLElements.Count; n++)
			{
				// Only excluded application schema, type and feature type elements are checked for
				// derived classes that remain in the profile. Other excluded elements are not
				// checked in this pass.
				Element element = this.m_ExcludedUMLElements.GetByIndex(n) as Element;
				elementType = EAModell.getElementTypeNew(element);
				switch (elementType)
				{
					case ELEMENT_TYPE.APPLICATION_SCHEMA:
					case ELEMENT_TYPE.TYPE:
					case ELEMENT_TYPE.FEATURE_TYPE:
					{
						// Es wird überprüft, ob es im betreffenden Profil von dem ausgeschlossenen Element abgeleitete Klassen gibt
						this.testInheritance(element);
						break;
					}
				}
			}

			// The second pass covers every included element. It checks attribute types and
			// navigable connector ends against the excluded list, and also checks enumerations for
			// literals that remain in the profile.
			for (n = 0; n < this.m_IncludedUMLElements.Count; n++)
			{
				Element element = this.m_IncludedUMLElements.GetByIndex(n) as Element;
				elementType = EAModell.getElementTypeNew(element);
				string elementName = element.Name;
				// Counts the attributes for which testAttributeTypeInProfile returns false. That
				// is every attribute the profile does not exclude, whether or not an error was
				// written for it.
				int anzErrorsAttributes = 0;
				// Both lists are reused across iterations and cleared each time, so attributes or
				// connectors of the previous element do not carry over.
				listAttributes.Clear();
				EAModell.getUMLAttributes(element, listAttributes);
				listConnectors.Clear();
				EAModell.getElementConnectors(element, listConnectors);
				switch (elementType)
				{
					case ELEMENT_TYPE.APPLICATION_SCHEMA:
					case ELEMENT_TYPE.ADE_ELEMENT:
					case ELEMENT_TYPE.TYPE:
					case ELEMENT_TYPE.FEATURE_TYPE:
					// Code lists fall outside this case list, so their attributes and connectors
					// are not checked for profile consistency in this pass.
					case ELEMENT_TYPE.ENUMERATION:
					{ // In diesem Klassentypen sind die Attributtypen zu untersuchen
						// Alle Attribute in allen Klassen 
						foreach (Attribute attribute in listAttributes)
						{
							if (this.testAttributeTypeInProfile(element,
									elementType,
									attribute) == false)
								anzErrorsAttributes = anzErrorsAttributes + 1;
						}

						foreach (Connector connector in listConnectors)
							this.testConnectorEndInProfile(element, connector);

						// Example: an enumeration whose literals a and b are both excluded by the
						// profile leaves the count at 0, so an EmptyEnumerationError is written
						// and counted. If either literal stays in, nothing is written. An
						// enumeration with no literals at all also gets the error.
						if (elementType == ELEMENT_TYPE.ENUMERATION && anzErrorsAttributes == 0)
						{
							String packageName = this.m_EAModell.getPackage(element).Name;
							this.m_ProtokollWriter.WriteStartElement("EmptyEnumerationError");
							this.m_ProtokollWriter.WriteAttributeString("packageName", packageName);
							this.m_ProtokollWriter.WriteAttributeString("enumerationName", elementName);
							this.m_ProtokollWriter.WriteEndElement();
							this.m_ProfileErrorAnz = this.m_ProfileErrorAnz + 1;
						}

						break;
					}
				}
			}

			// Zusammenfassung der Fehler
			int errorAnz = this.m_ProfileErrorAnz;
			string ausgabe;
			// The summary reports the total of all profile errors counted by the helpers during
			// this run, including enumeration, inheritance, attribute and relation errors.
			if (errorAnz > 0)
				ausgabe = "Anzahl der Konsistenzfehler im Profil \"" + this.m_Profile + "\":" + Convert.ToString(errorAnz);
			else
				ausgabe = "Keine Profilfehler festgestellt";
			// The summary goes to the list box, while the individual findings go only to the
			// protocol.
			this.m_ListBoxAusgaben.Items.Add(ausgabe);
			// Closes the profileErrors element opened above. Every helper closes its own elements,
			// so this end tag matches that start tag.
			this.m_ProtokollWriter.WriteEndElement();
		}
	}

	/// <summary>
	/// Checks that the sequenceNumber tagged values on an element's attributes and named connector
	/// ends are integers and pairwise distinct. On failure it either renumbers them all or writes
	/// one SequenceNumberError, depending on m_SequenceNumbersKorrigieren.
	/// </summary>
	protected void testSequenceNumbers(Element pElement,
		string packageName)
	{
		string attributeName = null;
		string elementName = pElement.Name;
		ConnectorEnd referencedCE = null;
		string title = pElement.Stereotype;
		// Elements are skipped by their Stereotype: ADEElement, Union, Enumeration, enumeration,
		// CodeList and codeList. The comparison is exact, so any other spelling is checked.
		if (title.CompareTo("ADEElement") != 0 &&
			title.CompareTo("Union") != 0 &&
			title.CompareTo("Enumeration") != 0 && title.CompareTo("enumeration") != 0 &&
			title.CompareTo("CodeList") != 0 && title.CompareTo("codeList") != 0)
		{
			int sequenceNumber;
			SortedList sequenceNumbers = new SortedList();
			ArrayList properties = new ArrayList();
			// Attributes are added first and connector ends after them in one list. The
			// renumbering below assigns numbers in this same order.
			EAModell.getElementAttributes(pElement, properties);
			EAModell.getElementConnectorEnds(pElement, properties);
			bool sequenceNumberInvalid = false;
			bool sequenceNumberDuplicate = false;
			IEnumerator enumSN = properties.GetEnumerator();
			// Only integers that parsed without a duplicate go into sequenceNumbers. It serves as
			// a set, and its values are unused placeholders.
			while (enumSN.MoveNext())
			{
				string sequenceNumberValidate;
				bool inAttribute;
				// Each entry that is not an Attribute is treated as a ConnectorEnd.
				Attribute attribute = enumSN.Current as Attribute;
				if (attribute != null)
				{
					sequenceNumberValidate = EAModell.getTaggedValue(attribute,
						"sequenceNumber");
					inAttribute = true;
				}
				else
				{
					// Ends with an empty role are skipped by the continue below. Their sequence
					// numbers are therefore neither validated nor counted for duplicates.
					referencedCE = enumSN.Current as ConnectorEnd;
					// Relationen ohne Rollennamen werden nicht geprüft
					if (referencedCE.Role.CompareTo("") == 0)
						continue;
					// Liegt eine valide Sequenznummer für eine Relation vor?
					sequenceNumberValidate = EAModell.getTaggedValue(referencedCE,
						"sequenceNumber");
					inAttribute = false;
				}

				try
				{
					// Convert.ToInt32 throws a FormatException for non-numeric text and an
					// OverflowException outside the Int32 range, and converts a null string to 0.
					sequenceNumber = Convert.ToInt32(sequenceNumberValidate);
				}
				catch (Exception)
				{
					// The first invalid value stops the scan. Only that attribute or role is named
					// in the protocol, even if later properties are also wrong.
					sequenceNumberInvalid = true;
					if (inAttribute == true)
						attributeName = attribute.Name;
					else
						attributeName = referencedCE.Role;
					// Da ungültige Sequenznummer keine Vergabe von korrigierten Folgenummern zulässt, kann die Prüfung hier abgebrochen werden
					break;
				}

				// Example: the values "1", "2", "1" on three attributes. The third hits Contains,
				// the scan stops, and attributeName becomes the third attribute's name.
				if (sequenceNumbers.Contains(sequenceNumber) == true)
				{
					sequenceNumberDuplicate = true;
					if (inAttribute == true)
						attributeName = attribute.Name;
					else
						attributeName = referencedCE.Role;
					// Zuvor festgestellte duplicate Sequenznummern können repariert werden
					break;
				}

				sequenceNumbers.Add(sequenceNumber,
					"");
			}

			// The two flags cannot both be set, because each case sets its own flag and breaks out
			// of the scan.
			if (sequenceNumberDuplicate == true || sequenceNumberInvalid == true)
			{
				if (this.m_SequenceNumbersKorrigieren == true)
				{
					// Erzeugung von gültigen und eindeutigen Sequenznummern
					enumSN.Reset();
					int number = 0;
					string sequenceNumberN;
					while (enumSN.MoveNext())
					{
						Attribute attribute = enumSN.Current as Attribute;
						if (attribute != null)
						{
							sequenceNumberN = Convert.ToString(number);
							EAModell.setTaggedValue(attribute,
								"sequenceNumber",
								sequenceNumberN);
						}
						else
						{
							referencedCE = enumSN.Current as ConnectorEnd;
							sequenceNumberN = Convert.ToString(number);
							EAModell.setTaggedValue(referencedCE,
								"sequenceNumber",
								sequenceNumberN);
						}

						number = number + 1;
					}
				}
				else
				{
					// Gültige Sequenznummern können nicht eindeutig erstellt werden => Fehlerprotokoll
					this.m_ProtokollWriter.WriteStartElement("SequenceNumberError");
					// One error entry per element. attributeName holds the attribute name or role
					// that stopped the scan, and sequenceNumberErrorType says which case it was.
					this.m_ProtokollWriter.WriteAttributeString("packageName",
						packageName);
					this.m_ProtokollWriter.WriteAttributeString("elementName",
						elementName);
					this.m_ProtokollWriter.WriteAttributeString("attributeName",
						attributeName);
					if (sequenceNumberInvalid == true)
						this.m_ProtokollWriter.WriteAttributeString("sequenceNumberErrorType",
							"InvalidSequenceNumber");
					else
						this.m_ProtokollWriter.WriteAttributeString("sequenceNumberErrorType",
							"DuplicateSequenceNumber");
					this.m_ProtokollWriter.WriteAttributeString("severity",
						"SevereError");
					this.m_ProtokollWriter.WriteEndElement();
				}
			}
		}
	}

	/// <summary>
	/// Runs two independent checks on one attribute: whether its type can be resolved, and whether
	/// its cardinality bounds are present, numeric and ordered. Each failure writes an
	/// AttributeOtherError.
	/// </summary>
	protected void testAttribute(Element pElement,
		Attribute pAttribute,
		string packageName)
	{
		string elementName = pElement.Name;
		string attributeType = pAttribute.Type;
		string attributeName = pAttribute.Name;
		// Standard types are resolved first through the configuration. A non-null xsdTyp means the
		// type is known, and the model lookups below are skipped.
		XsdData data = this.m_Configuration.transformStandardType(attributeType);
		string xsdType;
		if (data != null)
			xsdType = data.xsdTyp;
		else
			xsdType = null;
		if (xsdType == null)
		{
			// The lookup tries the attribute's ClassifierID first and then falls back to its type
			// name. Resolving only by name still yields a Warning, MissingAttributeReference,
			// because the ClassifierID did not lead to an element.
			int attributeTypeId = pAttribute.ClassifierID;
			Element type = this.m_EAModell.getUMLElementFromAttributId(pElement,
				attributeTypeId);
			if (type == null)
			{
				Element typeN = this.m_EAModell.getUMLElementFromAttributTyp(pElement,
					attributeType);
				if (typeN == null)
				{
					this.m_ProtokollWriter.WriteStartElement("AttributeOtherError");
					this.m_ProtokollWriter.WriteAttributeString("packageName",
						packageName);
					this.m_ProtokollWriter.WriteAttributeString("elementName",
						elementName);
					this.m_ProtokollWriter.WriteAttributeString("attributeName",
						attributeName);
					// An empty type string is reported as MissingAttributeType. A non-empty string
					// that matches nothing is reported as UnknownAttributeType.
					if (attributeType.CompareTo("") == 0)
						this.m_ProtokollWriter.WriteAttributeString("otherAttributeErrorType",
							"MissingAttributeType");
					else
						this.m_ProtokollWriter.WriteAttributeString("otherAttributeErrorType",
							"UnknownAttributeType");
					this.m_ProtokollWriter.WriteAttributeString("severity",
						"SevereError");
					this.m_ProtokollWriter.WriteEndElement();
				}
				else
				{
					this.m_ProtokollWriter.WriteStartElement("AttributeOtherError");
					this.m_ProtokollWriter.WriteAttributeString("packageName",
						packageName);
					this.m_ProtokollWriter.WriteAttributeString("elementName",
						elementName);
					this.m_ProtokollWriter.WriteAttributeString("attributeName",
						attributeName);
					this.m_ProtokollWriter.WriteAttributeString("otherAttributeErrorType",
						"MissingAttributeReference");
					this.m_ProtokollWriter.WriteAttributeString("severity",
						"Warning");
					this.m_ProtokollWriter.WriteEndElement();
				}
			}
		}

		// The bounds are read as strings from the attribute. The cardinality check runs regardless
		// of the outcome of the type check above.
		string kardinalitaetUnterGrenze = pAttribute.LowerBound;
		string kardinalitaetObereGrenze = pAttribute.UpperBound;
		// Both bounds must be non-empty. If either is empty, the else branch writes
		// MissingKardinality.
		if (kardinalitaetUnterGrenze.CompareTo("") != 0 && kardinalitaetObereGrenze.CompareTo("") != 0)
		{
			try
			{
				int ug = Convert.ToInt32(kardinalitaetUnterGrenze);
				int og;
				// An upper bound of "*" becomes ug + 1, so it can never fall below the lower
				// bound. Example: "1".."*" gives og 2 and passes, while "2".."1" gives og 1 < ug 2
				// and writes InvalidKardinality.
				if (kardinalitaetObereGrenze.CompareTo("*") != 0)
					og = Convert.ToInt32(kardinalitaetObereGrenze);
				else
					og = ug + 1;
				if (og < ug)
				{
					this.m_ProtokollWriter.WriteStartElement("AttributeOtherError");
					this.m_ProtokollWriter.WriteAttributeString("packageName",
						packageName);
					this.m_ProtokollWriter.WriteAttributeString("elementName",
						elementName);
					this.m_ProtokollWriter.WriteAttributeString("attributeName",
						attributeName);
					this.m_ProtokollWriter.WriteAttributeString("otherAttributeErrorType",
						"InvalidKardinality");
					this.m_ProtokollWriter.WriteAttributeString("severity",
						"SevereError");
					this.m_ProtokollWriter.WriteEndElement();
				}
			}
			catch (Exception)
			{
				// Any bound that fails to parse lands here, for example "n" or "1.5", and is
				// reported as InvalidKardinality just like reversed bounds.
				this.m_ProtokollWriter.WriteStartElement("AttributeOtherError");
				this.m_ProtokollWriter.WriteAttributeString("packageName",
					packageName);
				this.m_ProtokollWriter.WriteAttributeString("elementName",
					elementName);
				this.m_ProtokollWriter.WriteAttributeString("attributeName",
					attributeName);
				this.m_ProtokollWriter.WriteAttributeString("otherAttributeErrorType",
					"InvalidKardinality");
				this.m_ProtokollWriter.WriteAttributeString("severity",
					"SevereError");
				this.m_ProtokollWriter.WriteEndElement();
			}
		}
		else
		{
			this.m_ProtokollWriter.WriteStartElement("AttributeOtherError");
			this.m_ProtokollWriter.WriteAttributeString("packageName",
				packageName);
			this.m_ProtokollWriter.WriteAttributeString("elementName",
				elementName);
			this.m_ProtokollWriter.WriteAttributeString("attributeName",
				attributeName);
			this.m_ProtokollWriter.WriteAttributeString("otherAttributeErrorType",
				"MissingKardinality");
			this.m_ProtokollWriter.WriteAttributeString("severity",
				"SevereError");
			this.m_ProtokollWriter.WriteEndElement();
		}
	}

	/// <summary>
	/// Works out which end of an association or aggregation lies opposite pElement and passes it to
	/// testConnectorEnd. Connectors whose ends carry no role name at all are rejected first.
	/// </summary>
	protected void testConnector(Element pElement,
		Connector pConnector,
		string packageName)
	{
		ConnectorEnd relatedCE;
		Element relatedElement;
		string elementName = pElement.Name;
		ConnectorEnd clientCE = pConnector.ClientEnd;
		string clientRole = pConnector.ClientEnd.Role;
		int clientId = pConnector.ClientID;
		ConnectorEnd supplierCE = pConnector.SupplierEnd;
		int supplierId = pConnector.SupplierID;
		int elementId = pElement.ElementID;
		// With both role names empty, the association cannot be navigated from either side. A
		// single NoNavigatableRole entry is written, with an empty roleName.
		if (clientCE.Role.CompareTo("") == 0 && supplierCE.Role.CompareTo("") == 0)
		{
			this.m_ProtokollWriter.WriteStartElement("AssociationOtherError");
			this.m_ProtokollWriter.WriteAttributeString("packageName",
				packageName);
			this.m_ProtokollWriter.WriteAttributeString("elementName",
				elementName);
			this.m_ProtokollWriter.WriteAttributeString("roleName",
				"");
			this.m_ProtokollWriter.WriteAttributeString("associationErrorType",
				"NoNavigatableRole");
			this.m_ProtokollWriter.WriteAttributeString("severity",
				"SevereError");
			this.m_ProtokollWriter.WriteEndElement();
			return;
		}
		else if (clientId == supplierId)
		{
			// In a self-association both ends belong to pElement, so the side cannot be chosen by
			// ID. Exactly one named role selects the end, and two named roles give
			// RedundantNavigatableRoles, reported under the client role.
			if (supplierCE.Role.CompareTo("") != 0 && clientCE.Role.CompareTo("") == 0)
			{
				relatedCE = supplierCE;
				relatedElement = this.m_Repository.GetElementByID(supplierId);
			}
			else if (supplierCE.Role.CompareTo("") == 0 && clientCE.Role.CompareTo("") != 0)
			{
				relatedCE = clientCE;
				relatedElement = this.m_Repository.GetElementByID(clientId);
			}
			else
			{
				this.m_ProtokollWriter.WriteStartElement("AssociationOtherError");
				this.m_ProtokollWriter.WriteAttributeString("packageName",
					packageName);
				this.m_ProtokollWriter.WriteAttributeString("elementName",
					elementName);
				this.m_ProtokollWriter.WriteAttributeString("roleName",
					clientRole);
				this.m_ProtokollWriter.WriteAttributeString("associationErrorType",
					"RedundantNavigatableRoles");
				this.m_ProtokollWriter.WriteAttributeString("severity",
					"SevereError");
				this.m_ProtokollWriter.WriteEndElement();
				return;
			}
		}
		else
		{
			// Otherwise the end whose element is not pElement is the referenced one: the supplier
			// end if the supplier is another element, else the client end.
			if (supplierId != elementId)
			{
				relatedCE = supplierCE;
				relatedElement = this.m_Repository.GetElementByID(pConnector.SupplierID);
			}
			else
			{
				relatedCE = clientCE;
				relatedElement = this.m_Repository.GetElementByID(pConnector.ClientID);
			}
		}

		// An opposite end without a role name gets no further checks. In the general case this
		// happens when only pElement's own end is named.
		if (relatedCE.Role.CompareTo("") != 0)
			this.testConnectorEnd(pElement,
				packageName,
				relatedCE,
				relatedElement);
	}

	/// <summary>
	/// Checks one referenced connector end for a resolvable target element, a role name and a valid
	/// cardinality. All checks are skipped unless m_AllgemeineKonsistenzTesten is set.
	/// </summary>
	protected void testConnectorEnd(Element pElement,
		string packageName,
		ConnectorEnd pConnectorEnd,
		Element pReferencedElement)
	{
		string referencedElementName;
		int upperNumber, lowerNumber;
		string elementName = pElement.Name;
		string connectorRole = pConnectorEnd.Role;
		// A null referenced element is replaced by the marker "Unknown", which the first check
		// below turns into ReferencedObjectUnknown.
		if (pReferencedElement != null)
			referencedElementName = pReferencedElement.Name;
		else
			referencedElementName = "Unknown";
		// EAModell.getLowerBound and EAModell.getUpperBound read the bounds from the Cardinality
		// string. A null result is replaced by "Unknown", which the parsing below treats as a
		// special value.
		string lowerBound = EAModell.getLowerBound(pConnectorEnd.Cardinality);
		if (lowerBound == null)
			lowerBound = "Unknown";
		string upperBound = EAModell.getUpperBound(pConnectorEnd.Cardinality);
		if (upperBound == null)
			upperBound = "Unknown";
		if (this.m_AllgemeineKonsistenzTesten == true)
		{
			if (referencedElementName.CompareTo("Unknown") == 0)
			{
				this.m_ProtokollWriter.WriteStartElement("AssociationOtherError");
				this.m_ProtokollWriter.WriteAttributeString("packageName",
					packageName);
				this.m_ProtokollWriter.WriteAttributeString("elementName",
					elementName);
				this.m_ProtokollWriter.WriteAttributeString("roleName",
					connectorRole);
				this.m_ProtokollWriter.WriteAttributeString("associationErrorType",
					"ReferencedObjectUnknown");
				this.m_ProtokollWriter.WriteAttributeString("severity",
					"SevereError");
				this.m_ProtokollWriter.WriteEndElement();
			}

			if (connectorRole.CompareTo("") == 0)
			{
				this.m_ProtokollWriter.WriteStartElement("AssociationOtherError");
				this.m_ProtokollWriter.WriteAttributeString("packageName",
					packageName);
				this.m_ProtokollWriter.WriteAttributeString("elementName",
					elementName);
				this.m_ProtokollWriter.WriteAttributeString("roleName",
					"");
				this.m_ProtokollWriter.WriteAttributeString("associationErrorType",
					"MissingRoleName");
				this.m_ProtokollWriter.WriteAttributeString("severity",
					"SevereError");
				this.m_ProtokollWriter.WriteEndElement();
			}

			try
			{
				// A lower bound of "Unknown" fails to parse and is reported as InvalidKardinality
				// in the catch. An upper bound of "Unknown" is set equal to the lower bound, so no
				// comparison fails. An upper bound of "unbounded" becomes lower + 1. Example: "2"
				// and "1" give an InvalidKardinality entry.
				lowerNumber = Convert.ToInt32(lowerBound);
				if (upperBound.CompareTo("Unknown") == 0)
					upperNumber = lowerNumber;
				else
				{
					if (upperBound.CompareTo("unbounded") != 0)
						upperNumber = Convert.ToInt32(upperBound);
					else
						upperNumber = lowerNumber + 1;
					if (upperNumber < lowerNumber)
					{
						this.m_ProtokollWriter.WriteStartElement("AssociationOtherError");
						this.m_ProtokollWriter.WriteAttributeString("packageName",
							packageName);
						this.m_ProtokollWriter.WriteAttributeString("elementName",
							elementName);
						this.m_ProtokollWriter.WriteAttributeString("roleName",
							connectorRole);
						this.m_ProtokollWriter.WriteAttributeString("associationErrorType",
							"InvalidKardinality");
						this.m_ProtokollWriter.WriteAttributeString("severity",
							"SevereError");
						this.m_ProtokollWriter.WriteEndElement();
					}
				}
			}
			catch (Exception)
			{
				this.m_ProtokollWriter.WriteStartElement("AssociationOtherError");
				this.m_ProtokollWriter.WriteAttributeString("packageName",
					packageName);
				this.m_ProtokollWriter.WriteAttributeString("elementName",
					elementName);
				this.m_ProtokollWriter.WriteAttributeString("roleName", connectorRole);
				this.m_ProtokollWriter.WriteAttributeString("associationErrorType", "InvalidKardinality");
				this.m_ProtokollWriter.WriteAttributeString("severity", "SevereError");
				this.m_ProtokollWriter.WriteEndElement();
			}
		}
	}

	/// <summary>
	/// Writes an ElementStereotypeError when EAModell.getElementTypeNew classifies the element as
	/// INVALID_ELEMENT. The raw StereotypeEx value is written as child text so the protocol shows
	/// what was found.
	/// </summary>
	protected void testStereotype(Element pElement)
	{
		string elementName = pElement.Name;
		string stereotype = pElement.StereotypeEx;
		if (EAModell.getElementTypeNew(pElement) == ELEMENT_TYPE.INVALID_ELEMENT)
		{
			this.m_ProtokollWriter.WriteStartElement("ElementStereotypeError");
			this.m_ProtokollWriter.WriteAttributeString("elementName", elementName);
			this.m_ProtokollWriter.WriteAttributeString("stereotypeErrorType", "StereotypeMissing");
			this.m_ProtokollWriter.WriteAttributeString("severity", "SevereError");
			this.m_ProtokollWriter.WriteElementString("Stereotype", stereotype);
			this.m_ProtokollWriter.WriteEndElement();
		}
	}

	/// <summary>
	/// Accepts the package stereotypes ApplicationSchema, applicationSchema, Application Schema,
	/// Leaf, leaf and an empty stereotype. Anything else, such as "application schema" in lower
	/// case, is reported. It reads pPackage.Element, so callers must first ensure that Element is
	/// not null, as testPackage does.
	/// </summary>
	protected void testStereotype(Package pPackage)
	{
		string packageName = pPackage.Name;
		string stereotype = pPackage.Element.Stereotype;
		if (stereotype.CompareTo("ApplicationSchema") != 0 &&
			stereotype.CompareTo("applicationSchema") != 0 &&
			stereotype.CompareTo("Application Schema") != 0 &&
			stereotype.CompareTo("Leaf") != 0 && stereotype.CompareTo("leaf") != 0 &&
			stereotype.CompareTo("") != 0)
		{
			this.m_ProtokollWriter.WriteStartElement("PackageStereotypeError");
			this.m_ProtokollWriter.WriteAttributeString("packageName", packageName);
			this.m_ProtokollWriter.WriteAttributeString("stereotypeErrorType", "StereotypeMissing");
			this.m_ProtokollWriter.WriteAttributeString("severity", "SevereError");
			this.m_ProtokollWriter.WriteElementString("Stereotype", stereotype);
			this.m_ProtokollWriter.WriteEndElement();
		}
	}

	/// <summary>
	/// A referenced association or aggregation end must carry the tag inlineOrByReference exactly
	/// once. No tag gives TaggedValueMissing, more than one gives TaggedValueMultiple, and a single
	/// tag must hold exactly inline, byReference or inlineOrByReference, or TaggedValueInvalid is
	/// written with the value found.
	/// </summary>
	protected void testTaggedValuesISO(Element pElement,
		ConnectorEnd pConnectorEnd,
		string packageName)
	{
		string taggedValue, taggedValueValue, connectorRole;
		string elementName = pElement.Name;
		connectorRole = pConnectorEnd.Role;
		taggedValue = "inlineOrByReference";
		int taggedValueAnz = EAModell.getTaggedValueAnz(pConnectorEnd, taggedValue);
		if (taggedValueAnz == 0)
		{
			this.m_ProtokollWriter.WriteStartElement("AssociationTaggedValueError");
			this.m_ProtokollWriter.WriteAttributeString("packageName", packageName);
			this.m_ProtokollWriter.WriteAttributeString("elementName", elementName);
			this.m_ProtokollWriter.WriteAttributeString("roleName", connectorRole);
			this.m_ProtokollWriter.WriteAttributeString("taggedValueErrorType", "TaggedValueMissing");
			this.m_ProtokollWriter.WriteAttributeString("severity", "SevereError");
			this.m_ProtokollWriter.WriteElementString("taggedValueName", taggedValue);
			this.m_ProtokollWriter.WriteEndElement();
		}
		else if (taggedValueAnz > 1)
		{
			this.m_ProtokollWriter.WriteStartElement("AssociationTaggedValueError");
			this.m_ProtokollWriter.WriteAttributeString("packageName", packageName);
			this.m_ProtokollWriter.WriteAttributeString("elementName", elementName);
			this.m_ProtokollWriter.WriteAttributeString("roleName", connectorRole);
			this.m_ProtokollWriter.WriteAttributeString("taggedValueErrorType", "TaggedValueMultiple");
			this.m_ProtokollWriter.WriteAttributeString("severity", "SevereError");
			this.m_ProtokollWriter.WriteElementString("taggedValueName", taggedValue);
			this.m_ProtokollWriter.WriteEndElement();
		}
		else
		{
			taggedValueValue = EAModell.getTaggedValue(pConnectorEnd, taggedValue);
			if (taggedValueValue.CompareTo("inline") != 0 &&
				taggedValueValue.CompareTo("byReference") != 0 &&
				taggedValueValue.CompareTo("inlineOrByReference") != 0)
			{
				this.m_ProtokollWriter.WriteStartElement("AssociationTaggedValueError");
				this.m_ProtokollWriter.WriteAttributeString("packageName", packageName);
				this.m_ProtokollWriter.WriteAttributeString("elementName", elementName);
				this.m_ProtokollWriter.WriteAttributeString("roleName", connectorRole);
				this.m_ProtokollWriter.WriteAttributeString("taggedValueErrorType", "TaggedValueInvalid");
				this.m_ProtokollWriter.WriteAttributeString("severity", "SevereError");
				this.m_ProtokollWriter.WriteElementString("taggedValueName", taggedValue);
				this.m_ProtokollWriter.WriteElementString("taggedValueValue", taggedValueValue);
				this.m_ProtokollWriter.WriteEndElement();
			}
		}
	}

	/// <summary>
	/// Applies to an attribute the same inlineOrByReference rule used for connector ends: exactly
	/// one tag with one of the three accepted values, compared case-sensitively.
	/// </summary>
	protected void testTaggedValuesISO(Element pElement,
		Attribute pAttribute,
		string packageName)
	{
		string taggedValue, taggedValueValue, attributeName;
		string elementName = pElement.Name;
		attributeName = pAttribute.Name;
		taggedValue = "inlineOrByReference";
		int taggedValueAnz = EAModell.getTaggedValueAnz(pAttribute, taggedValue);
		if (taggedValueAnz == 0)
		{
			this.m_ProtokollWriter.WriteStartElement("AttributeTaggedValueError");
			this.m_ProtokollWriter.WriteAttributeString("packageName", packageName);
			this.m_ProtokollWriter.WriteAttributeString("elementName", elementName);
			this.m_ProtokollWriter.WriteAttributeString("attributeName", attributeName);
			this.m_ProtokollWriter.WriteAttributeString("taggedValueErrorType", "TaggedValueMissing");
			this.m_ProtokollWriter.WriteAttributeString("severity", "SevereError");
			this.m_ProtokollWriter.WriteElementString("taggedValueName", taggedValue);
			this.m_ProtokollWriter.WriteEndElement();
		}
		else if (taggedValueAnz > 1)
		{
			this.m_ProtokollWriter.WriteStartElement("AttributeTaggedValueError");
			this.m_ProtokollWriter.WriteAttributeString("packageName", packageName);
			this.m_ProtokollWriter.WriteAttributeString("elementName", elementName);
			this.m_ProtokollWriter.WriteAttributeString("attributeName", attributeName);
			this.m_ProtokollWriter.WriteAttributeString("taggedValueErrorType", "TaggedValueMultiple");
			this.m_ProtokollWriter.WriteAttributeString("severity", "SevereError");
			this.m_ProtokollWriter.WriteElementString("taggedValueName", taggedValue);
			this.m_ProtokollWriter.WriteEndElement();
		}
		else
		{
			taggedValueValue = EAModell.getTaggedValue(pAttribute, taggedValue);
			if (taggedValueValue.CompareTo("inline") != 0 &&
				taggedValueValue.CompareTo("byReference") != 0 &&
				taggedValueValue.CompareTo("inlineOrByReference") != 0)
			{
				this.m_ProtokollWriter.WriteStartElement("AttributeTaggedValueError");
				this.m_ProtokollWriter.WriteAttributeString("packageName", packageName);
				this.m_ProtokollWriter.WriteAttributeString("elementName", elementName);
				this.m_ProtokollWriter.WriteAttributeString("attributeName", attributeName);
				this.m_ProtokollWriter.WriteAttributeString("taggedValueErrorType",
					"TaggedValueInvalid");
				this.m_ProtokollWriter.WriteAttributeString("severity", "SevereError");
				this.m_ProtokollWriter.WriteElementString("taggedValueName", taggedValue);
				this.m_ProtokollWriter.WriteElementString("taggedValueValue",
					taggedValueValue);
				this.m_ProtokollWriter.WriteEndElement();
			}
		}
	}

	/// <summary>
	/// Only application schema, type and feature type elements are checked. Each must carry
	/// byValuePropertyType and noPropertyType, with the rules enforced by testTaggedValuesElement.
	/// </summary>
	protected void testTaggedValuesISO(Element pElement,
		string packageName)
	{
		ELEMENT_TYPE elementType = EAModell.getElementTypeNew(pElement);
		switch (elementType)
		{
			case ELEMENT_TYPE.APPLICATION_SCHEMA:
			case ELEMENT_TYPE.TYPE:
			case ELEMENT_TYPE.FEATURE_TYPE:
			{
				this.testTaggedValuesElement(pElement,
					packageName,
					"byValuePropertyType");
				this.testTaggedValuesElement(pElement,
					packageName,
					"noPropertyType");
				break;
			}
		}
	}

	/// <summary>
	/// Only packages with one of the three application schema stereotype spellings are checked, so
	/// Leaf and unstereotyped packages need no tags. Each of targetNamespace, xmlns, version and
	/// xsdDocument is checked separately, so one package can produce up to four entries.
	/// </summary>
	protected void testTaggedValuesISO(Package pPackage)
	{
		string title = pPackage.Element.Stereotype;
		if (title.CompareTo("ApplicationSchema") == 0 ||
			title.CompareTo("Application Schema") == 0 ||
			title.CompareTo("applicationSchema") == 0)
		{
			this.testTaggedValuesPackage(pPackage,
				"targetNamespace");
			this.testTaggedValuesPackage(pPackage,
				"xmlns");
			this.testTaggedValuesPackage(pPackage,
				"version");
			this.testTaggedValuesPackage(pPackage,
				"xsdDocument");
		}
	}

	/// <summary>
	/// Each tag must occur exactly once and hold a non-empty value. The value itself is not checked
	/// further. The count is read from pPackage.Element, while the value is read through the
	/// Package overload of getTaggedValue.
	/// </summary>
	protected void testTaggedValuesPackage(Package pPackage,
		string taggedValueName)
	{
		string packageName = pPackage.Name;
		// Im UML-Package sind einfache TVs bezogen auf den Typ des Packages zu prüfen
		int taggedValueAnz = EAModell.getTaggedValueAnz(pPackage.Element, taggedValueName);
		if (taggedValueAnz == 0)
		{
			this.m_ProtokollWriter.WriteStartElement("PackageTaggedValueError");
			this.m_ProtokollWriter.WriteAttributeString("packageName", packageName);
			this.m_ProtokollWriter.WriteAttributeString("taggedValueErrorType", "TaggedValueMissing");
			this.m_ProtokollWriter.WriteAttributeString("severity", "SevereError");
			this.m_ProtokollWriter.WriteElementString("taggedValueName", taggedValueName);
			this.m_ProtokollWriter.WriteEndElement();
		}
		else if (taggedValueAnz > 1)
		{
			this.m_ProtokollWriter.WriteStartElement("PackageTaggedValueError");
			this.m_ProtokollWriter.WriteAttributeString("packageName", packageName);
			this.m_ProtokollWriter.WriteAttributeString("taggedValueErrorType", "TaggedValueMultiple");
			this.m_ProtokollWriter.WriteAttributeString("severity", "SevereError");
			this.m_ProtokollWriter.WriteElementString("taggedValueName", taggedValueName);
			this.m_ProtokollWriter.WriteEndElement();
		}
		else
		{
			string taggedValueValue = EAModell.getTaggedValue(pPackage, taggedValueName);
			if (taggedValueValue.CompareTo("") == 0)
			{
				this.m_ProtokollWriter.WriteStartElement("PackageTaggedValueError");
				this.m_ProtokollWriter.WriteAttributeString("packageName", packageName);
				this.m_ProtokollWriter.WriteAttributeString("taggedValueErrorType", "TaggedValueInvalid");
				this.m_ProtokollWriter.WriteAttributeString("severity", "SevereError");
				this.m_ProtokollWriter.WriteElementString("taggedValueName", taggedValueName);
				this.m_ProtokollWriter.WriteElementString("taggedValueValue", taggedValueValue);
				this.m_ProtokollWriter.WriteEndElement();
			}
		}
	}

	/// <summary>
	/// Es werden UML-Elemente auf Einfachwertigkeit der angegebenen Tagged-Values geprüft
	/// Der Kontext ist hierbei der eines XML-Types
	/// </summary>
	/// <param name="pElement">Element, bei dem die TGV eingebunden werden</param>
	/// <param name="packageName">Name des Packages des Elements</param>
	/// <param name="taggedValueName">Name des zu überprüfenden einfachen Tagged-Values</param>
	protected void testTaggedValuesElement(Element pElement,
		string packageName,
		string taggedValueName)
	{
		// Im XML-Schema der ISO19136 werden die relevanten Tggged-Values in XML-Types eingetragen.
		// Es wird hier keine Prüfung vorgenommen, ob diese in UML-Elemente gesetzt worden sind, die sich
		// auf keine Property-Type-Entität beziehen
		string taggedValueValue;
		// The value must be exactly "true" or "false" in lower case. For example "True" or an
		// empty value is reported as TaggedValueInvalid.
		string elementName = pElement.Name;
		int taggedValueAnz = EAModell.getTaggedValueAnz(pElement, taggedValueName);
		if (taggedValueAnz == 0)
		{
			this.m_ProtokollWriter.WriteStartElement("ElementTaggedValueError");
			this.m_ProtokollWriter.WriteAttributeString("packageName", packageName);
			this.m_ProtokollWriter.WriteAttributeString("elementName", elementName);
			this.m_ProtokollWriter.WriteAttributeString("taggedValueErrorType", "TaggedValueMissing");
			this.m_ProtokollWriter.WriteAttributeString("severity", "SevereError");
			this.m_ProtokollWriter.WriteElementString("taggedValueName", taggedValueName);
			this.m_ProtokollWriter.WriteEndElement();
		}
		else if (taggedValueAnz > 1)
		{
			this.m_ProtokollWriter.WriteStartElement("ElementTaggedValueError");
			this.m_ProtokollWriter.WriteAttributeString("packageName", packageName);
			this.m_ProtokollWriter.WriteAttributeString("elementName", elementName);
			this.m_ProtokollWriter.WriteAttributeString("taggedValueErrorType", "TaggedValueMultiple");
			this.m_ProtokollWriter.WriteAttributeString("severity", "SevereError");
			this.m_ProtokollWriter.WriteElementString("taggedValueName", taggedValueName);
			this.m_ProtokollWriter.WriteEndElement();
		}
		else
		{
			taggedValueValue = EAModell.getTaggedValue(pElement, taggedValueName);
			if (taggedValueValue.CompareTo("false") != 0 && taggedValueValue.CompareTo("true") != 0)
			{
				this.m_ProtokollWriter.WriteStartElement("ElementTaggedValueError");
				this.m_ProtokollWriter.WriteAttributeString("packageName", packageName);
				this.m_ProtokollWriter.WriteAttributeString("elementName", elementName);
				this.m_ProtokollWriter.WriteAttributeString("taggedValueErrorType", "TaggedValueInvalid");
				this.m_ProtokollWriter.WriteAttributeString("severity", "SevereError");
				this.m_ProtokollWriter.WriteElementString("taggedValueName", taggedValueName);
				this.m_ProtokollWriter.WriteElementString("taggedValueValue", taggedValueValue);
				this.m_ProtokollWriter.WriteEndElement();
			}
		}
	}

	/// <summary>
	/// Each addDocumentationError overload writes one self-contained element with severity
	/// DocumentationError. The element name tells whether a role, attribute, element or package
	/// lacks documentation.
	/// </summary>
	protected void addDocumentationError(Element pElement,
		ConnectorEnd pConnectorEnd,
		string packageName)
	{
		string connectorRole, elementName = pElement.Name;
		connectorRole = pConnectorEnd.Role;
		this.m_ProtokollWriter.WriteStartElement("AssociationDocumentationError");
		this.m_ProtokollWriter.WriteAttributeString("packageName", packageName);
		this.m_ProtokollWriter.WriteAttributeString("elementName", elementName);
		this.m_ProtokollWriter.WriteAttributeString("roleName",
			connectorRole);
		this.m_ProtokollWriter.WriteAttributeString("severity",
			"DocumentationError");
		this.m_ProtokollWriter.WriteEndElement();
	}

	/// <summary>
	/// Writes the attribute's name next to the owning element, so the entry identifies the
	/// attribute within its class.
	/// </summary>
	protected void addDocumentationError(Element pElement,
		Attribute pAttribute,
		string packageName)
	{
		string attributeName, elementName = pElement.Name;
		attributeName = pAttribute.Name;
		this.m_ProtokollWriter.WriteStartElement("AttributeDocumentationError");
		this.m_ProtokollWriter.WriteAttributeString("packageName", packageName);
		this.m_ProtokollWriter.WriteAttributeString("elementName", elementName);
		this.m_ProtokollWriter.WriteAttributeString("attributeName", attributeName);
		this.m_ProtokollWriter.WriteAttributeString("severity", "DocumentationError");
		this.m_ProtokollWriter.WriteEndElement();
	}

	/// <summary>
	/// Writes the element-level entry, used when pElement's own notes are null or empty.
	/// </summary>
	protected void addDocumentationError(Element pElement,
		string packageName)
	{
		string elementName = pElement.Name;
		this.m_ProtokollWriter.WriteStartElement("ElementDocumentationError");
		this.m_ProtokollWriter.WriteAttributeString("packageName",
			packageName);
		this.m_ProtokollWriter.WriteAttributeString("elementName",
			elementName);
		this.m_ProtokollWriter.WriteAttributeString("severity",
			"DocumentationError");
		this.m_ProtokollWriter.WriteEndElement();
	}

	/// <summary>
	/// The package entry carries only the package name, since packages have no owning element.
	/// </summary>
	protected void addDocumentationError(Package pPackage)
	{
		string packageName = pPackage.Name;
		this.m_ProtokollWriter.WriteStartElement("PackageDocumentationError");
		this.m_ProtokollWriter.WriteAttributeString("packageName",
				packageName);
		this.m_ProtokollWriter.WriteAttributeString("severity",
			"DocumentationError");
		this.m_ProtokollWriter.WriteEndElement();
	}

	/// <summary>
	/// For enumerations and code lists, only the literals' notes are checked, not the notes of the
	/// element itself. The inner flag test repeats the caller's condition, so calling this method
	/// with m_DokumentationTesten false writes nothing.
	/// </summary>
	protected void testEnumerationDocumentation(Element pElement,
		string packageName)
	{
		ArrayList listAttributes = new ArrayList();
		EAModell.getElementAttributes(pElement, listAttributes);
		string attributeName;
		string elementName = pElement.Name;
		foreach (Attribute pAttribut in listAttributes)
		{
			attributeName = pAttribut.Name;
			if (this.m_DokumentationTesten == true)
			{
				if (pAttribut.Notes == null || pAttribut.Notes == "")
				{
					this.m_ProtokollWriter.WriteStartElement("EnumerationItemDocumentationError");
					this.m_ProtokollWriter.WriteAttributeString("packageName",
						packageName);
					this.m_ProtokollWriter.WriteAttributeString("enumerationName",
						elementName);
					this.m_ProtokollWriter.WriteAttributeString("enumerationItem",
						attributeName);
					this.m_ProtokollWriter.WriteAttributeString("severity",
						"DocumentationError");
					this.m_ProtokollWriter.WriteEndElement();
				}
			}
		}
	}

	/// <summary>
	/// Sorts the elements of pPackage and its sub-packages into m_ExcludedUMLElements and
	/// m_IncludedUMLElements for m_Profile. Both lists must exist before the call, as testProfile
	/// ensures.
	/// </summary>
	protected void generateElementLists(Package pPackage,
		string xmlns)
	{
		// A package excluded by the profile puts its whole content, as collected by
		// getUMLElementsRecursive, into the excluded list. This method then does not descend into
		// its sub-packages itself.
		if (EAModell.isExcludedInProfile(pPackage, this.m_Profile))
			// Der Package-Inhalt ist ausgeschlossen
			EAModell.getUMLElementsRecursive(pPackage,
				xmlns,
				this.m_ExcludedUMLElements);
		else
		{
			// Auf Package-Ebene wird der Inhalt durchsucht
			SortedList tempSortedList = new SortedList();
			// The count returned by getUMLElements bounds the loop, and the key and element are
			// read at the same index. The same keys are later matched against lookups built as
			// prefix:name in the profile checks.
			int n = EAModell.getUMLElements(pPackage, xmlns, tempSortedList);
			for (int i = 0; i < n; i++)
			{
				Element element = tempSortedList.GetByIndex(i) as Element;
				string elementKey = tempSortedList.GetKey(i) as string;
				if (element != null)
				{
					// A null element is skipped. SortedList.Add throws an ArgumentException if the
					// key is already present in the target list, for example when the same key is
					// collected twice.
					if (EAModell.isExcludedInProfile(element, this.m_Profile) == true)
						// UML-Klasse ist ausgeschlossen
						this.m_ExcludedUMLElements.Add(elementKey, element);
					else
						this.m_IncludedUMLElements.Add(elementKey, element);
				}
			}

			// Das Package wird rekursiv nach weiteren Packages durchsucht
			for (int index = 0; index < pPackage.Packages.Count; index++)
			{
				// Packages.GetAt takes a short index.
				Package subPackage = pPackage.Packages.GetAt((short)index) as Package;
				String xmlnsSub = EAModell.getTaggedValue(subPackage,
					"xmlns");
				// A sub-package without its own xmlns inherits the prefix of its parent.
				if (xmlnsSub.CompareTo("") == 0)
					xmlnsSub = xmlns;
				// Recursion continues with the sub-package's own xmlns, or the inherited one, so
				// keys collected there use the right prefix.
				this.generateElementLists(subPackage,
					xmlnsSub);
			}
		}
	}

	/// <summary>
	/// Es wird geprüft, ob ein im Profil eingeschlossenes Attribut
	/// auf eine ausgeschlossene Klasse verweist.
	/// </summary>
	/// <param name="pElement">Element</param>
	/// <param name="elementType">Elementtyp</param>
	/// <param name="pAttribute">Attribut</param>
	/// <returns>TRUE (Attribut im Profil ausgeschlossen), sonst FALSE</returns>
	protected bool testAttributeTypeInProfile(Element pElement,
		ELEMENT_TYPE elementType,
		Attribute pAttribute)
	{
		// Runs three profile checks on one attribute. It returns true only when the profile
		// excludes the attribute, and false on every other path, including after an
		// AttributeTypeError.
		string xmlTypeName;
		string elementName = pElement.Name;
		string attributeType = pAttribute.Type;
		int attributeTypeId = pAttribute.ClassifierID;
		string attributeName = pAttribute.Name;
		// A mandatory attribute, as judged by EAModell.isMandatory, must not be excluded by the
		// profile. Enumerations are exempt. The cardinality is written as LowerBound..UpperBound,
		// for example "1..1".
		if (elementType != ELEMENT_TYPE.ENUMERATION &&
			EAModell.isExcludedInProfile(pAttribute, this.m_Profile) == true && EAModell.isMandatory(pAttribute) == true)
		{
			string packageName = this.m_EAModell.getPackage(pElement).Name;
			string cardinality = pAttribute.LowerBound + ".." +
								 pAttribute.UpperBound;
			this.m_ProtokollWriter.WriteStartElement("CardinalityError");
			this.m_ProtokollWriter.WriteAttributeString("description",
				"Mandatory attributes cannot be excluded by a profile");
			this.m_ProtokollWriter.WriteAttributeString("packageName",
				packageName);
			this.m_ProtokollWriter.WriteAttributeString("elementName",
				elementName);
			this.m_ProtokollWriter.WriteAttributeString("attributeName",
				attributeName);
			this.m_ProtokollWriter.WriteAttributeString("attributeCardinality",
				cardinality);
			this.m_ProtokollWriter.WriteEndElement();
			this.m_ProfileErrorAnz = this.m_ProfileErrorAnz + 1;
		}

		// For ADE elements, a profile may not make an attribute mandatory. This check runs whether
		// or not the attribute is excluded.
		if (EAModell.getElementTypeNew(pElement) == ELEMENT_TYPE.ADE_ELEMENT &&
			EAModell.isMandatoryInProfile(pAttribute,
				this.m_Profile) == true)
		{
			string packageName = this.m_EAModell.getPackage(pElement).Name;
			this.m_ProtokollWriter.WriteStartElement("CardinalityError");
			this.m_ProtokollWriter.WriteAttributeString("description",
				"ADE attributes cannot be made mandatory by a profile");
			this.m_ProtokollWriter.WriteAttributeString("packageName",
				packageName);
			this.m_ProtokollWriter.WriteAttributeString("elementName",
				elementName);
			this.m_ProtokollWriter.WriteAttributeString("attributeName",
				attributeName);
			this.m_ProtokollWriter.WriteEndElement();
			this.m_ProfileErrorAnz = this.m_ProfileErrorAnz + 1;
		}

		// Excluded attributes need no type check. This is the only path that returns true.
		if (EAModell.isExcludedInProfile(pAttribute, this.m_Profile) == true)
			// ausgeschlossenes Attribut kann bedenkenlos verwendet werden
			return true;
		// Uses the same lookup order as testAttribute, by ClassifierID and then by type name. If
		// neither resolves, the type has no UML element to compare, and the isExcludedInProfile
		// call returns false because excluded attributes have already returned.
		Element type = this.m_EAModell.getUMLElementFromAttributId(pElement,
			attributeTypeId);
		if (type == null)
		{
			type = this.m_EAModell.getUMLElementFromAttributTyp(pElement,
				attributeType);
			if (type == null)
				// Datentyp ohne UML-Bezug
				return EAModell.isExcludedInProfile(pAttribute, this.m_Profile);
		}

		// The key joins the namespace prefix of the resolved type with the attribute's type
		// string. Example: prefix "core" and type "Address" give "core:Address". If that key is in
		// the excluded list, an included attribute points to an excluded class and an
		// AttributeTypeError is counted.
		xmlTypeName = this.m_EAModell.getNamespaceKuerzel(type) + ":" +
					  attributeType;
		if (this.m_ExcludedUMLElements.ContainsKey(xmlTypeName) == true)
		{
			string packageName = this.m_EAModell.getPackage(pElement).Name;
			// Das vom Attribut referenzierte Element ist im Packagecontext nicht enthalten
			// Dies ist ein Fehler, der zu protokollieren ist
			this.m_ProtokollWriter.WriteStartElement("AttributeTypeError");
			this.m_ProtokollWriter.WriteAttributeString("packageName",
				packageName);
			this.m_ProtokollWriter.WriteAttributeString("elementName",
				elementName);
			this.m_ProtokollWriter.WriteAttributeString("attributeName",
				attributeName);
			this.m_ProtokollWriter.WriteAttributeString("attributeType", xmlTypeName);
			this.m_ProtokollWriter.WriteEndElement();
			this.m_ProfileErrorAnz = this.m_ProfileErrorAnz + 1;
		}

		return false;
	}

	/// <summary>
	/// Checks the connector end opposite pElement against the profile. When the supplier is
	/// pElement itself, as in a self-association, the client end is used.
	/// </summary>
	protected void testConnectorEndInProfile(Element pElement,
		Connector pConnector)
	{
		ConnectorEnd relatedSupplierCE;
		Element relatedElement;
		string relatedXmlTypeName;
		string elementName = pElement.Name;
		string relRole;
		if (pConnector.SupplierID != pElement.ElementID)
		{
			relatedSupplierCE = pConnector.SupplierEnd;
			relRole = pConnector.SupplierEnd.Role;
			relatedElement = this.m_Repository.GetElementByID(pConnector.SupplierID);
		}
		else
		{
			relatedSupplierCE = pConnector.ClientEnd;
			relRole = pConnector.ClientEnd.Role;
			relatedElement = this.m_Repository.GetElementByID(pConnector.ClientID);
		}

		// Only navigable ends whose element the repository returns are checked. Non-navigable ends
		// and unresolved elements are skipped without a protocol entry.
		if (relatedElement != null && relatedSupplierCE.IsNavigable == true)
		{
			// Es ist nur die Navigierbare Relation im Profil zu überprüfen
			if (EAModell.isExcludedInProfile(relatedSupplierCE, this.m_Profile) == true &&
				EAModell.isMandatory(relatedSupplierCE) == true)
			{
				string cardinality;
				string packageName = this.m_EAModell.getPackage(pElement).Name;
				cardinality = relatedSupplierCE.Cardinality;
				this.m_ProtokollWriter.WriteStartElement("CardinalityError");
				this.m_ProtokollWriter.WriteAttributeString("description",
					"Mandatory relations cannot be excluded by a profile");
				this.m_ProtokollWriter.WriteAttributeString("packageName",
					packageName);
				this.m_ProtokollWriter.WriteAttributeString("elementName",
					elementName);
				this.m_ProtokollWriter.WriteAttributeString("attributeName",
					relRole);
				this.m_ProtokollWriter.WriteAttributeString("attributeCardinality",
					cardinality);
				this.m_ProtokollWriter.WriteEndElement();
				this.m_ProfileErrorAnz = this.m_ProfileErrorAnz + 1;
			}

			// For ADE elements, a profile may not make a relation mandatory. The check is reported
			// under attributeName using the role name.
			if (EAModell.getElementTypeNew(pElement) == ELEMENT_TYPE.ADE_ELEMENT &&
				EAModell.isMandatoryInProfile(relatedSupplierCE,
					this.m_Profile) == true)
			{
				string packageName = this.m_EAModell.getPackage(pElement).Name;
				this.m_ProtokollWriter.WriteStartElement("CardinalityError");
				this.m_ProtokollWriter.WriteAttributeString("description",
					"ADE relations cannot be made mandatory by a profile");
				this.m_ProtokollWriter.WriteAttributeString("packageName",
					packageName);
				this.m_ProtokollWriter.WriteAttributeString("elementName",
					elementName);
				this.m_ProtokollWriter.WriteAttributeString("attributeName",
					relRole);
				this.m_ProtokollWriter.WriteEndElement();
				this.m_ProfileErrorAnz = this.m_ProfileErrorAnz + 1;
			}

			// An included navigable end must not point to an excluded class. The key is built from
			// the related element's namespace prefix and Name, in the same way as the keys in the
			// excluded list.
			if (EAModell.isExcludedInProfile(relatedSupplierCE,
					this.m_Profile) == false)
			{
				// Die navigierbare eingeschlossene Relation ist zu überprüfen
				relatedXmlTypeName = this.m_EAModell.getNamespaceKuerzel(relatedElement) + ":" + relatedElement.Name;
				// If the key is in the excluded list, a RelationError is written with the role
				// name and the prefix:name key, and m_ProfileErrorAnz is raised.
				if (this.m_ExcludedUMLElements.ContainsKey(relatedXmlTypeName) == true)
				{
					string packageName = this.m_EAModell.getPackage(pElement).Name;
					// Das von der Relation referenzierte Element ist im Packagecontext nicht enthalten
					// Dies ist ein Fehler, der zu protokollieren ist
					this.m_ProtokollWriter.WriteStartElement("RelationError");
					this.m_ProtokollWriter.WriteAttributeString("packageName",
						packageName);
					this.m_ProtokollWriter.WriteAttributeString("elementName",
						elementName);
					this.m_ProtokollWriter.WriteAttributeString("connectorEndName",
						relRole);
					this.m_ProtokollWriter.WriteAttributeString("relatedObjectType",
						relatedXmlTypeName);
					this.m_ProtokollWriter.WriteEndElement();
					this.m_ProfileErrorAnz = this.m_ProfileErrorAnz + 1;
				}
			}
		}
	}

	/// <summary>
	/// Es wird geprüft, ob von einer im Profil ausgeschlossenen Klasse
	/// abgeleitete Klassen im Profil enthalten sind.
	/// </summary>
	/// <param name="pElement">Im Profil ausgeschlossenes UML-Element</param>
	protected void testInheritance(Element pElement)
	{
		// EAModell.getDerivedClassesRecursive fills derivedElements and returns the count used to
		// bound the loop. Each derived class whose prefix:name key is not in the excluded list is
		// reported, including classes that are in neither list. Example: excluded A with
		// subclasses B (excluded) and C (included) gives one InheritanceError naming C.
		int n;
		string xmlTypeName;
		string elementName = pElement.Name;
		SortedList derivedElements = new SortedList();
		int derivedAnz = this.m_EAModell.getDerivedClassesRecursive(pElement, derivedElements, false);
		for (n = 0; n < derivedAnz; n++)
		{
			Element element = derivedElements.GetByIndex(n) as Element;
			xmlTypeName = this.m_EAModell.getNamespaceKuerzel(element) + ":" +
						 element.Name;
			if (this.m_ExcludedUMLElements.ContainsKey(xmlTypeName) == false)
			{
				// The package name is taken from the excluded base class, not from the derived
				// class being reported.
				string packageName = this.m_EAModell.getPackage(pElement).Name;
				// Die abgeleitete Klasse ist im Profil enthalten
				// Dies ist ein Fehler, der zu protokollieren ist
				this.m_ProtokollWriter.WriteStartElement("InheritanceError");
				this.m_ProtokollWriter.WriteAttributeString("packageName",
					packageName);
				this.m_ProtokollWriter.WriteAttributeString("elementName",
					elementName);
				this.m_ProtokollWriter.WriteAttributeString("derivedElementName",
					xmlTypeName);
				this.m_ProtokollWriter.WriteEndElement();
				this.m_ProfileErrorAnz = this.m_ProfileErrorAnz + 1;
			}
		}
	}
#region Idisposable Support
	/// <summary>
	/// Calls releaseResources only when disposing is true. A call with false does nothing here.
	/// </summary>
	protected virtual void Dispose(bool disposing)
	{
		if (disposing)
		{
			this.releaseResources();
		}
	}

	/// <summary>
	/// Calls Dispose(true) and then GC.SuppressFinalize, so the runtime will not finalize this
	/// object after an explicit Dispose.
	/// </summary>
	public void Dispose()
	{
		this.Dispose(true);
		GC.SuppressFinalize(this);
	}
	#endregion Idisposable Support
}
