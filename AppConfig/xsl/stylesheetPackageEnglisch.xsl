<?xml version="1.0" encoding="utf-8"?>
<!-- Package page (PackageDocumentation) with English labels. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:import href="stylesheetPackage.xsl"/>
  <xsl:import href="stylesheetObjektartEnglisch.xsl"/>
</xsl:stylesheet>
