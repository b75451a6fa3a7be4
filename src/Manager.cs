/*
 * Static holder for the main window's frame, set by each menu click.
 */
using System.Windows.Controls;

namespace WpfApp1
{
    class Manager
    {
        public static Frame MainFrame { get; set; }
    }
}
