<?xml version="1.0" encoding="utf-8"?>
<!-- Gesamtdokument (FeatureCatalogue): alle Pakete und Objektarten auf einer Seite, Verweise auf Anker. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:import href="stylesheetPackage.xsl"/>

  <xsl:variable name="anker" select="'#'"/>

  <xsl:template match="FeatureCatalogue">
    <h1><xsl:value-of select="$tKatalog"/><xsl:text> </xsl:text><xsl:value-of select="PackageDocumentation/name"/></h1>
    <xsl:apply-templates select="PackageDocumentation"/>
  </xsl:template>
</xsl:stylesheet>
