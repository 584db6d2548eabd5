<!-- Stand-in XAML compiler: the x:Class with a field for each x:Name, created and hooked to its events by
     InitializeComponent; an Application also gets Main. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:x="http://schemas.microsoft.com/winfx/2006/xaml">
  <xsl:output method="text"/>
  <xsl:variable name="events" select="' PermissionRequested NavigationStarting NavigationFailed ScriptNotify '"/>
  <xsl:template match="/*">
    <xsl:variable name="class" select="substring-after(@x:Class, '.')"/>
    <xsl:text/>namespace <xsl:value-of select="substring-before(@x:Class, '.')"/> { using Windows.UI.Xaml.Controls; partial class <xsl:value-of select="$class"/> {
<xsl:for-each select="//*[@x:Name]"><xsl:value-of select="concat(local-name(), ' ', @x:Name)"/>;
</xsl:for-each>void InitializeComponent() {
<xsl:for-each select="//*[@x:Name]"><xsl:value-of select="concat(@x:Name, ' = new ', local-name())"/>();
<xsl:for-each select="@*[contains($events, concat(' ', local-name(), ' '))]"><xsl:value-of select="concat(../@x:Name, '.', local-name(), ' += ', .)"/>;
</xsl:for-each></xsl:for-each>}
<xsl:if test="local-name() = 'Application'">static void Main() => Windows.UI.Xaml.Application.Start(p => new <xsl:value-of select="$class"/>());
</xsl:if>} }
</xsl:template>
</xsl:stylesheet>
