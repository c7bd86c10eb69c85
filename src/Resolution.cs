/*
 * Holds a labelled resolution whose Width and Height are parsed from the text assigned to
 * DimensionText.
 */
using System;

namespace App.Display
{
    internal class Resolution
    {
        public string Label { get; set; }

        public int Width { get; set; } = 0;
        public int Height { get; set; } = 0;

        public int Padding { get; set; } = 0;

        public string DimensionText
        {
            get => _dimensionText;
            set
            {
                _dimensionText = value;

                // 解析分辨率
                if (string.IsNullOrWhiteSpace(value))
                {
                    Width = 0;
                    Height = 0;
                }
                else
                {
                    try
                    {
                        // Width is the text before the first separator and Height the text from
                        // one character past it; e.g. "1280", separator, "720" gives 1280 and 720.
                        int separatorIndex = value.IndexOf(Consts.RESOLUTION_SEPARATOR, StringComparison.CurrentCulture);

                        Width = int.Parse(value.Substring(0, separatorIndex));
                        Height = int.Parse(value.Substring(separatorIndex + 1));
                    }
                    catch
                    {
                        // A missing separator makes IndexOf return -1 and Substring throw. Any
                        // failure zeroes both sizes and rethrows, while _dimensionText keeps the
                        // rejected text.
                        Width = 0;
                        Height = 0;
                        throw;
                    }
                }
            }
        }

        private string _dimensionText;
    }
}
