using System;

namespace AmountInWords
{
    /// <summary>
    /// Amounts in words, counted the Indian way (thousand, lakh, crore)
    /// </summary>
    public class AmountInWords
    {
        static readonly string[] units = { "", "One", "Two", "Three", "Four", "Five", "Six", "Seven", "Eight", "Nine", "Ten", "Eleven", "Twelve",
            "Thirteen", "Fourteen", "Fifteen", "Sixteen", "Seventeen", "Eighteen", "Nineteen" };
        static readonly string[] tens = { "", "", "Twenty", "Thirty", "Forty", "Fifty", "Sixty", "Seventy", "Eighty", "Ninety" };

        /// <summary>
        /// The rupees of an amount in words, as Thirty Five Thousand Only
        /// </summary>
        public string ConvertIntoWords(decimal amount)
        {
            long rupees = (long)Math.Floor(amount);
            return (rupees == 0 ? "Zero" : Words(rupees)) + " Only";
        }

        /// <summary>
        /// A number in words; "" for 0
        /// </summary>
        internal static string Words(long number)
        {
            if (number >= 10000000) return (Words(number / 10000000) + " Crore " + Words(number % 10000000)).Trim();
            if (number >= 100000) return (Words(number / 100000) + " Lakh " + Words(number % 100000)).Trim();
            if (number >= 1000) return (Words(number / 1000) + " Thousand " + Words(number % 1000)).Trim();
            if (number >= 100) return (Words(number / 100) + " Hundred " + Words(number % 100)).Trim();
            if (number >= 20) return (tens[number / 10] + " " + units[number % 10]).Trim();
            return units[number];
        }
    }
}
