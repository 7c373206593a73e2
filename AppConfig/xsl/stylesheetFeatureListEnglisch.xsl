<?xml version="1.0" encoding="utf-8"?>
<!-- List of feature types (FeatureList) with an English heading. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:import href="stylesheetFeatureList.xsl"/>

  <xsl:variable name="tObjektarten">Feature types</xsl:variable>
</xsl:stylesheet>
