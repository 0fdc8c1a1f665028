// Stand-in for the engine (UnityEngine.Analytics): Analytics keeps what it was given in public lists.
using System;
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
	public enum AnalyticsResult
	{
		Ok = 0,
	}

	public static class Analytics
	{
		public sealed class Event
		{
			public string name;
			public IDictionary<string, object> data;
		}

		public sealed class Purchase
		{
			public string productId;
			public decimal amount;
			public string currency;
		}

		public static readonly List<Event> events = new List<Event>();
		public static readonly List<Purchase> transactions = new List<Purchase>();
		public static int flushCount;

		public static AnalyticsResult CustomEvent(string customEventName)
		{
			return CustomEvent(customEventName, null);
		}

		public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			// Nothing is sent or checked here: each call appends to events, with a copy of its
			// data, and answers Ok.
			events.Add(new Event { name = customEventName, data = eventData == null ? null : new Dictionary<string, object>(eventData) });
			return AnalyticsResult.Ok;
		}

		public static AnalyticsResult Transaction(string productId, decimal amount, string currency)
		{
			transactions.Add(new Purchase { productId = productId, amount = amount, currency = currency });
			return AnalyticsResult.Ok;
		}

		/// <summary>
		/// The receipt and the signature are ignored here.
		/// </summary>
		public static AnalyticsResult Transaction(string productId, decimal amount, string currency, string receiptPurchaseData, string signature)
		{
			return Transaction(productId, amount, currency);
		}

		public static AnalyticsResult FlushEvents()
		{
			flushCount++;
			return AnalyticsResult.Ok;
		}

		internal static void Reset()
		{
			events.Clear();
			transactions.Clear();
			flushCount = 0;
		}
	}
}
