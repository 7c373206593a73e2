// Stand-in for the modelling tool's automation interface (namespace EA): the real one is a Windows COM server
// that cannot run here. The model objects; each Update() writes the whole repository back to its file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml;

namespace EA
{
	public abstract class ModelObject
	{
		internal readonly Repository m_Repository;

		internal ModelObject(Repository repository)
		{
			m_Repository = repository;
		}

		/// <summary>The properties that stand as XML attributes of the same name in the model file.</summary>
		internal abstract string[] FileProperties { get; }

		/// <summary>
		/// Always returns true in this stub, whereas the tool returns false when the update fails.
		/// </summary>
		public bool Update()
		{
			m_Repository.Save();
			return true;
		}

		internal void ReadProperties(XmlElement node)
		{
			foreach (string name in FileProperties)
				if (node.HasAttribute(name))
				{
					var property = GetType().GetProperty(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
					property.SetValue(this, Convert.ChangeType(node.GetAttribute(name), property.PropertyType, CultureInfo.InvariantCulture));
				}
		}

		internal void WriteProperties(XmlWriter writer)
		{
			foreach (string name in FileProperties)
			{
				object value = GetType().GetProperty(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(this);
				// Absent attributes read as the default, so only other values are written.
				if (!value.Equals("") && !value.Equals(0) && !value.Equals(false))
					writer.WriteAttributeString(name, value is bool ? "true" : Convert.ToString(value, CultureInfo.InvariantCulture));
			}
		}
	}

	public class Package : ModelObject
	{
		internal readonly List<Package> m_Packages = new List<Package>();
		internal readonly List<Element> m_Elements = new List<Element>();
		internal readonly List<Diagram> m_Diagrams = new List<Diagram>();
		internal readonly List<Connector> m_Connectors = new List<Connector>();

		internal Package(Repository repository, Element element) : base(repository)
		{
			Element = element;
			PackageID = repository.NextID();
		}

		internal override string[] FileProperties
		{
			get { return new[] { "Name", "Alias", "Notes" }; }
		}

		public string Name { get; set; } = "";
		public string Alias { get; set; } = "";
		public string Notes { get; set; } = "";
		public int PackageID { get; private set; }
		public Element Element { get; private set; }

		public Collection Packages
		{
			// AddNew on this collection, and on Elements and Diagrams, throws a
			// NullReferenceException in this stub because no factory is given. The tool creates a
			// new package, element or diagram there.
			get { return Collection.Of<Package>(m_Repository, m_Packages, null); }
		}

		public Collection Elements
		{
			get { return Collection.Of<Element>(m_Repository, m_Elements, null); }
		}

		public Collection Diagrams
		{
			get { return Collection.Of<Diagram>(m_Repository, m_Diagrams, null); }
		}

		public Collection Connectors
		{
			get { return Element == null ? Collection.Of(m_Repository, new List<Connector>(), null) : Element.Connectors; }
		}
	}

	public class Element : ModelObject
	{
		internal readonly Package m_Package;
		internal readonly List<Attribute> m_Attributes = new List<Attribute>();
		internal readonly List<TaggedValue> m_TaggedValues = new List<TaggedValue>();
		private string m_StereotypeEx = "";

		internal Element(Repository repository, Package package) : base(repository)
		{
			m_Package = package;
			ElementID = repository.NextID();
		}

		internal override string[] FileProperties
		{
			get { return new[] { "Name", "Type", "Stereotype", "StereotypeEx", "Abstract", "Alias", "Notes" }; }
		}

		public string Name { get; set; } = "";
		public string Type { get; set; } = "";
		public string Stereotype { get; set; } = "";
		public string Abstract { get; set; } = "";
		public string Alias { get; set; } = "";
		public string Notes { get; set; } = "";
		public int ElementID { get; private set; }

		/// <summary>All stereotypes, comma separated; the single Stereotype where no list is given.</summary>
		public string StereotypeEx
		{
			get { return m_StereotypeEx != "" || Stereotype == "" ? m_StereotypeEx : Stereotype; }
			set { m_StereotypeEx = value; }
		}

		public Collection Attributes
		{
			get { return Collection.Of(m_Repository, m_Attributes, (name, type) => new Attribute(m_Repository) { Name = name, Type = type }); }
		}

		public Collection TaggedValues
		{
			get { return Collection.Of(m_Repository, m_TaggedValues, (name, value) => new TaggedValue(m_Repository) { Name = name, Value = value }); }
		}

		/// <summary>Every connector with this element at either end, generalizations included.</summary>
		public Collection Connectors
		{
			get
			{
				Func<List<Connector>> connectors = () => m_Repository.AllConnectors().Where(c => c.ClientID == ElementID || c.SupplierID == ElementID).ToList();
				return new Collection(m_Repository, connectors,
					(name, type) =>
					{
						var connector = new Connector(m_Repository, m_Package) { Name = name, Type = type, ClientID = ElementID };
						m_Package.m_Connectors.Add(connector);
						return connector;
					},
					index => connectors()[index].Remove());
			}
		}

		/// <summary>The suppliers of this element's generalizations; deleting one deletes that generalization.</summary>
		public Collection BaseClasses
		{
			get
			{
				Func<List<Connector>> generalizations = () => m_Repository.AllConnectors().Where(c => c.Type == "Generalization" && c.ClientID == ElementID).ToList();
				return new Collection(m_Repository, () => generalizations().Select(c => m_Repository.GetElementByID(c.SupplierID)).ToList(),
					null, index => generalizations()[index].Remove());
			}
		}
	}

	public class Attribute : ModelObject
	{
		internal readonly List<AttributeConstraint> m_Constraints = new List<AttributeConstraint>();
		internal readonly List<AttributeTag> m_TaggedValues = new List<AttributeTag>();

		internal Attribute(Repository repository) : base(repository)
		{
			AttributeID = repository.NextID();
		}

		internal override string[] FileProperties
		{
			get { return new[] { "Name", "Type", "LowerBound", "UpperBound", "Default", "Stereotype", "Style", "IsOrdered", "Notes" }; }
		}

		public string Name { get; set; } = "";
		public string Type { get; set; } = "";
		public string LowerBound { get; set; } = "";
		public string UpperBound { get; set; } = "";
		public string Default { get; set; } = "";
		public string Stereotype { get; set; } = "";
		public string Style { get; set; } = "";
		public bool IsOrdered { get; set; }
		public string Notes { get; set; } = "";
		public int AttributeID { get; private set; }

		/// <summary>The ID of the element named by Type, else 0.</summary>
		public int ClassifierID
		{
			get { return m_Repository.ElementIDOfName(Type); }
		}

		public Collection Constraints
		{
			get { return Collection.Of(m_Repository, m_Constraints, (name, type) => new AttributeConstraint(m_Repository) { Name = name, Type = type }); }
		}

		public Collection TaggedValues
		{
			get { return Collection.Of(m_Repository, m_TaggedValues, (name, value) => new AttributeTag(m_Repository) { Name = name, Value = value }); }
		}
	}

	public class AttributeConstraint : ModelObject
	{
		internal AttributeConstraint(Repository repository) : base(repository)
		{
		}

		internal override string[] FileProperties
		{
			get { return new[] { "Name", "Type", "Notes" }; }
		}

		public string Name { get; set; } = "";
		public string Type { get; set; } = "";
		public string Notes { get; set; } = "";
	}

	/// <summary>A tagged value of a package's element or of an element.</summary>
	public class TaggedValue : NamedTag
	{
		internal TaggedValue(Repository repository) : base(repository)
		{
		}
	}

	public class AttributeTag : NamedTag
	{
		internal AttributeTag(Repository repository) : base(repository)
		{
		}
	}

	public abstract class NamedTag : ModelObject
	{
		internal NamedTag(Repository repository) : base(repository)
		{
		}

		internal override string[] FileProperties
		{
			get { return new[] { "Name", "Value" }; }
		}

		public string Name { get; set; } = "";
		public string Value { get; set; } = "";
	}

	/// <summary>A tagged value of a connector end; its name stands in the file as Name.</summary>
	public class RoleTag : ModelObject
	{
		internal RoleTag(Repository repository) : base(repository)
		{
		}

		internal override string[] FileProperties
		{
			get { return new[] { "Name", "Value" }; }
		}

		private string Name
		{
			get { return Tag; }
			set { Tag = value; }
		}

		public string Tag { get; set; } = "";
		public string Value { get; set; } = "";
		public string ElementGUID { get; set; } = "";
	}

	public class Connector : ModelObject
	{
		internal Package m_Package;

		internal Connector(Repository repository, Package package) : base(repository)
		{
			m_Package = package;
			ConnectorID = repository.NextID();
			ConnectorGUID = Repository.NewGUID();
			ClientEnd = new ConnectorEnd(repository);
			SupplierEnd = new ConnectorEnd(repository);
		}

		internal override string[] FileProperties
		{
			get { return new[] { "Type", "Name", "Direction", "Stereotype", "Notes" }; }
		}

		public string Type { get; set; } = "";
		public string Name { get; set; } = "";
		public string Direction { get; set; } = "";
		public string Stereotype { get; set; } = "";
		public string Notes { get; set; } = "";
		public int ConnectorID { get; private set; }
		public string ConnectorGUID { get; private set; }
		public int ClientID { get; set; }
		public int SupplierID { get; set; }
		public ConnectorEnd ClientEnd { get; private set; }
		public ConnectorEnd SupplierEnd { get; private set; }

		internal void Remove()
		{
			m_Package.m_Connectors.Remove(this);
		}
	}

	public class ConnectorEnd : ModelObject
	{
		internal readonly List<RoleTag> m_TaggedValues = new List<RoleTag>();

		internal ConnectorEnd(Repository repository) : base(repository)
		{
		}

		internal override string[] FileProperties
		{
			get
			{
				return new[] { "Role", "Cardinality", "RoleNote", "Alias", "Stereotype", "IsNavigable", "Navigable", "Aggregation",
					"AllowDuplicates", "Constraint", "Containment", "Derived", "DerivedUnion", "IsChangeable", "Ordering", "Qualifier", "Visibility" };
			}
		}

		public string Role { get; set; } = "";
		public string Cardinality { get; set; } = "";
		public string RoleNote { get; set; } = "";
		public string Alias { get; set; } = "";
		public string Stereotype { get; set; } = "";
		public bool IsNavigable { get; set; }
		public string Navigable { get; set; } = "";
		public int Aggregation { get; set; }
		public bool AllowDuplicates { get; set; }
		public string Constraint { get; set; } = "";
		public string Containment { get; set; } = "";
		public bool Derived { get; set; }
		public bool DerivedUnion { get; set; }
		public string IsChangeable { get; set; } = "";
		public int Ordering { get; set; }
		public string Qualifier { get; set; } = "";
		public string Visibility { get; set; } = "";

		public Collection TaggedValues
		{
			get { return Collection.Of(m_Repository, m_TaggedValues, (name, value) => new RoleTag(m_Repository) { Tag = name, Value = value }); }
		}
	}

	public class Diagram : ModelObject
	{
		internal Diagram(Repository repository) : base(repository)
		{
			DiagramGUID = Repository.NewGUID();
		}

		internal override string[] FileProperties
		{
			get { return new[] { "Name" }; }
		}

		public string Name { get; set; } = "";
		public string DiagramGUID { get; private set; }
	}
}
