/*
 * Edits the two API credentials kept in application settings. The constructor wires up the buttons
 * and the link and copies the stored values into the text boxes. OK writes the values back and
 * persists them with Save, and Cancel closes without touching the settings.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace NIP24
{
    /// <summary>
    /// Interaction logic for SettingsWindow.xaml
    /// </summary>
    public partial class SettingsWindow : Window
    {
        public SettingsWindow()
        {
            InitializeComponent();
            hyperlinkLogin.RequestNavigate +=
                    new RequestNavigateEventHandler(HyperlinkLogin_RequestNavigate);
            buttonOk.Click += new RoutedEventHandler(ButtonOk_Click);
            buttonCancel.Click += new RoutedEventHandler(ButtonCancel_Click);

            textBoxKeyId.Text = Properties.Settings.Default.KeyId;
            textBoxKey.Text = Properties.Settings.Default.Key;
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            Properties.Settings.Default.KeyId = textBoxKeyId.Text;
            Properties.Settings.Default.Key = textBoxKey.Text;
            Properties.Settings.Default.Save();
            Close();
        }

        private void HyperlinkLogin_RequestNavigate(object sender, 
            RequestNavigateEventArgs e)
        {
            // Passes the link's URI to the operating system shell to open.
            Process.Start(e.Uri.ToString());
        }
    }
}
