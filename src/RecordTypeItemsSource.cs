using Xceed.Wpf.Toolkit.PropertyGrid.Attributes;

namespace NIP24
{
    /// <summary>
    /// Display names of the record types for the property grid.
    /// </summary>
    public class RecordTypeItemsSource : IItemsSource
    {
        public ItemCollection GetValues()
        {
            ItemCollection items = new ItemCollection();
            items.Add(RecordType.SALE, Properties.Resources.RecordTypeSale);
            items.Add(RecordType.PURCHASE, Properties.Resources.RecordTypePurchase);
            return items;
        }
    }
}
