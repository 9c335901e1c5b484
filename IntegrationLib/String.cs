/*
 * String extensions: IsNullorEmptyDynamic swaps null or empty input for a fallback, and IsNotNull
 * wraps non-empty input with Before and After.
 */
namespace IntegrationLib
{
    public static class String
    {
        public static string IsNullorEmptyDynamic(this string str,string value)
        { 
            if (string.IsNullOrEmpty(str))
            {
                return value;
            }
            return str;
        }
        public static string IsNotNull(this string str, string Before="", string After="")
        {
            if (!string.IsNullOrEmpty(str))
            {
                // For example, "ab".IsNotNull("(", ")") yields "(ab)".
                return Before+str+After;
            }
            // Null or empty input is returned unchanged: null stays null and "" stays "".
            return str;
        }
    }
}
