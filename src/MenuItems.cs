/*
 * Keeps a static list of twelve menu entries, each pairing a display title with an HTML file name.
 * Reading Items builds the list on first access by creating a MenuItems instance, whose
 * constructor fills it.
 */
using System.Collections.Generic;

namespace CaltaLio
{
    public class MenuItems
    {
        static List<MenuItem> items;

        public static MenuItems instance;
        public static List<MenuItem> Items
        {
            get
            {
                // Construction happens only while instance is null, so later reads return the same
                // list without rebuilding it.
                if (instance == null)
                {
                    instance = new MenuItems();
                }
                return items;
            }
        }

        public MenuItems()
        {
            // Every construction replaces the static list, so creating another MenuItems, or
            // setting instance to null before reading Items, rebuilds the entries from scratch.
            items = new List<MenuItem>();

            AddItem ("Suggested Quilt Sizes", "1.html");
            AddItem ("Standard Batting Sizes", "2.html");
            AddItem ("Seam Allowances", "3.html");
            AddItem ("Metric Conversion Formulas", "4.html");
            AddItem ("Yardage to Decimals/Inches", "5.html");
            AddItem ("Inches to Millimeters/Centimeters", "6.html");
            AddItem ("Yards to Centimeters", "7.html");
            AddItem ("Standard Sizes of Precut Fabrics", "8.html");
            AddItem ("Diagonal Measurements of Squares", "9.html");
            AddItem ("Number of Squares Cut from Yardage", "10.html");
            AddItem ("Charm Chart", "11.html");
            AddItem ("Strips Per Yard", "12.html");
        }

        /// <summary>
        /// Entries are appended in call order, which becomes the menu order, so the first call
        /// supplies MainPage's initial selection.
        /// </summary>
        void AddItem (string title, string fileName)
        {
            items.Add (new MenuItem {
                Title = title, 
                FileName = fileName, 
            });
        }

        public class MenuItem
        {
            public string Title { get; set; }

            public string FileName { get; set; }
        }
    }
}
