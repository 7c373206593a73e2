/// <summary>
/// Transformationsmode, den EAModell.generateMaps festhält.
/// </summary>
public enum MODUS
{
	XML_SCHEMA
}
