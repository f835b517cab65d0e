/*
 * Code-behind for the calculator's main window. It attaches itself to a CalculatorViewModel once
 * the DataContext is set, then reacts to that view model's events by changing message labels,
 * validation marks and control states. Before a solve, _dc_BeforeSolve checks the groups chosen
 * for solving and reports the outcome through SolveEventArgs.Action. A static validation event
 * fills lstValidateFailIndexes, and whether that list is empty decides if the solve and Excel
 * export commands can run, both after each validation and at the end of a solve. Up/down value
 * checks wrap around per-control limits kept in nudMaxValues, and mouse-wheel handlers step field
 * values and cycle scenes.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Linq;
using Calculator.Model;
using Calculator.ViewModel;
using System.Windows.Input;
using System.Collections.Specialized;
using System.Windows.Markup;
using System.Windows.Controls.Primitives;
using Microsoft.Win32;
using System.Windows.Documents;
using System.Windows.Automation.Peers;
using Calculator.Properties;

namespace Calculator.View
{
    /// <summary>
    /// Interaction logic for MainView.xaml
    /// </summary>
    public partial class MainView : Window
    {


        /// <summary>
        /// Set from the DataContext in MainView_DataContextChanged; every handler that uses it
        /// assumes a view model has already been assigned.
        /// </summary>
        private CalculatorViewModel _dc;
        /// <summary>
        /// Upper limits for the up/down fields, keyed by control Name, which is what
        /// UpDownEventArgs.NameSender is looked up by; a name not registered here makes the indexer
        /// throw KeyNotFoundException.
        /// </summary>
        private Dictionary<string, int> nudMaxValues;
        /// <summary>
        /// Index of each validation rule currently reporting an error, kept without duplicates; an
        /// empty list is the condition for enabling solve and Excel export.
        /// </summary>
        private List<int> lstValidateFailIndexes;

        public static readonly RoutedUICommand DelGroupCommand = new RoutedUICommand("Удалить группу камер", "DelGroupCommand", typeof(InputData));

        public MainView()
        {
            InitializeComponent();
            lstValidateFailIndexes = new List<int>(10);
            nudMaxValues = new Dictionary<string, int>();
            // Limits are frame rate 25, camera count 4032 and days 365; OnCheckUpValue and
            // OnCheckDownValue wrap against these.
            nudMaxValues.Add(txtFrameRate.Name, 25);
            nudMaxValues.Add(txtCountCamers.Name, 4032);
            nudMaxValues.Add(txtCountDays.Name, 365);
            // Wiring to the view model waits for DataContext, because _dc does not exist yet at
            // this point.
            this.DataContextChanged += MainView_DataContextChanged;
            btnFill.Visibility = Visibility.Hidden;

        }
       
        /// <summary>
        /// Shows the agreement dialog modally, so the call blocks until it closes, and returns that
        /// dialog's IsCancel flag.
        /// </summary>
        public bool NextStep()
        {
            ArgeementView view = new ArgeementView();
            view.ShowDialog();
            return view.IsCancel;
        }

        private void DelGroupCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Passes the command parameter through unchanged; the view model decides which group
            // it identifies.
            _dc.DelGroup(e.Parameter);
        }

        private void DelGroupCommandCanExecuted(object sender, CanExecuteRoutedEventArgs e)
        {
            // The command itself never refuses to run.
            e.CanExecute = true;
        }

        void MainView_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {

            // The DataContext must be a CalculatorViewModel: the cast throws for any other type,
            // and a null context leaves _dc null so the next line throws.
            _dc = (CalculatorViewModel)this.DataContext;
            _dc.OnBeforeSolve += _dc_BeforeSolve;
            _dc.OnErrorInput += OnErrorInput;
            _dc.OnErrorNoClickSolve += OnErrorNoClickSolve;
            _dc.OnCheckUpValue += OnCheckUpValue;
            _dc.OnCheckDownValue += OnCheckDownValue;
            _dc.OnClearUI += OnClearUI;
            _dc.OnDeleteGroup += OnDeleteGroup;
            _dc.OnDeleteAllGroup += OnDeleteAllGroup;
            _dc.OnNoResultAfterSolve += OnNoResultAfterSolve;
            _dc.OnNoCheckedGroups += OnNoCheckedGroups;
            _dc.OnAfterSuccessSolve += OnAfterSuccessSolve;
            _dc.OnEndSolve += _dc_OnEndSolve;
            // Collection changes drive row selection in the grid and the empty-list style of the
            // results list.
            _dc.Calc.Systems.CollectionChanged += new NotifyCollectionChangedEventHandler(Systems_CollectionChanged);
            _dc.Calc.Groups.CollectionChanged += new NotifyCollectionChangedEventHandler(Groups_CollectionChanged);
            // OnValidate is static, so this handler receives the events of every MyValidationRule
            // instance.
            MyValidationRule.OnValidate += MyValidationRule_OnValidate;


        }

        private void _dc_OnEndSolve()
        {
            ((Command)_dc.SolveCommand).CanExecuted = lstValidateFailIndexes.Count == 0;
            ((Command)_dc.ToExcelCommand).CanExecuted = lstValidateFailIndexes.Count == 0;
        }

        void MyValidationRule_OnValidate(object sender, ValidEventArgs e)
        {
            MyValidationRule rule = (MyValidationRule)sender;
            // Example: rule 3 reports an error while 3 is absent, so it is added; a later success
            // from rule 3 removes it, and if nothing else is listed both commands become
            // executable again. A repeated error from the same rule adds nothing.
            int index = lstValidateFailIndexes.IndexOf(rule.Index);

            //Если группа не присутстутствует и обнаруження ошибка
            if (index == -1 && e.IsError)
                lstValidateFailIndexes.Add(rule.Index);
            //Если группа присутстутствует и нет ошибки
            if (index != -1 && !e.IsError)
                lstValidateFailIndexes.RemoveAt(index);
            //Если у кнопки решения и создания выгрузки в экксель изменилось состояние
            ((Command)_dc.SolveCommand).CanExecuted = lstValidateFailIndexes.Count == 0;
            ((Command)_dc.ToExcelCommand).CanExecuted = lstValidateFailIndexes.Count == 0;
        }

        private void OnAfterSuccessSolve()
        {
            // A successful solve clears any earlier error text and shows both result labels.
            lblErrorInfo.Text = "";
            lblNetworkTraffic.Visibility = Visibility.Visible;
            lblDiskSpace.Visibility = Visibility.Visible;
            InfoBorder.Visibility = Visibility.Visible;
        }

        private void OnNoCheckedGroups()
        {
            lblErrorInfo.Text = Properties.Resources.NoGroupsForSolve;
            InfoBorder.Visibility = Visibility.Visible;
        }

        private void OnNoResultAfterSolve(object sender, EventArgs e)
        {
            InfoBorder.Visibility = Visibility.Visible;
            // The wording depends on whether exactly one group is checked, as counted by the view
            // model.
            if (_dc.GetCountCheckItems() == 1)
            {
                lblErrorInfo.Text = Properties.Resources.NoResultAfterSolveForOne;

            }
            else
            {
                lblErrorInfo.Text = Properties.Resources.NoResultAfterSolveForMore;
            }
        }




        private void OnDeleteGroup(object sender, ClearEventArgs e)
        {
            // Only a Yes answer leaves Cansel untouched; No sets it on the event args.
            if (MessageBox.Show(Properties.Resources.QuestDelOneGroup,
                            "Удаление",
                            MessageBoxButton.YesNo,
                                                    MessageBoxImage.Question
                            ) != MessageBoxResult.Yes)
                e.Cansel = true;

        }

        private void OnDeleteAllGroup(object sender, ClearEventArgs e)
        {
            // Same confirmation as OnDeleteGroup, but for removing every group.
            if (MessageBox.Show(Properties.Resources.QuestDelAllGroup,
                            "Удаление",
                            MessageBoxButton.YesNo,
                                                    MessageBoxImage.Question
                            ) != MessageBoxResult.Yes)
                e.Cansel = true;
        }



        private void OnClearUI(object sender, EventArgs e)
        {
            lblErrorInfo.Text = "";
            // Clears the message and hides its border; result label visibility is left as it was.
            InfoBorder.Visibility = Visibility.Hidden;
        }

        private void OnCheckUpValue(object sender, UpDownEventArgs e)
        {
            // Wraps past the top to 1: with frame rate at 25, a step up to 26 becomes 1.
            if (e.NewValue > nudMaxValues[e.NameSender])
                e.NewValue = 1;
        }

        /// <summary>
        /// Going below 1, or starting above the maximum, wraps to the maximum. For days, 0 becomes
        /// 365.
        /// </summary>
        private void OnCheckDownValue(object sender, UpDownEventArgs e)
        {
            // Example for cameras: a step down to 0 becomes 4032.
            if (e.NewValue < 1 || e.NewValue > nudMaxValues[e.NameSender])
                e.NewValue = (uint)nudMaxValues[e.NameSender];
        }

        private void OnErrorInput()
        {
            // Result labels are hidden so earlier results are not shown next to the input error.
            lblNetworkTraffic.Visibility = Visibility.Hidden;
            lblDiskSpace.Visibility = Visibility.Hidden;

            lblErrorInfo.Text = Properties.Resources.ErrorInput;
            InfoBorder.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Same display as OnErrorInput, but with the NoClickSolve message.
        /// </summary>
        private void OnErrorNoClickSolve()
        {
            lblNetworkTraffic.Visibility = Visibility.Hidden;
            lblDiskSpace.Visibility = Visibility.Hidden;
            lblErrorInfo.Text = Properties.Resources.NoClickSolve;
            InfoBorder.Visibility = Visibility.Visible;
        }

        void _dc_BeforeSolve(object sender, SolveEventArgs e)
        {
            // Each solve starts with an empty log window and no error text.
            Logs.ConsoleWindow.Clear();

            lblErrorInfo.Text = "";

            // Counts the groups flagged for solving; if it stays 0, the action becomes
            // NoCheckedGroups.
            int TrueBox = 0;
            for (int i = 0; i < _dc.Groups.Count; i++)
            {
                //Проверка с начало входных данных
                if (_dc.Groups[i].IsUseInSolve)
                {
                    //Отображаем результат только по выбранным boxes
                    int resError = 0;

                    // Each required field that is still null adds one to resError; only whether
                    // the total is nonzero matters.
                    resError += _dc.Groups[i].Codec == null ? 1 : 0;
                    resError += _dc.Groups[i].CountCamers == null ? 1 : 0;
                    resError += _dc.Groups[i].FPS == null ? 1 : 0;
                    resError += _dc.Groups[i].NameScene == null ? 1 : 0;
                    resError += _dc.Groups[i].Resolution == null ? 1 : 0;
                    resError += _dc.Groups[i].CamerasDetector == null ? 1 : 0;
                    resError += _dc.Groups[i].TypeRecord == null ? 1 : 0;
                    resError += _dc.Groups[i].View == null ? 1 : 0;

                    // With no recording, a missing day count is filled with 1 instead of being
                    // counted as an error, so it does not block the solve.
                    if (_dc.Groups[i].TypeRecord == typeRecord.WithOutRecord && _dc.Groups[i].CountDays == null)
                    {
                        _dc.Groups[i].CountDays = 1;
                    }
                    else
                        resError += _dc.Groups[i].CountDays == null ? 1 : 0;

                    // Counted before the error check, so a failing group still counts and
                    // NoCheckedGroups is never set together with ErrorInput.
                    TrueBox++;
                    if (resError > 0)
                    {
                        // The failing row is selected first, then the editor bindings are flagged
                        // through Validation.MarkInvalid for each null field; the new
                        // MyValidationRule only serves as the rule argument that ValidationError
                        // requires.
                        dataGrid1.SelectedIndex = i;
                        //Отображаем через WPF неправильно заполненные поля
                        if (_dc.Groups[i].Codec == null)
                            Validation.MarkInvalid(cbCodec.GetBindingExpression(ComboBox.TextProperty),
                                         new ValidationError(new MyValidationRule(), cbCodec.GetBindingExpression(ComboBox.TextProperty)));
                        if (_dc.Groups[i].CountCamers == null)
                            Validation.MarkInvalid(txtCountCamers.GetBindingExpression(TextBox.TextProperty),
                                                     new ValidationError(new MyValidationRule(), txtCountCamers.GetBindingExpression(TextBox.TextProperty))
                                                     );
                        if (_dc.Groups[i].FPS == null)
                            Validation.MarkInvalid(txtFrameRate.GetBindingExpression(TextBox.TextProperty),
                                                 new ValidationError(new MyValidationRule(), txtFrameRate.GetBindingExpression(TextBox.TextProperty))
                                                 );
                        if (_dc.Groups[i].NameScene == null)
                            Validation.MarkInvalid(cbNameScene.GetBindingExpression(ComboBox.TextProperty),
                                                 new ValidationError(new MyValidationRule(), cbNameScene.GetBindingExpression(ComboBox.TextProperty))
                                                 );
                        if (_dc.Groups[i].Resolution == null)
                            Validation.MarkInvalid(cbResolution.GetBindingExpression(ComboBox.TextProperty),
                                                     new ValidationError(new MyValidationRule(), cbResolution.GetBindingExpression(ComboBox.TextProperty))
                                                     );
                        if (_dc.Groups[i].CamerasDetector == null)
                            Validation.MarkInvalid(cbCameraDetector.GetBindingExpression(ComboBox.TextProperty),
                                                     new ValidationError(new MyValidationRule(), cbCameraDetector.GetBindingExpression(ComboBox.TextProperty)));
                        if (_dc.Groups[i].TextTypeRecord == null)
                            Validation.MarkInvalid(cbTypeRecord.GetBindingExpression(ComboBox.TextProperty),
                                                    new ValidationError(new MyValidationRule(), cbTypeRecord.GetBindingExpression(ComboBox.TextProperty)));
                        if (_dc.Groups[i].TextDisplay == null)
                            Validation.MarkInvalid(cbView.GetBindingExpression(ComboBox.TextProperty),
                                                     new ValidationError(new MyValidationRule(), cbView.GetBindingExpression(ComboBox.TextProperty)));

                        // After the fill above, CountDays can be null here only when the record
                        // type is not WithOutRecord.
                        if (_dc.Groups[i].CountDays == null)
                            Validation.MarkInvalid(txtCountDays.GetBindingExpression(TextBox.TextProperty),
                                                     new ValidationError(new MyValidationRule(), txtCountDays.GetBindingExpression(TextBox.TextProperty)));
                        e.Action = ActionSolve.ErrorInput;

                        // Only the first incomplete checked group is reported; later groups are
                        // neither examined nor counted.
                        break;
                    }


                }
            }
            // When every checked group passes, e.Action keeps whatever value the caller gave it.
            if (TrueBox == 0)
                e.Action = ActionSolve.NoCheckedGroups;
        }

        void Groups_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // After any add, remove or reset the last row is selected, so a newly added group
            // becomes current; with no rows the selection is left alone.
            if (dataGrid1.Items.Count >= 1)
                dataGrid1.SelectedIndex = dataGrid1.Items.Count - 1;
        }

        void Systems_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (lbSolves.Items.Count == 0)
            {
                // An empty result list switches to the EmptyDataListBoxStyle resource, and
                // FindResource throws if that key is not found; clearing Style restores the
                // default look.
                lbSolves.Style = (lbSolves.FindResource("EmptyDataListBoxStyle")) as Style;
            }
            else
            {
                lbSolves.Style = null;
            }
        }

        private void BulbButton_Click(object sender, RoutedEventArgs e)
        {
            HintViewBox.IsOpen = true;
        }

        private void cbTypeRecord_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Without a selected group there is nothing to update.
            if (dataGrid1.SelectedIndex < 0)
                return;
            // The first item forces the view box to its second item and locks it, clears the day
            // count's error mark, disables the day controls and switches the camera detector off.
            if (cbTypeRecord.SelectedIndex == 0)
            {
                cbView.SelectedIndex = 1;
                cbView.IsEnabled = false;

                Validation.ClearInvalid(txtCountDays.GetBindingExpression(TextBox.TextProperty));
                txtCountDays.IsEnabled = false;
                btnUptxtCountDays.IsEnabled = false;
                btnDowntxtCountDays.IsEnabled = false;
                // The detector box is selected by the string from GetCustomDescription, so its
                // items must be those same strings for the selection to take effect.
                cbCameraDetector.SelectedItem = CameraDetector.WithOutCameraDetector.GetCustomDescription();
                cbCameraDetector.IsEnabled = false;
            }
            else
            {
                cbView.IsEnabled = true;
                txtCountDays.IsEnabled = true;
                btnUptxtCountDays.IsEnabled = true;
                btnDowntxtCountDays.IsEnabled = true;

                // When nothing is selected (-1), the detector box is left unchanged.
                if (cbTypeRecord.SelectedIndex != -1)
                {
                    // Constant recording forces the detector off and locks it; any other item
                    // selects the detector and unlocks it.
                    if (cbTypeRecord.SelectedItem.ToString().Equals(typeRecord.Const.GetCustomDescription()))
                    {
                        cbCameraDetector.SelectedItem = CameraDetector.WithOutCameraDetector.GetCustomDescription();

                        cbCameraDetector.IsEnabled = false;
                    }
                    else
                    {
                        cbCameraDetector.SelectedItem = CameraDetector.WithCameraDetector.GetCustomDescription();
                        cbCameraDetector.IsEnabled = true;
                    }
                }


            }
        }



        private void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            var tb = sender as TextBox;
            // Tag holds placeholder text: focusing a box that shows it clears the box. Tag must be
            // set, because ToString is called on it.
            if (tb != null && tb.Text == tb.Tag.ToString())
            {
                tb.Text = "";
            }

        }
        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            var tb = sender as TextBox;
            // An empty box gets its Tag text back when it loses focus.
            if (tb != null && tb.Text == "")
            {
                tb.Text = tb.Tag.ToString();
            }

        }
        private void imgScene_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Scrolling up steps forward and wraps from last to first; scrolling down steps back
            // and wraps to last, also when nothing is selected. With 3 scenes, index 2 up gives 0
            // and index 0 down gives 2.
            if (e.Delta > 0)
                cbNameScene.SelectedIndex = cbNameScene.SelectedIndex == cbNameScene.Items.Count - 1 ? 0 : cbNameScene.SelectedIndex + 1;
            else
                cbNameScene.SelectedIndex = cbNameScene.SelectedIndex <= 0 ? cbNameScene.Items.Count - 1 : cbNameScene.SelectedIndex - 1;
        }

        private void TextBox_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            // The sending text box is passed as the command parameter; a zero delta counts as
            // scrolling down.
            if (e.Delta > 0)
                _dc.UpValueCommand.Execute(sender);
            else
                _dc.DownValueCommand.Execute(sender);
        }
    }
}
