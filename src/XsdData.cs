using System;

/**
 * Struktur für die Zuordnung von GKZ (Element, optional Typ, BOOLEAN-Wert). 
 */
public class XsdData : IDisposable
{
  /// <summary>
  /// Defaults are a simple type that has a property type, with no type or element name.
  /// </summary>
  public XsdData()
  {
    xsdTyp = null;
    xsdElement = null;
    isSimpleType = true;
    hasPropertyType = true; // Feature, Objekt kann Attribute des Typs PT_PropertyType enthalten?
  }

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
    GC.SuppressFinalize(this);
  }
  
  public String xsdTyp;
  public String xsdElement;
  public bool isSimpleType;
  public bool hasPropertyType;
}
