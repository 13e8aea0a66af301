using Soomla.Store;

/// <summary>
/// The store's assets
/// </summary>
public static class TrafficAssets
{
    public static readonly VirtualCurrency COIN_CURRENCY = new VirtualCurrency("coins");
}
