/*
 * Code-behind for the calculator's main window: it reacts to the events of the CalculatorViewModel
 * it finds in DataContext and keeps the input controls consistent with each other. Validation
 * results from MyValidationRule are collected as a list of failing indexes, and that list decides
 * whether the Solve, Excel and e-mail commands can run. Before a solve, the checked camera groups
 * are tested for missing fields; the first incomplete group is selected and its controls are
 * marked red. Results and error messages appear in the InfoBorder panel. Selection handlers tie
 * server type, form factor, two-stream mode, record type and motion detector together, and the
 * test routines at the end step through control values from a worker thread.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Calculator.Model;
using Calculator.Properties;
using Calculator.ViewModel;

namespace Calculator.View
{
    public partial class MainView
    {
        /// <summary>
        /// Set only by MainView_DataContextChanged. Handlers that use it, such as
        /// DelGroupCommandExecuted, TextBox_MouseWheel and cbTypeRecord_SelectionChanged,
        /// dereference it without a null check, so they need a DataContext to have been assigned
        /// first.
        /// </summary>
        private CalculatorViewModel _dc;
        /// <summary>
        /// Static routed command, handled by DelGroupCommandExecuted and DelGroupCommandCanExecuted
        /// below; it is always executable.
        /// </summary>
        public static readonly RoutedUICommand DelGroupCommand = new RoutedUICommand("Удалить группу камер", "DelGroupCommand", typeof(InputData));
        /// <summary>
        /// Upper limits for the up/down fields, keyed by control Name. OnCheckUpValue and
        /// OnCheckDownValue index it with e.NameSender. A sender whose name is not one of the three
        /// keys added in the constructor makes the Dictionary indexer throw KeyNotFoundException.
        /// </summary>
        private Dictionary<string, int> nudMaxValues;
        /// <summary>
        /// Holds the distinct MyValidationRule.Index values whose last validation failed. An empty
        /// list is the only state in which the three output commands are enabled.
        /// </summary>
        private List<int> lstValidateFailIndexes;

        public MainView()
        {
            InitializeComponent();
            // Appends the executing assembly's four-part version to the window caption.
            Title += " - " + Assembly.GetExecutingAssembly().GetName().Version;
            // The 10 is only the starting capacity; the list grows as needed.
            lstValidateFailIndexes = new List<int>(10);

            // Frame rate may go up to 60, camera count up to 9999 and days up to 3650. These
            // limits are what the up/down checks wrap around.
            nudMaxValues = new Dictionary<string, int>();
            nudMaxValues.Add(txtFrameRate.Name, 60);
            nudMaxValues.Add(txtCountCamers.Name, 9999);
            nudMaxValues.Add(txtCountDays.Name, 3650);
            // The view model's events are wired in the handler, not here. Nothing reacts to the
            // model until DataContext has been set after construction.
            DataContextChanged += MainView_DataContextChanged;

            //Это можно удалить/спрятать
            btnFill.Visibility = Visibility.Collapsed;
            // This collapsed button is the one whose click starts the solveSelectedCombinations
            // test run.
            button.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Shows ArgeementView as a modal dialog and blocks until it closes. It then returns that
        /// view's IsCancel flag, so the caller gets the dialog's result only after the user has
        /// finished with it.
        /// </summary>
        public bool NextStep()
        {
            var view = new ArgeementView();

            view.ShowDialog();

            return view.IsCancel;
        }

        private void DelGroupCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // The command parameter is forwarded unchanged; DelGroup decides what it identifies.
            _dc.DelGroup(e.Parameter);
        }

        private void DelGroupCommandCanExecuted(object sender, CanExecuteRoutedEventArgs e)
        {
            // No condition is checked, so the delete-group command is enabled whenever the routing
            // reaches this window.
            e.CanExecute = true;
        }

        private void MainView_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The cast throws InvalidCastException if DataContext is some other type. If
            // DataContext becomes null, _dc is null and the first subscription below throws
            // NullReferenceException.
            _dc = (CalculatorViewModel)DataContext;

            // Each view-model event is routed to the handler of the same purpose below. Solve
            // flow: OnBeforeSolve validates, then the model raises one of the error or result
            // events, then OnEndSolve.
            _dc.OnBeforeSolve += _dc_BeforeSolve;
            _dc.OnErrorInput += OnErrorInput;
            _dc.OnErrorNoClickToExcel += OnErrorNoClickToExcel;
            _dc.OnErrorNoClickSendEmail += OnErrorNoClickSendEmail;
            _dc.OnCheckUpValue += OnCheckUpValue;
            _dc.OnCheckDownValue += OnCheckDownValue;
            _dc.OnClearUI += OnClearUI;
            _dc.OnDeleteGroup += OnDeleteGroup;
            _dc.OnDeleteAllGroup += OnDeleteAllGroup;
            _dc.OnNoResultAfterSolve += OnNoResultAfterSolve;
            _dc.OnNoCheckedGroups += OnNoCheckedGroups;
            _dc.OnAfterSuccessSolve += OnAfterSuccessSolve;
            _dc.OnEndSolve += _dc_OnEndSolve;
            _dc.OnAddGroup += _dc_OnAddGroup;

            // Systems changes restyle the solution list; Groups changes move the grid selection to
            // the last row.
            _dc.Calc.Systems.CollectionChanged += Systems_CollectionChanged;
            _dc.Calc.Groups.CollectionChanged += Groups_CollectionChanged;
            // OnValidate is subscribed through the type name, so this handler receives reports
            // from every MyValidationRule instance, each identified by its Index.
            MyValidationRule.OnValidate += MyValidationRule_OnValidate;
        }

        /// <summary>
        /// Runs at the end of a solve and applies the validation gate again. The three commands end
        /// up enabled only if no field is currently reporting an error, whatever state the solve
        /// left them in.
        /// </summary>
        void _dc_OnEndSolve()
        {
            ((Command)_dc.SolveCommand).CanExecuted = lstValidateFailIndexes.Count == 0;
            ((Command)_dc.ToExcelCommand).CanExecuted = lstValidateFailIndexes.Count == 0;
            ((Command)_dc.SendToEmailCommand).CanExecuted = lstValidateFailIndexes.Count == 0;
        }

        /// <summary>
        /// Keeps lstValidateFailIndexes in step with each rule report. For example, rule Index 3
        /// reports an error: the list goes from [] to [3] and all three commands are disabled. A
        /// second error report from Index 3 adds nothing, because IndexOf already finds it. When
        /// Index 3 later reports success, it is removed, the list is empty again, and the commands
        /// are re-enabled.
        /// </summary>
        void MyValidationRule_OnValidate(object sender, ValidEventArgs e)
        {
            var rule = (MyValidationRule)sender;

            // Добавляем индекс если в нем есть ошибка
            int i = lstValidateFailIndexes.IndexOf(rule.Index);
            if (i == -1 && e.IsError)
            {
                lstValidateFailIndexes.Add(rule.Index);
            }

            // Удаляем, если ошибка исправлена
            if (i != -1 && !e.IsError)
            {
                lstValidateFailIndexes.RemoveAt(i);
            }

            ((Command)_dc.SolveCommand).CanExecuted = lstValidateFailIndexes.Count == 0;
            ((Command)_dc.ToExcelCommand).CanExecuted = lstValidateFailIndexes.Count == 0;
            ((Command)_dc.SendToEmailCommand).CanExecuted = lstValidateFailIndexes.Count == 0;
        }

        /// <summary>
        /// Clears any earlier message and shows the traffic and disk-space labels together with the
        /// panel that contains them.
        /// </summary>
        void OnAfterSuccessSolve()
        {
            lblErrorInfo.Text = "";
            lblNetworkTraffic.Visibility = System.Windows.Visibility.Visible;
            lblDiskSpace.Visibility = System.Windows.Visibility.Visible;
            InfoBorder.Visibility = System.Windows.Visibility.Visible;
        }

        /// <summary>
        /// Shows the message for a solve with no checked groups. The result labels keep whatever
        /// visibility they had.
        /// </summary>
        void OnNoCheckedGroups()
        {
            lblErrorInfo.Text = Properties.Resources.NoGroupsForSolve;
            InfoBorder.Visibility = System.Windows.Visibility.Visible;
        }

        /// <summary>
        /// Chooses one of three resource messages. When Calc.DiskSpace equals -1, the text depends
        /// on how many items are checked: exactly 1 gives the singular text, and 0 or 2 and more
        /// give the plural one. Any other DiskSpace value gives RequiresALotOfMemory.
        /// </summary>
        void OnNoResultAfterSolve(object sender, EventArgs e)
        {
            InfoBorder.Visibility = System.Windows.Visibility.Visible;

            if (_dc.Calc.DiskSpace == -1)
            {
                if (_dc.GetCountCheckItems() == 1)
                {
                    lblErrorInfo.Text = Properties.Resources.NoResultAfterSolveForOne;
                }
                else
                {
                    lblErrorInfo.Text = Properties.Resources.NoResultAfterSolveForMore;
                }
            }
            else
            {
                lblErrorInfo.Text = Properties.Resources.RequiresALotOfMemory;
            }
        }

        void OnDeleteGroup(object sender, ClearEventArgs e)
        {
            // The question names the group by its number in the grid, counted from 1.
            if (MessageBox.Show(String.Format(Properties.Resources.QuestDelOneGroup, e.Index + 1), "Удаление", MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes)
            {
                // A refusal is reported back through the event args; the group itself is not
                // touched here.
                e.Cansel = true;
            }
            else
            {
                // With two rows in the grid at confirmation, only one group is left after
                // deletion. The combo boxes locked by _dc_OnAddGroup are then unlocked: cbView
                // always, cbFormFactor unless the view is WorkStation, and cbTwoStream unless it
                // is ServerWithOutDisplay. SelectedItem must be non-null here, or ToString throws.
                if (dataGrid1.Items.Count == 2)
                {
                    cbView.IsEnabled = true;
                    if (cbView.SelectedItem.ToString() != Display.WorkStation.GetCustomDescription())
                    {
                        cbFormFactor.IsEnabled = true;
                    }
                    if (cbView.SelectedItem.ToString() != Display.ServerWithOutDisplay.GetCustomDescription())
                    {
                        cbTwoStream.IsEnabled = true;
                    }
                }
            }
        }

        void OnDeleteAllGroup(object sender, ClearEventArgs e)
        {
            // Same Yes/No confirmation for deleting every group. Any answer other than Yes sets
            // Cansel.
            if (MessageBox.Show(Properties.Resources.QuestDelAllGroup, "Удаление", MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes)
            {
                e.Cansel = true;
            }
        }

        /// <summary>
        /// Returns the window to its empty state: no message, the info panel hidden, and all three
        /// server-setting combo boxes editable again.
        /// </summary>
        void OnClearUI(object sender, EventArgs e)
        {
            lblErrorInfo.Text = "";
            InfoBorder.Visibility = Visibility.Collapsed;

            cbView.IsEnabled = true;
            cbFormFactor.IsEnabled = true;
            cbTwoStream.IsEnabled = true;
        }

        /// <summary>
        /// e.NewValue is the proposed value after a step up. Past the field's maximum it wraps to
        /// 1; for example, 61 on txtFrameRate becomes 1. Values at or below the maximum pass
        /// through.
        /// </summary>
        void OnCheckUpValue(object sender, UpDownEventArgs e)
        {
            if (e.NewValue > nudMaxValues[e.NameSender])
            {
                e.NewValue = 1;
            }
        }

        void OnCheckDownValue(object sender, UpDownEventArgs e)
        {
            // e.NewValue is the proposed value. Anything below 1, or above the maximum (as a uint
            // that went below zero would be), wraps to the maximum. For example, 0 on txtCountDays
            // becomes 3650.
            if (e.NewValue < 1 || e.NewValue > nudMaxValues[e.NameSender])
            {
                // The limits are stored as int, while NewValue is a uint, hence the cast.
                e.NewValue = (uint)nudMaxValues[e.NameSender];
            }
        }

        /// <summary>
        /// This and the next two handlers share one pattern: hide the result labels so stale
        /// numbers don't sit beside the error, then show a resource message in the info panel.
        /// </summary>
        void OnErrorInput()
        {
            lblNetworkTraffic.Visibility = System.Windows.Visibility.Collapsed;
            lblDiskSpace.Visibility = System.Windows.Visibility.Collapsed;
            lblErrorInfo.Text = Properties.Resources.ErrorInput;
            InfoBorder.Visibility = System.Windows.Visibility.Visible;
        }

        /// <summary>
        /// Message shown when the Excel export was asked for and not allowed.
        /// </summary>
        void OnErrorNoClickToExcel()
        {
            lblNetworkTraffic.Visibility = System.Windows.Visibility.Collapsed;
            lblDiskSpace.Visibility = System.Windows.Visibility.Collapsed;
            lblErrorInfo.Text = Properties.Resources.NoClickToExcel;
            InfoBorder.Visibility = System.Windows.Visibility.Visible;
        }

        /// <summary>
        /// Message shown when sending by e-mail was asked for and not allowed.
        /// </summary>
        void OnErrorNoClickSendEmail()
        {
            lblNetworkTraffic.Visibility = System.Windows.Visibility.Collapsed;
            lblDiskSpace.Visibility = System.Windows.Visibility.Collapsed;
            lblErrorInfo.Text = Properties.Resources.NoClickSendEmail;
            InfoBorder.Visibility = System.Windows.Visibility.Visible;
        }

        /// <summary>
        /// When a group already exists and the first one has a camera count, the server type and
        /// form factor are locked. Two-stream is locked only for ServerWithOutDisplay. Otherwise
        /// all three are unlocked. cbView.SelectedItem must be non-null in the locking branch, or
        /// ToString throws.
        /// </summary>
        void _dc_OnAddGroup(object sender, EventArgs e)
        {
            //При добавлении группы(не первой) делаем неактивнами
            if (_dc.Groups.Count > 0 && _dc.Groups[0].CountCamers != null)
            {
                cbView.IsEnabled = false;
                cbFormFactor.IsEnabled = false;

                if (cbView.SelectedItem.ToString() == Display.ServerWithOutDisplay.GetCustomDescription())
                {
                    cbTwoStream.IsEnabled = false;
                }
                else
                {
                    cbTwoStream.IsEnabled = true;
                }
            }
            else
            {
                cbView.IsEnabled = true;
                cbFormFactor.IsEnabled = true;
                cbTwoStream.IsEnabled = true;
            }

            // The days field and its buttons are re-enabled for every added group, even if a
            // WithOutRecord choice had disabled them.
            txtCountDays.IsEnabled = true;
            btnUptxtCountDays.IsEnabled = true;
            btnDowntxtCountDays.IsEnabled = true;
        }

        /// <summary>
        /// Runs before each solve and can stop it through e.Action. Only groups with IsUseInSolve
        /// are checked. The first such group with a missing field is selected in the grid, its
        /// controls are marked invalid, the action becomes ErrorInput, and the loop ends there, so
        /// later groups are not checked. If no group is checked at all, the action becomes
        /// NoCheckedGroups. Otherwise e.Action is left as the caller set it.
        /// </summary>
        void _dc_BeforeSolve(object sender, SolveEventArgs e)
        {
            // Clears the log console so it only shows output from this solve.
            Logs.ConsoleWindow.Clear();
            lblErrorInfo.Text = "";

            // Counts checked groups. Only a complete pass with none found changes the action.
            int countGroups = 0;
            for (int i = 0; i < _dc.Groups.Count; i++)
            {
                if (_dc.Groups[i].IsUseInSolve)
                {
                    // Each null required field adds 1. For example, a group missing Codec and FPS
                    // gets countErr 2, and any value above 0 stops the solve.
                    int countErr = 0;

                    //Поля которые обязательные - становятся красными
                    countErr += _dc.Groups[i].Codec == null ? 1 : 0;
                    countErr += _dc.Groups[i].CountCamers == null ? 1 : 0;
                    countErr += _dc.Groups[i].FPS == null ? 1 : 0;
                    countErr += _dc.Groups[i].NameScene == null ? 1 : 0;
                    countErr += _dc.Groups[i].Resolution == null ? 1 : 0;
                    countErr += _dc.Groups[i].CamerasDetector == null ? 1 : 0;
                    countErr += _dc.Groups[i].TypeRecord == null ? 1 : 0;
                    countErr += _dc.Groups[i].View == null ? 1 : 0;
                    countErr += _dc.Groups[i].TwoStream == null ? 1 : 0;

                    //При записи с детектором количество дней должно быть !=0
                    if (_dc.Groups[i].TypeRecord == typeRecord.WithOutRecord)
                    {
                        // For WithOutRecord, a missing CountDays is not an error. The group is
                        // given 1 day so that the value is not null for the solve.
                        if (_dc.Groups[i].CountDays == null)
                        {
                            _dc.Groups[i].CountDays = 1;
                        }
                    }
                    else
                    {
                        // For every other record type, a missing day count counts as an error.
                        countErr += _dc.Groups[i].CountDays == null ? 1 : 0;
                    }

                    countGroups++;

                    if (countErr > 0)
                    {
                        // The row is selected first so that the bound controls show this group.
                        // The binding expressions marked invalid below then belong to the group
                        // that failed.
                        dataGrid1.SelectedIndex = i;
                        if (_dc.Groups[i].Codec == null)
                        {
                            // MarkInvalid attaches a ValidationError directly to the binding,
                            // which gives the control its error look without running a conversion.
                            Validation.MarkInvalid(cbCodec.GetBindingExpression(ComboBox.TextProperty), new ValidationError(new MyValidationRule(), cbCodec.GetBindingExpression(ComboBox.TextProperty)));
                        }
                        if (_dc.Groups[i].CountCamers == null)
                        {
                            Validation.MarkInvalid(txtCountCamers.GetBindingExpression(TextBox.TextProperty), new ValidationError(new MyValidationRule(), txtCountCamers.GetBindingExpression(TextBox.TextProperty)));
                        }
                        if (_dc.Groups[i].FPS == null)
                        {
                            Validation.MarkInvalid(txtFrameRate.GetBindingExpression(TextBox.TextProperty), new ValidationError(new MyValidationRule(), txtFrameRate.GetBindingExpression(TextBox.TextProperty)));
                        }
                        if (_dc.Groups[i].NameScene == null)
                        {
                            Validation.MarkInvalid(cbNameScene.GetBindingExpression(ComboBox.TextProperty), new ValidationError(new MyValidationRule(), cbNameScene.GetBindingExpression(ComboBox.TextProperty)));
                        }
                        if (_dc.Groups[i].Resolution == null)
                        {
                            Validation.MarkInvalid(cbResolution.GetBindingExpression(ComboBox.TextProperty), new ValidationError(new MyValidationRule(), cbResolution.GetBindingExpression(ComboBox.TextProperty)));
                        }
                        if (_dc.Groups[i].CamerasDetector == null)
                        {
                            Validation.MarkInvalid(cbCameraDetector.GetBindingExpression(ComboBox.TextProperty), new ValidationError(new MyValidationRule(), cbCameraDetector.GetBindingExpression(ComboBox.TextProperty)));
                        }
                        if (_dc.Groups[i].CountDays == null)
                        {
                            Validation.MarkInvalid(txtCountDays.GetBindingExpression(TextBox.TextProperty), new ValidationError(new MyValidationRule(), txtCountDays.GetBindingExpression(TextBox.TextProperty)));
                        }
                        if (_dc.Groups[i].TextTypeRecord == null)
                        {
                            Validation.MarkInvalid(cbTypeRecord.GetBindingExpression(ComboBox.TextProperty), new ValidationError(new MyValidationRule(), cbTypeRecord.GetBindingExpression(ComboBox.TextProperty)));
                        }
                        if (_dc.Groups[i].TextDisplay == null)
                        {
                            Validation.MarkInvalid(cbView.GetBindingExpression(ComboBox.TextProperty), new ValidationError(new MyValidationRule(), cbView.GetBindingExpression(ComboBox.TextProperty)));
                        }
                        if (_dc.Groups[i].TextTwoStream == null)
                        {
                            Validation.MarkInvalid(cbTwoStream.GetBindingExpression(ComboBox.TextProperty), new ValidationError(new MyValidationRule(), cbTwoStream.GetBindingExpression(ComboBox.TextProperty)));
                        }
                        if (_dc.Groups[i].TextFormFactor == null)
                        {
                            Validation.MarkInvalid(cbFormFactor.GetBindingExpression(ComboBox.TextProperty), new ValidationError(new MyValidationRule(), cbFormFactor.GetBindingExpression(ComboBox.TextProperty)));
                        }
                        // Stops at the first incomplete group and tells the sender that input is
                        // in error.
                        e.Action = ActionSolve.ErrorInput;
                        return;
                    }
                }
            }

            if (countGroups == 0)
            {
                // Reached only if no group failed. Zero checked groups means there is nothing to
                // solve.
                e.Action = ActionSolve.NoCheckedGroups;
            }
        }

        /// <summary>
        /// Every change to Groups, including a removal, selects the last grid row. When the grid is
        /// empty, the selection is left alone.
        /// </summary>
        void Groups_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (dataGrid1.Items.Count >= 1)
            {
                dataGrid1.SelectedIndex = dataGrid1.Items.Count - 1;
            }
        }

        /// <summary>
        /// An empty lbSolves gets the EmptyDataListBoxStyle resource, and a non-empty one returns
        /// to its default style. FindResource throws if that key is not found.
        /// </summary>
        void Systems_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (lbSolves.Items.Count == 0)
            {
                lbSolves.Style = lbSolves.FindResource("EmptyDataListBoxStyle") as Style;
            }
            else
            {
                lbSolves.Style = null;
            }
        }

        #region События
        private void BulbButton_Click(object sender, RoutedEventArgs e)
        {
            // Opens the hint popup; nothing in this class closes it.
            HintViewBox.IsOpen = true;
        }

        /// <summary>
        /// Fills in the form factor from the server type and camera count. Text that is not a
        /// number counts as 25 or fewer cameras. For example, 30 cameras with ServerWithOutDisplay
        /// selects Server2U, while "abc" or 20 selects Server1U. WorkStation and any other value
        /// select Server4U and lock it. The ServerWithOutDisplay branch returns early, so a
        /// two-stream box it locked for the hardware detector is not re-enabled by the last line.
        /// </summary>
        private void cbView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cbView.SelectedItem != null)
            {
                int countCamers = 0;
                // A failed parse leaves countCamers at 0, and isNumber is checked as well below.
                bool isNumber = int.TryParse(txtCountCamers.Text, out countCamers);

                //Установите Тип сервера "Без рабочей станции" только для 1U, 2U, 4U.
                //В данном случае формфактор 5U не доступен
                if (cbView.SelectedItem.ToString() == Display.ServerWithOutDisplay.GetCustomDescription())
                {
                    // Convert.ToString turns a null selection into an empty string, so no detector
                    // chosen simply fails this test.
                    if (Convert.ToString(cbCameraDetector.SelectedItem) == CameraDetector.HardCameraDetector.GetCustomDescription())
                    {
                        cbTwoStream.SelectedItem = twoStream.No.GetCustomDescription();
                        cbTwoStream.IsEnabled = false;
                    }
                    //Если количество канналов не больше 25, то в выпадающем списке "Инфраструктура" выберете вариант "1U".
                    if (!isNumber || countCamers <= 25)
                    {
                        cbFormFactor.SelectedItem = formFactor.Server1U.GetCustomDescription();
                        cbFormFactor.IsEnabled = true;
                    }
                    //Иначе вариант "2U"
                    else
                    {
                        cbFormFactor.SelectedItem = formFactor.Server2U.GetCustomDescription();
                        cbFormFactor.IsEnabled = true;
                    }
                    return;
                }

                    //Установите Тип сервера "C рабочей станцией" только для 1U, 2U.
                    //В данном случае формфактор 4U, 5U не доступен.
                else if (cbView.SelectedItem.ToString() == Display.ServerWithDisplay.GetCustomDescription())
                {
                    //Если количество камер для записи превышает 25, то в выпадающем списке "Инфраструктура" выберете вариант "2U".
                    if (!isNumber || countCamers <= 25)
                    {
                        cbFormFactor.SelectedItem = formFactor.Server1U.GetCustomDescription();
                        cbFormFactor.IsEnabled = true;
                    }
                    else
                    {
                        cbFormFactor.SelectedItem = formFactor.Server2U.GetCustomDescription();
                        cbFormFactor.IsEnabled = true;
                    }
                }
                else
                {
                    //Установите тип сервера "Рабочая станция".
                    //В данном случае вы можете установить лишь одну опцию инфраструктуры: 5U
                    cbFormFactor.SelectedItem = formFactor.Server4U.GetCustomDescription();
                    cbFormFactor.IsEnabled = false;
                }
                // For server types other than ServerWithOutDisplay, two-stream is always editable.
                cbTwoStream.IsEnabled = true;
            }
        }

        /// <summary>
        /// Keeps the day count and the detector consistent with the record type. Setting
        /// cbCameraDetector.SelectedItem here raises cbCameraDetector_SelectionChanged. That
        /// handler only writes back to cbTypeRecord while the pointer is over the detector box,
        /// which stops the two handlers from repeatedly changing each other.
        /// </summary>
        private void cbTypeRecord_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cbTypeRecord.SelectedItem != null)
            {
                if (cbTypeRecord.SelectedItem.ToString() == typeRecord.WithOutRecord.GetCustomDescription())
                {
                    //Если выбран тип записи "Без записи", то поле "Количество дней" не заполняем (Убрать звездочку).
                    Validation.ClearInvalid(txtCountDays.GetBindingExpression(TextBox.TextProperty));

                    //Если выбран тип записи "Без записи", то поле "Количество дней" становится не доступным для заполнения.
                    txtCountDays.IsEnabled = false;
                    btnUptxtCountDays.IsEnabled = false;
                    btnDowntxtCountDays.IsEnabled = false;

                    //Если выбран тип записи "Без записи", то в выпадающем списке "Детектор движения" выберете Без записи
                    cbCameraDetector.SelectedItem = CameraDetector.NoCameraDetector.GetCustomDescription();
                }
                else
                {
                    // cbView is unlocked only when there is exactly one group, since
                    // _dc_OnAddGroup locks it once more groups exist.
                    if (_dc.Groups.Count == 1)
                    {
                        cbView.IsEnabled = true;
                    }

                    //Поле "Количество дней" должно быть заполнено.
                    txtCountDays.IsEnabled = true;
                    btnUptxtCountDays.IsEnabled = true;
                    btnDowntxtCountDays.IsEnabled = true;

                    // Const forces NoCameraDetector. Any other record type replaces
                    // NoCameraDetector with HardCameraDetector but keeps any other detector
                    // already chosen.
                    if (cbTypeRecord.SelectedItem.ToString().Equals(typeRecord.Const.GetCustomDescription()))
                    {
                        cbCameraDetector.SelectedItem = CameraDetector.NoCameraDetector.GetCustomDescription();
                    }
                    else
                        if (Convert.ToString(cbCameraDetector.SelectedItem).Equals(CameraDetector.NoCameraDetector.GetCustomDescription()))
                        {
                            cbCameraDetector.SelectedItem = CameraDetector.HardCameraDetector.GetCustomDescription();
                        }
                }
            }
        }

        /// <summary>
        /// Two-stream is first unlocked and then locked again only for the pair of
        /// HardCameraDetector and ServerWithOutDisplay, matching the rule in
        /// cbView_SelectionChanged.
        /// </summary>
        private void cbCameraDetector_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            cbTwoStream.IsEnabled = true;
            if (Convert.ToString(cbCameraDetector.SelectedItem) == CameraDetector.HardCameraDetector.GetCustomDescription() &&
                Convert.ToString(cbView.SelectedItem) == Display.ServerWithOutDisplay.GetCustomDescription())
            {
                //Выпадающий список "Два потока" становится не доступным (т.к. выбран аппаратный детектор движения - MD).
                cbTwoStream.IsEnabled = false;
            }

            // With no record type chosen yet, there is nothing to adjust.
            if (cbTypeRecord.SelectedIndex == -1)
            {
                return;
            }

            // The record type is changed only while the pointer is over the detector box, so that
            // programmatic detector changes, such as those made in cbTypeRecord_SelectionChanged,
            // don't rewrite the record type. Index 2 leads to WithOutRecord.
            if (cbCameraDetector.SelectedIndex == 2 && cbCameraDetector.IsMouseOver)
            {
                cbTypeRecord.SelectedItem = typeRecord.WithOutRecord.GetCustomDescription();
            }

            // Indexes 0 and 1 lead to the Detector record type, under the same pointer condition.
            if (cbCameraDetector.SelectedIndex == 0 || cbCameraDetector.SelectedIndex == 1)
            {
                if (cbCameraDetector.IsMouseOver)
                {
                    cbTypeRecord.SelectedItem = typeRecord.Detector.GetCustomDescription();
                }
            }
        }

        /// <summary>
        /// The Tag holds the placeholder text. On focus, a box still showing its placeholder is
        /// emptied. A null Tag makes ToString throw.
        /// </summary>
        private void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            var tb = sender as TextBox;
            if (tb != null)
            {
                if (tb.Text == tb.Tag.ToString())
                {
                    tb.Text = "";
                }
            }
        }

        /// <summary>
        /// This handler is the pair of TextBox_GotFocus: a box left empty shows its Tag text again,
        /// so an empty field always displays the placeholder.
        /// </summary>
        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            var tb = sender as TextBox;
            if (tb != null)
            {
                if (tb.Text == "")
                {
                    tb.Text = tb.Tag.ToString();
                }
            }
        }

        /// <summary>
        /// The wheel cycles through scenes with wrap-around. With 3 scenes, scrolling up from index
        /// 2 goes to 0, and scrolling down from 0, or from -1 when nothing is selected, goes to 2.
        /// A Delta of 0 counts as down.
        /// </summary>
        private void imgScene_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (e.Delta > 0)
            {
                cbNameScene.SelectedIndex = (cbNameScene.SelectedIndex == cbNameScene.Items.Count - 1) ? 0 : cbNameScene.SelectedIndex + 1;
            }
            else
            {
                cbNameScene.SelectedIndex = (cbNameScene.SelectedIndex <= 0) ? cbNameScene.Items.Count - 1 : cbNameScene.SelectedIndex - 1;
            }
        }

        private void TextBox_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (e.Delta > 0)
            {
                // The text box itself is the command parameter, which is how the up/down logic
                // knows which field to change and which limit applies.
                _dc.UpValueCommand.Execute(sender);
            }
            else
            {
                _dc.DownValueCommand.Execute(sender);
            }
        }

        #endregion

        #region для перетаскивания экрана по форме
        private void Grid_Loaded(object sender, RoutedEventArgs e)
        {
            // The drag handler is attached when the grid loads; it handles MouseDown for the whole
            // window.
            this.MouseDown += MainView_MouseDown;
        }

        void MainView_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove works only while the left button is down, hence the button check.
            if (e.ChangedButton == MouseButton.Left)
                this.DragMove();
        }
        #endregion

        /// <summary>
        /// Test routine that runs a solve for every combination of control values. It is meant for
        /// a worker thread, and every control write goes through a synchronous Dispatcher.Invoke.
        /// Frame rate takes 5, 10, 15, 20 and 25, and the camera count takes 10 to 200 in steps of
        /// 10 (20 values). That makes 100 steps for every combination of the combo-box items. Each
        /// selection raises the handlers above, which can change other boxes, so the box set in the
        /// innermost loop, form factor, has the final say.
        /// </summary>
        private void solveAllCombinations()
        {
            for (int indexScene = 0; indexScene < cbNameScene.Items.Count; indexScene++)
            {
                var indexScene1 = indexScene;
                cbNameScene.Dispatcher.Invoke(new Action(() => { cbNameScene.SelectedIndex = indexScene1; }));

                for (int indexCodec = 0; indexCodec < cbCodec.Items.Count; indexCodec++)
                {
                    var indexCodec1 = indexCodec;
                    cbCodec.Dispatcher.Invoke(new Action(() => { cbCodec.SelectedIndex = indexCodec1; }));

                    for (int indexResolution = 0; indexResolution < cbResolution.Items.Count; indexResolution++)
                    {
                        var indexResolution1 = indexResolution;
                        cbResolution.Dispatcher.Invoke(new Action(() => { cbResolution.SelectedIndex = indexResolution1; }));

                        for (int indexFrames = 5; indexFrames <= 25; indexFrames += 5)
                        {
                            var indexFrames1 = indexFrames;
                            txtFrameRate.Dispatcher.Invoke(new Action(() => { txtFrameRate.Text = indexFrames1.ToString(); }));

                            for (int countCameras = 10; countCameras <= 200; countCameras += 10)
                            {
                                var countCameras1 = countCameras;
                                txtCountCamers.Dispatcher.Invoke(new Action(() => { txtCountCamers.Text = countCameras1.ToString(); }));

                                for (int indexMD = 0; indexMD < cbCameraDetector.Items.Count; indexMD++)
                                {
                                    var indexMD1 = indexMD;
                                    cbCameraDetector.Dispatcher.Invoke(new Action(() => { cbCameraDetector.SelectedIndex = indexMD1; }));
                                    // The day count is set to 30 after each detector change, in
                                    // case the record-type handlers had left the day field empty
                                    // or disabled.
                                    txtCountDays.Dispatcher.Invoke(new Action(() => { txtCountDays.Text = 30.ToString(); }));

                                    for (int indexRecordType = 0; indexRecordType < cbTypeRecord.Items.Count; indexRecordType++)
                                    {
                                        var indexRecordType1 = indexRecordType;
                                        cbTypeRecord.Dispatcher.Invoke(new Action(() => { cbTypeRecord.SelectedIndex = indexRecordType1; }));

                                        for (int indexWorkType = 0; indexWorkType < cbView.Items.Count; indexWorkType++)
                                        {
                                            var indexWorkType1 = indexWorkType;
                                            cbView.Dispatcher.Invoke(new Action(() => { cbView.SelectedIndex = indexWorkType1; }));

                                            for (int indexSubStream = 0; indexSubStream < cbTwoStream.Items.Count; indexSubStream++)
                                            {
                                                var indexSubStream1 = indexSubStream;
                                                cbTwoStream.Dispatcher.Invoke(new Action(() => { cbTwoStream.SelectedIndex = indexSubStream1; }));

                                                for (int indexStyle = 0; indexStyle < cbFormFactor.Items.Count; indexStyle++)
                                                {
                                                    var indexStyle1 = indexStyle;
                                                    cbFormFactor.Dispatcher.Invoke(new Action(() => { cbFormFactor.SelectedIndex = indexStyle1; }));
                                                    // Executes the solve on the UI thread with the
                                                    // controls as they stand after all the writes above.
                                                    btnSolve.Dispatcher.Invoke(new Action(() => { _dc.SolveCommand.Execute(btnSolve); }));
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same loops as solveAllCombinations, but the record type is chosen before the detector.
        /// cbTypeRecord_SelectionChanged can overwrite the detector, so setting the detector
        /// afterwards here keeps the value this loop chose.
        /// </summary>
        private void solveAllCombinationsRecordTypeFirst()
        {
            for (int indexScene = 0; indexScene < cbNameScene.Items.Count; indexScene++)
            {
                var indexScene1 = indexScene;
                cbNameScene.Dispatcher.Invoke(new Action(() => { cbNameScene.SelectedIndex = indexScene1; }));

                for (int indexCodec = 0; indexCodec < cbCodec.Items.Count; indexCodec++)
                {
                    var indexCodec1 = indexCodec;
                    cbCodec.Dispatcher.Invoke(new Action(() => { cbCodec.SelectedIndex = indexCodec1; }));

                    for (int indexResolution = 0; indexResolution < cbResolution.Items.Count; indexResolution++)
                    {
                        var indexResolution1 = indexResolution;
                        cbResolution.Dispatcher.Invoke(new Action(() => { cbResolution.SelectedIndex = indexResolution1; }));

                        for (int indexFrames = 5; indexFrames <= 25; indexFrames += 5)
                        {
                            var indexFrames1 = indexFrames;
                            txtFrameRate.Dispatcher.Invoke(new Action(() => { txtFrameRate.Text = indexFrames1.ToString(); }));

                            for (int countCameras = 10; countCameras <= 200; countCameras += 10)
                            {
                                var countCameras1 = countCameras;
                                txtCountCamers.Dispatcher.Invoke(new Action(() => { txtCountCamers.Text = countCameras1.ToString(); }));

                                for (int indexRecordType = 0; indexRecordType < cbTypeRecord.Items.Count; indexRecordType++)
                                {
                                    var indexRecordType1 = indexRecordType;
                                    cbTypeRecord.Dispatcher.Invoke(new Action(() => { cbTypeRecord.SelectedIndex = indexRecordType1; }));

                                    for (int indexMD = 0; indexMD < cbCameraDetector.Items.Count; indexMD++)
                                    {
                                        var indexMD1 = indexMD;
                                        cbCameraDetector.Dispatcher.Invoke(new Action(() => { cbCameraDetector.SelectedIndex = indexMD1; }));
                                        txtCountDays.Dispatcher.Invoke(new Action(() => { txtCountDays.Text = 30.ToString(); }));

                                        for (int indexWorkType = 0; indexWorkType < cbView.Items.Count; indexWorkType++)
                                        {
                                            var indexWorkType1 = indexWorkType;
                                            cbView.Dispatcher.Invoke(new Action(() => { cbView.SelectedIndex = indexWorkType1; }));

                                            for (int indexSubStream = 0; indexSubStream < cbTwoStream.Items.Count; indexSubStream++)
                                            {
                                                var indexSubStream1 = indexSubStream;
                                                cbTwoStream.Dispatcher.Invoke(new Action(() => { cbTwoStream.SelectedIndex = indexSubStream1; }));

                                                for (int indexStyle = 0; indexStyle < cbFormFactor.Items.Count; indexStyle++)
                                                {
                                                    var indexStyle1 = indexStyle;
                                                    cbFormFactor.Dispatcher.Invoke(new Action(() => { cbFormFactor.SelectedIndex = indexStyle1; }));
                                                    btnSolve.Dispatcher.Invoke(new Action(() => { _dc.SolveCommand.Execute(btnSolve); }));
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs the Solve command on the UI thread with btnSolve as parameter and waits for it to
        /// finish.
        /// </summary>
        private void executeSolve()
        {
            btnSolve.Dispatcher.Invoke(new Action(() => { _dc.SolveCommand.Execute(btnSolve); }));
        }

        /// <summary>
        /// Solves once for each form factor, keeping every other control as it is.
        /// </summary>
        private void selectFormFactor()
        {
            for (int indexStyle = 0; indexStyle < cbFormFactor.Items.Count; indexStyle++)
            {
                var indexStyle1 = indexStyle;
                cbFormFactor.Dispatcher.Invoke(new Action(() => { cbFormFactor.SelectedIndex = indexStyle1; }));
                executeSolve();
            }
        }

        /// <summary>
        /// Steps through the server types by index. Index 0 fixes two-stream at index 1. Indexes 1
        /// and 2 try every two-stream option. Any higher index is selected but no solve runs for
        /// it. In each case selectFormFactor then solves for each form factor.
        /// </summary>
        private void calcServerType()
        {
            for (int indexWorkType = 0; indexWorkType < cbView.Items.Count; indexWorkType++)
            {
                var indexWorkType1 = indexWorkType;
                cbView.Dispatcher.Invoke(new Action(() => { cbView.SelectedIndex = indexWorkType1; }));

                switch (indexWorkType)
                {
                    case 0:
                        {
                            cbTwoStream.Dispatcher.Invoke(new Action(() => { cbTwoStream.SelectedIndex = 1; }));

                            selectFormFactor();
                            break;
                        }
                    case 1:
                    case 2:
                        {
                            for (int indexSubStream = 0; indexSubStream < cbTwoStream.Items.Count; indexSubStream++)
                            {
                                var indexSubStream1 = indexSubStream;
                                cbTwoStream.Dispatcher.Invoke(new Action(() => { cbTwoStream.SelectedIndex = indexSubStream1; }));

                                selectFormFactor();
                            }

                            break;
                        }
                }
            }
        }
        /// <summary>
        /// Narrower test run than solveAllCombinations. It fixes the day count at 30 and the codec
        /// at index 1, uses only resolution indexes 6, 10, 13, 15 and 18, frame rates 15, 20 and
        /// 25, and 20 camera counts. For each scene that gives 5 × 3 × 20 = 300 settings, and each
        /// record type is then passed through calcServerType.
        /// </summary>
        private void solveSelectedCombinations()
        {
            txtCountDays.Dispatcher.Invoke(new Action(() => { txtCountDays.Text = 30.ToString(); }));
            for (int indexScene = 0; indexScene < cbNameScene.Items.Count; indexScene++)
            {
                var indexScene1 = indexScene;
                cbNameScene.Dispatcher.Invoke(new Action(() => { cbNameScene.SelectedIndex = indexScene1; }));

                cbCodec.Dispatcher.Invoke(new Action(() => { cbCodec.SelectedIndex = 1; }));

                for (int indexResolution = 0; indexResolution < cbResolution.Items.Count; indexResolution++)
                {
                    if (indexResolution == 6 ||
                        indexResolution == 10 ||
                        indexResolution == 13 ||
                        indexResolution == 15 ||
                        indexResolution == 18)
                    {
                        var indexResolution1 = indexResolution;
                        cbResolution.Dispatcher.Invoke(new Action(() => { cbResolution.SelectedIndex = indexResolution1; }));

                        for (int indexFrames = 15; indexFrames <= 25; indexFrames += 5)
                        {
                            var indexFrames1 = indexFrames;
                            txtFrameRate.Dispatcher.Invoke(new Action(() => { txtFrameRate.Text = indexFrames1.ToString(); }));

                            for (int countCameras = 10; countCameras <= 200; countCameras += 10)
                            {
                                var countCameras1 = countCameras;
                                txtCountCamers.Dispatcher.Invoke(new Action(() => { txtCountCamers.Text = countCameras1.ToString(); }));

                                for (int indexRecordType = 0; indexRecordType < cbTypeRecord.Items.Count; indexRecordType++)
                                {
                                    var indexRecordType1 = indexRecordType;
                                    cbTypeRecord.Dispatcher.Invoke(new Action(() => { cbTypeRecord.SelectedIndex = indexRecordType1; }));

                                    switch (indexRecordType)
                                    {
                                        // Record-type indexes 0 and 1 both fix the detector at
                                        // index 2.
                                        case 0:
                                            {
                                                cbCameraDetector.Dispatcher.Invoke(new Action(() => { cbCameraDetector.SelectedIndex = 2; }));
                                                calcServerType();
                                                break;
                                            }
                                        case 1:
                                            {
                                                cbCameraDetector.Dispatcher.Invoke(new Action(() => { cbCameraDetector.SelectedIndex = 2; }));
                                                calcServerType();
                                                break;
                                            }
                                        case 2:
                                            {
                                                // The loop bound of 1 means only detector index 0 is
                                                // tried for record-type index 2.
                                                for (int indexMD = 0; indexMD < 1; indexMD++)
                                                {
                                                    var indexMD1 = indexMD;
                                                    cbCameraDetector.Dispatcher.Invoke(new Action(() => { cbCameraDetector.SelectedIndex = indexMD1; }));
                                                    calcServerType();
                                                }
                                                break;
                                            }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        private void button_Click(object sender, RoutedEventArgs e)
        {
            // solveSelectedCombinations runs on its own thread. Each control change goes through a
            // synchronous Dispatcher.Invoke, so every step is applied on the UI thread before the
            // next one starts.
            var t = new Thread(solveSelectedCombinations);
            // A new Thread is a foreground thread by default, so the process keeps running until
            // the loops finish.
            t.Start();
        }
    }
}
