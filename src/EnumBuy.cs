/// <summary>
/// Purchase kinds: Build, three Special entries, Trans, ShopADS, four Shop entries and Null.
/// </summary>
public enum EnumBuy { Build, Special1, Special2, Special3, Trans, ShopADS, Shop1, Shop2, Shop3, Shop4, Null }
