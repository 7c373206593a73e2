<?xml version="1.0" encoding="utf-8"?>
<!-- HTML-Seite einer Objektart (TypeDocumentation); die Beschriftungen hier gelten für alle Seiten. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" encoding="utf-8" indent="yes"/>

  <!-- Vor einem Verweisziel: leer für Dateinamen, '#' für Anker im Gesamtdokument. -->
  <xsl:variable name="anker" select="''"/>
  <xsl:variable name="tObjektart">Objektart</xsl:variable>
  <xsl:variable name="tPaket">Paket</xsl:variable>
  <xsl:variable name="tKlassifikation">Klassifikation</xsl:variable>
  <xsl:variable name="tAbstrakt">Abstrakt</xsl:variable>
  <xsl:variable name="tObertyp">Obertyp</xsl:variable>
  <xsl:variable name="tUntertyp">Untertyp</xsl:variable>
  <xsl:variable name="tEigenschaften">Eigenschaften</xsl:variable>
  <xsl:variable name="tName">Name</xsl:variable>
  <xsl:variable name="tKardinalitaet">Kardinalität</xsl:variable>
  <xsl:variable name="tTyp">Typ</xsl:variable>
  <xsl:variable name="tBeschreibung">Beschreibung</xsl:variable>
  <xsl:variable name="tStereotyp">Stereotyp</xsl:variable>
  <xsl:variable name="tNamensraum">Namensraum</xsl:variable>
  <xsl:variable name="tKuerzel">Kürzel</xsl:variable>
  <xsl:variable name="tVersion">Version</xsl:variable>
  <xsl:variable name="tSchemadatei">Schemadatei</xsl:variable>
  <xsl:variable name="tOberpaket">Oberpaket</xsl:variable>
  <xsl:variable name="tUnterpakete">Unterpakete</xsl:variable>
  <xsl:variable name="tObjektarten">Objektarten</xsl:variable>
  <xsl:variable name="tKatalog">Objektartenkatalog</xsl:variable>

  <xsl:template match="/">
    <html>
      <head>
        <meta http-equiv="Content-Type" content="text/html; charset=utf-8"/>
        <title><xsl:value-of select="*/name | */PackageDocumentation/name"/></title>
      </head>
      <body>
        <xsl:apply-templates select="*"/>
      </body>
    </html>
  </xsl:template>

  <xsl:template name="verweis">
    <xsl:param name="text"/>
    <xsl:param name="ziel"/>
    <xsl:choose>
      <xsl:when test="string($ziel) != ''"><a href="{$anker}{$ziel}"><xsl:value-of select="$text"/></a></xsl:when>
      <xsl:otherwise><xsl:value-of select="$text"/></xsl:otherwise>
    </xsl:choose>
  </xsl:template>

  <xsl:template match="TypeDocumentation">
    <a name="{id}"/>
    <h2><xsl:value-of select="$tObjektart"/>: <xsl:value-of select="name"/></h2>
    <p><xsl:value-of select="description" disable-output-escaping="yes"/></p>
    <table>
      <tr><th align="left"><xsl:value-of select="$tPaket"/></th>
        <td><xsl:call-template name="verweis"><xsl:with-param name="text" select="package/packageName"/><xsl:with-param name="ziel" select="package/packageFile"/></xsl:call-template></td></tr>
      <tr><th align="left"><xsl:value-of select="$tKlassifikation"/></th><td><xsl:value-of select="classification"/></td></tr>
      <tr><th align="left"><xsl:value-of select="$tAbstrakt"/></th><td><xsl:value-of select="abstract"/></td></tr>
      <xsl:for-each select="supertype">
        <tr><th align="left"><xsl:value-of select="$tObertyp"/></th>
          <td><xsl:call-template name="verweis"><xsl:with-param name="text" select="supertypeName"/><xsl:with-param name="ziel" select="supertypeFile"/></xsl:call-template></td></tr>
      </xsl:for-each>
      <xsl:for-each select="derivedtype">
        <tr><th align="left"><xsl:value-of select="$tUntertyp"/></th>
          <td><xsl:call-template name="verweis"><xsl:with-param name="text" select="derivedtypeName"/><xsl:with-param name="ziel" select="derivedtypeFile"/></xsl:call-template></td></tr>
      </xsl:for-each>
    </table>
    <h3><xsl:value-of select="$tEigenschaften"/></h3>
    <table border="1" cellpadding="3">
      <tr><th><xsl:value-of select="$tName"/></th><th><xsl:value-of select="$tKardinalitaet"/></th><th><xsl:value-of select="$tTyp"/></th><th><xsl:value-of select="$tBeschreibung"/></th></tr>
      <xsl:for-each select="property">
        <tr>
          <td><xsl:value-of select="name"/></td>
          <td><xsl:value-of select="cardinality"/></td>
          <td>
            <xsl:call-template name="verweis"><xsl:with-param name="text" select="propertyType/propertyTypeName"/><xsl:with-param name="ziel" select="propertyType/propertyTypeFile"/></xsl:call-template>
            <xsl:for-each select="stereotype | propertyType/stereotype"> &lt;&lt;<xsl:value-of select="."/>&gt;&gt;</xsl:for-each>
            <xsl:if test="voidable | propertyType/voidable"> (voidable)</xsl:if>
          </td>
          <td>
            <xsl:value-of select="description" disable-output-escaping="yes"/>
            <xsl:if test="enumeration/enumerationItem">
              <ul>
                <xsl:for-each select="enumeration/enumerationItem">
                  <li><xsl:value-of select="id"/> – <xsl:value-of select="name"/>: <xsl:value-of select="description" disable-output-escaping="yes"/></li>
                </xsl:for-each>
              </ul>
            </xsl:if>
          </td>
        </tr>
      </xsl:for-each>
    </table>
  </xsl:template>
</xsl:stylesheet>
