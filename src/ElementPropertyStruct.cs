/// <summary>
/// Data record for one property of a UML element, either an attribute or a connector as
/// umlPropertyType says; bounds are kept as strings, and processed starts false so it can be marked
/// later.
/// </summary>
public class ElementPropertyStruct
{
	public enum UML_PROPERTY_TYPE {Attribute, Connector};
	public UML_PROPERTY_TYPE umlPropertyType;
	public string         propertyName;
	public string			         propertyType;    // holds the datatype or classname for UML_PROPERTY_TYPE.Attribute and UML_PROPERTY_TYPE.Connector
	public string         lowerBound;
	public string         upperBound;
	public int            position;
	public string         encoding;
	public string         definition;
	public EA.Element         	 referencedElement;
	public bool           processed;

	public ElementPropertyStruct()
	{
		processed=false;
	}
}
