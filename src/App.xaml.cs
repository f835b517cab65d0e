/*
 * Turns on the log console and the log file writer as the LogUtills settings ask. It then shows
 * the main window bound to a new CalculatorViewModel, unless NextStep returns true, which shuts
 * the application down instead.
 */
using System.Windows;
using Calculator.ViewModel;
using Calculator.View;

namespace Calculator
{
  public partial class App : Application
  {
    protected override void OnStartup(StartupEventArgs e)
    {
      bool needWriteLogs = Logs.LogUtills.NeedWriteLogs();
      bool needShowConsole = Logs.LogUtills.NeedShowConsole();
      // A first command-line argument of exactly "log" also forces the console on.
      if (!needShowConsole && e.Args.Length > 0 && e.Args[0] == "log")
        needShowConsole = true;
      if (needShowConsole)
        Logs.LogViewer.Init(true);
      if (needWriteLogs)
        Logs.LogWriter.Init(true);
      CalculatorViewModel calculatorViewModel = new CalculatorViewModel();
      MainView mainView = new MainView() { DataContext = calculatorViewModel };
      calculatorViewModel.Calc.Systems.Clear();
      mainView.dataGrid1.SelectedIndex = 0;
      if (!mainView.NextStep())
        mainView.Show();
      else
        this.Shutdown();
    }
  }
}
