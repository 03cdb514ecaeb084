/// <summary>
/// Describes an offer pack with its price, tier, gem amounts, ad removal flag and purchase state.
/// GemDue adds the base and bonus gems, so 100 gems with a 20 bonus gives 120. The constructor
/// takes name as its last argument.
/// </summary>
public class SPOffer
{
    public string name;
    public float price;//铜皮货币本地化价格
    public int tier;
    public int gem;
    public int bounsGem;
    public int ending;
    public bool purchased;
    public int index;
    public int percent;
    public bool removeAd;

    public SPOffer(float price, int tier, int gem, int bounsGem, int ending, bool purchased, int index, int percent,
        bool removeAd, string name)
    {
        this.name = name;
        this.price = price;
        this.tier = tier;
        this.gem = gem;
        this.bounsGem = bounsGem;
        this.ending = ending;
        this.purchased = purchased;
        this.index = index;
        this.percent = percent;
        this.removeAd = removeAd;
    }

    public int GemDue()
    {
        return gem + bounsGem;
    }
}
