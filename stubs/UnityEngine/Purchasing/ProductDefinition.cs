// Stand-in for Unity IAP's product definition (UnityEngine.Purchasing.ProductDefinition); the
// billing stand-in's products have no payouts.
namespace UnityEngine.Purchasing
{
    public class ProductDefinition
    {
        public string id { get; private set; }
        public string storeSpecificId { get; private set; }
        public ProductType type { get; private set; }
        public bool enabled { get; private set; }
        public PayoutDefinition[] payouts { get; private set; }
        public PayoutDefinition payout { get; private set; }

        internal ProductDefinition(string id, string storeSpecificId, ProductType type)
        {
            this.id = id;
            this.storeSpecificId = storeSpecificId;
            this.type = type;
            enabled = true;
            payouts = new PayoutDefinition[0];
        }
    }
}
