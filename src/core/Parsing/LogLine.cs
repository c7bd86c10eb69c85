/*
 * Stores one raw log line and derives a category and details from it whenever SetLine runs, so the
 * three values stay in step only when the line is set through SetLine.
 */
using System;

namespace Core.Parsing
{
    internal class LogLine
    {
        public string GetCategory() => this.category;

        public void SetCategory(string value) => this.category = value;

        public string GetDetails() => this.details;

        public void SetDetails(string value) => this.details = value;

        public string GetLine() => this.line;

        public void SetLine(string value)
        {
            this.line = value;
            bool flag = string.IsNullOrWhiteSpace(value);
            if (flag)
            {
                this.SetCategory(string.Empty);
                this.SetDetails(string.Empty);
            }
            else
            {
                try
                {
                    // Splitting on single spaces keeps empty tokens, so two spaces in a row shift
                    // the fields: "a  b c" gives a blank category.
                    string[] array = value.Split(' ');
                    // Fewer than three tokens means there are no details, for example "12:00
                    // INFO", so both derived values are cleared.
                    bool flag2 = array.Length < 3;
                    if (flag2)
                    {
                        this.SetCategory(string.Empty);
                        this.SetDetails(string.Empty);
                    }
                    else
                    {
                        this.SetCategory(array[1]);
                        // The first token is skipped, and the rest are joined with no separator,
                        // so "12:00 INFO disk full" gives category "INFO" and details "diskfull".
                        this.SetDetails(string.Join("", array, 2, array.Length - 2));
                    }
                }
                catch
                {
                    this.SetCategory(string.Empty);
                    this.SetDetails(string.Empty);
                    // The line is already stored, so after a failure the derived fields are
                    // cleared before the exception is thrown again.
                    throw;
                }
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string category;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string details;

        private string line;
    }
}
