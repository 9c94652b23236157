// Stand-in for Xceed's Extended WPF Toolkit (see README.md): the property grid's attributes and the
// display names that an items source gives for values.
using System;
using System.Collections.Generic;

namespace Xceed.Wpf.Toolkit.PropertyGrid.Attributes
{
    /// <summary>
    /// Marks a property whose value the grid can expand into its own properties.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Class)]
    public class ExpandableObjectAttribute : Attribute { }

    /// <summary>
    /// Names the IItemsSource that gives the display names of a property's values.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ItemsSourceAttribute : Attribute
    {
        public ItemsSourceAttribute(Type type)
        {
            Type = type;
        }

        public Type Type { get; private set; }
    }

    public interface IItemsSource
    {
        ItemCollection GetValues();
    }

    public class ItemCollection
    {
        readonly Dictionary<object, string> displayNames = new Dictionary<object, string>();

        public void Add(object value, string displayName)
        {
            displayNames[value] = displayName;
        }

        internal string DisplayNameOf(object value)
        {
            string displayName;
            return (value != null && displayNames.TryGetValue(value, out displayName))
                ? displayName : Convert.ToString(value);
        }
    }
}
