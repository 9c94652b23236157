// Stand-in for Xceed's Extended WPF Toolkit (see README.md): one row of the PropertyGrid.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Xceed.Wpf.Toolkit.PropertyGrid.Attributes;

namespace Xceed.Wpf.Toolkit.PropertyGrid
{
    /// <summary>
    /// Each browsable property of an object gets one row, with its name on the left and its value
    /// as plain text. Setting IsExpanded rebuilds the whole grid. An expanded row whose value is
    /// not null adds rows for that value's own properties, one indent deeper.
    /// </summary>
    public class PropertyItem
    {
        readonly PropertyGrid grid;
        readonly PropertyDescriptor descriptor;
        readonly object component;
        bool isExpanded;

        PropertyItem(PropertyGrid grid, PropertyDescriptor descriptor, object component)
        {
            this.grid = grid;
            this.descriptor = descriptor;
            this.component = component;
        }

        public bool IsExpandable
        {
            get { return descriptor.Attributes[typeof(ExpandableObjectAttribute)] != null && Value != null; }
        }

        /// <summary>
        /// An expanded row shows its value's own properties beneath it.
        /// </summary>
        public bool IsExpanded
        {
            get { return isExpanded; }
            set {
                isExpanded = value;
                grid.Refresh();
            }
        }

        internal string Category
        {
            get { return descriptor.Category; }
        }

        /// <summary>
        /// A getter that throws gives no value.
        /// </summary>
        object Value
        {
            get {
                try {
                    return descriptor.GetValue(component);
                } catch (Exception) {
                    return null;
                }
            }
        }

        string TextOf(object value)
        {
            ItemsSourceAttribute source = (ItemsSourceAttribute)descriptor.Attributes[typeof(ItemsSourceAttribute)];
            if (source != null) {
                return ((IItemsSource)Activator.CreateInstance(source.Type)).GetValues().DisplayNameOf(value);
            }
            return Convert.ToString(value);
        }

        internal static List<PropertyItem> Of(PropertyGrid grid, object component)
        {
            List<PropertyItem> items = new List<PropertyItem>();
            foreach (PropertyDescriptor descriptor in TypeDescriptor.GetProperties(component)) {
                if (descriptor.IsBrowsable) {
                    items.Add(new PropertyItem(grid, descriptor, component));
                }
            }
            return items;
        }

        internal void AddRows(Panel panel, int depth)
        {
            DockPanel row = new DockPanel { Margin = new Thickness(2 + depth * 16, 1, 2, 1) };
            TextBlock name = new TextBlock { Text = descriptor.DisplayName, Width = 200, TextWrapping = TextWrapping.Wrap };
            DockPanel.SetDock(name, Dock.Left);
            row.Children.Add(name);
            object value = Value;
            row.Children.Add(new TextBlock { Text = TextOf(value), TextWrapping = TextWrapping.Wrap });
            panel.Children.Add(row);
            if (isExpanded && value != null) {
                foreach (PropertyItem item in Of(grid, value)) {
                    item.AddRows(panel, depth + 1);
                }
            }
        }
    }
}
