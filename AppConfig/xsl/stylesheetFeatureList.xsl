<?xml version="1.0" encoding="utf-8"?>
<!-- Liste der Objektarten (FeatureList) im linken Rahmen; die Verweise öffnen sich im Hauptrahmen. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" encoding="utf-8" indent="yes"/>

  <xsl:variable name="tObjektarten">Objektarten</xsl:variable>

  <xsl:template match="/">
    <html>
      <head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"/></head>
      <body>
        <h3><xsl:value-of select="$tObjektarten"/></h3>
        <ul>
          <xsl:for-each select="FeatureList/featureType">
            <li><a href="{featureFile}" target="mainFrame"><xsl:value-of select="featureName"/></a></li>
          </xsl:for-each>
        </ul>
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>
