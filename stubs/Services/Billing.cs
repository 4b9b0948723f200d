// Stands in for the store's in-app billing service. Every purchase and every restore answers
// UNPAID (nothing owned): no money changes hands here. Only a test's own call to
// BillingService.AnswerPaidInTest(true) makes purchases answer PAID (and owned, for restore).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Billing
{
    public enum PurchaseState { UNPAID, PAID }

    public static class BillingService
    {
        static bool answerPaid;
        static readonly HashSet<string> owned = new HashSet<string>();

        public static void purchase(string productId, Action<string, PurchaseState> callback)
        {
            PurchaseState state = answerPaid ? PurchaseState.PAID : PurchaseState.UNPAID;
            if (state == PurchaseState.PAID)
                owned.Add(productId);
            Debug.Log("[Billing] purchase " + productId + ": " + state);
            callback?.Invoke(productId, state);
        }

        /// <summary>Answers the products that the player owns (paid for).</summary>
        public static void restore(Action<string[]> callback)
        {
            string[] products = owned.ToArray();
            Debug.Log("[Billing] restore: " + (products.Length == 0 ? "nothing owned (UNPAID)" : string.Join(", ", products)));
            callback?.Invoke(products);
        }

        /// <summary>For tests only: true makes purchases answer PAID; false goes back to UNPAID
        /// and forgets what was owned.</summary>
        public static void AnswerPaidInTest(bool paid)
        {
            answerPaid = paid;
            if (!paid)
                owned.Clear();
        }
    }
}
