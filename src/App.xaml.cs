using System.Windows;
using Calculator.ViewModel;
using Calculator.View;

namespace Calculator
{
  public partial class App : Application
  {
    protected override void OnStartup(StartupEventArgs e)
    {
      bool flag1 = Logs.LogUtills.NeedWriteLogs();
      bool flag2 = Logs.LogUtills.NeedShowConsole();
      // The "log" argument turns on the console even when the settings leave it off.
      if (!flag2 && e.Args.Length > 0 && e.Args[0] == "log")
        flag2 = true;
      if (flag2)
        Logs.LogViewer.Init(true);
      if (flag1)
        Logs.LogWriter.Init(true);
      CalculatorViewModel calculatorViewModel1 = new CalculatorViewModel();
      MainView mainView = new MainView() { DataContext = (object) calculatorViewModel1 };
      // Any systems left in the model are cleared before the first step runs.
      calculatorViewModel1.Calc.Systems.Clear();
      mainView.dataGrid1.SelectedIndex = 0;
      // When NextStep returns true, the app shuts down without ever showing the main window.
      if (!mainView.NextStep())
        mainView.Show();
      else
        this.Shutdown();
    }
  }
}
