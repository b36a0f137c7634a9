// Stand-in for the app store's billing: there is no store here, so every purchase answers unpaid; only a test's own call may set the next one paid.
using System;

namespace Billing
{
	public static class Store
	{
		// Set by a test's own call only: the next purchase is paid with this receipt and signature.
		public static string TestReceipt;
		public static string TestSignature;

		/// <summary>Buys productId: onPaid(receipt, signature) when paid, else onUnpaid(reason).</summary>
		public static void Purchase(string productId, Action<string, string> onPaid, Action<string> onUnpaid)
		{
			string receipt = TestReceipt, signature = TestSignature;
			TestReceipt = null;
			TestSignature = null;
			if (receipt == null) { onUnpaid("not paid"); return; }
			onPaid(receipt, signature);
		}
	}
}
