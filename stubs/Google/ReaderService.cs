// Stand-in for Google's sign-in and feed-subscription service, which is not rebuilt here: it signs
// in to nothing and has no subscriptions.
namespace Google
{
    public class ReaderService
    {
        public string[] GetSubscriptionUrls()
        {
            return new string[0];
        }
    }
}
