// Stand-in for Xceed's Extended WPF Toolkit (see README.md): AvalonDock's DockingManager. It shows
// its layout as plain panels, tabs and splitters, with no docking gestures.
using System;
using System.Windows.Controls;
using System.Windows.Markup;
using Xceed.Wpf.AvalonDock.Layout;

namespace Xceed.Wpf.AvalonDock
{
    [ContentProperty("Layout")]
    public class DockingManager : ContentControl
    {
        public LayoutRoot Layout { get; set; }

        /// <summary>
        /// The layout's views are built once, when the XAML has filled the whole layout tree.
        /// </summary>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            if (Layout != null) {
                Content = Layout.CreateView();
            }
        }
    }
}
