// Stand-in for Unity IAP's payout definition (UnityEngine.Purchasing.PayoutDefinition): the game
// only prints a product's payouts, and the billing stand-in defines none.
namespace UnityEngine.Purchasing
{
    public class PayoutDefinition
    {
    }
}
