// Stand-in for the billing plug-in (Prime31's GoogleIAB). No store is reached: every purchase is
// answered unpaid, unless a test itself sets answerPaidInTest.
using System;

namespace Prime31
{
	public class GooglePurchase
	{
		public string productId;
	}

	public static class GoogleIABManager
	{
		public static event Action<GooglePurchase> purchaseSucceededEvent;
		public static event Action<string> purchaseFailedEvent;

		internal static void Answer(string sku, bool paid)
		{
			if (paid)
				purchaseSucceededEvent?.Invoke(new GooglePurchase { productId = sku });
			else
				purchaseFailedEvent?.Invoke("Purchase of " + sku + " not paid");
		}
	}

	public static class GoogleIAB
	{
		/// <summary>Set only by a test's own call; the host's reset clears it.</summary>
		public static bool answerPaidInTest;

		public static void purchaseProduct(string sku) => GoogleIABManager.Answer(sku, answerPaidInTest);
	}
}
