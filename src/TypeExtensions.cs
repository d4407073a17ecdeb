using System;
using System.Globalization;
using System.Linq;
using System.Text;

namespace BririMex
{
  public static class TypeExtensions
  {
    public static bool IsOdd(this int value)
    {
      // Negating IsEven keeps negatives right: -3 % 2 is -1, so testing for == 1 would miss them.
      return !value.IsEven();
    }

    public static bool IsEven(this int value)
    {
      return value % 2 == 0;
    }

    /// <summary>
    /// Tests a string to see if it is numeric
    /// </summary>
    /// <param name="strText"></param>
    /// <returns></returns>
    public static bool IsNumeric(this string strText)
    {
      double retNum;

      // With invariant culture, "." is the decimal point and "," the group separator, so
      // "1,000.5", "1e3" and "(5)" pass. Null returns false.
      return Double.TryParse(strText, NumberStyles.Any, NumberFormatInfo.InvariantInfo, out retNum);
    }

    /// <summary>
    /// Tests a string to see if it is a date
    /// </summary>
    /// <param name="strText"></param>
    /// <returns></returns>
    public static bool IsDate(this string strText)
    {
      try
      {
        // This uses the current culture, so "03/04/2020" passes everywhere but means different
        // dates. Null throws and returns false.
        DateTime.Parse(strText);
        return true;
      }
      catch
      {
        return false;
      }
    }

    /// <summary>
    /// Replaces text within a text string
    /// </summary>
    /// <param name="strOriginalText"></param>
    /// <param name="strOldText"></param>
    /// <param name="strNewText"></param>
    /// <param name="CompType"></param>
    /// <returns></returns>
    public static string ReplaceString(this string strOriginalText, string strOldText, string strNewText, StringComparison CompType)
    {
      try
      {
        StringBuilder sb = new StringBuilder();
        if (strOriginalText == null)
        {
          strOriginalText = string.Empty;
        }
        if (strOldText == null)
        {
          strOldText = string.Empty;
        }
        if (strNewText == null)
        {
          strNewText = string.Empty;
        }
        // An empty search string matches at every index without advancing, so the text is returned
        // unchanged.
        if (strOldText.Length == 0)
        {
          return strOriginalText;
        }
        
        int previousIndex = 0;
        int index = strOriginalText.IndexOf(strOldText, CompType);

        while (index != -1)
        {
          sb.Append(strOriginalText.Substring(previousIndex, index - previousIndex));
          sb.Append(strNewText);
          index += strOldText.Length;

          previousIndex = index;
          // The search resumes after the replaced match, so inserted text is never rescanned. For
          // example, "aaa" with "aa" replaced by "b" gives "ba".
          index = strOriginalText.IndexOf(strOldText, index, CompType);
        }

        sb.Append(strOriginalText.Substring(previousIndex));

        return sb.ToString();
      }
      catch
      {
        // Any failure yields an empty string, not the original text.
        return string.Empty;
      }
    }

    /// <summary> 
    /// Tests to see if a string is a vowel
    /// </summary> 
    /// <param name="letter"></param> 
    /// <returns></returns>  
    public static bool IsVowel(this char letter)
    {
      // NOTE: y is special, so it's not included here. 
      switch (char.ToLowerInvariant(letter))
      {
        case 'a':
        case 'e':
        case 'i':
        case 'o':
        case 'u':
          return true;
        default:
          return false;
      }
    }
  }
}
