/*
 * Extension helpers for turning loosely typed values into trimmed strings, integers, decimals and
 * dd/MM/yyyy date text, and for splitting a full name into three parts. They also shorten or
 * unquote strings and append lines to a DevExpress memo box. Each method stands alone, except that
 * DateSafe starts from NullSafe.
 */
using System;
using System.Text.RegularExpressions;
using DevExpress.XtraEditors;
using System.Windows.Forms;
using System.Globalization;

namespace SmartUpdater
{
    public static class Extensions
    {
        public static string NullSafe(this object obj)
        {
            return obj != null ? obj.ToString().Trim() : string.Empty;
        }

        public static bool IsNull(this string obj)
        {
            return string.IsNullOrEmpty(obj);
        }
        public static bool IsNotNull(this string obj)
        {
            return !string.IsNullOrEmpty(obj);
        }

        public static bool IsNumeric(this string obj)
        {

            return Regex.IsMatch(obj, @"^\d+$");
        }

        public static Int32? InullSafe(this object obj)
        {
            // An empty string is replaced by null before conversion, and Convert.ToInt32 turns
            // null into 0, so both null and "" give 0.
            return obj != null ? Convert.ToInt32(obj.ToString() == "" ? null : obj) : 0;
        }

        public static decimal? ToDecimal(this object obj)
        {
            try
            {
                return Convert.ToDecimal(obj);
            }
            catch
            {

                return 0;
            }
        }

        public static bool CheckDate(this string obj)
        {
            // A value made only of slashes and whitespace is rejected before parsing is tried.
            if (String.IsNullOrWhiteSpace(obj.Replace("/","").Trim())) return false;
            else
            {
                DateTime result;

                CultureInfo enIE = new CultureInfo("en-IE");
                if (!DateTime.TryParseExact(obj, "dd/MM/yyyy", enIE, DateTimeStyles.None, out result))
                {
                    return false;
                }
                return true;
            }
        }

        public static string DateSafe(this object obj)
        {
            CultureInfo enGB = new CultureInfo("en-GB");
            var str = NullSafe(obj).Replace('-', '/');
            double x;
            // A number inside FromOADate's accepted range is taken as an OLE Automation day count,
            // so 2 becomes 01/01/1900.
            if (double.TryParse(str, NumberStyles.Float | NumberStyles.AllowThousands, enGB, out x) && x > -657435 && x < 2958466)
            {
                return DateTime.FromOADate(x).ToString("dd/MM/yyyy", enGB);
            }
            // Any other text is kept to its first ten characters, with dashes already turned into
            // slashes; shorter text gives an empty string.
            return str.Length >= 10 ? str.Substring(0, 10) : String.Empty;

        }

        public static string LimitLength(this string source, int maxLength)
        {
            return source.Length <= maxLength ? source : source.Substring(0, maxLength);
        }

        internal static string StripQuotes(this string s)
        {
            // The length check keeps a lone quote character unchanged, while a string of just two
            // quotes becomes empty.
            if (s.Length > 1 && s.EndsWith("\"") && s.StartsWith("\""))
            {
                return s.Substring(1, s.Length - 2);
            }
            else
            {
                return s;
            }
        }

        public static string[] BifurcateName(this string p)
        {
            var names = new[] {"", "", ""};
            if (string.IsNullOrEmpty(p)) return names;

            // Splitting is on single spaces only, so a double space yields an empty piece that
            // also counts toward the length.
            var arr1 = p.Trim().Split(' ');
            switch (arr1.Length)
            {
                case 1:
                    // With one piece, the untrimmed input is stored as given.
                    names[0] = p;
                    break;
                case 2:
                    names[0] = arr1[0];
                    names[1] = arr1[1];
                    break;
                case 3:
                    names[0] = arr1[0];
                    names[1] = arr1[1];
                    names[2] = arr1[2];
                    break;
                default:
                    // The last two pieces fill slots 2 and 1 and the rest join into slot 0, so "A
                    // B C D E" gives "A B C", "D", "E".
                    if (arr1.Length > 3)
                    {
                        names[2] = arr1[arr1.Length -1] ;
                        names[1] = arr1[arr1.Length -2];
                        names[0] = arr1[0];
                        for (int j = 1; j < arr1.Length-2; j++)
                        {
                            names[0] += ' '+ arr1[j];

                        }
                    }
                  
                    break;
            }
               

            return names;
        }

        public static void AppendText(this MemoEdit source, string txt)
        {
            source.Text = source.Text + Environment.NewLine + txt;
        }
    }
}
