/*
 * Shows an about dialog with the application name and version, read from the running assembly, and
 * a fixed credits text, and closes it when OK is clicked.
 */
using System.Reflection;
using System.Windows;
using Xceed.Wpf.Toolkit;

namespace NIP24
{
  /// <summary>
  /// Interaction logic for AboutWindow.xaml
  /// </summary>
  public partial class AboutWindow : Window
  {
    public AboutWindow()
    {
      InitializeComponent();
      buttonOk.Click += ButtonOk_Click;

      var version = Assembly.GetExecutingAssembly().GetName().Version;
      labelName.Content = string.Format(Properties.Resources.AppInfo, version.Major, version.Minor, version.Build);
      textBoxCredits.Text = "This program includes some controls from Extended WPF Toolkit™ by Xceed. This free and " +
        "open source toolkit is provided under the Microsoft Public License. Full text of this license is available" +
        " at https://opensource.org/licenses/MS-PL. Extended WPF Toolkit™ is registered trademark of Xceed https:" +
        "//xceed.com." +
        "\r\n\r\n" +
        "This program includes some icons from Farm-Fresh Web Icons pack designed and published by FatCow at http" +
        "://www.fatcow.com/free-icons." +
        "\r\n\r\n" +
        "All product names, logos, and brands are property of their respective owners. All company, product and " +
        "service names used in this program are for identification purposes only. Use of these names, logos, and" +
        " brands does not imply endorsement." +
        "\r\n";
    }

    private void ButtonOk_Click(object sender, RoutedEventArgs e)
    {
      Close();
    }
  }
}
