/*
 * Shows the agreement text and reports through IsCancel whether the user closed the window with
 * its button.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Calculator.Properties;
using System.Diagnostics;
using System.Windows.Navigation;

namespace Calculator.View
{
  public partial class ArgeementView : Window
  {
    private bool _IsCansel;

    public ArgeementView()
    {
      this.InitializeComponent();
      // Starts as cancelled, so closing the window any way other than the button counts as
      // refusal.
      this._IsCansel = true;
      this.AgreementTextBlock.Text = Calculator.Properties.Resources.AgreementMessage;
    }

    private void Button_Click(object sender, RoutedEventArgs e)
    {
      this._IsCansel = false;
      this.Close();
    }

    public bool IsCancel
    {
      get
      {
        return this._IsCansel;
      }
      set
      {
        this._IsCansel = value;
      }
    }

    private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
    {
      Hyperlink hyperlink = sender as Hyperlink;
      if (hyperlink == null)
        return;
      // Opens the link's address with the system's default handler.
      Process.Start(hyperlink.NavigateUri.ToString());
    }
  }
}
