// Stand-in for EasyMobile's product entry (EasyMobile.IAPProduct, IAPProductType). No product
// catalogue is configured, so a product is known by its name alone (id = name, no price or text).
namespace EasyMobile
{
    public class IAPProduct
    {
        public string Name { get; private set; }
        public string Id { get; private set; }
        public IAPProductType Type { get; private set; }
        public string Price { get; private set; }
        public string Description { get; private set; }

        internal IAPProduct(string name)
        {
            Name = name;
            Id = name;
            Type = IAPProductType.Consumable;
            Price = string.Empty;
            Description = string.Empty;
        }
    }

    public enum IAPProductType
    {
        Consumable
    }
}
