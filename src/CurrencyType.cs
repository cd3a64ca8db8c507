/// <summary>
/// The two money kinds, with their numeric values fixed at 0 and 1.
/// </summary>
public enum CurrencyType {
	Gold = 0,
	Gem = 1
}
