<?xml version="1.0" encoding="utf-8"?>
<!-- Feature type page (TypeDocumentation) with English labels; these labels serve all English pages. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:import href="stylesheetObjektart.xsl"/>

  <xsl:variable name="tObjektart">Feature type</xsl:variable>
  <xsl:variable name="tPaket">Package</xsl:variable>
  <xsl:variable name="tKlassifikation">Classification</xsl:variable>
  <xsl:variable name="tAbstrakt">Abstract</xsl:variable>
  <xsl:variable name="tObertyp">Supertype</xsl:variable>
  <xsl:variable name="tUntertyp">Subtype</xsl:variable>
  <xsl:variable name="tEigenschaften">Properties</xsl:variable>
  <xsl:variable name="tName">Name</xsl:variable>
  <xsl:variable name="tKardinalitaet">Cardinality</xsl:variable>
  <xsl:variable name="tTyp">Type</xsl:variable>
  <xsl:variable name="tBeschreibung">Description</xsl:variable>
  <xsl:variable name="tStereotyp">Stereotype</xsl:variable>
  <xsl:variable name="tNamensraum">Namespace</xsl:variable>
  <xsl:variable name="tKuerzel">Prefix</xsl:variable>
  <xsl:variable name="tVersion">Version</xsl:variable>
  <xsl:variable name="tSchemadatei">Schema document</xsl:variable>
  <xsl:variable name="tOberpaket">Parent package</xsl:variable>
  <xsl:variable name="tUnterpakete">Subpackages</xsl:variable>
  <xsl:variable name="tObjektarten">Feature types</xsl:variable>
  <xsl:variable name="tKatalog">Feature catalogue</xsl:variable>
</xsl:stylesheet>
