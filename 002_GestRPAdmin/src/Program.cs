/*
 * Starts the Windows Forms application with visual styles and GDI text rendering, then runs the
 * GestRPAdmin form until it closes; ListItem pairs a display name with a value.
 */
using System;
using System.Windows.Forms;

namespace GestRP_Admin
{
    public class ListItem
    {
        public string Name { get; set; }
        public string Value { get; set; }

        /// <summary>
        /// Controls that show an item through ToString display its Name only, never its Value.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }

    static class Program
    {
        /// <summary>
        /// Point d'entrée principal de l'application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new GestRPAdmin());
        }
    }
}
