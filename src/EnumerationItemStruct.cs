/// <summary>
/// Data record for one enumeration value; processed starts out false.
/// </summary>
public class EnumerationItemStruct
{
	public string code;
	public string longname;
	public string definition;
	public bool processed;
	public EnumerationItemStruct()
	{
		processed = false;
	}
}
