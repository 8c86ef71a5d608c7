/// <summary>
/// Where TsAdsManager puts the banner: Top, or else the bottom.
/// </summary>
public enum AMPosition
{
	Top,
	Bottom
}
