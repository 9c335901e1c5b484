/*
 * Extension method that turns an exception's first stack frame into its source line number in
 * parentheses, for example "(42)".
 */
using System;
using System.Diagnostics;

namespace IntegrationLib
{
    public static class ExceptionHelper
    {
        public static string LineNumber(this Exception e)
        {
            string linenum = "0";
            // Any failure while reading the trace is swallowed and leaves "0", giving "(0)"; the
            // line is also 0 when no symbol file is available.
            try
            {
                StackTrace st = new StackTrace(e, true);
                //Get the first stack frame
                StackFrame frame = st.GetFrame(0);
                linenum = frame.GetFileLineNumber().ToString()??"0";
            }
            catch { /*ignored*/}
            return "("+linenum+")";
        }
    }
}
