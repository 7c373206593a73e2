// Stand-in for the modelling tool's automation interface (namespace EA): the real one is a Windows COM server
// that cannot run here. These are the dual interfaces the program reads through a cast.
namespace EA
{
	public interface IDualRepository
	{
		Element GetElementByID(int elementID);
	}

	public interface IDualPackage
	{
		string Name { get; }
		string Alias { get; }
		string Notes { get; }
		Element Element { get; }
	}

	public interface IDualElement
	{
		string Name { get; }
		string Alias { get; }
		string Notes { get; }
		string Type { get; }
		string Abstract { get; }
		int ElementID { get; }
		Collection Attributes { get; }
		Collection BaseClasses { get; }
	}

	public interface IDualAttribute
	{
		string Name { get; }
		string Type { get; }
		string Default { get; }
		string Notes { get; }
		string Stereotype { get; }
		string Style { get; }
		string LowerBound { get; }
		string UpperBound { get; }
		int ClassifierID { get; }
	}

	public interface IDualConnector
	{
		int ClientID { get; }
		int SupplierID { get; }
		ConnectorEnd ClientEnd { get; }
		ConnectorEnd SupplierEnd { get; }
	}

	public interface IDualConnectorEnd
	{
		string Role { get; }
		string RoleNote { get; }
		string Cardinality { get; }
		string Alias { get; }
		string Stereotype { get; }
	}

	public interface IDualDiagram
	{
		string Name { get; }
		string DiagramGUID { get; }
	}

	public interface IDualCollection
	{
		int Count { get; }
		object GetAt(short index);
	}
}
