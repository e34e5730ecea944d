/*
 * Text-changed helpers for Entry controls. Each one checks the new text against a numeric format
 * and writes the old text back when it fails. A shared English culture makes the period the only
 * decimal separator.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Xamarin.Forms;

namespace Pelnenix.VelneVel.Core.Base
{
    public static class NumericalEntryValidator
    {
        public static readonly CultureInfo DefaultCultureForDelimiterParsing = CultureInfo.CreateSpecificCulture("En");

        public static void ValidateDouble(Entry entry, string oldValue, string newValue)
        {
            // Partial inputs that a user passes through while typing a number are accepted without
            // parsing.
            var exceptionalCases = new List<string> { null, string.Empty, "-", ".", "-." };
            
            if (string.IsNullOrEmpty(newValue))
            {
                return;
            }
            
            if (exceptionalCases.Contains(newValue))
            {
                return;
            }
            
            // Text ending in its only period, such as "12.", is accepted before the parse.
            if (newValue.EndsWith("."))
            {
                if (newValue.Count(c => c == '.') == 1)
                {
                    return;
                }
            }

            if (!double.TryParse(newValue, NumberStyles.Float, DefaultCultureForDelimiterParsing, out var _))
            {
                entry.Text = oldValue;
                return;
            }

            // Float style allows leading and trailing white space, so text like " 12" parses; the
            // spaces are then removed, and the handler returns because setting the text raises a
            // new change.
            if (newValue.Contains(" "))
            {
                newValue = newValue.Replace(" ", string.Empty);
                entry.Text = newValue;
                return;
            }

            // Text longer than ten characters is cut to its first nine, so "12345678901" becomes
            // "123456789".
            if (newValue.Length > 10)
            {
                entry.Text = newValue.Substring(0, 9);
            }
        }

        public static void ValidateInt(Entry entry, string oldValue, string newValue)
        {
            if (string.IsNullOrEmpty(newValue))
            {
                return;
            }
            
            if (!int.TryParse(newValue, out _))
            {
                entry.Text = oldValue;
            }
        }
    }
}
