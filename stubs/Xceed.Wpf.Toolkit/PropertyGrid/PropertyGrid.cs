// Stand-in for Xceed's Extended WPF Toolkit (see README.md): the PropertyGrid. It shows the
// selected object's public readable properties as read-only rows under their Category.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Xceed.Wpf.Toolkit.PropertyGrid
{
    public class PropertyGrid : ContentControl
    {
        readonly StackPanel rows = new StackPanel();
        object selectedObject;

        public PropertyGrid()
        {
            Properties = new List<PropertyItem>();
            Content = new ScrollViewer { Content = rows };
        }

        public bool IsReadOnly { get; set; }

        public List<PropertyItem> Properties { get; private set; }

        /// <summary>
        /// Fills Properties at once, and follows the object's PropertyChanged.
        /// </summary>
        public object SelectedObject
        {
            get { return selectedObject; }
            set {
                INotifyPropertyChanged notifier = selectedObject as INotifyPropertyChanged;
                if (notifier != null) {
                    notifier.PropertyChanged -= SelectedObject_PropertyChanged;
                }
                selectedObject = value;
                notifier = value as INotifyPropertyChanged;
                if (notifier != null) {
                    notifier.PropertyChanged += SelectedObject_PropertyChanged;
                }
                Properties = (value == null) ? new List<PropertyItem>() : PropertyItem.Of(this, value);
                Refresh();
            }
        }

        /// <summary>
        /// The event may come from a worker thread; the rows are rebuilt on the control's thread,
        /// from the same items, so expanded rows stay expanded.
        /// </summary>
        void SelectedObject_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            Dispatcher.BeginInvoke(new Action(Refresh));
        }

        internal void Refresh()
        {
            rows.Children.Clear();
            string category = null;
            foreach (PropertyItem item in Properties) {
                if (item.Category != category) {
                    category = item.Category;
                    rows.Children.Add(new TextBlock { Text = category, FontWeight = FontWeights.Bold, Margin = new Thickness(2, 6, 2, 2) });
                }
                item.AddRows(rows, 0);
            }
        }
    }
}
