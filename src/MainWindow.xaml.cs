/*
 * Loads records from an input file the user picks into a list, lets the user choose record types
 * and status checks, runs the checks in a modal progress window, and saves the records to a CSV
 * file. Window geometry, the docking layout and the checkbox states are kept in application
 * settings. They are restored in the constructor, the checkboxes are saved on each click, and the
 * rest is saved on close. The Update methods rebuild the button states, columns, property grids
 * and status bar from the list and checkbox state, and each list or checkbox change calls the ones
 * it affects.
 */
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Ribbon;
using System.Diagnostics;
using Microsoft.Win32;
using Xceed.Wpf.AvalonDock.Layout.Serialization;
using System;
using System.Collections.Generic;
using NIP24.Properties;
using System.ComponentModel;
using Xceed.Wpf.Toolkit.PropertyGrid;

namespace NIP24
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : RibbonWindow
    {
        /// <summary>
        /// Order matters here: the checkbox states must be restored before UpdateRibbonButtons and
        /// UpdateColumns run, because both read IsChecked.Value.
        /// </summary>
        public MainWindow()
        {
            try
            {
                InitializeComponent();
            }
            catch (Exception e)
            {
                // A failure in InitializeComponent is only shown as a message, and construction
                // goes on with the settings below.
                Helper.Error(e.Message);
            }
            // When the window was last closed maximized, these are the saved restore bounds, so
            // the window first gets its normal size and position and is then maximized.
            this.Width = Settings.Default.MainWindowWidth;
            this.Height = Settings.Default.MainWindowHeight;
            this.Left = Settings.Default.MainWindowLeft;
            this.Top = Settings.Default.MainWindowTop;
            if (Settings.Default.MainWindowMaximized)
            {
                this.WindowState = WindowState.Maximized;
            }
            // The layout is the Base64 form of the XML that MainWindow_Closing serializes. A bad
            // string or an unreadable layout is ignored, and the docking layout from the XAML
            // stays.
            if (!string.IsNullOrEmpty(Settings.Default.DockingManagerLayout))
            {
                try
                {
                    MemoryStream stream = new MemoryStream(Convert.FromBase64String(Settings.Default.DockingManagerLayout));
                    XmlLayoutSerializer serializer = new XmlLayoutSerializer(dockingManager);
                    serializer.Deserialize(stream);
                }
                catch (Exception) { }
            }
            Closing += MainWindow_Closing;
            ribbonButtonAbout.Click += RibbonButtonAbout_Click;
            ribbonButtonAdd.Click += RibbonButtonAdd_Click;
            ribbonButtonRemove.Click += RibbonButtonRemove_Click;
            ribbonButtonRemoveAll.Click += RibbonButtonRemoveAll_Click;
            ribbonCheckBoxFirmStatus.Click += RibbonCheckBoxFirmStatus_Click;
            ribbonCheckBoxVATStatus.Click += RibbonCheckBoxVATStatus_Click;
            ribbonCheckBoxVIESStatus.Click += RibbonCheckBoxVIESStatus_Click;
            ribbonButtonCheck.Click += RibbonButtonCheck_Click;
            ribbonButtonSave.Click += RibbonButtonSave_Click;
            ribbonCheckBoxSale.Click += RibbonCheckBoxSale_Click;
            ribbonCheckBoxPurchase.Click += RibbonCheckBoxPurchase_Click;
            ribbonButtonSettings.Click += RibbonButtonSettings_Click;
            ribbonButtonAccount.Click += RibbonButtonAccount_Click;
            ribbonButtonManual.Click += RibbonButtonManual_Click;
            ribbonButtonContact.Click += RibbonButtonContact_Click;
            listView.SelectionChanged += ListView_SelectionChanged;
            ribbonCheckBoxFirmStatus.IsChecked = Settings.Default.CheckFirmStatus;
            ribbonCheckBoxVATStatus.IsChecked = Settings.Default.CheckVATStatus;
            ribbonCheckBoxVIESStatus.IsChecked = Settings.Default.CheckVIESStatus;
            ribbonCheckBoxSale.IsChecked = Settings.Default.CheckSales;
            ribbonCheckBoxPurchase.IsChecked = Settings.Default.CheckPurchases;
            // UpdateAccountInfo queries the account status through Helper.GetClient, so it runs
            // once at startup and again after the check and settings dialogs.
            UpdateRibbonButtons();
            UpdateColumns();
            UpdateAccountInfo();
        }

        private void RibbonButtonContact_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Opens the mail address through the shell's mailto handler. If no handler is
                // available, the exception message is shown.
                Process.Start("mailto:contact@vendor.example?subject=Program NIP24");
            }
            catch (Exception err)
            {
                Helper.Error(err.Message);
            }
        }

        private void RibbonButtonManual_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Process.Start(Properties.Resources.DocURL);
            }
            catch (Exception err)
            {
                Helper.Error(err.Message);
            }
        }

        private void RibbonButtonAccount_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Process.Start(Properties.Resources.LoginURL);
            }
            catch (Exception err)
            {
                Helper.Error(err.Message);
            }
        }

        /// <summary>
        /// The suggested name is the loaded file's title without its extension, followed by the
        /// OutputFileSuffix resource formatted with today's date as yyyy-MM-dd. For example, the
        /// title "jpk.xml" gives "jpk" plus that suffix.
        /// </summary>
        private void RibbonButtonSave_Click(object sender, RoutedEventArgs e)
        {
            string name = Path.GetFileNameWithoutExtension(layoutDocument.Title);
            string filename = name + string.Format(Properties.Resources.OutputFileSuffix, DateTime.Now.ToString("yyyy-MM-dd"));
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = Properties.Resources.FilterOutputFile;
            saveFileDialog.FileName = filename;
            saveFileDialog.DefaultExt = ".csv";
            bool? result = saveFileDialog.ShowDialog(Window.GetWindow(this));
            if (result != true)
            {
                return;
            }
            // Only a .csv extension is accepted, in any letter case because of ToLower. Any other
            // extension shows ErrOutputFormat and writes nothing.
            string ext = Path.GetExtension(saveFileDialog.FileName).ToLower();
            if (ext.Equals(".csv"))
            {
                // File.Create overwrites an existing file. Records are written in list order, each
                // record writing its own output. A file that can't be written shows an error.
                try
                {
                    using (FileStream fs = File.Create(saveFileDialog.FileName))
                    {
                        foreach (Record record in listView.Items)
                        {
                            record.Write(fs);
                        }
                    }
                }
                catch (Exception err)
                {
                    Helper.Error(err.Message);
                }
                return;
            }
            Helper.Error(Properties.Resources.ErrOutputFormat);
        }

        /// <summary>
        /// Remove needs a selection and RemoveAll needs any item. Check and Save share one rule: at
        /// least one item, at least one of sale or purchase, and at least one of the firm, VAT or
        /// VIES checks. For example, with sale checked but all three status checks unchecked, both
        /// buttons are disabled.
        /// </summary>
        private void UpdateRibbonButtons()
        {
            ribbonButtonRemove.IsEnabled = listView.SelectedItems.Count > 0;
            ribbonButtonRemoveAll.IsEnabled = listView.Items.Count > 0;
            ribbonButtonCheck.IsEnabled = (listView.Items.Count > 0) &&
                (ribbonCheckBoxSale.IsChecked.Value || ribbonCheckBoxPurchase.IsChecked.Value) &&
                (ribbonCheckBoxFirmStatus.IsChecked.Value || ribbonCheckBoxVATStatus.IsChecked.Value || ribbonCheckBoxVIESStatus.IsChecked.Value);
            ribbonButtonSave.IsEnabled = (listView.Items.Count > 0) &&
                (ribbonCheckBoxSale.IsChecked.Value || ribbonCheckBoxPurchase.IsChecked.Value) &&
                (ribbonCheckBoxFirmStatus.IsChecked.Value || ribbonCheckBoxVATStatus.IsChecked.Value || ribbonCheckBoxVIESStatus.IsChecked.Value);
        }

        /// <summary>
        /// The grid is cleared first, so a missing client or a null status leaves it empty instead
        /// of showing stale data. Expandable properties are opened so nested values show without a
        /// click.
        /// </summary>
        private void UpdateAccountInfo()
        {
            propertyGridAccount.SelectedObject = null;
            NIP24Client client = Helper.GetClient();
            if (client == null) return;
            AccountStatus status = client.GetAccountStatus();
            if (status == null) return;
            propertyGridAccount.SelectedObject = new Account(status);
            foreach (PropertyItem item in propertyGridAccount.Properties)
            {
                if (item.IsExpandable)
                {
                    item.IsExpanded = true;
                }
            }
        }

        /// <summary>
        /// Only the first selected record is shown in the grid, even when several are selected.
        /// </summary>
        private void UpdateSelectedObject()
        {
            propertyGridRecord.SelectedObject = null;
            if (listView.SelectedItems.Count > 0)
            {
                propertyGridRecord.SelectedObject = listView.SelectedItems[0];
                foreach (PropertyItem item in propertyGridRecord.Properties)
                {
                    if (item.IsExpandable)
                    {
                        item.IsExpanded = true;
                    }
                }
            }
        }

        private void ListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            UpdateRibbonButtons();
            UpdateSelectedObject();
        }

        /// <summary>
        /// Sale and purchase only change which buttons are enabled, not the columns, so
        /// UpdateColumns isn't called here.
        /// </summary>
        private void RibbonCheckBoxPurchase_Click(object sender, RoutedEventArgs e)
        {
            Settings.Default.CheckPurchases = ribbonCheckBoxPurchase.IsChecked.Value;
            Settings.Default.Save();
            UpdateRibbonButtons();
        }

        private void RibbonCheckBoxSale_Click(object sender, RoutedEventArgs e)
        {
            Settings.Default.CheckSales = ribbonCheckBoxSale.IsChecked.Value;
            Settings.Default.Save();
            UpdateRibbonButtons();
        }

        /// <summary>
        /// All six optional columns are removed first, and a column that isn't present is simply
        /// not removed. The checked groups are then appended in a fixed order: firm, VAT, VIES,
        /// each followed by its date column. Because of this, toggling a check never duplicates a
        /// column or changes the order of the others.
        /// </summary>
        private void UpdateColumns()
        {
            listViewGrid.Columns.Remove(listViewFirm);
            listViewGrid.Columns.Remove(listViewFirmDate);
            listViewGrid.Columns.Remove(listViewVAT);
            listViewGrid.Columns.Remove(listViewVATDate);
            listViewGrid.Columns.Remove(listViewVIES);
            listViewGrid.Columns.Remove(listViewVIESDate);
            if (ribbonCheckBoxFirmStatus.IsChecked.Value)
            {
                listViewGrid.Columns.Add(listViewFirm);
                listViewGrid.Columns.Add(listViewFirmDate);
            }
            if (ribbonCheckBoxVATStatus.IsChecked.Value)
            {
                listViewGrid.Columns.Add(listViewVAT);
                listViewGrid.Columns.Add(listViewVATDate);
            }
            if (ribbonCheckBoxVIESStatus.IsChecked.Value)
            {
                listViewGrid.Columns.Add(listViewVIES);
                listViewGrid.Columns.Add(listViewVIESDate);
            }
        }

        /// <summary>
        /// A record whose type is neither SALE nor PURCHASE counts toward the total only. When the
        /// list becomes empty, the document title goes back to the default resource.
        /// </summary>
        private void UpdateItemCount()
        {
            int sales = 0, purchases = 0;
            foreach (Record record in listView.Items)
            {
                if (record.Type.Equals(RecordType.SALE))
                {
                    sales++;
                }
                else if (record.Type.Equals(RecordType.PURCHASE))
                {
                    purchases++;
                }
            }
            statusBarItemCount.Text = string.Format(Properties.Resources.StatusBarItemCount, listView.Items.Count);
            statusBarSalesCount.Text = string.Format(Properties.Resources.StatusBarSalesCount, sales);
            statusBarPurchasesCount.Text = string.Format(Properties.Resources.StatusBarPurchasesCount, purchases);
            if (listView.Items.Count == 0)
            {
                layoutDocument.Title = Properties.Resources.LayoutDocumentTitle;
            }
        }

        /// <summary>
        /// The title is reset before serializing so the saved layout holds the default title, not
        /// the last file name. Serialization errors are ignored, and the old layout string stays in
        /// the settings.
        /// </summary>
        private void MainWindow_Closing(object sender, CancelEventArgs e)
        {
            try
            {
                layoutDocument.Title = Properties.Resources.LayoutDocumentTitle;
                MemoryStream stream = new MemoryStream();
                XmlLayoutSerializer serializer = new XmlLayoutSerializer(dockingManager);
                serializer.Serialize(stream);
                Settings.Default.DockingManagerLayout = Convert.ToBase64String(stream.ToArray());
            }
            catch (Exception) { }
            // RestoreBounds is stored when maximized so the next start gets the normal-size
            // rectangle together with the maximized flag.
            if (this.WindowState == WindowState.Maximized)
            {
                Settings.Default.MainWindowTop = this.RestoreBounds.Top;
                Settings.Default.MainWindowLeft = this.RestoreBounds.Left;
                Settings.Default.MainWindowHeight = this.RestoreBounds.Height;
                Settings.Default.MainWindowWidth = this.RestoreBounds.Width;
                Settings.Default.MainWindowMaximized = true;
            }
            else
            {
                Settings.Default.MainWindowTop = this.Top;
                Settings.Default.MainWindowLeft = this.Left;
                Settings.Default.MainWindowHeight = this.Height;
                Settings.Default.MainWindowWidth = this.Width;
                Settings.Default.MainWindowMaximized = false;
            }
            Settings.Default.Save();
        }

        private void RibbonButtonAbout_Click(object sender, RoutedEventArgs e)
        {
            AboutWindow aboutWindow = new AboutWindow();
            aboutWindow.Owner = Window.GetWindow(this);
            aboutWindow.ShowDialog();
        }

        /// <summary>
        /// These checks repeat the button-enabling rule plus Helper.IsProperlyConfigured, so the
        /// handler refuses to run even if it is reached with the button state out of date. Both
        /// type checks report ErrNoCheckType.
        /// </summary>
        private void RibbonButtonCheck_Click(object sender, RoutedEventArgs e)
        {
            if (!Helper.IsProperlyConfigured())
            {
                Helper.Error(Properties.Resources.ErrNotConfigured);
                return;
            }
            if (listView.Items.Count == 0)
            {
                Helper.Error(Properties.Resources.ErrNoRecords);
                return;
            }
            if (!(ribbonCheckBoxSale.IsChecked.Value || ribbonCheckBoxPurchase.IsChecked.Value))
            {
                Helper.Error(Properties.Resources.ErrNoCheckType);
                return;
            }
            if (!(ribbonCheckBoxFirmStatus.IsChecked.Value || ribbonCheckBoxVATStatus.IsChecked.Value || ribbonCheckBoxVIESStatus.IsChecked.Value))
            {
                Helper.Error(Properties.Resources.ErrNoCheckType);
                return;
            }
            // The progress window gets the list's live Items collection. The account info is
            // reloaded once the modal dialog closes.
            ProgressWindow progressWindow = new ProgressWindow(listView.Items);
            progressWindow.Owner = Window.GetWindow(this);
            progressWindow.ShowDialog();
            UpdateAccountInfo();
        }

        /// <summary>
        /// The VAT, VIES and firm checks also change which columns are shown, so these handlers
        /// call UpdateColumns as well.
        /// </summary>
        private void RibbonCheckBoxVIESStatus_Click(object sender, RoutedEventArgs e)
        {
            Settings.Default.CheckVIESStatus = ribbonCheckBoxVIESStatus.IsChecked.Value;
            Settings.Default.Save();
            UpdateRibbonButtons();
            UpdateColumns();
        }

        private void RibbonCheckBoxVATStatus_Click(object sender, RoutedEventArgs e)
        {
            Settings.Default.CheckVATStatus = ribbonCheckBoxVATStatus.IsChecked.Value;
            Settings.Default.Save();
            UpdateRibbonButtons();
            UpdateColumns();
        }

        private void RibbonCheckBoxFirmStatus_Click(object sender, RoutedEventArgs e)
        {
            Settings.Default.CheckFirmStatus = ribbonCheckBoxFirmStatus.IsChecked.Value;
            Settings.Default.Save();
            UpdateRibbonButtons();
            UpdateColumns();
        }

        private void RibbonButtonSettings_Click(object sender, RoutedEventArgs e)
        {
            SettingsWindow settingsWindow = new SettingsWindow();
            settingsWindow.Owner = Window.GetWindow(this);
            settingsWindow.ShowDialog();
            // The account info is reloaded after the settings dialog closes, so changed settings
            // take effect in the account grid.
            UpdateAccountInfo();
        }

        /// <summary>
        /// Each RemoveAt takes the item out of the selection, so SelectedIndex moves to the next
        /// selected item until it is -1. For example, with indices 1 and 3 selected, index 1 is
        /// removed, the former index 3 becomes 2 and is still selected, and then it is removed.
        /// </summary>
        private void RibbonButtonRemove_Click(object sender, RoutedEventArgs e)
        {
            int index;
            while ((index = listView.SelectedIndex) != -1)
            {
                listView.Items.RemoveAt(index);
            }
            UpdateRibbonButtons();
            UpdateSelectedObject();
            UpdateItemCount();
        }

        private void RibbonButtonRemoveAll_Click(object sender, RoutedEventArgs e)
        {
            listView.Items.Clear();
            UpdateRibbonButtons();
            UpdateSelectedObject();
            UpdateItemCount();
        }

        /// <summary>
        /// Loading replaces the whole list rather than appending to it. A null result from the
        /// reader is turned into a FileFormatException whose message is shown. The list is cleared
        /// only after a successful read, so a failed load keeps the old records.
        /// </summary>
        private void RibbonButtonAdd_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = Properties.Resources.FilterInputFile;
            openFileDialog.Multiselect = false;
            bool? result = openFileDialog.ShowDialog(Window.GetWindow(this));
            if (result != true)
            {
                return;
            }
            try
            {
                IReader reader = new JPKReader();
                List<Record> records = reader.Read(openFileDialog.FileName);
                if (records == null)
                {
                    throw new FileFormatException(Properties.Resources.ErrUnsupportedFormat);
                }
                listView.Items.Clear();
                foreach (Record record in records)
                {
                    listView.Items.Add(record);
                }
                // The file name becomes the document title, which RibbonButtonSave_Click uses to
                // build the suggested output name.
                layoutDocument.Title = Path.GetFileName(openFileDialog.FileName);
                UpdateRibbonButtons();
                UpdateSelectedObject();
                UpdateItemCount();
            }
            catch (Exception err)
            {
                Helper.Error(err.Message);
            }
        }
    }
}
