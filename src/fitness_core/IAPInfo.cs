/*
 * Plain data types for in-app purchases: store product listings, validation results together with
 * the transaction they cover, promo-code requests, and the EventArgs that carry purchases,
 * failures and received product lists to event subscribers. None of them holds logic. Every member
 * is a settable property except IAPValidationResponse.Transaction, which is a public field.
 */
using System;
using System.Collections.Generic;


namespace fitness_core
{
	public class IAPProductDescription
	{
		public IAPProductDescription ()
		{
		}

		public string ProductSKU {get;set;}
		public string StoreName {get;set;}
		public int SubscriptionPeriod {get;set;}
	}

	public class IAPValidationResponse
	{
		public IAPValidationResponse ()
		{
		}

		public bool Status {get;set;}
		public string Error {get;set;}
		public IAPTransaction Transaction;
	}

	public class IAPTransaction
	{
		public IAPTransaction() {}

		public string SKU {get;set;}
		public DateTime TransactionDate {get;set;}
		public int UserId {get;set;}
		public string Receipt {get;set;}
	}


	public class IAPProduct
	{
		public IAPProduct() {}

		public string ProductID {get;set;}
		public string CurrencyCode {get;set;}
		public string CurrencySymbol {get;set;}
		public float Price {get;set;}
		public string PriceStr {get;set;}
		public string Description {get;set;}
		public string Title {get;set;}
		public int SubscriptionLength {get;set;}
	}

	public class PromoCodeObj
	{
		public PromoCodeObj () {}
		public string PromoCode {get;set;}
		/// <summary>
		/// UserId is a string here, while IAPTransaction.UserId is an int.
		/// </summary>
		public string UserId {get;set;}
	}

	public class PurchaseCompletedEventArgs : EventArgs
	{
		public PurchaseCompletedEventArgs () {}

		public IAPTransaction Transaction {get;set;}
	}

	public class RequestFailedEventArgs : EventArgs
	{
		public RequestFailedEventArgs () {}

		public int StatusCode { get; set; }
		public string ErrorMessage { get; set; }
	}

	public class ProductsReceivedEventArgs : EventArgs
	{
		public ProductsReceivedEventArgs () {}
		public List<IAPProduct> Products {get;set;}
	}
}
