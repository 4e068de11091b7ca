/*
 * Joins the elements of a string array or a StringCollection into one string. Each element (with
 * an optional prefix in the collection version) is appended and followed by a newline when WithEOF
 * is true, otherwise by a space. A null input gives an empty string.
 */
using MXFramework;
using System.Collections.Specialized;

namespace Common
{
	public class Utils
	{
        public static string StringArrayToString(string[] StrArr, bool WithEOF)
        {
            if(StrArr == null)
                return "";
            string Result="";
            foreach(string StrElement in StrArr)
            {
                Result += StrElement;
                // The check looks at the accumulated result, not the element, and removes only one
                // character. For example, "ab\0" becomes "ab" and then "ab\n"; an element ending
                // in two NULs keeps one.
                if(Result.Length > 0 && Result[Result.Length-1] == '\0')
                    Result = Result.Substring(0,Result.Length-1);
                if(WithEOF)
                    Result += '\n';
                else
                    Result += ' ';
            }
            return Result;
        }

        public static string StringCollectionToString(StringCollection StrColl, bool WithEOF, string LineStart)
        {
            if (StrColl == null) return "";
            string Result = "";
            foreach (string StrElement in StrColl)
            {
                Result += LineStart+StrElement;
                // With LineStart "> ", elements "a" and "b\0", and WithEOF false, the result is ">
                // a > b " because the trailing NUL is removed before the space is added.
                if (Result.Length > 0 && Result[Result.Length - 1] == '\0')
                    Result = Result.Substring(0, Result.Length - 1);
                if (WithEOF)
                    Result += '\n';
                else
                    Result += ' ';
            }
            return Result;
        }
	}
}
