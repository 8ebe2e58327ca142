// Stand-in for the app store's billing service: no store can be reached here, so every purchase
// is answered unpaid. The answer comes from an IStore, and only test code supplies another one.
namespace Billing
{
    public interface IStore
    {
        /// <summary>True when the product was paid for.</summary>
        bool Purchase(string productId);
    }

    public static class Store
    {
        class Unpaid : IStore
        {
            public bool Purchase(string productId) { return false; }
        }

        public static IStore current = new Unpaid();

        internal static void Reset() { current = new Unpaid(); }

        public static bool Purchase(string productId) { return current.Purchase(productId); }
    }
}
