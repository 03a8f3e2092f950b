<?xml version="1.0" encoding="utf-8"?>
<!-- The project summary report's page, made from the XML that ProjectSummary.writeXmlFile writes:
     the client and owner, then each list of the summary (an element with a Count, unless it is a
     list's element, as a point group with its number of points is) as a table headed by its name
     and the names of the objects it belongs to. A table's rows are the list's elements and its
     columns their attributes, each name once. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" indent="yes" encoding="utf-8"/>

  <xsl:key name="column" match="*[@Count][not(parent::*[@Count])]/*/@*" use="concat(generate-id(../..), ' ', name())"/>

  <xsl:template match="/ProjectSummary">
    <html>
      <head>
        <title>Project Summary</title>
      </head>
      <body>
        <h1>Project Summary</h1>
        <p><xsl:value-of select="Metadata/@DateTime"/></p>
        <xsl:apply-templates select="Metadata/*"/>
        <xsl:apply-templates select=".//*[@Count][not(parent::*[@Count])]"/>
      </body>
    </html>
  </xsl:template>

  <xsl:template match="Metadata/*">
    <h2><xsl:value-of select="name()"/></h2>
    <table border="1">
      <tr><xsl:for-each select="@*"><th><xsl:value-of select="name()"/></th></xsl:for-each></tr>
      <tr><xsl:for-each select="@*"><td><xsl:value-of select="."/></td></xsl:for-each></tr>
    </table>
  </xsl:template>

  <xsl:template match="*[@Count][not(parent::*[@Count])]">
    <xsl:variable name="columns" select="*/@*[generate-id() = generate-id(key('column', concat(generate-id(../..), ' ', name()))[1])]"/>
    <h2>
      <xsl:for-each select="ancestor::*[@Name]"><xsl:value-of select="concat(@Name, ' - ')"/></xsl:for-each>
      <xsl:value-of select="concat(name(), ' (', @Count, ')')"/>
    </h2>
    <table border="1">
      <tr><xsl:for-each select="$columns"><th><xsl:value-of select="name()"/></th></xsl:for-each></tr>
      <xsl:for-each select="*">
        <xsl:variable name="row" select="."/>
        <tr><xsl:for-each select="$columns"><td><xsl:value-of select="$row/@*[name() = name(current())]"/></td></xsl:for-each></tr>
      </xsl:for-each>
    </table>
  </xsl:template>
</xsl:stylesheet>
