/*
 * Builds a one-row WPF Grid from tab-separated text, one TextBlock per part, and can read such a
 * grid back into one string; the constructor fills the grid at once and ContentGrid exposes it.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace SiCommonGUI.Helpers
{
   public class SiCTextAsTable
    {
        private Grid _contentGrid = new Grid();

        public Grid ContentGrid
        {
            get { return _contentGrid; }
            set { _contentGrid = value; }
        }

        /// <summary>
        /// Creates a grid with one column for each tab separated part of the text
        /// </summary>
        /// <param name="textToConvert">The tab separated text</param>
        public SiCTextAsTable(string textToConvert)
        {
            // StringSplitOptions.None keeps empty parts, so a, tab, tab, b gives three columns and
            // empty text gives one empty column; null text throws.
            string[] tempString = textToConvert.Split(new string[] { "\t" }, StringSplitOptions.None);
            CreateGrid(tempString);
        }

        private void CreateGrid(string[] arrayOfText)
        {
            int count = 0;

            _contentGrid.VerticalAlignment = VerticalAlignment.Center;

            foreach (string text in arrayOfText)
            {
                ColumnDefinition gridColumn = new ColumnDefinition();
                // Columns get the group names Column0, Column1 and so on, so grids inside a shared
                // size scope line up their matching columns.
                gridColumn.SharedSizeGroup = "Column" + count.ToString();
                _contentGrid.ColumnDefinitions.Add(gridColumn);

                TextBlock textColumn = new TextBlock();
                textColumn.Margin = new Thickness(0, 0, 20, 0);
                textColumn.Text = text;

                Grid.SetRow(textColumn, 0);
                Grid.SetColumn(textColumn, count);
                _contentGrid.Children.Add(textColumn);

                count++;
            }
        }

        public static string GetTextFromGrid(Grid grid)
        {
            string returnString = string.Empty;
            int count = 1;
            // Every child must be a TextBlock, since the foreach casts each one.
            foreach (TextBlock child in grid.Children)
            {
                if (grid.Children.Count == count)
                {
                    returnString += child.Text;
                }
                else
                {
                    // Each text but the last is followed by the two characters backslash and t.
                    returnString += child.Text + "\\t";
                }

                count++;
            }

            return returnString;
        }
    }
}
