// Stand-in for Xceed's Extended WPF Toolkit (see README.md): AvalonDock's layout classes. Each
// element builds its own plain WPF view for the DockingManager.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;
using System.Xml;

namespace Xceed.Wpf.AvalonDock.Layout
{
    /// <summary>
    /// Each element of the layout tree turns itself into a view from the root down: oriented groups
    /// lay their children out in a Grid, a document pane becomes a TabControl, and each content
    /// becomes a TabItem or GroupBox headed by its Title. Elements and WriteAttributes let the tree
    /// be walked and written out as XML attributes.
    /// </summary>
    public abstract class LayoutElement : DependencyObject
    {
        internal abstract UIElement CreateView();

        internal virtual IEnumerable<LayoutElement> Elements
        {
            get { return Enumerable.Empty<LayoutElement>(); }
        }

        internal virtual void WriteAttributes(XmlWriter writer) { }
    }

    [ContentProperty("RootPanel")]
    public class LayoutRoot : LayoutElement
    {
        public LayoutPanel RootPanel { get; set; }

        internal override UIElement CreateView()
        {
            return RootPanel.CreateView();
        }

        internal override IEnumerable<LayoutElement> Elements
        {
            get { return new LayoutElement[] { RootPanel }; }
        }
    }

    [ContentProperty("Children")]
    public abstract class LayoutGroup : LayoutElement
    {
        readonly Collection<LayoutElement> children = new Collection<LayoutElement>();

        public Collection<LayoutElement> Children
        {
            get { return children; }
        }

        internal override IEnumerable<LayoutElement> Elements
        {
            get { return children; }
        }

        internal IEnumerable<UIElement> ChildViews
        {
            get { return children.Select(child => child.CreateView()); }
        }
    }

    /// <summary>
    /// Puts its children side by side in its Orientation, a GridSplitter between each two.
    /// </summary>
    public abstract class LayoutOrientedGroup : LayoutGroup
    {
        public Orientation Orientation { get; set; }

        internal override UIElement CreateView()
        {
            return Arrange(ChildViews, Orientation);
        }

        internal override void WriteAttributes(XmlWriter writer)
        {
            writer.WriteAttributeString("Orientation", Orientation.ToString());
        }

        /// <summary>
        /// Every child gets an equal star share of the grid, because this stub has no dock sizes;
        /// in AvalonDock a pane's DockWidth or DockHeight sets its share.
        /// </summary>
        internal static Grid Arrange(IEnumerable<UIElement> views, Orientation orientation)
        {
            Grid grid = new Grid();
            foreach (UIElement view in views) {
                if (grid.Children.Count > 0) {
                    GridSplitter splitter = new GridSplitter {
                        HorizontalAlignment = HorizontalAlignment.Stretch,
                        VerticalAlignment = VerticalAlignment.Stretch,
                        ResizeBehavior = GridResizeBehavior.PreviousAndNext
                    };
                    if (orientation == Orientation.Horizontal) {
                        splitter.Width = 5;
                    } else {
                        splitter.Height = 5;
                    }
                    Add(grid, splitter, GridLength.Auto, orientation);
                }
                Add(grid, view, new GridLength(1, GridUnitType.Star), orientation);
            }
            return grid;
        }

        static void Add(Grid grid, UIElement element, GridLength size, Orientation orientation)
        {
            if (orientation == Orientation.Horizontal) {
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = size });
                Grid.SetColumn(element, grid.Children.Count);
            } else {
                grid.RowDefinitions.Add(new RowDefinition { Height = size });
                Grid.SetRow(element, grid.Children.Count);
            }
            grid.Children.Add(element);
        }
    }

    public class LayoutPanel : LayoutOrientedGroup { }

    public class LayoutAnchorablePaneGroup : LayoutOrientedGroup { }

    /// <summary>
    /// Shows its documents as tabs headed by their Title.
    /// </summary>
    public class LayoutDocumentPane : LayoutGroup
    {
        internal override UIElement CreateView()
        {
            TabControl tabs = new TabControl();
            foreach (UIElement view in ChildViews) {
                tabs.Items.Add(view);
            }
            tabs.SelectedIndex = 0;
            return tabs;
        }
    }

    /// <summary>
    /// Stacks its anchorables, each one's Content under its Title.
    /// </summary>
    public class LayoutAnchorablePane : LayoutGroup
    {
        internal override UIElement CreateView()
        {
            // The anchorables stack one above the other and are all shown at once; in AvalonDock a
            // pane shows them as tabs, one at a time.
            return LayoutOrientedGroup.Arrange(ChildViews, Orientation.Vertical);
        }
    }

    [ContentProperty("Content")]
    public abstract class LayoutContent : LayoutElement
    {
        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register("Title", typeof(string), typeof(LayoutContent));

        /// <summary>
        /// The view's header is bound to it, so a Title set later shows at once.
        /// </summary>
        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        public string ContentId { get; set; }

        public bool CanClose { get; set; }

        public object Content { get; set; }

        internal abstract HeaderedContentControl NewView();

        internal override UIElement CreateView()
        {
            HeaderedContentControl view = NewView();
            view.SetBinding(HeaderedContentControl.HeaderProperty, new Binding("Title") { Source = this });
            view.Content = Content;
            return view;
        }

        internal override void WriteAttributes(XmlWriter writer)
        {
            writer.WriteAttributeString("ContentId", ContentId);
            writer.WriteAttributeString("Title", Title);
        }
    }

    public class LayoutDocument : LayoutContent
    {
        internal override HeaderedContentControl NewView()
        {
            return new TabItem();
        }
    }

    public class LayoutAnchorable : LayoutContent
    {
        internal override HeaderedContentControl NewView()
        {
            return new GroupBox();
        }
    }
}
