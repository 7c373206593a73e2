<?xml version="1.0" encoding="utf-8"?>
<!-- HTML-Seite eines Pakets (PackageDocumentation); im Gesamtdokument mit den enthaltenen Paketen und Objektarten. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:import href="stylesheetObjektart.xsl"/>

  <xsl:template match="PackageDocumentation">
    <a name="{id}"/>
    <h2><xsl:value-of select="$tPaket"/>: <xsl:value-of select="name"/></h2>
    <p><xsl:value-of select="description" disable-output-escaping="yes"/></p>
    <table>
      <xsl:if test="stereotype"><tr><th align="left"><xsl:value-of select="$tStereotyp"/></th><td><xsl:value-of select="stereotype"/></td></tr></xsl:if>
      <xsl:if test="targetNamespace"><tr><th align="left"><xsl:value-of select="$tNamensraum"/></th><td><xsl:value-of select="targetNamespace"/></td></tr></xsl:if>
      <xsl:if test="kuerzel"><tr><th align="left"><xsl:value-of select="$tKuerzel"/></th><td><xsl:value-of select="kuerzel"/></td></tr></xsl:if>
      <xsl:if test="version"><tr><th align="left"><xsl:value-of select="$tVersion"/></th><td><xsl:value-of select="version"/></td></tr></xsl:if>
      <xsl:if test="xsdDocument"><tr><th align="left"><xsl:value-of select="$tSchemadatei"/></th><td><xsl:value-of select="xsdDocument"/></td></tr></xsl:if>
      <xsl:for-each select="superPackage">
        <tr><th align="left"><xsl:value-of select="$tOberpaket"/></th>
          <td><xsl:call-template name="verweis"><xsl:with-param name="text" select="packageName"/><xsl:with-param name="ziel" select="packageFile"/></xsl:call-template></td></tr>
      </xsl:for-each>
    </table>
    <xsl:if test="package">
      <h3><xsl:value-of select="$tUnterpakete"/></h3>
      <ul>
        <xsl:for-each select="package">
          <li><xsl:call-template name="verweis"><xsl:with-param name="text" select="packageName"/><xsl:with-param name="ziel" select="packageFile"/></xsl:call-template></li>
        </xsl:for-each>
      </ul>
    </xsl:if>
    <xsl:if test="valueType">
      <h3><xsl:value-of select="$tObjektarten"/></h3>
      <ul>
        <xsl:for-each select="valueType">
          <li><xsl:call-template name="verweis"><xsl:with-param name="text" select="valueTypeName"/><xsl:with-param name="ziel" select="valueTypeFile"/></xsl:call-template></li>
        </xsl:for-each>
      </ul>
    </xsl:if>
    <xsl:for-each select="diagram">
      <h3><xsl:value-of select="diagramName"/></h3>
      <img src="../png/{diagramFile}" alt="{diagramName}"/>
    </xsl:for-each>
    <xsl:apply-templates select="TypeDocumentation | PackageDocumentation"/>
  </xsl:template>
</xsl:stylesheet>
