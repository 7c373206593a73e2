using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using EA;
using Attribute = EA.Attribute;

/// <summary>
/// Wraps one EA repository. The static helpers work directly on model objects, while the instance
/// lookups depend on maps built by generateMaps. Most write paths call Update and Refresh on the EA
/// collections, because edits are not saved and index-based reads are not current without them.
/// </summary>
public class EAModell : IDisposable
{
	protected ListBox listBoxAusgaben;

	protected EA.Repository m_Repository;
	protected MODUS m_modus;

	protected SortedList m_ElementMap;
	protected SortedList m_ElementNameMap;
	protected SortedList m_PackageMap;
	protected SortedList m_ElementNamespaceMap;
	protected SortedList m_ElementPackageMap;
	protected SortedList m_PackageNamespaceMap;
	protected SortedList m_PackageNestingMap;
	protected SortedList m_ElementMapApplicationSchema;

	/// <summary>
	/// Initialisierung einer EAModell-Instanz
	/// </summary>
	/// <param name="listBoxAusgabenP">
	/// ListBox für Ausgaben
	/// </param>
	public EAModell(ListBox listBoxAusgabenP)
		{
			// The maps stay null until generateMaps or generateElementMapApplicationSchema fills
			// them. The lookup methods dereference them without a check.
			listBoxAusgaben = listBoxAusgabenP;
			m_Repository = null;
			m_ElementMap = null;
			m_ElementNameMap = null;
			m_PackageMap = null;
			m_ElementNamespaceMap = null;
			m_ElementPackageMap = null;
			m_PackageNamespaceMap = null;
			m_PackageNestingMap = null;
			m_ElementMapApplicationSchema = null;
		}


	/// <summary>
	/// Holt rekursiv alle zum angegebenen Profil gehörigen Unter-Packages eines Packages
	/// </summary>
	/// <param name="pPackage">
	/// Parent-Package vom zu suchenden Package
	/// </param>
	/// <param name="packageList">
	/// Liste zur Rückgabe der Packages
	/// </param>
	/// <param name="profile">
	/// Liste mit den anzuzeigenden Profilnamen
	/// </param>
	/// <returns>
	/// Anzahl der Packages in der Liste
	/// </returns>
	public static int getPackagesRecursive(Package pPackage, ArrayList packageList, string profile)
	{
		int i = 0;
		// Children excluded from the profile are left out together with their whole subtree,
		// because recursion only follows included packages.
		if (0 < pPackage.Packages.Count)
			do
			{
				Package p = pPackage.Packages.GetAt((short)i) as Package;
				if (includedInProfile(profile, p))
				{
					packageList.Add (p);
					// Pre-order traversal: each package appears before its descendants in the
					// list.
					getPackagesRecursive(p, packageList, profile);
				}
				i++;
			}
			while (i < pPackage.Packages.Count);
		return packageList.Count;
	}

	/// <summary>
	/// Holt rekursiv alle Unter-Packages eines Packages
	/// </summary>
	/// <param name="pPackage">
	/// Parent-Package vom zu suchenden Package
	/// </param>
	/// <param name="packageList">
	/// Liste zur Rückgabe der Packages
	/// </param>
	/// <returns>
	/// Anzahl der Packages in der Liste
	/// </returns>
	public static int getPackagesRecursive(Package pPackage, ArrayList packageList)
	{
		int i = 0;
		if (0 < pPackage.Packages.Count)
			do
			{
				Package p = pPackage.Packages.GetAt((short)i) as Package;
				packageList.Add (p);
				getPackagesRecursive(p, packageList);
				i++;
			}
			while (i < pPackage.Packages.Count);
		return packageList.Count;
	}

	/// <summary>
	/// Holt die direkten Unter-Packages eines Packages
	/// </summary>
	/// <param name="pPackage">
	/// Parent-Package vom zu suchenden Package
	/// </param>
	/// <param name="packageList">
	/// Liste zur Rückgabe der Packages
	/// </param>
	/// <returns>
	/// Anzahl der direkten Unter-Packages
	/// </returns>
	public static int getPackages(Package pPackage, ArrayList packageList)
	{
		int i = 0;
		if (0 < pPackage.Packages.Count)
			do
			{
				Package p = pPackage.Packages.GetAt((short)i) as Package;
				packageList.Add (p);
				i++;
			}
			while (i < pPackage.Packages.Count);
		return pPackage.Packages.Count;
	}

	/// <summary>
	/// Löschung der nicht zum angegebenen Profil gehörigen Packages einer Package
	/// </summary>
	/// <param name="pPackage">
	/// Parent-Package vom zu löschenden Package
	/// </param>
	/// <param name="profile">
	/// Liste mit den anzuzeigenden Profilnamen
	/// </param>
	/// <returns>none</returns>
	public static void deletePackagesRecursive(Package pPackage, string profile)
	{
		int i = 0;
		// After Delete and Refresh the next sibling moves to index i, so i is not advanced then.
		if (0 < pPackage.Packages.Count)
			do
			{
				Package p = pPackage.Packages.GetAt((short)i) as Package;
				if (!includedInProfile(profile, p))
				{
					pPackage.Packages.Delete((short)i);
					pPackage.Packages.Refresh();
					continue;
				}
					i++;
			}
			while (i < pPackage.Packages.Count);
		// The second pass recurses into the children that remain, so the pruning applies to each
		// subtree.
		i = 0;
		if (0 < pPackage.Packages.Count)
			do
			{
				deletePackagesRecursive(pPackage.Packages.GetAt((short)i) as Package, profile);
				i++;
			}
			while (i < pPackage.Packages.Count);
	}


	/// <summary>
	/// Holt die gesamte Liste der direkten oder indirekten Superklassen für eine gegebene Klasse
	/// </summary>
	/// <param name="pElement">
	/// Element, dessen Superklassen gesucht werden
	/// </param>
	/// <param name="pSuperclassList">
	/// Liste der Superklassen
	/// </param>
	/// <returns>Anzahl der Superklassen</returns>
	public static int getAllSuperclasses(Element pElement, ArrayList pSuperclassList)
	{
		// The recursion collects the nearest classes first. Reversing makes the root base class
		// come first, for example C : B : A gives [A, B].
		int ret = getSuperclassesRecursive(pElement, pSuperclassList);
		// Umdrehen der Liste, sodass die Basisklasse zuerst kommt
		pSuperclassList.Reverse();
		return ret;
	}

	/// <summary>
	/// Holt die gesamte Liste der direkten oder indirekten Superklassen für eine gegebene Klasse (rekursiv)
	/// </summary>
	/// <param name="pElement">
	/// Element, dessen Superklassen gesucht werden
	/// </param>
	/// <param name="pSuperclassList">
	/// Liste der Superklassen
	/// </param>
	/// <returns>Anzahl der Superklassen</returns>
	public static int getSuperclassesRecursive(Element pElement, ArrayList pSuperclassList)
	{
		// Returns the number of entries collected into the list, not the depth. With no base
		// classes nothing is added and 0 is returned.
		if (pElement.BaseClasses.Count == 0)
			return 0;

		// With more than one base class, the mixin bases (tag gmlMixin = "true") and their
		// ancestors go into the list first, then the non-mixin bases. getAllSuperclasses reverses
		// the list afterwards, so the non-mixin chain ends up at the front.
		if (pElement.BaseClasses.Count > 1) // Mehrfachvererbung
		{
			getSuperclasses(pElement, pSuperclassList, true);
			for (int i = 0; i < pElement.BaseClasses.Count; i++)
			{
				Element pSuperclass = pElement.BaseClasses.GetAt((short)i) as Element;
				if (getTaggedValue(pSuperclass, "gmlMixin").CompareTo("true") == 0)
					getSuperclassesRecursive(pSuperclass, pSuperclassList);
			}
		}
		// This runs for single and multiple inheritance alike. In the multiple case the mixin
		// bases were already added above and are filtered out here by the false flag.
		getSuperclasses(pElement, pSuperclassList, false);
		for (int i = 0; i < pElement.BaseClasses.Count; i++)
		{
			Element pSuperclass = pElement.BaseClasses.GetAt((short)i) as Element;
			if (getTaggedValue(pSuperclass, "gmlMixin").CompareTo("true") != 0)
				getSuperclassesRecursive(pSuperclass, pSuperclassList);
		}
		return pSuperclassList.Count;
	}

	/// <summary>
	/// Holt die Liste der direkten Superklassen für eine gegebene Klasse
	/// </summary>
	/// <param name="pElement">
	/// Element, dessen direkte Superklassen gesucht werden
	/// </param>
	/// <param name="pSuperclassList">
	/// Liste der Superklassen
	/// </param>
	/// <returns>Anzahl der Superklassen</returns>
	public static int getSuperclasses(Element pElement, ArrayList pSuperclassList)
	{
		int superclassListAnz = pElement.BaseClasses.Count;
		for (int i = 0; i < superclassListAnz; i++)
		{
			Element pSuperclass = pElement.BaseClasses.GetAt((short)i) as Element;
			pSuperclassList.Add (pSuperclass);
		}
		return superclassListAnz;
	}

	/// <summary>
	/// Holt die gesamte Liste der direkten oder indirekten Superklassen für eine gegebene Klasse
	/// ohne die als GML-Mixin geometrischen Basisklassen.
	/// (mixin = true) bzw. mit den als GML-Mixin geometrischen Basisklassen
	/// </summary>
	/// <param name="pElement">
	/// Element, dessen Superklassen gesucht werden
	/// </param>
	/// <param name="pSuperclassList">
	/// Liste der Superklassen
	/// </param>
	/// <param name="mixin">
	/// Flag, das angibt obe nur die geometrischen Basisklassen
	/// </param>
	/// <returns>Anzahl der direkten Superklassen</returns>
	public static int getSuperclasses(Element pElement, ArrayList pSuperclassList, bool mixin)
	{
		int superclassListAnz = pElement.BaseClasses.Count;
		for (int i = 0; i < superclassListAnz; i++)
		{
			Element pSuperclass = pElement.BaseClasses.GetAt((short)i) as Element;
			string isMixinString = getTaggedValue(pSuperclass, "gmlMixin");
			// The flag chooses one half of the base classes. The return value is still the count
			// of all direct bases, not the number added.
			if (mixin && isMixinString.CompareTo("true") == 0 ||
				!mixin && isMixinString.CompareTo("true") != 0)
				pSuperclassList.Add (pSuperclass);
		}
		return superclassListAnz;
	}

	/// <summary>
	/// Holt die Liste der UML-Klassen aus den Packages
	/// </summary>
	/// <param name="pPackage">
	/// Parent-Package
	/// </param>
	/// <param name="xmlns">
	/// Namespace-Prefix des Packages
	/// </param>
	/// <param name="elementList">
	/// Liste der UML-Klassen
	/// </param> 
	/// <returns>Anzahl Elements</returns>
	public static int getUMLElementsRecursive(Package pPackage, string xmlns, SortedList elementList)
	{
		// Elements of this package are collected first. Each child then picks its own "xmlns"
		// override, and without one it inherits this package's prefix.
		getUMLElements(pPackage, xmlns, elementList);
		int i = 0;
		if (0 < pPackage.Packages.Count)
			do
			{
				Package p = pPackage.Packages.GetAt((short)i) as Package;
				string nsKuerzel;
				nsKuerzel = getTaggedValue(p, "xmlns");
				if (nsKuerzel.CompareTo("") == 0)
					nsKuerzel = xmlns;
				getUMLElementsRecursive(p, nsKuerzel, elementList);
				i++;
			}
			while (i < pPackage.Packages.Count);
		return elementList.Count;
	}

	/// <summary>
	/// Holt die Liste der UML-Klassen aus den Packages
	/// </summary>
	/// <param name="pPackage">
	/// Parent-Package
	/// </param>
	/// <param name="xmlns">
	/// Namespace-Prefix des Packages
	/// </param>
	/// <param name="elementList">
	/// Liste der UML-Klassen
	/// </param> 
	/// <returns>Anzahl Elements</returns>
	public static int getUMLElements(Package pPackage, string xmlns, SortedList elementList)
	{
		string prefix;
		prefix = getTaggedValue(pPackage, "xmlns");
		// A package's own "xmlns" tagged value overrides the prefix passed in. Keys take the form
		// "prefix:name".
		if (prefix.CompareTo("") != 0)
			xmlns = prefix;
		int i = 0;
		if (0 < pPackage.Elements.Count)
			do
			{
				Element pElement = pPackage.Elements.GetAt((short)i) as Element;
				string key = xmlns + ":" + pElement.Name;
				if (pElement.Type.CompareTo("Class") == 0 || pElement.Type.CompareTo("Enumeration") == 0)
					elementList.Add (key, pElement);
				i++;
			}
			while (i < pPackage.Elements.Count);
		return elementList.Count;
	}


	/// <summary>
	/// Holt die Liste der UML-Attribute eines Elements
	/// </summary>
	/// <param name="pElement">
	/// Objekt, dessen Attribute abgefragt werden sollen
	/// </param>
	/// <param name="attributeList">
	/// korrekt sortierte Liste der UML-Attribute
	/// </param> 
	/// <returns>Anzahl Attribute</returns>
	public static int getUMLAttributes(Element pElement, ArrayList attributeList)
	{
		int i = 0;
		if (0 < pElement.Attributes.Count)
			do
			{
				Attribute pAttribute = pElement.Attributes.GetAt((short)i) as Attribute;
				attributeList.Add (pAttribute);
				i++;
			}
			while (i < pElement.Attributes.Count);
		return attributeList.Count;
	}

	/// <summary>
	/// Holt die Liste der applicationSchemas
	/// </summary>
	/// <param name="pModel">
	/// Root-Package
	/// </param>
	/// <param name="applicationSchemaList">
	/// Liste der ApplicationSchema-Packages
	/// </param> 
	/// <returns>Anzahl ApplicationSchemas</returns>
	public static int getApplicationSchemas(Package pModel, ArrayList applicationSchemaList)
	{
		ArrayList packageList = new ArrayList();
		getPackagesRecursive(pModel, packageList);
		foreach (Package package in packageList)
		{
			// Packages without a backing Element cannot carry a stereotype and are skipped. Three
			// spellings of the stereotype are accepted.
			if (package.Element != null)
			{
				if (package.Element.Stereotype.CompareTo("ApplicationSchema") == 0 ||
					package.Element.Stereotype.CompareTo("Application Schema") == 0 ||
					package.Element.Stereotype.CompareTo("applicationSchema") == 0)
					applicationSchemaList.Add(package);
			}
		}
		return applicationSchemaList.Count;
	}

	/// <summary>
	/// Kopiert die Attribute eines UML-Elements in ein anderes UML-Element
	/// </summary>
	/// <param name="pElement">
	/// base-Object, in dem die Attribute zu setzen sind
	/// </param> 
	/// <param name="pAttribute">
	/// target-Attribut, von dem alle Attributwerte übernommen werden
	/// </param> 
	/// <returns>none</returns>
	public static void addAttributeToElement(Element pElement, Attribute pAttribute)
	{
		string attrName = pAttribute.Name;
		string attrType = pAttribute.Type;
		// The new attribute must be saved once with Update before the bounds, constraints and tags
		// are set, so that it has an identity those can be attached to.
		Attribute pNewAttribute = pElement.Attributes.AddNew(attrName, attrType) as Attribute;
		pNewAttribute.Update();
		pElement.Attributes.Refresh();

		// Bounds
		pNewAttribute.LowerBound = pAttribute.LowerBound;
		pNewAttribute.UpperBound = pAttribute.UpperBound;

		// alle anderen Werte
		pNewAttribute.Notes = pAttribute.Notes;
		pNewAttribute.Stereotype = pAttribute.Stereotype;
		pNewAttribute.Default = pAttribute.Default;
		pNewAttribute.IsOrdered = pAttribute.IsOrdered;
		pNewAttribute.Style = pAttribute.Style;
		pNewAttribute.Update();

		// alle anderen Constraints setzen
		for (int i = 0; i < pAttribute.Constraints.Count; i++)
		{
			AttributeConstraint pSourceConstraint = pAttribute.Constraints.GetAt((short)i) as AttributeConstraint;
			string constrType = pSourceConstraint.Type;
			string constrName = pSourceConstraint.Name;
			AttributeConstraint pNewConstraint = pNewAttribute.Constraints.AddNew(constrName, constrType) as AttributeConstraint;
			pNewConstraint.Notes = pSourceConstraint.Notes;
			pNewConstraint.Update();
		}

		// alle anderen TaggedValues setzen
		for (int i = 0; i < pAttribute.TaggedValues.Count; i++)
		{
			AttributeTag pAttributeTag =  pAttribute.TaggedValues.GetAt((short)i) as AttributeTag;
			string tagName = pAttributeTag.Name;
			string tagValue = pAttributeTag.Value;
			AttributeTag pRoleTag = pNewAttribute.TaggedValues.AddNew(tagName, tagValue) as AttributeTag;
			pRoleTag.Update();
		}
		pNewAttribute.TaggedValues.Refresh();
	}


	/// <summary>
	/// Hinzufügung eines Connectors und der zugehörigen Gegenrichtung
	/// </summary>
	/// <param name="pElement">
	/// Hinzufügung einer Beziehung zu diesem Element
	/// </param>
	/// <param name="pBaseClass">
	/// Beziehung ist zwischen pBaseClass und pElement
	/// </param>
	/// <param name="pConnector">
	/// Beziehung, auf die kopiert wird
	/// </param>
	/// <returns>none</returns>
	public static void addConnectorToElement(Element pElement, Element pBaseClass, Connector pConnector)
	{
		string connectionType = pConnector.Type;

		int elementID2 = pElement.ElementID;
		int baseClassID = pBaseClass.ElementID;
		int clientID = pConnector.ClientID;
		int supplierID = pConnector.SupplierID;

		// Optimaler Weise müsste UML-Typ der abgeleiteten Klasse gesetzt
		// werden, da derselbe UML-Typ für beide Richtungen gilt.
		Connector pNewConnector = pElement.Connectors.AddNew(" ", connectionType) as Connector;
		if (baseClassID == clientID)
		{
			pNewConnector.ClientID = elementID2;
			pNewConnector.SupplierID = supplierID;
		}
		else
		{
			pNewConnector.ClientID = clientID;
			pNewConnector.SupplierID = elementID2;
		}
		pNewConnector.Notes = pConnector.Notes;
		pNewConnector.Stereotype = pConnector.Stereotype;
		pNewConnector.Direction = pConnector.Direction;

		// The connector is saved before its ends are changed, so the ConnectorGUID used for the
		// role tags below already exists.
		pNewConnector.Update();

		// setzen der Zeile in EA-Source-Datei
		pNewConnector.ClientEnd.Aggregation = pConnector.ClientEnd.Aggregation;
		pNewConnector.ClientEnd.Alias = pConnector.ClientEnd.Alias;
		pNewConnector.ClientEnd.AllowDuplicates = pConnector.ClientEnd.AllowDuplicates;
		pNewConnector.ClientEnd.Cardinality = pConnector.ClientEnd.Cardinality;
		pNewConnector.ClientEnd.Constraint = pConnector.ClientEnd.Constraint;
		pNewConnector.ClientEnd.Containment = pConnector.ClientEnd.Containment;
		pNewConnector.ClientEnd.Derived = pConnector.ClientEnd.Derived;
		pNewConnector.ClientEnd.DerivedUnion = pConnector.ClientEnd.DerivedUnion;
		pNewConnector.ClientEnd.IsChangeable = pConnector.ClientEnd.IsChangeable;
		pNewConnector.ClientEnd.IsNavigable = pConnector.ClientEnd.IsNavigable;
		pNewConnector.ClientEnd.Navigable = pConnector.ClientEnd.Navigable;
		pNewConnector.ClientEnd.Ordering = pConnector.ClientEnd.Ordering;
		pNewConnector.ClientEnd.Qualifier = pConnector.ClientEnd.Qualifier;
		pNewConnector.ClientEnd.Role = pConnector.ClientEnd.Role;
		pNewConnector.ClientEnd.RoleNote = pConnector.ClientEnd.RoleNote;
		pNewConnector.ClientEnd.Stereotype = pConnector.ClientEnd.Stereotype;
		pNewConnector.ClientEnd.Visibility = pConnector.ClientEnd.Visibility;

		// alles Tagged Values hinzufuegen
		for (int i = 0; i < pConnector.ClientEnd.TaggedValues.Count; i++)
		{
			RoleTag pRoleTag =  pConnector.ClientEnd.TaggedValues.GetAt((short)i) as RoleTag;
			string tagName = pRoleTag.Tag;
			string tagValue = pRoleTag.Value;
			RoleTag pNewRoleTag = pNewConnector.ClientEnd.TaggedValues.AddNew(tagName, tagValue) as RoleTag;
			// Each copied role tag is bound to the new connector's GUID.
			pNewRoleTag.ElementGUID = pNewConnector.ConnectorGUID;
			pNewRoleTag.Update();
		}

		pNewConnector.ClientEnd.Update();


		// setzen der Gegenrichtung der Zeile in EA-Source-Datei

		pNewConnector.SupplierEnd.Aggregation = pConnector.SupplierEnd.Aggregation;
		pNewConnector.SupplierEnd.Alias = pConnector.SupplierEnd.Alias;
		pNewConnector.SupplierEnd.AllowDuplicates = pConnector.SupplierEnd.AllowDuplicates;
		pNewConnector.SupplierEnd.Cardinality = pConnector.SupplierEnd.Cardinality;
		pNewConnector.SupplierEnd.Constraint = pConnector.SupplierEnd.Constraint;
		pNewConnector.SupplierEnd.Containment = pConnector.SupplierEnd.Containment;
		pNewConnector.SupplierEnd.Derived = pConnector.SupplierEnd.Derived;
		pNewConnector.SupplierEnd.DerivedUnion = pConnector.SupplierEnd.DerivedUnion;
		pNewConnector.SupplierEnd.IsChangeable = pConnector.SupplierEnd.IsChangeable;
		pNewConnector.SupplierEnd.IsNavigable = pConnector.SupplierEnd.IsNavigable;
		pNewConnector.SupplierEnd.Navigable = pConnector.SupplierEnd.Navigable;
		pNewConnector.SupplierEnd.Ordering = pConnector.SupplierEnd.Ordering;
		pNewConnector.SupplierEnd.Qualifier = pConnector.SupplierEnd.Qualifier;
		pNewConnector.SupplierEnd.Role = pConnector.SupplierEnd.Role;
		pNewConnector.SupplierEnd.RoleNote = pConnector.SupplierEnd.RoleNote;
		pNewConnector.SupplierEnd.Stereotype = pConnector.SupplierEnd.Stereotype;
		pNewConnector.SupplierEnd.Visibility = pConnector.SupplierEnd.Visibility;

		// alles Tagged Values hinzufuegen
		for (int i = 0; i < pConnector.SupplierEnd.TaggedValues.Count; i++)
		{
			RoleTag pRoleTag =  pConnector.SupplierEnd.TaggedValues.GetAt((short)i) as RoleTag;
			string tagName = pRoleTag.Tag;
			string tagValue = pRoleTag.Value;
			RoleTag pNewRoleTag = pNewConnector.SupplierEnd.TaggedValues.AddNew(tagName, tagValue) as RoleTag;
			pNewRoleTag.ElementGUID = pNewConnector.ConnectorGUID;
			pNewRoleTag.Update();
		}

		pNewConnector.SupplierEnd.Update();

		pElement.Update();
	}

	/// <summary>
	/// Entfernung eines Superklassen-Bezugs
	/// </summary>
	/// <param name="pElement">
	/// Objekt, dessen Superklassen-Bezug entfernt werden soll
	/// </param>
	/// <param name="baseClassName">
	/// Name der Superklasse
	/// </param>
	/// <returns>none</returns>
	public static void removeBaseClass(Element pElement,
		string baseClassName)
	{
		for (int i = 0; i < pElement.BaseClasses.Count; i++)
		{
			Element pBaseClass = pElement.BaseClasses.GetAt((short)i) as Element;
			if (pBaseClass.Name.CompareTo(baseClassName) == 0)
			{
				// Removes only the first base class with this exact name.
				pElement.BaseClasses.Delete((short)i);
				break;
			}
		}
		pElement.BaseClasses.Refresh();
		pElement.Update();
	}

	/// <summary>
	/// Entfernung einer Klasse aus dem Package
	/// </summary>
	/// <param name="pModel">
	/// Entfernung aus diesem Package
	/// </param>
	/// <param name="pElement">
	/// Entfernung dieses Elements aus dem pModel
	/// </param>
	/// <returns>none</returns>
	public static void removeClass(Package pModel, Element pElement)
	{
		// Searches this package first and then its subpackages depth-first. Deletion stops at the
		// first package that contains the element.
		for (int i = 0; i < pModel.Elements.Count; i++)
		{
			Element pClass = pModel.Elements.GetAt((short)i) as Element;
			if (pClass.ElementID == pElement.ElementID)
			{
				pModel.Elements.Delete((short)i);
				pModel.Elements.Refresh();
				pModel.Update();
				return;
			}
		}
		// Each subpackage call returns on its own, so the outer loop continues after a match in a
		// subpackage. Deletion uses ElementID, so nothing further matches.
		for (int i = 0; i < pModel.Packages.Count; i++)
			removeClass(pModel.Packages.GetAt((short)i) as Package, pElement);
	}

	/// <summary>
	/// Entfernung eines Attributs
	/// </summary>
	/// <param name="pElement">
	/// Entfernung aus diesem Element
	/// </param>
	/// <param name="pAttribute">
	/// Entfernung dieses Attributs
	/// </param>
	/// <returns>none</returns>
	public static void removeAttribute(Element pElement, Attribute pAttribute)
	{
		for (int i = 0; i < pElement.Attributes.Count; i++)
		{
			Attribute pThisAttribute = pElement.Attributes.GetAt((short)i) as Attribute;
			if (pThisAttribute.AttributeID == pAttribute.AttributeID)
			{
				pElement.Attributes.Delete((short)i);
				pElement.Attributes.Refresh();
				pElement.Update();
				break;
			}
		}
	}

	/// <summary>
	/// Entfernung einer Assoziation
	/// </summary>
	/// <param name="pElement">
	/// Entfernung aus diesem Element
	/// </param>
	/// <param name="pConnector">
	/// Entfernung dieser Assoziation
	/// </param>
	/// <returns>none</returns>
	public static void removeConnector(Element pElement, Connector pConnector)
	{
		for (int i = 0; i < pElement.Connectors.Count; i++)
		{
			Connector pThisConnector = pElement.Connectors.GetAt((short)i) as Connector;
			if (pThisConnector.ConnectorID == pConnector.ConnectorID)
			{
				pElement.Connectors.Delete((short)i);
				pElement.Connectors.Refresh();
				pElement.Update();
				break;
			}
		}
	}

	/// <summary>
	/// Entfernung einer Generalisierung
	/// </summary>
	/// <param name="pElement">
	/// Entfernung aus diesem Element
	/// </param>
	/// <param name="pBaseClass">
	/// Entfernung der Beziehung zu dieser pBaseClass
	/// </param>
	/// <returns>none</returns>
	public static void removeGeneralization(Element pElement, Element pBaseClass)
	{
		for (int i = 0; i < pElement.Connectors.Count; i++)
		{
			// Deleting by the current index without adjusting it skips the connector that slides
			// into that position. Refresh only runs after the loop.
			short iDelete = (short)i;
			Connector pThisConnector = pElement.Connectors.GetAt(iDelete) as Connector;
			if (pThisConnector.Type.CompareTo("Generalization") == 0)
			{
				int sourceID = pThisConnector.ClientID;
				int targetID = pThisConnector.SupplierID;
				if (pBaseClass.ElementID == sourceID || pBaseClass.ElementID == targetID)
					pElement.Connectors.Delete(iDelete);
			}
		}
		pElement.Connectors.Refresh();
	}

	/// <summary>
	/// Setzung eines ConnectorEnds auf obligatorisch
	/// </summary>
	/// <param name="pElement">
	/// Element, zu dem das ConnectorEnd gehört
	/// </param>
	/// <param name="pConnectorEnd">
	/// dieses ConnectorEnd
	/// </param>
	/// <returns>none</returns>
	public static void changeToMandatory(Element pElement, ConnectorEnd pConnectorEnd)
	{
		// Raises a lower bound of "0" to "1" and writes "unbounded" back as "*". "0..1" becomes
		// "1", and "0..*" becomes "1..*". A single value such as "1" is its own upper bound.
		string lowerBound = getLowerBound(pConnectorEnd.Cardinality);
		string upperBound = getUpperBound(pConnectorEnd.Cardinality);
		if (lowerBound.CompareTo("0") == 0)
			lowerBound = "1";
		if (upperBound == null)
			upperBound = lowerBound;
		if (upperBound.CompareTo("unbounded") == 0)
			upperBound = "*";
		string cardinality;
		if (lowerBound.CompareTo(upperBound) == 0)
			cardinality = lowerBound;
		else
			cardinality = lowerBound + ".." + upperBound;
		pConnectorEnd.Cardinality = cardinality;
		pConnectorEnd.Update();
		pElement.Connectors.Refresh();
		pElement.Update();
	}

	/// <summary>
	/// Setzung eines Attributs auf obligatorisch
	/// </summary>
	/// <param name="pElement">
	/// Element, zu dem das Attribut gehört
	/// </param>
	/// <param name="pAttribute">
	/// dieses Attribut
	/// </param>
	/// <returns>none</returns>
	public static void changeToMandatory(Element pElement, Attribute pAttribute)
	{
		if (pAttribute.LowerBound.CompareTo("0") == 0)
		{
			pAttribute.LowerBound = "1";
			pAttribute.Update();
			pElement.Attributes.Refresh();
			pElement.Update();
		}
	}

	/// <summary>
	/// Holt alle in pPackage und seinen Unter-Packages enthaltenen Diagramme
	/// </summary>
	/// <param name="pPackage">
	/// Package, in dem die Diagramme enthalten sein sollen.
	/// </param>
	/// <param name="diagramList">
	/// Hier werden die UML-Diagramme zurückgegeben
	/// </param>
	/// <returns>Anzahl UML-Diagramme in der Liste</returns>
	public static int getUMLDiagramsRecursive(Package pPackage, ArrayList diagramList)
	{
		ArrayList packageList = new ArrayList();

		getPackagesRecursive(pPackage, packageList);

		getUMLDiagrams(pPackage, diagramList);

		foreach(Package package in packageList)
		{
			getUMLDiagrams(package, diagramList);
		}

		return diagramList.Count;
	}

	/// <summary>
	/// Holt alle in pPackage enthaltenen Diagramme
	/// </summary>
	/// <param name="pPackage">
	/// Package, in dem die Diagramme enthalten sein sollen.
	/// </param>
	/// <param name="diagramList">
	/// Hier werden die UML-Diagramme zurückgegeben
	/// </param>
	/// <returns>Anzahl UML-Diagramme, die im Package enthalten sind</returns>
	public static int getUMLDiagrams(Package pPackage, ArrayList diagramList)
	{
		int i = 0;
		if (0 < pPackage.Diagrams.Count)
			do
			{
				Diagram pDiagram = pPackage.Diagrams.GetAt((short)i) as Diagram;
				diagramList.Add (pDiagram);
				i++;
			}
			while (i < pPackage.Diagrams.Count);
		return pPackage.Diagrams.Count;
	}

	/// <summary>
	/// Holt die Liste der UML-Packages, über die die aktuelle "pPackage" referenziert wird.
	/// Das sind alle UML-Packages, in denen eine Beziehung zu einer Source- oder Target-Klasse
	/// in pPackage besteht.
	/// </summary>
	/// <param name="pRepository">
	/// Repository
	/// </param>
	/// <param name="pPackage">
	/// Package, dessen Referenzen abgefragt werden sollen
	/// </param>
	/// <param name="packageList">
	/// Liste der besagten Packages
	/// </param> 
	/// <returns>Anzahl aller UML-Packages</returns>
	public static int getReferingPackages(EA.Repository pRepository, Package pPackage, ArrayList packageList)
	{
		// A package without a backing Element makes this throw before any connector is read.
		int packageID0 = pPackage.Element.ElementID;
		int i = 0;
		if (0 < pPackage.Connectors.Count)
			do
			{
				Connector pConnector = pPackage.Connectors.GetAt((short)i) as Connector;
				Element pTargetElement = pRepository.GetElementByID(pConnector.SupplierID);
				string targetName = pTargetElement.Name;

				Element pSourceElement = pRepository.GetElementByID(pConnector.ClientID);
				string sourceName = pSourceElement.Name;
				if (pConnector.Type.CompareTo("Dependency") == 0)
				{
					// Uses the end that is not this package's own element, but adds the supplier
					// element in either case.
					ConnectorEnd navEnd = pConnector.SupplierID != pPackage.Element.ElementID ? pConnector.SupplierEnd : pConnector.ClientEnd;
					if (navEnd.IsNavigable)
					{
						int ID = pConnector.SupplierID;
						pTargetElement = pRepository.GetElementByID(ID);
						packageList.Add (pTargetElement);
					}
				}
				i++;
			}
			while (i < pPackage.Connectors.Count);
		return packageList.Count;
	}

	/// <summary>
	/// Holt den TaggedValue-String für das angegebene TaggedValue eines ConnectorEnds (Role)
	/// </summary>
	/// <param name="pConnectorEnd">
	/// ConnectorEnd (Role), von dem die TaggedValues geholt werden sollen
	/// </param>
	/// <param name="taggedValueName">
	/// Name des abzufragenden TaggedValues
	/// </param> 
	/// <returns>TaggedValue</returns>
	public static string getTaggedValue(ConnectorEnd pConnectorEnd, string taggedValueName)
	{
		int j = 0;
		if (0 < pConnectorEnd.TaggedValues.Count)
			do
			{
				RoleTag pRoleTag = pConnectorEnd.TaggedValues.GetAt((short)j) as RoleTag;
				string value = pRoleTag.Value;
				if (pRoleTag.Tag.CompareTo(taggedValueName) == 0)
				{
					// Role tag values can carry a trailing "$..." part. Only the text before the
					// first '$' is returned, for example "true$x" gives "true".
					int i = value.IndexOf("$", 0);
					if (i >= 0)
						value = value.Substring(0, i);
					return value;
				}
				j++;
			}
			while (j < pConnectorEnd.TaggedValues.Count);
		// An empty string means the tag is missing, and callers compare against "".
		return "";
	}

	/// <summary>
	/// Holt den TaggedValue-String für das angegebene TaggedValue eines Attributs
	/// </summary>
	/// <param name="pAttribute">
	/// Attributs, von dem die TaggedValues geholt werden sollen
	/// </param>
	/// <param name="taggedValueName">
	/// Name des abzufragenden TaggedValues
	/// </param> 
	/// <returns>TaggedValue</returns>
	public static string getTaggedValue(Attribute pAttribute, string taggedValueName)
	{
		int i = 0;
		if (0 < pAttribute.TaggedValues.Count)
			do
			{
				AttributeTag pAttTag = pAttribute.TaggedValues.GetAt((short)i) as AttributeTag;
				if (pAttTag.Name.CompareTo(taggedValueName) == 0)
					return pAttTag.Value;
				i++;
			}
			while (i < pAttribute.TaggedValues.Count);
		return "";
	}

	/// <summary>
	/// Holt den TaggedValue-String für das angegebene TaggedValue (xmlns) eines Elements
	/// </summary>
	/// <param name="pElement">
	/// Element, von dem die TaggedValues geholt werden sollen
	/// </param>
	/// <param name="taggedValueName">
	/// Name des abzufragenden TaggedValues
	/// </param> 
	/// <returns>TaggedValue (xmlns)</returns>
	public static string getTaggedValue(Element pElement, string taggedValueName)
	{
		int i = 0;
		if (0 < pElement.TaggedValues.Count)
			do
			{
				TaggedValue pTaggedValue = pElement.TaggedValues.GetAt((short)i) as TaggedValue;
				if (pTaggedValue.Name.CompareTo(taggedValueName) == 0)
					return pTaggedValue.Value;
				i++;
			}
			while (i < pElement.TaggedValues.Count);
		return "";
	}

	/// <summary>
	/// Holt den TaggedValue-String für das angegebene TaggedValue (xmlns) eines Packages
	/// </summary>
	/// <param name="pPackage">
	/// Package, von dem die TaggedValues geholt werden sollen
	/// </param>
	/// <param name="taggedValueName">
	/// Name des abzufragenden TaggedValues
	/// </param> 
	/// <returns>TaggedValue (xmlns)</returns>
	public static string getTaggedValue(Package pPackage, string taggedValueName)
	{
		// A package without a backing Element has no tagged values. COM errors while reading them
		// are turned into "" as well.
		try
		{
			if (pPackage.Element == null)
				return "";
			int i = 0;
			while (i < pPackage.Element.TaggedValues.Count)
			{
				TaggedValue pTaggedValue =  pPackage.Element.TaggedValues.GetAt((short)i) as TaggedValue;
				if (pTaggedValue.Name.CompareTo(taggedValueName) == 0)
					return pTaggedValue.Value;
				i++;
			}
		}
		catch (System.Runtime.InteropServices.COMException)
		{
			return "";
		}
		return "";
	}

	/// <summary>
	/// Holt die UML-TaggedValues (xmlns) aus den Packages
	/// </summary>
	/// <param name="pConnectorEnd">
	/// ConnectorEnd (Role), von dem die TaggedValues geholt werden sollen
	/// </param>
	/// <param name="taggedValueName">
	/// Name des abzufragenden TaggedValues
	/// </param>
	/// <param name="pValues">
	/// empfangende Liste von String TaggedValues
	/// </param> 
	/// <returns>Anzahl Versionen</returns>
	public static int getTaggedValues(ConnectorEnd pConnectorEnd, string taggedValueName, ArrayList pValues)
	{
		int i = 0;
		if (0 < pConnectorEnd.TaggedValues.Count)
			do
			{
				RoleTag pRoleTag = pConnectorEnd.TaggedValues.GetAt((short)i) as RoleTag;
				if (pRoleTag.Tag.CompareTo(taggedValueName) == 0)
					pValues.Add (pRoleTag.Value);
				i++;
			}
			while (i < pConnectorEnd.TaggedValues.Count);
		return pValues.Count;
	}

	/// <summary>
	/// Holt die UML-TaggedValues (xmlns) aus den Packages
	/// </summary>
	/// <param name="pAttribute">
	/// Attribut, von dem die TaggedValues geholt werden sollen
	/// </param>
	/// <param name="taggedValueName">
	/// Name des abzufragenden TaggedValues
	/// </param>
	/// <param name="pValues">
	/// empfangende Liste von String TaggedValues
	/// </param> 
	/// <returns>Anzahl Versionen</returns>
	public static int getTaggedValues(Attribute pAttribute, string taggedValueName, ArrayList pValues)
	{
		int i = 0;
		if (0 < pAttribute.TaggedValues.Count)
			do
			{
				AttributeTag pAttTag = pAttribute.TaggedValues.GetAt((short)i) as AttributeTag;
				if (pAttTag.Name.CompareTo(taggedValueName) == 0)
					pValues.Add (pAttTag.Value);
				i++;
			}
			while (i < pAttribute.TaggedValues.Count);
		return pValues.Count;
	}

	/// <summary>
	/// Holt die UML-TaggedValues (xmlns) aus den Packages
	/// </summary>
	/// <param name="pElement">
	/// Element, von dem die TaggedValues geholt werden sollen
	/// </param>
	/// <param name="taggedValueName">
	/// Name des abzufragenden TaggedValues
	/// </param>
	/// <param name="pValues">
	/// empfangende Liste von String TaggedValues
	/// </param> 
	/// <returns>Anzahl Versionen</returns>
	public static int getTaggedValues(Element pElement, string taggedValueName, ArrayList pValues)
	{
		int i = 0;
		if (0 < pElement.TaggedValues.Count)
			do
			{
				TaggedValue pTaggedValue = pElement.TaggedValues.GetAt((short)i) as TaggedValue;
				if (pTaggedValue.Name.CompareTo(taggedValueName) == 0)
					pValues.Add (pTaggedValue.Value);
				i++;
			}
			while (i < pElement.TaggedValues.Count);
		return pValues.Count;
	}

	/// <summary>
	/// Holt die UML-TaggedValues (xmlns) aus den Packages
	/// </summary>
	/// <param name="pPackage">
	/// Package, von dem die TaggedValues geholt werden sollen
	/// </param>
	/// <param name="taggedValueName">
	/// Name des abzufragenden TaggedValues
	/// </param>
	/// <param name="pValues">
	/// empfangende Liste von String TaggedValues
	/// </param> 
	/// <returns>Anzahl Versionen</returns>
	public static int getTaggedValues(Package pPackage, string taggedValueName, ArrayList pValues)
	{
		try
		{
			if (pPackage.Element == null)
				return 0;
			int i = 0;
			while (i < pPackage.Element.TaggedValues.Count)
			{
				TaggedValue pTaggedValue =  pPackage.Element.TaggedValues.GetAt((short)i) as TaggedValue;
				if (pTaggedValue.Name.CompareTo(taggedValueName) == 0)
					pValues.Add (pTaggedValue.Value);
				i++;
			}
			return pValues.Count;
		}
		catch (System.Runtime.InteropServices.COMException)
		{
			return pValues.Count;
		}
	}

	/// <summary>
	/// Holt die UML-TaggedValue-Anzahl im einem ConnectorEnd (Role)
	/// </summary>
	/// <param name="pConnectorEnd">
	/// ConnectorEnd (Role), von dem die TaggedValues geholt werden sollen
	/// </param>
	/// <param name="taggedValueName">
	/// Name des abzufragenden TaggedValues
	/// </param>
	/// <returns>Anzahl TaggedValues</returns>
	public static int getTaggedValueAnz(ConnectorEnd pConnectorEnd, string taggedValueName)
	{
		int i;
		int n = 0;
		i = 0;
		if (0 < pConnectorEnd.TaggedValues.Count)
			do
			{
				RoleTag pRoleTag = pConnectorEnd.TaggedValues.GetAt((short)i) as RoleTag;
				if (pRoleTag.Tag.CompareTo(taggedValueName) == 0)
					n++;
				i++;
			}
			while (i < pConnectorEnd.TaggedValues.Count);
		return n;
	}

	/// <summary>
	/// Holt die UML-TaggedValue-Anzahl im einem Attribut
	/// </summary>
	/// <param name="pAttribute">
	/// Attribut, von dem die TaggedValues geholt werden sollen
	/// </param>
	/// <param name="taggedValueName">
	/// Name des abzufragenden TaggedValues
	/// </param>
	/// <returns>Anzahl TaggedValues</returns>
	public static int getTaggedValueAnz(Attribute pAttribute, string taggedValueName)
	{
		int i;
		int n = 0;
		i = 0;
		if (0 < pAttribute.TaggedValues.Count)
			do
			{
				AttributeTag pAttTag = pAttribute.TaggedValues.GetAt((short)i) as AttributeTag;
				if (pAttTag.Name.CompareTo(taggedValueName) == 0)
					n++;
				i++;
			}
			while (i < pAttribute.TaggedValues.Count);
		return n;
	}

	/// <summary>
	/// Holt die UML-TaggedValue-Anzahl in einem Element
	/// </summary>
	/// <param name="pElement">
	/// Elements, von der die TaggedValues geholt werden sollen
	/// </param>
	/// <param name="taggedValueName">
	/// Name des abzufragenden TaggedValues
	/// </param>
	/// <returns>Anzahl TaggedValues</returns>
	public static int getTaggedValueAnz(Element pElement, string taggedValueName)
	{
		int i;
		int n = 0;
		i = 0;
		if (0 < pElement.TaggedValues.Count)
			do
			{
				TaggedValue pTaggedValue = pElement.TaggedValues.GetAt((short)i) as TaggedValue;
				if (pTaggedValue.Name.CompareTo(taggedValueName) == 0)
					n++;
				i++;
			}
			while (i < pElement.TaggedValues.Count);
		return n;
	}

	/// <summary>
	/// Holt die UML-TaggedValue-Anzahl in einem Package
	/// </summary>
	/// <param name="pPackage">
	/// Package, von dem die TaggedValues geholt werden sollen
	/// </param>
	/// <param name="taggedValueName">
	/// Name des abzufragenden TaggedValues
	/// </param>
	/// <returns>Anzahl TaggedValues</returns>
	public static int getTaggedValueAnz(Package pPackage, string taggedValueName)
	{
		int i;
		int n = 0;
		try
		{
			if (pPackage.Element == null)
				return 0;
			i = 0;
			while (i < pPackage.Element.TaggedValues.Count)
			{
				TaggedValue pTaggedValue =  pPackage.Element.TaggedValues.GetAt((short)i) as TaggedValue;
				if (pTaggedValue.Name.CompareTo(taggedValueName) == 0)
					n++;
				i++;
			}
			return n;
		}
		catch (System.Runtime.InteropServices.COMException)
		{
			return n;
		}
	}

	/// <summary>
	/// Löscht ein TaggedValue für ein ConnectorEnd
	/// </summary>
	/// <param name="pConnectorEnd">
	/// das ConnectorEnd, dessen TaggedValue gelöscht werden soll
	/// </param>
	/// <param name="taggedValueName">
	/// der Name des TaggedValues, das gelöscht werden soll
	/// </param>
	/// <returns>Anzahl der gelöschten TaggedValues</returns>
	public static int deleteTaggedValue(ConnectorEnd pConnectorEnd, string taggedValueName)
	{
		int i;
		int index = -1;
		int iDel = 0;
		int taggedValueAnz = getTaggedValueAnz(pConnectorEnd, taggedValueName);
		// Each round finds the first remaining match, deletes it and refreshes, so indices stay
		// valid after a Delete. The count fixed at the start limits how many rounds run.
		if (taggedValueAnz > 0)
			do
			{
				i = 0;
				if (0 < pConnectorEnd.TaggedValues.Count)
					do
					{
						RoleTag pRoleTag = pConnectorEnd.TaggedValues.GetAt((short)i) as RoleTag;
						if (taggedValueName.CompareTo(pRoleTag.Tag) == 0)
						{
							index = i;
							break;
						}
						i++;
					}
					while (i < pConnectorEnd.TaggedValues.Count);
				// index is not reset between rounds. After the first deletion, the else branch
				// here can only be reached in the very first round.
				if (index >= 0)
				{
					pConnectorEnd.TaggedValues.Delete((short)index);
					pConnectorEnd.TaggedValues.Refresh();
					taggedValueAnz--;
					iDel++;
				}
				else
					return iDel;
			}
			while (taggedValueAnz > 0);
		pConnectorEnd.Update();
		return iDel;
	}

	/// <summary>
	/// Löscht ein TaggedValue für ein Attribut
	/// </summary>
	/// <param name="pAttribute">
	/// das Attribut, dessen TaggedValue gelöscht werden soll
	/// </param>
	/// <param name="taggedValueName">
	/// der Name des TaggedValues, das gelöscht werden soll
	/// </param>
	/// <returns>Anzahl der gelöschten TaggedValues</returns>
	public static int deleteTaggedValue(Attribute pAttribute, string taggedValueName)
	{
		int i;
		int index = -1;
		int iDel = 0;
		int taggedValueAnz = getTaggedValueAnz(pAttribute, taggedValueName);
		if (taggedValueAnz > 0)
			do
			{
				i = 0;
				if (0 < pAttribute.TaggedValues.Count)
					do
					{
						AttributeTag pAttTag = pAttribute.TaggedValues.GetAt((short)i) as AttributeTag;
						if (taggedValueName.CompareTo(pAttTag.Name) == 0)
						{
							index = i;
							break;
						}
						i++;
					}
					while (i < pAttribute.TaggedValues.Count);
				if (index >= 0)
				{
					pAttribute.TaggedValues.Delete((short)index);
					pAttribute.TaggedValues.Refresh();
					taggedValueAnz--;
					iDel++;
				}
				else
					return iDel;
			}
			while (taggedValueAnz > 0);
		pAttribute.Update();
		return iDel;
	}

	/// <summary>
	/// Löscht ein TaggedValue für ein Element
	/// </summary>
	/// <param name="pElement">
	/// das Element, dessen TaggedValue gelöscht werden soll
	/// </param>
	/// <param name="taggedValueName">
	/// der Name des TaggedValues, das gelöscht werden soll
	/// </param>
	/// <returns>Anzahl der gelöschten TaggedValues</returns>
	public static int deleteTaggedValue(Element pElement, string taggedValueName)
	{
		int i;
		int index = -1;
		int iDel = 0;
		int taggedValueAnz = getTaggedValueAnz(pElement, taggedValueName);
		if (taggedValueAnz > 0)
			do
			{
				i = 0;
				if (0 < pElement.TaggedValues.Count)
					do
					{
						TaggedValue pTaggedValue = pElement.TaggedValues.GetAt((short)i) as TaggedValue;
						if (taggedValueName.CompareTo(pTaggedValue.Name) == 0)
						{
							index = i;
							break;
						}
						i++;
					}
					while (i < pElement.TaggedValues.Count);
				if (index >= 0)
				{
					pElement.TaggedValues.Delete((short)index);
					pElement.TaggedValues.Refresh();
					taggedValueAnz--;
					iDel++;
				}
				else
					return iDel;
			}
			while (taggedValueAnz > 0);
		pElement.Update();
		return iDel;
	}

	/// <summary>
	/// Löscht ein TaggedValue für ein Package
	/// </summary>
	/// <param name="pPackage">
	/// das Package, dessen TaggedValue gelöscht werden soll
	/// </param>
	/// <param name="taggedValueName">
	/// der Name des TaggedValues, das gelöscht werden soll
	/// </param>
	/// <returns>Anzahl der gelöschten TaggedValues</returns>
	public static int deleteTaggedValue(Package pPackage, string taggedValueName)
	{
		int i;
		int index = -1;
		int iDel = 0;
		// getTaggedValueAnz returns 0 when Element is null, so the loop body that dereferences
		// Element is never reached in that case.
		int taggedValueAnz = getTaggedValueAnz(pPackage, taggedValueName);
		if (taggedValueAnz > 0)
			do
			{
				i = 0;
				if (0 < pPackage.Element.TaggedValues.Count)
					do
					{
						TaggedValue pTaggedValue =  pPackage.Element.TaggedValues.GetAt((short)i) as TaggedValue;
						if (taggedValueName.CompareTo(pTaggedValue.Name) == 0)
						{
							index = i;
							break;
						}
						i++;
					}
					while (i < pPackage.Element.TaggedValues.Count);
				if (index >= 0)
				{
					pPackage.Element.TaggedValues.Delete((short)index);
					pPackage.Element.TaggedValues.Refresh();
					taggedValueAnz--;
					iDel++;
				}
				else
					return iDel;
			}
			while (taggedValueAnz > 0);
		pPackage.Element.Update();
		pPackage.Update();
		return iDel;
	}

	/// <summary>
	/// Setzt ein TaggedValue für ein ConnectorEnd
	/// </summary>
	/// <param name="pConnectorEnd">
	/// das ConnectorEnd, für das das TaggedValue gesetzt werden soll
	/// </param>
	/// <param name="name">
	/// der Name des TaggedValues, das gesetzt werden soll
	/// </param>
	/// <param name="value">
	/// der Wert des TaggedValues, das gesetzt werden soll
	/// </param>
	/// <returns></returns>
	public static void setTaggedValue(ConnectorEnd pConnectorEnd, string name, string value)
	{
		// Updates the first tag with this name if one exists, otherwise appends a new one.
		// Duplicate names beyond the first are left as they are.
		if (pConnectorEnd.TaggedValues != null)
		{
			pConnectorEnd.TaggedValues.Refresh();
			RoleTag pRoleTag = null;
			int taggedValueAnz = pConnectorEnd.TaggedValues.Count;
			for (int i = 0; i < taggedValueAnz; i++)
			{
				RoleTag pThisRoleTag = pConnectorEnd.TaggedValues.GetAt((short)i) as RoleTag;
				if (pThisRoleTag.Tag.CompareTo(name) == 0)
				{
					pRoleTag = pThisRoleTag;
					break;
				}
			}

			if (pRoleTag != null)
			{
				pRoleTag.Value = value;
			}
			else
			{
				pRoleTag = pConnectorEnd.TaggedValues.AddNew(name, value) as RoleTag;
			}
			// Update persists either the edited value or the new tag. A rename or any other edit
			// is lost without it.
			pRoleTag.Update();
			pConnectorEnd.TaggedValues.Refresh();
		}
	}

	/// <summary>
	/// Setzt ein TaggedValue für ein Attribut
	/// </summary>
	/// <param name="pAttribute">
	/// das Attribut, für das das TaggedValue gesetzt werden soll
	/// </param>
	/// <param name="name">
	/// der Name des TaggedValues, das gesetzt werden soll
	/// </param>
	/// <param name="value">
	/// der Wert des TaggedValues, das gesetzt werden soll
	/// </param>
	/// <returns></returns>
	public static void setTaggedValue(Attribute pAttribute, string name, string value)
	{
		AttributeTag pAttributeTag = null;
		for (int i = 0; i < pAttribute.TaggedValues.Count; i++)
		{
			AttributeTag pThisAttributeTag = pAttribute.TaggedValues.GetAt((short)i) as AttributeTag;
			if (pThisAttributeTag.Name.CompareTo(name) == 0)
			{
				pAttributeTag = pThisAttributeTag;
				break;
			}
		}

		if (pAttributeTag != null)
		{
			pAttributeTag.Value = value;
		}
		else
		{
			pAttributeTag = pAttribute.TaggedValues.AddNew(name, value) as AttributeTag;
		}
		pAttributeTag.Update();
		pAttribute.TaggedValues.Refresh();
	}

	/// <summary>
	/// Setzt ein TaggedValue für ein Element
	/// </summary>
	/// <param name="pElement">
	/// das Element, für das das TaggedValue gesetzt werden soll
	/// </param>
	/// <param name="name">
	/// der Name des TaggedValues, das gesetzt werden soll
	/// </param>
	/// <param name="value">
	/// der Wert des TaggedValues, das gesetzt werden soll
	/// </param>
	/// <returns></returns>
	public static void setTaggedValue(Element pElement, string name, string value)
	{
		TaggedValue pTaggedValue = null;
		for (int i = 0; i < pElement.TaggedValues.Count; i++)
		{
			TaggedValue pThisTaggedValue = pElement.TaggedValues.GetAt((short)i) as TaggedValue;
			if (pThisTaggedValue.Name.CompareTo(name) == 0)
			{
				pTaggedValue = pThisTaggedValue;
				break;
			}
		}

		if (pTaggedValue != null)
		{
			pTaggedValue.Value = value;
		}
		else
		{
			pTaggedValue = pElement.TaggedValues.AddNew(name, value) as TaggedValue;
		}
		pTaggedValue.Update();
		pElement.TaggedValues.Refresh();
	}

	/// <summary>
	/// Setzt ein TaggedValue für ein Package
	/// </summary>
	/// <param name="pPackage">
	/// das Package, für das das TaggedValue gesetzt werden soll
	/// </param>
	/// <param name="name">
	/// der Name des TaggedValues, das gesetzt werden soll
	/// </param>
	/// <param name="value">
	/// der Wert des TaggedValues, das gesetzt werden soll
	/// </param>
	/// <returns></returns>
	public static void setTaggedValue(Package pPackage, string name, string value)
	{
		// A package without a backing Element is silently left unchanged.
		if (pPackage.Element != null)
		{
			TaggedValue pTaggedValue = null;
			for (int i = 0; i < pPackage.Element.TaggedValues.Count; i++)
			{
				TaggedValue pThisTaggedValue = pPackage.Element.TaggedValues.GetAt((short)i) as TaggedValue;
				if (pThisTaggedValue.Name.CompareTo(name) == 0)
				{
					pTaggedValue = pThisTaggedValue;
					break;
				}
			}

			if (pTaggedValue != null)
			{
				pTaggedValue.Value = value;
			}
			else
			{
				pTaggedValue = pPackage.Element.TaggedValues.AddNew(name, value) as TaggedValue;
			}
			pTaggedValue.Update();
			pPackage.Update();
			pPackage.Element.Update();
			pPackage.Element.TaggedValues.Refresh();
		}
	}

	/// <summary>
	/// Umbenennung tagged values
	/// </summary>
	/// <param name="pConnectorEnd">
	/// connector end
	/// </param>
	/// <param name="nameOld">
	/// alter Name
	/// </param>
	/// <param name="nameNew">
	/// neuer Name
	/// </param>
	/// <returns>
	/// Anzahl umbenannter Tagged values
	/// </returns>
	public static int renameTaggedValue(ConnectorEnd pConnectorEnd, string nameOld, string nameNew)
	{
		int i;
		int taggedValueRenameAnz = 0;
		if (pConnectorEnd.TaggedValues == null)
			return 0;
		i = 0;
		if (0 < pConnectorEnd.TaggedValues.Count)
			do
			{
				RoleTag pRoleTag = pConnectorEnd.TaggedValues.GetAt((short)i) as RoleTag;
				if (pRoleTag.Tag.CompareTo(nameOld) == 0)
				{
					// Renames every matching tag, not only the first, and returns how many were
					// renamed.
					pRoleTag.Tag = nameNew;
					pRoleTag.Update();
					taggedValueRenameAnz++;
				}
				i++;
			}
			while (i < pConnectorEnd.TaggedValues.Count);
		pConnectorEnd.TaggedValues.Refresh();
		return taggedValueRenameAnz;
	}

	/// <summary>
	/// Umbenennung tagged values
	/// </summary>
	/// <param name="pAttribute">
	/// attribut
	/// </param>
	/// <param name="nameOld">
	/// alter Name
	/// </param>
	/// <param name="nameNew">
	/// neuer Name
	/// </param>
	/// <returns>
	/// Anzahl umbenannter Tagged values
	/// </returns>
	public static int renameTaggedValue(Attribute pAttribute, string nameOld, string nameNew)
	{
		int i;
		int taggedValueRenameAnz = 0;
		i = 0;
		if (0 < pAttribute.TaggedValues.Count)
			do
			{
				AttributeTag pAttTag = pAttribute.TaggedValues.GetAt((short)i) as AttributeTag;
				if (pAttTag.Name.CompareTo(nameOld) == 0)
				{
					pAttTag.Name = nameNew;
					pAttTag.Update();
					taggedValueRenameAnz++;
				}
				i++;
			}
			while (i < pAttribute.TaggedValues.Count);
		pAttribute.TaggedValues.Refresh();
		return taggedValueRenameAnz;
	}

	/// <summary>
	/// Umbenennung tagged values
	/// </summary>
	/// <param name="pElement">
	/// element
	/// </param>
	/// <param name="nameOld">
	/// alter Name
	/// </param>
	/// <param name="nameNew">
	/// neuer Name
	/// </param>
	/// <returns>
	/// Anzahl umbenannter Tagged values
	/// </returns>
	public static int renameTaggedValue(Element pElement, string nameOld, string nameNew)
	{
		int i;
		int taggedValueRenameAnz = 0;
		i = 0;
		if (0 < pElement.TaggedValues.Count)
			do
			{
				TaggedValue pTaggedValue = pElement.TaggedValues.GetAt((short)i) as TaggedValue;
				if (pTaggedValue.Name.CompareTo(nameOld) == 0)
				{
					pTaggedValue.Name = nameNew;
					pTaggedValue.Update();
					taggedValueRenameAnz++;
				}
				i++;
			}
			while (i < pElement.TaggedValues.Count);
		pElement.TaggedValues.Refresh();
		return taggedValueRenameAnz;
	}

	/// <summary>
	/// Umbenennung tagged values
	/// </summary>
	/// <param name="pPackage">
	/// package
	/// </param>
	/// <param name="nameOld">
	/// alter Name
	/// </param>
	/// <param name="nameNew">
	/// neuer Name
	/// </param>
	/// <returns>
	/// Anzahl umbenannter Tagged values
	/// </returns>
	public static int renameTaggedValue(Package pPackage, string nameOld, string nameNew)
	{
		int i;
		int taggedValueRenameAnz = 0;
		if (pPackage.Element == null)
			return 0;
		i = 0;
		if (0 < pPackage.Element.TaggedValues.Count)
			do
			{
				TaggedValue pTaggedValue =  pPackage.Element.TaggedValues.GetAt((short)i) as TaggedValue;
				if (pTaggedValue.Name.CompareTo(nameOld) == 0)
				{
					pTaggedValue.Name = nameNew;
					pTaggedValue.Update();
					taggedValueRenameAnz++;
				}
				i++;
			}
			while (i < pPackage.Element.TaggedValues.Count);
		pPackage.Update();
		pPackage.Element.Update();
		pPackage.Element.TaggedValues.Refresh();
		return taggedValueRenameAnz;
	}

	/// <summary>
	/// Holt allen Attributen (nach SeqNum sortiert) zu einem Objekt
	/// </summary>
	/// <param name="pElement">
	/// Objekt, dessen Attribut-Liste benötigt werden
	/// </param>
	/// <param name="attributeList">
	/// Liste der Attribute (nach SeqNum sortiert)
	/// </param>
	/// <param name="elementList">
	/// Liste der Elemente eines Attributs (nach SeqNum sortiert)
	/// </param>
	/// <returns>
	/// Anzahl der Attribute
	/// </returns>
	public int getElementAttributesAndRelations(Element pElement, SortedList attributeList, SortedList elementList)
	{
		Connector pConnector;
		int sequenceNumber = 0;
		ConnectorEnd pConnectorEnd;
		String elementName = pElement.Name;
		for (int i = 0; i < pElement.Attributes.Count; i++)
		{
			Attribute pAttribute = pElement.Attributes.GetAt((short)i) as Attribute;
			// Attributes without a "sequenceNumber" tag get the last number plus 100. With tags
			// 100 and 300 followed by an untagged attribute, the untagged one gets 400.
			// Convert.ToInt32 throws on a value that is not numeric.
			string seqNumberString = getTaggedValue(pAttribute, "sequenceNumber");
			if (seqNumberString.CompareTo("") == 0)
			{
				sequenceNumber += 100;
			}
			else
				sequenceNumber = Convert.ToInt32(seqNumberString);
			// SortedList.Add throws when two properties share a sequence number. Attributes and
			// association roles share one key space, so a role may not reuse an attribute's
			// number.
			attributeList.Add(sequenceNumber, pAttribute);
			elementList.Add(sequenceNumber, elementName);
		}

		for (int i = 0; i < pElement.Connectors.Count; i++)
		{
			pConnector = pElement.Connectors.GetAt((short)i) as Connector;
			if (pConnector.Type.CompareTo("Association") == 0 || pConnector.Type.CompareTo("Aggregation") == 0)
			{
				string clientSideRoleName = pConnector.ClientEnd.Role;
				int clientElementID = pConnector.ClientID;

				// For a self-association the end that carries the client role name is used. For
				// any other association the end on the far side from pElement is used.
				if (clientElementID == pConnector.SupplierID)
				{
					// Association auf die gleiche Klasse
					if (clientSideRoleName.CompareTo("") != 0)
						pConnectorEnd = pConnector.ClientEnd;
					else
						pConnectorEnd = pConnector.SupplierEnd;
				}
				else if (pConnector.SupplierID != pElement.ElementID)
					pConnectorEnd = pConnector.SupplierEnd;
				else
					pConnectorEnd = pConnector.ClientEnd;

				// Only named roles count as properties. A named role without a sequence number is
				// reported in the list box and left out, and sequenceNumber keeps its last value
				// for any attributes that follow.
				if (pConnectorEnd.Role.CompareTo("") != 0)
				{
					string rolleName = pConnectorEnd.Role;
					string seqNumberString = getTaggedValue(pConnectorEnd, "sequenceNumber");
					if (seqNumberString == null || seqNumberString.CompareTo("") == 0)
					{
						String msg = "!!!!! Fehlende Sequence Number: Elementname = "
							+ elementName + "; PropertyName = " + rolleName;
						listBoxAusgaben.Items.Add(msg);
					}
					else	
					{
						sequenceNumber = Convert.ToInt32(seqNumberString);
						attributeList.Add(sequenceNumber, pConnector);
						elementList.Add(sequenceNumber, elementName);
					}
				}
			}
		}
		return attributeList.Count;
	}

	/// <summary>
	/// Holt allen Attributen (nach SeqNum sortiert) zu einem Objekt für GML-Profil
	/// </summary>
	/// <param name="pElement">
	/// Objekt, dessen Attribut-Liste benötigt werden
	/// </param>
	/// <param name="attributeList">
	/// Liste der Attribute (nach SeqNum sortiert)
	/// </param>
	/// <returns>
	/// Anzahl der Attribute
	/// </returns>
	public static int getElementAttributes(Element pElement, ArrayList attributeList)
	{
		for (int i = 0; i < pElement.Attributes.Count; i++)
		{
			Attribute pAttribute = pElement.Attributes.GetAt((short)i) as Attribute;
			attributeList.Add(pAttribute);
		}
		return attributeList.Count;
	}

	/// <summary>
	/// Holt aller Connectors (nach SeqNum sortiert) zu einem Objekt für GML-Profil
	/// </summary>
	/// <param name="pElement">
	/// Objekt, dessen Attribut-Liste benötigt werden
	/// </param>
	/// <param name="attributeList">
	/// Liste der Attribute (nach SeqNum sortiert)
	/// </param>
	/// <returns>
	/// Anzahl der Attribute
	/// </returns>
	public static int getElementConnectors(Element pElement, ArrayList attributeList)
	{
		Connector pConnector;
		for (int i = 0; i < pElement.Connectors.Count; i++)
		{
			pConnector = pElement.Connectors.GetAt((short)i) as Connector;
			if (pConnector.Type.CompareTo("Association") == 0 || pConnector.Type.CompareTo("Aggregation") == 0)
				attributeList.Add(pConnector);
		}
		return attributeList.Count;
	}

	/// <summary>
	/// Holt allen Connector Ends für GML-Profil
	/// </summary>
	/// <param name="pElement">
	/// Objekt, dessen Attribut-Liste benötigt werden
	/// </param>
	/// <param name="attributeList">
	/// Liste der Connector Ends
	/// </param>
	/// <returns>
	/// Anzahl der Attribute
	/// </returns>
	public static int getElementConnectorEnds(Element pElement, ArrayList attributeList)
	{
		Connector pConnector;
		ConnectorEnd pConnectorEnd;
		for (int i = 0; i < pElement.Connectors.Count; i++)
		{
			pConnector = pElement.Connectors.GetAt((short)i) as Connector;
			if (pConnector.Type.CompareTo("Association") == 0 || pConnector.Type.CompareTo("Aggregation") == 0)
			{
				string clientSideRoleName = pConnector.ClientEnd.Role;
				int clientElementID = pConnector.ClientID;

				// Picks the far end of the association in the same way as
				// getElementAttributesAndRelations. Ends without a role name are still added here.
				if (clientElementID == pConnector.SupplierID)
				{
					// Association auf die gleiche Klasse
					if (clientSideRoleName.CompareTo("") != 0)
						pConnectorEnd = pConnector.ClientEnd;
					else
						pConnectorEnd = pConnector.SupplierEnd;
				}
				else if (pConnector.SupplierID != pElement.ElementID)
					pConnectorEnd = pConnector.SupplierEnd;
				else
					pConnectorEnd = pConnector.ClientEnd;
				attributeList.Add(pConnectorEnd);
			}
		}
		return attributeList.Count;
	}

	/// <summary>
	/// Prüfung, ob ein connectorEnd exkludiert ist
	/// </summary>
	/// <param name="pConnectorEnd">
	/// Element, dessen Exkludierung überprüft werden soll
	/// </param>
	/// <param name="profile">
	/// Relevantes Profil
	/// </param> 
	/// <returns>keine Ausnahmen aufgetreten</returns>
	public static bool isExcludedInProfile(ConnectorEnd pConnectorEnd, string profile)
	{
		int i = 0;
		if (0 < pConnectorEnd.TaggedValues.Count)
			do
			{
				RoleTag pRoleTag = pConnectorEnd.TaggedValues.GetAt((short)i) as RoleTag;
				// Only the first "excludedInProfile" tag is looked at. Any later tag with the same
				// name does not affect the result.
				if (pRoleTag.Tag.CompareTo("excludedInProfile") == 0)
					return checkProfileName(pRoleTag.Value, profile);
				i++;
			}
			while (i < pConnectorEnd.TaggedValues.Count);
		return false;
	}

	/// <summary>
	/// Prüfung, ob ein Attribut exkludiert ist
	/// </summary>
	/// <param name="pAttribute">
	/// Element, dessen Exkludierung überprüft werden soll
	/// </param>
	/// <param name="profile">
	/// Relevantes Profil
	/// </param> 
	/// <returns>keine Ausnahmen aufgetreten</returns>
	public static bool isExcludedInProfile(Attribute pAttribute, string profile)
	{
		int i = 0;
		if (0 < pAttribute.TaggedValues.Count)
			do
			{
				AttributeTag pAttTag = pAttribute.TaggedValues.GetAt((short)i) as AttributeTag;
				if (pAttTag.Name.CompareTo("excludedInProfile") == 0)
					return checkProfileName(pAttTag.Value, profile);
				i++;
			}
			while (i < pAttribute.TaggedValues.Count);
		return false;
	}

	/// <summary>
	/// Prüfung, ob ein Element exkludiert ist
	/// </summary>
	/// <param name="pElement">
	/// Element, dessen Exkludierung überprüft werden soll
	/// </param>
	/// <param name="profile">
	/// Relevantes Profil
	/// </param> 
	/// <returns>keine Ausnahmen aufgetreten</returns>
	public static bool isExcludedInProfile(Element pElement, string profile)
	{
		int i = 0;
		if (0 < pElement.TaggedValues.Count)
			do
			{
				TaggedValue pTaggedValue = pElement.TaggedValues.GetAt((short)i) as TaggedValue;
				if (pTaggedValue.Name.CompareTo("excludedInProfile") == 0)
					return checkProfileName(pTaggedValue.Value, profile);

				i++;
			}
			while (i < pElement.TaggedValues.Count);
		return false;
	}

	/// <summary>
	/// Prüfung, ob ein Package exkludiert ist
	/// </summary>
	/// <param name="pPackage">
	/// Element, dessen Exkludierung überprüft werden soll
	/// </param>
	/// <param name="profile">
	/// Relevantes Profil
	/// </param> 
	/// <returns>keine Ausnahmen aufgetreten</returns>
	public static bool isExcludedInProfile(Package pPackage, string profile)
	{
		try
		{
			if (pPackage.Element == null)
				return false;
			int i = 0;
			while (i < pPackage.Element.TaggedValues.Count)
			{
				TaggedValue pTaggedValue =  pPackage.Element.TaggedValues.GetAt((short)i) as TaggedValue;
				if (pTaggedValue.Name.CompareTo("excludedInProfile") == 0)
					return checkProfileName(pTaggedValue.Value, profile);
				i++;
			}
		}
		catch (System.Runtime.InteropServices.COMException)
		{
			return false;
		}
		return false;
	}


	/// <summary>
	/// Prüfung, ob ein connectorEnd obligatorisch ist
	/// </summary>
	/// <param name="pConnectorEnd">
	/// Element, dessen Exkludierung überprüft werden soll
	/// </param>
	/// <param name="profile">
	/// Relevantes Profil
	/// </param> 
	/// <returns>keine Ausnahmen aufgetreten</returns>
	public static bool isMandatoryInProfile(ConnectorEnd pConnectorEnd, string profile)
	{
		int i = 0;
		if (0 < pConnectorEnd.TaggedValues.Count)
			do
			{
				RoleTag pRoleTag = pConnectorEnd.TaggedValues.GetAt((short)i) as RoleTag;
				if (pRoleTag.Tag.CompareTo("mandatoryInProfile") == 0)
					return checkProfileName(pRoleTag.Value, profile);
				i++;
			}
			while (i < pConnectorEnd.TaggedValues.Count);
		return false;
	}

	/// <summary>
	/// Prüfung, ob ein Attribut obligatorisch ist
	/// </summary>
	/// <param name="pAttribute">
	/// Element, dessen Exkludierung überprüft werden soll
	/// </param>
	/// <param name="profile">
	/// Relevantes Profil
	/// </param> 
	/// <returns>keine Ausnahmen aufgetreten</returns>
	public static bool isMandatoryInProfile(Attribute pAttribute, string profile)
	{
		int i = 0;
		if (0 < pAttribute.TaggedValues.Count)
			do
			{
				AttributeTag pAttTag = pAttribute.TaggedValues.GetAt((short)i) as AttributeTag;
				if (pAttTag.Name.CompareTo("mandatoryInProfile") == 0)
					return checkProfileName(pAttTag.Value, profile);
				i++;
			}
			while (i < pAttribute.TaggedValues.Count);
		return false;
	}

	/// <summary>
	/// Prüfung, ob ein ConnectorEnd mandatory ist
	/// </summary>
	/// <param name="pConnectorEnd">
	/// ConnectorEnd, dessen Existenz überprüft werden soll
	/// </param>
	/// <returns>keine Ausnahmen aufgetreten</returns>
	public static bool isMandatory(ConnectorEnd pConnectorEnd)
	{
		// Only the part before the first '.' is compared. An empty cardinality counts as
		// mandatory, as an empty lower bound of an attribute does.
		if (String.Compare(getLowerBound(pConnectorEnd.Cardinality), "0") != 0)
			return true;														
		else
			return false;														
	}

	/// <summary>
	/// Prüfung, ob ein Attribut mandatory ist
	/// </summary>
	/// <param name="pAttribute">
	/// Attribut, dessen Existenz überprüft werden soll
	/// </param>
	/// <returns>keine Ausnahmen aufgetreten</returns>
	public static bool isMandatory(Attribute pAttribute)
	{
		// Any lower bound other than the exact string "0" counts as mandatory, including the empty
		// string.
		if (pAttribute.LowerBound.CompareTo("0") != 0)
			return true;														// Mandatory
		else
			return false;														// not mandatory
	}

	/// <summary>
	/// Prüfung, ob ein Element exkludiert ist
	/// </summary>
	/// <param name="taggedValue">
	/// Name des zu prüfenden TaggedValues
	/// </param>
	/// <param name="profile">
	/// Relevantes Profil
	/// </param> 
	/// <returns>keine Ausnahmen aufgetreten</returns>
	public static bool checkProfileName(string taggedValue, string profile)
	{
		// Aufspaltung des TaggedValue bzgl. des Separators ';'
		string [] ExceptionPartArray = taggedValue.Split(new char[]{';'}, StringSplitOptions.RemoveEmptyEntries);
		int j = 0;
		if (0 < ExceptionPartArray.Length)
			do
			{
				string ExceptionPart = ExceptionPartArray [j];
				if (profile.CompareTo(ExceptionPart) == 0)
					return true;																	// Ausnahmes aufgetreten
				j++;
			}
			while (j < ExceptionPartArray.Length);
		return false;																													// keine Ausnahmes aufgetreten
	}

	/// <summary>
	/// Holt den Modelltyp
	/// </summary>
	/// <param name="pElement">
	/// Element, dessen Modelltyp bestimmt werden soll
	/// </param>
	/// <returns>der Modelltyp</returns>
	public static ELEMENT_TYPE getElementTypeNew(Element pElement)
	{
		// Typvererbung Package PROPERTY_TYPE
		string stereotypeString = pElement.StereotypeEx;
		if (pElement.Type.CompareTo("Class") != 0 && pElement.Type.CompareTo("Enumeration") != 0)
			return ELEMENT_TYPE.UNKNOWN;
		// StereotypeEx may hold several stereotypes separated by commas. The first one that
		// matches decides the type. An empty stereotype matches "" and maps to TYPE, but only for
		// Class and Enumeration elements.
		string [] partArray = stereotypeString.Split(new char[]{','});
		int i = 0;
		if (0 < partArray.Length)
			do
			{
				string stereotypePart = partArray [i];
				if (stereotypePart.CompareTo("FeatureCollection") == 0 ||
					stereotypePart.CompareTo("featureCollection") == 0)
					return ELEMENT_TYPE.FEATURE_COLLECTION;
				if (stereotypePart.CompareTo("FeatureType") == 0 ||
					stereotypePart.CompareTo("featureType") == 0 ||
					stereotypePart.CompareTo("TopLevelFeatureType") == 0)
					return ELEMENT_TYPE.FEATURE_TYPE;
				if (stereotypePart.CompareTo("ADEElement") == 0 ||
					stereotypePart.CompareTo("aDEElement") == 0)
					return ELEMENT_TYPE.ADE_ELEMENT;
				if (stereotypePart.CompareTo("DataType") == 0 ||
					stereotypePart.CompareTo("dataType") == 0)
					return ELEMENT_TYPE.DATA_TYPE;
				if (stereotypePart.CompareTo("Type") == 0 ||
					stereotypePart.CompareTo("type") == 0 ||
					stereotypePart.CompareTo("ObjectType") == 0 ||
					stereotypePart.CompareTo("objectType") == 0 ||
					stereotypePart.CompareTo("") == 0)
					return ELEMENT_TYPE.TYPE;
				if (stereotypePart.CompareTo("Enumeration") == 0 ||
					stereotypePart.CompareTo("enumeration") == 0)
					return ELEMENT_TYPE.ENUMERATION;
				if (stereotypePart.CompareTo("CodeList") == 0 ||
					stereotypePart.CompareTo("codeList") == 0)
					return ELEMENT_TYPE.CODE_LIST;
				if (stereotypePart.CompareTo("Union") == 0 ||
					stereotypePart.CompareTo("union") == 0)
					return ELEMENT_TYPE.UNION;
				i++;
			}
			while (i < partArray.Length);
		return ELEMENT_TYPE.UNKNOWN;
	}


	/// <summary>
	/// Liefert den Element-Typ als String
	/// </summary>
	/// <param name="elementType">
	/// Elementtyp als Integer
	/// </param>
	/// <returns>the Elementtyp</returns>
	public static string getElementTypeAsString(ELEMENT_TYPE elementType)
	{
		switch (elementType)
		{
			case ELEMENT_TYPE.FEATURE_COLLECTION:
				return "FeatureCollection";
			case ELEMENT_TYPE.FEATURE_TYPE:
				return "FeatureType";
			case ELEMENT_TYPE.ADE_ELEMENT:
				return "ADE-Element";
			case ELEMENT_TYPE.DATA_TYPE:
				return "DataType";
			case ELEMENT_TYPE.TYPE:
				return "Type";
			case ELEMENT_TYPE.ENUMERATION:
				return "Enumeration";
			case ELEMENT_TYPE.CODE_LIST:
				return "CodeList";
			case ELEMENT_TYPE.UNION:
				return "Union";
			case ELEMENT_TYPE.UNKNOWN:
				return "Unknown";
			default:
				return "";
		}
	}

	/// <summary>
	/// Ermittlung der unteren Schranke aus der Kardinalität einer Assoziation eines ConnectorEnd
	/// </summary>
	/// <param name="connectorCardinality">
	/// Kardinalitätsstring aus dem ConnectorEnd
	/// </param>
	/// <returns>Untere Schranke aus dem Kardinalitätsstring</returns>
	public static string getLowerBound(string connectorCardinality)
	{
		if (connectorCardinality != null && connectorCardinality.CompareTo("") != 0)
		{
			// "0..*" gives "0", and "1" gives "1", because text without a dot is returned
			// unchanged.
			int i = connectorCardinality.IndexOf(".");
			if (i < 0)
				return connectorCardinality;
			else
				return connectorCardinality.Substring(0, i);
		}
		else
			return null;
	}

	/// <summary>
	/// Ermittlung der oberen Schranke aus der Kardinalität einer Assoziation eines ConnectorEnd
	/// </summary>
	/// <param name="connectorCardinality">
	/// Kardinalitätsstring aus dem ConnectorEnd
	/// </param>
	/// <returns>Obere Schranke aus dem Kardinalitätsstring</returns>
	public static string getUpperBound(string connectorCardinality)
	{
		if (connectorCardinality != null && connectorCardinality.CompareTo("") != 0)
		{
			// The text after the last dot is the upper bound, so "0..*" gives "unbounded" and
			// "1..5" gives "5". A single value such as "1" gives null here, even though
			// getLowerBound returns "1" for it.
			int i = connectorCardinality.LastIndexOf(".");
			if (i < 0)
				return null;
			string upperBoundString = connectorCardinality.Substring(i+1, connectorCardinality.Length - i - 1);
			if (upperBoundString.CompareTo("*") == 0)
				return "unbounded";
			else
				return upperBoundString;
		}
		else
			return null;
	}

	/// <summary>
	/// Fragt ab, ob ein Element zu einem Profil gehört
	/// </summary>
	/// <param name="profile">
	/// Profil
	/// </param>
	/// <param name="pElement">
	/// Element, dessen Profilzugehörigkeit überprüft werden soll
	/// </param>
	/// <param name="pConnector">
	/// Connector
	/// </param>
	/// <returns>true falls im Profil enthalten</returns>
	public static bool includedInProfile(string profile, Element pElement, Connector pConnector)
	{
		// With a null or empty profile, everything counts as included. Otherwise an element's
		// connector is judged by the "excludedInProfile" tag on the end that is opposite the
		// element.
		if (profile != null && profile.CompareTo("") != 0)	// Profil und profile gesetzt  
		{
			int sourceID = pConnector.ClientID;
			int targetID = pConnector.SupplierID;
			ConnectorEnd pConnectorEnd;
			// On a self-association the supplier end is preferred when it has a role name.
			// Elsewhere the client end is preferred, so the two kinds of check can look at
			// different ends.
			if (sourceID == targetID)
			{
				if (pConnector.SupplierEnd.Role.CompareTo("") != 0)
					pConnectorEnd = pConnector.SupplierEnd;
				else
					pConnectorEnd = pConnector.ClientEnd;
			}
			else if (targetID != pElement.ElementID)
				pConnectorEnd = pConnector.SupplierEnd;
			else
				pConnectorEnd = pConnector.ClientEnd;
			return !isExcludedInProfile(pConnectorEnd, profile);
		}
		else
			return true;													// profile sollte nicht getestet werden
	}

	/// <summary>
	/// Fragt ab, ob ein Attribut zu einem Profil gehört
	/// </summary>
	/// <param name="profile">
	/// Profil
	/// </param>
	/// <param name="pAttribute">
	/// Attribut, dessen Profilzugehörigkeit überprüft werden soll
	/// </param>
	/// <returns>true falls im Profil enthalten</returns>
	public static bool includedInProfile(string profile, Attribute pAttribute)
	{
		if (profile != null && profile.CompareTo("") != 0)	// Profil und profile gesetzt  
			return !isExcludedInProfile(pAttribute, profile);
		else
			return true;													// profile sollte nicht getestet werden
	}

	/// <summary>
	/// Fragt ab, ob ein Connected Element zu einem Profil gehört
	/// </summary>
	/// <param name="profile">
	/// Profil
	/// </param>
	/// <param name="pElement">
	/// Element, dessen Profilzugehörigkeit überprüft werden soll
	/// </param>
	/// <returns>true falls im Profil enthalten</returns>
	public static bool includedInProfile(string profile, Element pElement)
	{
		if (profile != null && profile.CompareTo("") != 0)	// Profil und profile gesetzt  
			return !isExcludedInProfile(pElement, profile);
		else
			return true;													// profile sollte nicht getestet werden
	}

	/// <summary>
	/// Fragt ab, ob ein Package zu einem Profil gehört
	/// </summary>
	/// <param name="profile">
	/// Profil
	/// </param>
	/// <param name="pPackage">
	/// Package, dessen Profilzugehörigkeit überprüft werden soll
	/// </param>
	/// <returns>true falls im Profil enthalten</returns>
	public static bool includedInProfile(string profile, Package pPackage)
	{
		if (profile != null && profile.CompareTo("") != 0)	// Profil und profile gesetzt  
			return !isExcludedInProfile(pPackage, profile);
		else
			return true;													// profile sollte nicht getestet werden
	}

	/// <summary>
	/// Fragt ab, ob ein ConnectorEnd im Profil obligatorisch ist
	/// </summary>
	/// <param name="profile">
	/// Profil
	/// </param>
	/// <param name="pConnectorEnd">
	/// ConnectorEnd, dessen Existenz überprüft werden soll
	/// </param>
	/// <returns>true falls im Profil mandatory</returns>
	public static bool mandatoryInProfile(string profile, ConnectorEnd pConnectorEnd)
	{
		// Unlike includedInProfile, an unset profile means not mandatory.
		if (profile != null && profile.CompareTo("") != 0)	// Profil und profile gesetzt  
			return isMandatoryInProfile(pConnectorEnd, profile);
		else
			return false;													// profile sollte nicht getestet werden
	}

	/// <summary>
	/// Fragt ab, ob ein Attribut im Profil obligatorisch ist
	/// </summary>
	/// <param name="profile">
	/// Profil
	/// </param>
	/// <param name="pAttribute">
	/// Attribut, dessen Existenz überprüft werden soll
	/// </param>
	/// <returns>true falls im Profil mandatory</returns>
	public static bool mandatoryInProfile(string profile, Attribute pAttribute)
	{
		if (profile != null && profile.CompareTo("") != 0)	// Profil und profile gesetzt  
			return isMandatoryInProfile(pAttribute, profile);
		else
			return false;													// profile sollte nicht getestet werden
	}

	/// <summary>
	/// Findet alle direkt abgeleiteten Klassen eines Elements
	/// </summary>
	/// <param name="pElement">
	/// das Element, dessen abgeleitete Klassen abgefragt werden sollen
	/// </param>
	/// <param name="elementList">
	/// die Liste, an die die abgeleiteten Klassen angehängt werden
	/// </param>
	/// <param name="addADE">
	/// Flag, das angibt, ob die ADE-Klassen berücksichtigt werden sollen
	/// </param>
	/// <returns></returns>
	public int getDerivedClasses(Element pElement, SortedList elementList, bool addADE)
	{
		// Collects the direct parents by ElementID so the connector loop below can tell superclass
		// links from subclass links.
		int elementAnz = pElement.BaseClasses.Count;
		SortedList parentSortedList = new SortedList();
		for (int i = 0; i < elementAnz; i++)
		{
			Element pSuperClass = pElement.BaseClasses.GetAt((short)i) as Element;
			parentSortedList.Add(pSuperClass.ElementID, pSuperClass);
		}
		for (int i = 0; i < pElement.Connectors.Count; i++)
		{
			Connector pConnector = pElement.Connectors.GetAt((short)i) as Connector;
			if (pConnector.Type.CompareTo("Generalization") == 0)
			{
				int otherElementID;
				if (pConnector.ClientID == pElement.ElementID)
					otherElementID = pConnector.SupplierID;
				else
					otherElementID = pConnector.ClientID;
				// otherElementID is resolved through m_ElementMap, so generateMaps must have run
				// first. Classes in duplicate-named slots, or anything not of type Class or
				// Enumeration, are skipped here.
				int index = m_ElementMap.IndexOfKey(otherElementID);
				if (index >= 0)
				{
					Element pNextElement = m_ElementMap.GetByIndex(index) as Element;
					// A Generalization connector whose other end is one of this element's base
					// classes points upward, not downward. Skipping those IDs leaves only the
					// subclasses.
					if (!parentSortedList.ContainsKey(pNextElement.ElementID))
					{
						ELEMENT_TYPE elementType = getElementTypeNew(pNextElement);
						if (addADE || elementType != ELEMENT_TYPE.ADE_ELEMENT)
						{
							string namespaceKuerzel = getNamespaceKuerzel(pNextElement) + ":" + pNextElement.Name;
							// SortedList.Add throws on a duplicate key. A subclass that is
							// reachable twice, for example through multiple inheritance, makes
							// this call fail for the second path.
							elementList.Add(namespaceKuerzel, pNextElement);
						}
					}
				}
			}
		}
		return elementList.Count;
	}

	/// <summary>
	/// Findet rekursiv alle abgeleiteten Klassen eines Elements
	/// </summary>
	/// <param name="pElement">
	/// das Element, dessen abgeleitete Klassen abgefragt werden sollen
	/// </param>
	/// <param name="elementList">
	/// die Liste, an die die abgeleiteten Klassen angehängt werden
	/// </param>
	/// <param name="addADE">
	/// Flag, das angibt, ob die ADE-Klassen berücksichtigt werden sollen
	/// </param>
	/// <returns></returns>
	public int getDerivedClassesRecursive(Element pElement, SortedList elementList, bool addADE)
	{
		int elementAnz = pElement.BaseClasses.Count;
		SortedList parentSortedList = new SortedList();
		for (int i = 0; i < elementAnz; i++)
		{
			Element pSuperClass = pElement.BaseClasses.GetAt((short)i) as Element;
			parentSortedList.Add(pSuperClass.ElementID, pSuperClass);
		}
		for (int i = 0; i < pElement.Connectors.Count; i++)
		{
			Connector pConnector = pElement.Connectors.GetAt((short)i) as Connector;
			if (pConnector.Type.CompareTo("Generalization") == 0)
			{
				int otherElementID;
				if (pConnector.ClientID == pElement.ElementID)
					otherElementID = pConnector.SupplierID;
				else
					otherElementID = pConnector.ClientID;
				int index = m_ElementMap.IndexOfKey(otherElementID);
				if (index >= 0)
				{
					Element pNextElement = m_ElementMap.GetByIndex(index) as Element;
					if (!parentSortedList.ContainsKey(pNextElement.ElementID))
					{
						ELEMENT_TYPE elementType = getElementTypeNew(pNextElement);
						if (addADE || elementType != ELEMENT_TYPE.ADE_ELEMENT)
						{
							string namespaceKuerzel = getNamespaceKuerzel(pNextElement) + ":" + pNextElement.Name;
							// A subclass reached through two parents is listed once.
							elementList[namespaceKuerzel] = pNextElement;
							// Recursion descends into each accepted subclass only. When addADE is
							// false, an ADE subclass and its whole subtree are left out.
							getDerivedClassesRecursive(pNextElement, elementList, addADE);
						}
					}
				}
			}
		}
		return elementList.Count;
	}

	/// <summary>
	/// Erzeugt Hash-Maps
	/// </summary>
	/// <param name="pRepository">
	/// neues Repository-Object zum Notieren des Geänderten im Repository
	/// </param>
	/// <param name="modus">
	/// Transformationsmode
	/// </param>
	/// <param name="ausgabe">
	/// ListBox für Fehlermeldungen
	/// </param>
	/// <returns></returns>
	public void generateMaps(EA.Repository pRepository, MODUS modus, ListBox ausgabe)
	{
		// The maps are rebuilt from scratch on every call. The lookup methods that read them throw
		// until this has run once.
		m_ElementNameMap					= new System.Collections.SortedList();
		m_ElementMap							= new System.Collections.SortedList();
		m_PackageMap							= new System.Collections.SortedList();
		m_ElementNamespaceMap				= new System.Collections.SortedList();
		m_ElementPackageMap					= new System.Collections.SortedList();
		m_PackageNamespaceMap				= new System.Collections.SortedList();
		m_PackageNestingMap 				= new System.Collections.SortedList();

		m_Repository						= pRepository;
		m_modus = modus;

		// Only the first model root in the repository is mapped. Other root models are not
		// visited.
		Package pPackage = m_Repository.Models.GetAt(0) as Package;

		String xmlns = "";
		String targetNamespace = "";
		generateMapsRecursive(pPackage, xmlns, targetNamespace, ausgabe);
	}

	/// <summary>
	/// Berechnet den Namespace-Kürzel für ein Package
	/// </summary>
	/// <param name="pPackage">
	/// Package, das aus der Namepsace-Datenstruktur gesucht werden soll
	/// </param>
	/// <returns>
	/// der Namespace-Kürzel
	/// </returns>
	public string getNamespaceKuerzel(Package pPackage)
	{
		string result;
		// Returns null both when the package is unknown and when its inherited prefix is empty, so
		// callers cannot tell the two apart.
		int index = m_PackageNamespaceMap.IndexOfKey(pPackage.PackageID);
		if (index < 0)
			return null;
		result = m_PackageNamespaceMap.GetByIndex(index) as string;
		if (result.CompareTo("") == 0)
			return null;
		else
			return result;
	}

	/// <summary>
	/// Berechnet den Namespace-Kürzel für ein Element
	/// </summary>
	/// <param name="pElement">
	/// Element, das aus der Namepsace-Datenstruktur gesucht werden soll
	/// </param>
	/// <returns>
	/// der Namespace-Kürzel
	/// </returns>
	public string getNamespaceKuerzel(Element pElement)
	{
		string result;
		int index = m_ElementNamespaceMap.IndexOfKey(pElement.ElementID);
		if (index < 0)
			return null;
		result = m_ElementNamespaceMap.GetByIndex(index) as string;
		if (result.CompareTo("") == 0)
			return null;
		else
			return result;
	}

	/// <summary>
	/// Berechnet das Package, in der die Klasse enthalten ist.
	/// </summary>
	/// <param name="pElement">
	/// Element, das aus der Package-Datenstruktur gesucht werden soll
	/// </param>
	/// <returns>
	/// das Package
	/// </returns>
	public Package getPackage(Element pElement)
	{
		int index = m_ElementPackageMap.IndexOfKey(pElement.ElementID);
		if (index < 0)
			return null;
		return m_ElementPackageMap.GetByIndex(index) as Package;
	}

	/// <summary>
	/// Berechnet das Super-Package des angegebenen Packages.
	/// </summary>
	/// <param name="pPackage">
	/// Package, von dem das Super-Package bestimmt werden soll.
	/// </param>
	/// <returns>
	/// das Super-Package bzw. null
	/// </returns>
	public Package getSuperPackage(Package pPackage)
	{
		int index = m_PackageNestingMap.IndexOfKey(pPackage.PackageID);
		if (index < 0)
			return null;
		return m_PackageNestingMap.GetByIndex(index) as Package;
	}

	/// <summary>
	/// Berechnet die UML-Elements zu einem Klassentyp
	/// </summary>
	/// <param name="pElement">
	/// informatives Element, in dem die 
	/// </param>
	/// <param name="attributTyp">
	/// Berechnet die zu der Klasse gehörige UML-Klasse
	/// </param>
	/// <returns>
	/// zugehörige UML-Klasse
	/// </returns>
	public Element getUMLElementFromAttributTyp(Element pElement, string attributTyp)
	{
		string qualifiedName;
		if (attributTyp.IndexOf(":") < 0)
			qualifiedName = getNamespaceKuerzel(pElement) + ":" + attributTyp;
		else
			qualifiedName = attributTyp;
		int index = m_ElementNameMap.IndexOfKey(qualifiedName);
		if (index < 0)
			return null;
		return m_ElementNameMap.GetByIndex(index) as Element;
	}

	/// <summary>
	/// Berechnet die UML-Elements zu einer Element-ID
	/// </summary>
	/// <param name="pElement">
	/// informatives Element, in dem die 
	/// </param>
	/// <param name="attributId">
	/// Berechnet die zu der Klasse gehörige UML-Klasse
	/// </param>
	/// <returns>
	/// zugehörige UML-Klasse
	/// </returns>
	public Element getUMLElementFromAttributId(Element pElement, System.ValueType attributId)
	{
		// The key must be a boxed int. SortedList compares keys by type, so a boxed key of another
		// integer type fails to match or throws.
		int index = m_ElementMap.IndexOfKey(attributId);
		if (index < 0)
			return null;
		return m_ElementMap.GetByIndex(index) as Element;
	}

	/// <summary>
	/// Entfernt Namespace-Kürzel von einem Attributtyp
	/// </summary>
	/// <param name="attributTyp">
	/// Attributtyp mit Namespace-Kürzel
	/// </param>
	/// <returns>
	/// Attributtyp ohne Namespace-Kürzel
	/// </returns>
	public string removeNamespaceKuerzel(string attributTyp)
	{
		int index = attributTyp.IndexOf(":");
		if (index < 0)
			return attributTyp;
		// Strips up to the first ':' only, so "a:b:c" gives "b:c".
		return attributTyp.Substring(index + 1);
	}

	/// <summary>
	/// Holt Element zu einem Element-Namen
	/// </summary>
	/// <param name="elementName">
	/// Dieser Name soll aufgelöst werden.
	/// </param>
	/// <returns>
	/// das Element mit dem Elementnamen.
	/// </returns>
	public Element getElementFromName(string elementName)
	{
		int index = m_ElementNameMap.IndexOfKey(elementName);
		if (index == -1)
			return null;
		return m_ElementNameMap.GetByIndex(index) as Element;
	}

	/// <summary>
	/// Holt die Verweis-Seite der Association
	/// </summary>
	/// <param name="pElement">
	/// das Element, von dem aus die Association betrachtet wird
	/// </param>
	/// <param name="pConnector">
	/// die Connector, zu dem das Element pElement gehört
	/// </param>
	/// <returns></returns>
	public static ConnectorEnd getReferencedEnd(Element pElement, Connector pConnector)
	{
		ConnectorEnd pClientEnd = pConnector.ClientEnd;
		string clientSideRoleName = pConnector.ClientEnd.Role;
		int clientElementID = pConnector.ClientID;
		ConnectorEnd pSupplierEnd = pConnector.SupplierEnd;
		string supplierSideRoleName = pConnector.SupplierEnd.Role;
		int supplierElementID = pConnector.SupplierID;
		int elementID = pElement.ElementID;
		if (clientSideRoleName.CompareTo("") == 0 && supplierSideRoleName.CompareTo("") == 0)
			return null;
		ConnectorEnd pConnectorEnd;
		// A self-association is resolved only when exactly one side has a role name. If both sides
		// are named, null is returned, just as when neither side is named.
		if (clientElementID == supplierElementID)
		{
			// Association auf die gleiche Klasse
			if (supplierSideRoleName.CompareTo("") != 0 && clientSideRoleName.CompareTo("") == 0)
				pConnectorEnd = pSupplierEnd;
			else if (supplierSideRoleName.CompareTo("") == 0 && clientSideRoleName.CompareTo("") != 0)
				pConnectorEnd = pClientEnd;
			else
				return null;
		}
		else if (supplierElementID != elementID)
			pConnectorEnd = pSupplierEnd;
		else
			pConnectorEnd = pClientEnd;
		return pConnectorEnd;
	}

	/// <summary>
	/// Erzeugt eine Men aller in einem ApplicationSchema enthaltenen Klassen
	/// </summary>
	/// <param name="rootPackage">Wurzel-Package, in der die ApplicationSchema-Packages enthalten sind.</param>
	public void generateElementMapApplicationSchema(Package rootPackage)
	{
		m_ElementMapApplicationSchema = new System.Collections.SortedList();
		generateElementMapApplicationSchemaRecursive(rootPackage);
	}


	/// <summary>
	/// Findet ein UML-Element einer ADE-Klasse und prüft, ob es in einem Application Schema enthalten ist
	/// </summary>
	/// <param name="pElement">
	/// Die zu prüfende UML-Klasse
	/// </param>
	/// <returns>
	/// true falls die Klasse im Application Schema enthalten ist
	/// </returns>
	public bool isInApplicationSchema(Element pElement)
	{
		int elementID = pElement.ElementID;
		// Only valid after generateElementMapApplicationSchema. Before that, the map is null and
		// this throws.
		if (m_ElementMapApplicationSchema.IndexOfKey(elementID) >= 0)
			return true;
		else
			return false;
	}

	/// <summary>
	/// Liefert die von diesem Objekt gekapselte Hashmap aller Klassen nach der ElementID sortiert zurück
	/// </summary>
	/// <returns>
	/// Hashmap aller Klassen
	/// </returns>
	public SortedList getElementMap()
	{
		return m_ElementMap;
	}

	/// <summary>
	/// Liefert die von diesem Objekt gekapselte Hashmap aller Klassen nach dem Elementnamen sortiert zurück
	/// </summary>
	/// <returns>
	/// Hashmap aller Klassen
	/// </returns>
	public SortedList getElementNameMap()
	{
		return m_ElementNameMap;
	}

	/// <summary>
	/// Liefert die von diesem Objekt gekapselte Hashmap aller Packages zurück
	/// </summary>
	/// <returns>
	/// Hashmap aller Packages
	/// </returns>
	public SortedList getPackageMap()
	{
		return m_PackageMap;
	}

	/// <summary>
	/// Walks the package tree depth-first and fills the package, element, namespace and nesting
	/// maps. A package without an "xmlns" or "targetNamespace" tagged value inherits the parent's
	/// value, and that inherited value is written back into the model as a tagged value, so this
	/// walk changes the repository as well as reading it.
	/// </summary>
	protected void generateMapsRecursive(Package pPackage, string xmlns, string targetNamespace, ListBox ausgabe)
	{
		string packageName = pPackage.Name;
		string nsKuerzel = getTaggedValue(pPackage, "xmlns");
		if (nsKuerzel.CompareTo("") != 0)
			xmlns = nsKuerzel;
		else
			setTaggedValue(pPackage, "xmlns", xmlns);
		// Every package gets an entry, even when the inherited prefix is still empty at the top of
		// the tree. getNamespaceKuerzel maps an empty entry to null.
		m_PackageNamespaceMap.Add(pPackage.PackageID, xmlns);

		string nsTargetNamespace = getTaggedValue(pPackage, "targetNamespace");
		if (nsTargetNamespace.CompareTo("") != 0)
			targetNamespace = nsTargetNamespace;
		else
			setTaggedValue(pPackage, "targetNamespace", targetNamespace);

		string errorMessage;
		string packageNameError = packageName;
		m_PackageMap.Add(pPackage.PackageID, pPackage);
		int j = 0;
		if (0 < pPackage.Elements.Count)
			do
			{
				Element pElement = pPackage.Elements.GetAt((short)j) as Element;
				if (pElement.Type.CompareTo("Class") == 0 || pElement.Type.CompareTo("Enumeration") == 0)
				{
					string key = xmlns + ":" + pElement.Name;
					// The name map is keyed by "prefix:name", for example "xyz:Building". A second
					// class with the same key is reported in the list box and left out of every
					// map, so lookups by ID also miss it.
					if (!m_ElementNameMap.Contains(key))
					{
						m_ElementNameMap.Add(key, pElement);
						m_ElementMap.Add(pElement.ElementID, pElement);
						m_ElementPackageMap.Add(pElement.ElementID, pPackage);
						m_ElementNamespaceMap.Add(pElement.ElementID, xmlns);
					}
					else
					{
						errorMessage = "Doppelter Elementname " + key + " in Package " + packageNameError;
						ausgabe.Items.Add(errorMessage);
					}
				}
				j++;
			}
			while (j < pPackage.Elements.Count);

		int i = 0;
		if (0 < pPackage.Packages.Count)
			do
			{
				Package pChildPackage = pPackage.Packages.GetAt((short)i) as Package;
				// Each child maps to its direct parent. The root package from Models(0) is never
				// added as a child, so getSuperPackage returns null for it.
				m_PackageNestingMap.Add(pChildPackage.PackageID, pPackage);
				// The effective prefix and target namespace are passed by value. A child's
				// override therefore reaches only its own subtree, never its siblings.
				generateMapsRecursive(pChildPackage, xmlns, targetNamespace, ausgabe);
				i++;
			}
			while (i < pPackage.Packages.Count);
	}

	protected void generateElementMapApplicationSchemaRecursive(Package package)
	{
		if (package.Elements != null)
		{
			int i = 0;
			if (0 < package.Elements.Count)
				do
				{
					Element pElement =  package.Elements.GetAt((short)i) as Element;
					if (pElement.Type.CompareTo("Class") == 0 || pElement.Type.CompareTo("Enumeration") == 0)
					{
						// Collects every Class and Enumeration below the root, whatever its
						// stereotype. Because SortedList.Add throws on a repeated key, each
						// ElementID must occur once in the tree.
						m_ElementMapApplicationSchema.Add(pElement.ElementID, pElement);
					}
					i++;
				}
				while (i < package.Elements.Count);
		}
		int j = 0;
		if (0 < package.Packages.Count)
		do
		{
			Package pChildPackage =  package.Packages.GetAt((short)j) as Package;
			generateElementMapApplicationSchemaRecursive(pChildPackage);
			j++;
		}
		while (j < package.Packages.Count);
	}

	/// <summary>
	/// Zerstoert die Instanz der Klasse EAModell und gibt den verbrauchten Speicher wieder frei.
	/// </summary>
	/// <param name="disposing"></param>
	/// <returns></returns>
	protected virtual void Dispose(bool disposing)
	{
		if (disposing)
		{
			this.releaseResources();
		}
	}

	///	<summary>
	///	Zerstört die Instanz der Klasse EAModell und gibt den von EAModell belegten
	///	Speicher wieder frei.
	///	</summary>

	public void Dispose()
	{
		// Dispose(true) runs the release step, and SuppressFinalize skips a finalizer pass for
		// this object.
		this.Dispose(true);
		GC.SuppressFinalize(this);
	}

	private void releaseResources()
	{
	}

}
