/*
 * Formats a numeric string, divided by rate, with three decimals, and returns the input unchanged
 * when it cannot be parsed or divided.
 */
namespace Utility
{
    public static class StringExtension
    {
        public static string ToDecimalString(this string input, decimal rate = 1)
        {
            string result;
            try
            {
                // Parsing uses the current culture, and a null, empty or non-numeric input, or a
                // rate of 0, ends up in the catch and is returned as is.
                decimal convertValue = decimal.Parse(input);
                convertValue /= rate;
                // decimal.Round rounds midpoints to even: "1234.5" with rate 1000 gives 1.2345,
                // which becomes "1.234".
                var data = decimal.Round(convertValue, 3);
                result = data.ToString("0.000");
            }
            catch
            {
                result = input;
            }

            return result;
        }
    }
}
