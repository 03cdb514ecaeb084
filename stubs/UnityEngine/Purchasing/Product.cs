// Stand-in for Unity IAP's product (UnityEngine.Purchasing.Product): what the store reports about a
// product and its purchase (transaction id and receipt). Made by the EasyMobile billing stand-in.
namespace UnityEngine.Purchasing
{
    public class Product
    {
        public ProductDefinition definition { get; private set; }
        public ProductMetadata metadata { get; private set; }
        public bool availableToPurchase { get; private set; }
        public string transactionID { get; private set; }
        public string receipt { get; private set; }

        public bool hasReceipt
        {
            get { return !string.IsNullOrEmpty(receipt); }
        }

        internal Product(ProductDefinition definition, ProductMetadata metadata, bool availableToPurchase, string transactionID, string receipt)
        {
            this.definition = definition;
            this.metadata = metadata;
            this.availableToPurchase = availableToPurchase;
            this.transactionID = transactionID;
            this.receipt = receipt;
        }
    }
}
