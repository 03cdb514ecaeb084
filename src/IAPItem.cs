/// <summary>
/// Describes one purchasable pack: name, tier, USD and CNY prices, gems granted, a first-purchase
/// bonus and whether it was bought. The constructor sets every field.
/// </summary>
public class IAPItem
{
    public string name;

    public int tier;
    public float priceUSD;
    public float priceCNY;
    public int gem;
    public int firstBonus;
    public bool purchased;

    public IAPItem(string name, int tier, float priceUSD, float priceCNY, int gem, int firstBonus, bool purchased)
    {
        this.name = name;
        this.tier = tier;
        this.priceUSD = priceUSD;
        this.priceCNY = priceCNY;
        this.gem = gem;
        this.firstBonus = firstBonus;
        this.purchased = purchased;
    }
}
