<?xml version="1.0" encoding="utf-8"?>
<!-- The exported investigation's report (ExportManagerService.GenerateHTML): Investigation.xml as a
     plain HTML page, the investigation and its attachments, each linked to its exported file. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:i="http://www.tempuri.org/InvestigationDS.xsd" exclude-result-prefixes="i">
  <xsl:output method="html" encoding="iso-8859-1" />
  <xsl:template match="/i:InvestigationDS">
    <html>
      <head><title><xsl:value-of select="i:Investigation/i:Title" /></title></head>
      <body>
        <h1><xsl:value-of select="i:Investigation/i:Title" /></h1>
        <p><xsl:value-of select="i:Investigation/i:Description" /></p>
        <p>Created <xsl:value-of select="i:Investigation/i:StartDate" /> by <xsl:value-of select="i:Investigation/i:name" /></p>
        <table border="1">
          <tr><th>Title</th><th>Annotation</th><th>By</th><th>Start</th><th>End</th><th>File</th></tr>
          <xsl:for-each select="*[i:Title and not(self::i:Investigation)]">
            <tr>
              <td><xsl:value-of select="i:Title" /></td>
              <td><xsl:value-of select="i:Annotation" /></td>
              <td><xsl:value-of select="i:name" /></td>
              <td><xsl:value-of select="i:StartTime" /></td>
              <td><xsl:value-of select="i:EndTime" /></td>
              <!-- A clip's row names its exported file in Title (ExportHelper.GetMediaFileName), the others in FileName. -->
              <xsl:variable name="file" select="i:FileName | self::i:InvestigationVideoAttachment/i:Title" />
              <td><a href="{$file}"><xsl:value-of select="$file" /></a></td>
            </tr>
          </xsl:for-each>
        </table>
        <xsl:for-each select="i:proc_InvestigationChild">
          <p>Child investigation: <a href="{i:InvestigationLink}"><xsl:value-of select="i:InvestigationName" /></a></p>
        </xsl:for-each>
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>
