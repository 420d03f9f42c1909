namespace Google.KML
{
    /// <summary>
    /// How altitudes are read. ToString of a member is the text written out, so the names must
    /// stay as they are.
    /// </summary>
    public enum geAltitudeModeEnum
    {
        clampToGround,
        relativeToGround,
        absolute
    }
}
