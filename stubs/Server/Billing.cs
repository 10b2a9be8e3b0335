// Stand-in for the Alipay billing service (plain): no payment is made here, so every order stays
// unpaid unless a test's own call records its payment.
using System;
using System.Collections.Generic;

namespace Server
{
    public static class Billing
    {
        static readonly HashSet<string> paid = new HashSet<string>();

        public static string LastOrder { get; private set; }

        /// <summary>A new order number: twelve digits of time, then the shop item as six.</summary>
        public static string Open(int item)
        {
            return LastOrder = DateTime.UtcNow.ToString("yyyyMMddHHmm") + item.ToString("D6");
        }

        public static bool IsPaid(string order) { return order != null && paid.Contains(order); }

        /// <summary>For a test only: the payment of this order has gone through.</summary>
        public static void RecordPayment(string order) { paid.Add(order); }
    }
}
