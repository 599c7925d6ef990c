// Stand-in for the app store's billing: there is no store here, so every purchase answers unpaid unless a test sets it.
public static class InAppBilling
{
    static bool paid;

    public static bool Purchase(string productId)
    {
        return paid;
    }

    /// <summary>Only a test calls this, to play a store that takes the payment.</summary>
    public static void AnswerPaidForTests(bool value)
    {
        paid = value;
    }
}
