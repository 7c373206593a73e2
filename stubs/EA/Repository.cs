// Stand-in for the modelling tool's automation interface (namespace EA): the real one is a Windows COM server
// that cannot run here. The repository reads a model file (XML, see Beispielmodell.eap) and writes the whole
// model back to it on every Update(), as the tool commits each Update() to its file.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Xml;

namespace EA
{
	public class Repository
	{
		private string m_Path;
		private Package m_Root;
		private int m_LastID;

		public Collection Models
		{
			get { return Collection.Of(this, new List<Package> { m_Root }, null); }
		}

		public bool OpenFile(string path)
		{
			var document = new XmlDocument();
			try
			{
				document.Load(path);
			}
			catch (Exception)
			{
				return false;
			}
			m_Path = path;
			// IDs restart at 1 on every open and come from one counter shared by all object kinds,
			// and connector and diagram GUIDs are made anew. So IDs and GUIDs are not kept across
			// opens here, unlike the tool, which stores them in the model.
			m_LastID = 0;
			m_Root = new Package(this, null) { Name = document.DocumentElement.GetAttribute("Name") };
			var connectorNodes = new List<KeyValuePair<Package, XmlElement>>();
			ReadPackage(m_Root, document.DocumentElement, connectorNodes);
			foreach (var pair in connectorNodes)
				pair.Key.m_Connectors.Add(ReadConnector(pair.Key, pair.Value));
			return true;
		}

		public void CloseFile()
		{
			m_Path = null;
			m_Root = null;
		}

		/// <summary>
		/// Does nothing in this stub; the tool shuts down its process here.
		/// </summary>
		public void Exit()
		{
		}

		/// <summary>
		/// An unknown ID gives null in this stub, whereas the tool throws.
		/// </summary>
		public Element GetElementByID(int elementID)
		{
			return AllElements().FirstOrDefault(e => e.ElementID == elementID);
		}

		public Project GetProjectInterface()
		{
			return new Project();
		}

		internal int NextID()
		{
			return ++m_LastID;
		}

		internal static string NewGUID()
		{
			return "{" + Guid.NewGuid().ToString().ToUpperInvariant() + "}";
		}

		internal IEnumerable<Package> AllPackages()
		{
			var packages = new List<Package>();
			for (var open = new Stack<Package>(new[] { m_Root }); open.Count > 0; )
			{
				Package package = open.Pop();
				packages.Add(package);
				for (int i = package.m_Packages.Count - 1; i >= 0; i--)
					open.Push(package.m_Packages[i]);
			}
			return packages;
		}

		/// <summary>The classes in file order, then the elements of the packages.</summary>
		internal IEnumerable<Element> AllElements()
		{
			IEnumerable<Package> packages = AllPackages();
			return packages.SelectMany(p => p.m_Elements).Concat(packages.Where(p => p.Element != null).Select(p => p.Element));
		}

		internal IEnumerable<Connector> AllConnectors()
		{
			return AllPackages().SelectMany(p => p.m_Connectors).ToList();
		}

		private void ReadPackage(Package package, XmlElement node, List<KeyValuePair<Package, XmlElement>> connectorNodes)
		{
			foreach (XmlElement child in node.ChildNodes.OfType<XmlElement>())
				switch (child.Name)
				{
					case "TaggedValue":
						if (package.Element != null)
							package.Element.m_TaggedValues.Add(Read(new TaggedValue(this), child));
						break;
					case "Element":
						var element = Read(new Element(this, package), child);
						package.m_Elements.Add(element);
						foreach (XmlElement part in child.ChildNodes.OfType<XmlElement>())
							if (part.Name == "TaggedValue")
								element.m_TaggedValues.Add(Read(new TaggedValue(this), part));
							else if (part.Name == "Attribute")
								element.m_Attributes.Add(ReadAttribute(part));
						break;
					case "Connector":
						connectorNodes.Add(new KeyValuePair<Package, XmlElement>(package, child));
						break;
					case "Diagram":
						package.m_Diagrams.Add(Read(new Diagram(this), child));
						break;
					case "Package":
						var subPackage = Read(new Package(this, Read(new Element(this, package) { Type = "Package" }, child)), child);
						subPackage.Element.Name = subPackage.Name;
						package.m_Packages.Add(subPackage);
						ReadPackage(subPackage, child, connectorNodes);
						break;
				}
		}

		private Attribute ReadAttribute(XmlElement node)
		{
			var attribute = Read(new Attribute(this), node);
			foreach (XmlElement part in node.ChildNodes.OfType<XmlElement>())
				if (part.Name == "TaggedValue")
					attribute.m_TaggedValues.Add(Read(new AttributeTag(this), part));
				else if (part.Name == "Constraint")
					attribute.m_Constraints.Add(Read(new AttributeConstraint(this), part));
			return attribute;
		}

		private Connector ReadConnector(Package package, XmlElement node)
		{
			var connector = Read(new Connector(this, package), node);
			connector.ClientID = ElementIDOfName(node.GetAttribute("Client"));
			connector.SupplierID = ElementIDOfName(node.GetAttribute("Supplier"));
			foreach (XmlElement part in node.ChildNodes.OfType<XmlElement>())
			{
				ConnectorEnd end = part.Name == "ClientEnd" ? connector.ClientEnd : part.Name == "SupplierEnd" ? connector.SupplierEnd : null;
				if (end == null)
					continue;
				Read(end, part);
				foreach (XmlElement tag in part.ChildNodes.OfType<XmlElement>())
					end.m_TaggedValues.Add(Read(new RoleTag(this) { ElementGUID = connector.ConnectorGUID }, tag));
			}
			return connector;
		}

		/// <summary>The ID of the first element of that name, else 0.</summary>
		internal int ElementIDOfName(string name)
		{
			Element element = AllElements().FirstOrDefault(e => e.Name == name);
			return element == null ? 0 : element.ElementID;
		}

		private static T Read<T>(T modelObject, XmlElement node) where T : ModelObject
		{
			modelObject.ReadProperties(node);
			return modelObject;
		}

		internal void Save()
		{
			if (m_Path == null)
				return;
			using (XmlWriter writer = XmlWriter.Create(m_Path, new XmlWriterSettings { Indent = true }))
			{
				writer.WriteStartElement("Model");
				writer.WriteAttributeString("Name", m_Root.Name);
				WritePackageContent(writer, m_Root);
				writer.WriteEndElement();
			}
		}

		private void WritePackageContent(XmlWriter writer, Package package)
		{
			if (package.Element != null)
				Write(writer, "TaggedValue", package.Element.m_TaggedValues);
			foreach (Element element in package.m_Elements)
			{
				writer.WriteStartElement("Element");
				element.WriteProperties(writer);
				Write(writer, "TaggedValue", element.m_TaggedValues);
				foreach (Attribute attribute in element.m_Attributes)
				{
					writer.WriteStartElement("Attribute");
					attribute.WriteProperties(writer);
					Write(writer, "TaggedValue", attribute.m_TaggedValues);
					Write(writer, "Constraint", attribute.m_Constraints);
					writer.WriteEndElement();
				}
				writer.WriteEndElement();
			}
			foreach (Connector connector in package.m_Connectors)
			{
				writer.WriteStartElement("Connector");
				connector.WriteProperties(writer);
				writer.WriteAttributeString("Client", NameOfElement(connector.ClientID));
				writer.WriteAttributeString("Supplier", NameOfElement(connector.SupplierID));
				foreach (var end in new[] { new KeyValuePair<string, ConnectorEnd>("ClientEnd", connector.ClientEnd), new KeyValuePair<string, ConnectorEnd>("SupplierEnd", connector.SupplierEnd) })
				{
					writer.WriteStartElement(end.Key);
					end.Value.WriteProperties(writer);
					Write(writer, "TaggedValue", end.Value.m_TaggedValues);
					writer.WriteEndElement();
				}
				writer.WriteEndElement();
			}
			Write(writer, "Diagram", package.m_Diagrams);
			foreach (Package subPackage in package.m_Packages)
			{
				writer.WriteStartElement("Package");
				subPackage.WriteProperties(writer);
				if (subPackage.Element.Stereotype != "")
					writer.WriteAttributeString("Stereotype", subPackage.Element.Stereotype);
				WritePackageContent(writer, subPackage);
				writer.WriteEndElement();
			}
		}

		private string NameOfElement(int elementID)
		{
			Element element = GetElementByID(elementID);
			return element == null ? "" : element.Name;
		}

		private static void Write<T>(XmlWriter writer, string name, IEnumerable<T> modelObjects) where T : ModelObject
		{
			foreach (T modelObject in modelObjects)
			{
				writer.WriteStartElement(name);
				modelObject.WriteProperties(writer);
				writer.WriteEndElement();
			}
		}
	}

	public class Project
	{
		/// <summary>
		/// Returns the GUID unchanged in this stub; the tool converts it to its XML ID form.
		/// </summary>
		public string GUIDtoXML(string guid)
		{
			return guid;
		}

		/// <summary>The tool's diagram renderer is not rebuilt: writes a blank image of plain size.</summary>
		public bool PutDiagramImageToFile(string diagramGUID, string fileName, int type)
		{
			// The type argument is ignored, and PNG is written whatever type or file extension
			// asks for.
			using (var image = new Bitmap(400, 300))
			{
				using (Graphics graphics = Graphics.FromImage(image))
					graphics.Clear(Color.White);
				image.Save(fileName, ImageFormat.Png);
			}
			return true;
		}
	}
}
