/// <summary>
/// The publisher account whose search page TsAdsManager.LoadMoreFun opens.
/// </summary>
public enum AccountName
{
	JalvaNex,
	DorralorStudio,
	BrameFen,
	TalriZa,
	BrataLio,
	SelvaLin,
	RenbeBex
}
