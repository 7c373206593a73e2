<?xml version="1.0" encoding="utf-8"?>
<!-- Feature catalogue in one document, English labels, links to anchors. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:import href="StylesheetTotal.xsl"/>
  <xsl:import href="stylesheetObjektartEnglisch.xsl"/>

  <xsl:variable name="anker" select="'#'"/>
</xsl:stylesheet>
