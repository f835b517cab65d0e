/*
 * Connects the WPF calculator view to a CalculatorModel through ICommand properties and
 * property-change notifications. The constructor builds a Command for each button, which routes to
 * Solve, ToExcel, ClearData, AddGroup, DelGroup, UpValue, DownValue or FillData, and loads the
 * scene catalog from an XML resource into the static CalculatorModel.Scenes, which FillData and
 * the list properties read. Before acting, Solve, ClearData, DelGroup and the up/down handlers
 * raise events whose arguments the view can change (Action, Cansel, NewValue) to redirect, cancel
 * or adjust the step. These events are invoked without null checks, so the view subscribes to them
 * before the commands run.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using Calculator.ExportToExcel;
using Calculator.Model;
using Calculator.Properties;
using Calculator.Services;
using Calculator.View;
using Microsoft.Win32;

namespace Calculator.ViewModel
{
    /// <summary>
    /// ViewModel
    /// </summary>
    public class CalculatorViewModel : INotifyPropertyChanged
    {
        #region Field

        CalculatorModel _calc;
        #endregion

        #region event

        /// <summary>
        /// Событие "перед вычислением"
        /// </summary>
        public event BeforeSolveEventHandler OnBeforeSolve;

        /// <summary>
        /// Событие "при ошибке ввода"
        /// </summary>
        public event ErrorInputEventHandler OnErrorInput;

        /// <summary>
        /// Если были неточности ввода и пользователь перед вычислением нажал на Excel
        /// </summary>
        public event ErrorInputEventHandler OnErrorNoClickSolve;

        /// <summary>
        /// Собьытие "при нажатии на кнопку вверх у TextBox'а"
        /// </summary>
        public event CheckValueEventHandler OnCheckUpValue;

        /// <summary>
        /// Событие "при нажатии на кнопку вниз у TextBox'а"
        /// </summary>
        public event CheckValueEventHandler OnCheckDownValue;

        /// <summary>
        /// Событие "при изменении поля в классе"
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Событие "при очистке данных (нажатие на кнопку Очистить) из вне (из View) "
        /// </summary>
        public event ClearUI OnClearUI;

        /// <summary>
        /// Событие "перед удалением группы"
        /// </summary>
        public event BeforeDelGroupEventHandler OnDeleteGroup;

        /// <summary>
        /// Событие "перед удалением всех групп (очисткой всех полей-нажатие на кнопку Очистить)"
        /// </summary>
        public event BeforeDelGroupEventHandler OnDeleteAllGroup;

        /// <summary>
        /// Событие "если после вычислений нет вариантов схем"
        /// </summary>
        public event NoResultAfterSolveEvetHandler OnNoResultAfterSolve;

        /// <summary>
        /// Событие "если не выбранна не одна(!) группа"
        /// </summary>
        public event ErrorInputEventHandler OnNoCheckedGroups;

        /// <summary>
        /// Событие "после того, как все сработало (положительный ответ вычисления)"
        /// </summary>
        public event AfterSolveEventHandler OnAfterSuccessSolve;

        /// <summary>
        /// Событие "после того, как все вычисления закончишлись(благополучный и нет)"
        /// </summary>
        public event AfterSolveEventHandler OnEndSolve;

        #endregion

        #region Constructor
        public CalculatorViewModel()
        {
            UpValueCommand = new Command(arg => UpValue(arg));
            DownValueCommand = new Command(arg => DownValue(arg));
            AddGroupCommand = new Command(arg => AddGroup());
            DelGroupCommand = new Command(arg => DelGroup(arg));
            SolveCommand = new Command(arg => Solve());
            ClearCommand = new Command(arg => ClearData());
            ToExcelCommand = new Command(arg => ToExcel());
            FillGroupsCommand = new Command(arg => FillData());
            _calc = new CalculatorModel();
            // Scenes is static, so this catalog is shared by every view model and replaced each
            // time one is constructed.
            CalculatorModel.Scenes = XmlUtility.XmlToObj<MyScenes>(Resources.FrameSizes);
            // Starts with one empty group so the view has an input row at once.
            _calc.Groups.Add(new InputData());
            new Command(arg => Solve());
        }

        #endregion

        #region RaisePropertyChanged

        public void RaisePropertyChanged(string propertyName)
        {
            // take a copy to prevent thread issues
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        #region Commands

        /// <summary>
        /// Кнопка "вычислить" нажата
        /// </summary>
        public void Solve()
        {
            // Action starts as Solve; OnBeforeSolve subscribers can set it to NoCheckedGroups or
            // ErrorInput to pick one of the branches below.
            SolveEventArgs arg = new SolveEventArgs();
            arg.Action = ActionSolve.Solve;
            OnBeforeSolve(this, arg);
            if (arg.Action == ActionSolve.Solve)
            {
                // Clearing first means the count test below sees only the systems produced by this
                // run.
                _calc.Systems.Clear();
                _calc.Solve();
                if (_calc.Systems.Count == 0)
                {
                    // -1 makes the DiskSpace and NetworkTraffic getters return null, so bound
                    // fields show nothing.
                    _calc.NetworkTraffic = (-1);
                    _calc.DiskSpace = (-1);
                    RaisePropertyChanged("DiskSpace");
                    RaisePropertyChanged("NetworkTraffic");
                    RaisePropertyChanged("Systems");
                    OnNoResultAfterSolve(this, new EventArgs());
                    // This branch returns early, so OnEndSolve is not raised for a run that
                    // produced no systems.
                    return;
                }
                // Per-system disk share needs the DiskSpace that _calc.Solve just computed.
                UpdateHardDisk();
                RaisePropertyChanged("DiskSpace");
                RaisePropertyChanged("NetworkTraffic");
                RaisePropertyChanged("Groups");
                RaisePropertyChanged("Systems");

                // Sorting runs after the notifications, just before OnAfterSuccessSolve.
                _calc.SortSystems();
                OnAfterSuccessSolve();
            }
            // These branches are separate ifs, each testing the Action set by the subscriber;
            // whichever runs, OnEndSolve follows.
            if (arg.Action == ActionSolve.NoCheckedGroups)
            {
                _calc.NetworkTraffic = (-1);
                _calc.DiskSpace = (-1);
                _calc.Systems.Clear();
                RaisePropertyChanged("DiskSpace");
                RaisePropertyChanged("NetworkTraffic");
                RaisePropertyChanged("Systems");
                OnNoCheckedGroups();
            }
            if (arg.Action == ActionSolve.ErrorInput)
            {
                OnErrorInput();
            }
            OnEndSolve();

        }

        /// <summary>
        /// Кнопка "Excel" нажата (Из кода вызывателя)
        /// </summary>
        public void ToExcel()
        {

            // With no computed systems there is nothing to export, so the user is told why
            // instead.
            if (_calc.Systems.Count == 0)
            {
                // A single group with no codec matches the untouched start state, so it is
                // reported as an input error rather than as a missing Solve click; OnBeforeSolve
                // is raised first with a fresh argument object.
                if ((_calc.Groups.Count == 1) && (_calc.Groups[0].Codec == null))
                {
                    OnBeforeSolve(this, new SolveEventArgs());
                    OnErrorInput();
                    return;
                }
                OnErrorNoClickSolve();
                return;
            }
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Title = "Экспорт в Excel файл";
            sfd.Filter = "Excel файлы (*.xls)|*.xls|Все файлы (*.*)|*.*";
            // Personal is the user's Documents folder.
            sfd.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            sfd.FileName = "solution.xls";
            bool? result = sfd.ShowDialog();
            if (result == true)
            {
                ExcelFile excelFile = new ExcelFile();
                // Export runs only when the dialog returns true; a cancelled or closed dialog
                // leaves the method with nothing written.
                excelFile.Create(_calc, sfd.FileName);
                return;
            }

        }

        private void UpdateHardDisk()
        {
            int period;
            double _rem;
            foreach (CalcSystem system in _calc.Systems)
            {
                // Spreads the total disk space, truncated to int, over the units of each system
                // with ceiling division: DiskSpace 1000.7 and CountSystem 3 give period 333 and
                // remainder 1, so 334; a total of 999 gives exactly 333. CountSystem must be
                // nonzero, since integer division by zero throws DivideByZeroException.
                period = (int)_calc.DiskSpace / system.CountSystem;
                _rem = (int)_calc.DiskSpace - (period * system.CountSystem);
                system.HardDiskSpace = (_rem == 0) ? period : period + 1;
            }
        }

        private void FillData()
        {
            // Fills every group with random test values drawn from the loaded scene catalog;
            // Random.Next's upper bound is exclusive, so FPS is 1 to 25, cameras 1 to 40, days 1
            // to 31.
            Random rnd = new Random();
            Size size;
            foreach (InputData item in _calc.Groups)
            {
                item.NameScene = CalculatorModel.Scenes.NameScenes[rnd.Next(0, CalculatorModel.Scenes.NameScenes.Count)];
                item.Codec = CalculatorModel.Scenes.Codecs[rnd.Next(0, CalculatorModel.Scenes.Codecs.Count)];
                size = CalculatorModel.Scenes.GetResolution(rnd.Next(0, CalculatorModel.Scenes.MyResolutions.Count));
                // Stored as text such as "1920 X 1080", built from the chosen resolution.
                item.Resolution = size.Width + " X " + size.Height;
                item.FPS = rnd.Next(1, 26);
                item.CountCamers = rnd.Next(1, 41);
                // Picks one of the first three enum values; value 0 forces a single day and
                // WithDisplay, the others get random days and display.
                item.TypeRecord=(typeRecord)(rnd.Next(0,3));
                if (item.TypeRecord==0)
                {
                    item.CountDays = 1;
                    item.View = Display.WithDisplay;
                }
                else
                {                
                    item.CountDays =  rnd.Next(1, 32) ;
                    item.View = (Display)(rnd.Next(0, 2));
                }
            }
        }

        /// <summary>
        /// Кнопка "очистить" нажата
        /// </summary>
        public void ClearData()
        {
            // Index -1 tells OnDeleteAllGroup subscribers that every group is affected rather than
            // one; setting Cansel stops the clear.
            ClearEventArgs arg = new ClearEventArgs(-1);
            OnDeleteAllGroup(this, arg);
            if (arg.Cansel)
            {
                return;
            }
            _calc.Clear();
            // Re-adding an empty group keeps the view with at least one input row after clearing.
            _calc.Groups.Add(new InputData());
            RaisePropertyChanged("DiskSpace");
            RaisePropertyChanged("NetworkTraffic");
            RaisePropertyChanged("Groups");
            RaisePropertyChanged("Systems");
            // Raised last, after the model and bindings are reset, so the view can clear its own
            // controls.
            OnClearUI(this, new EventArgs());
        }

        /// <summary>
        /// Кнопка "добавить группу" нажата
        /// </summary>
        private void AddGroup()
        {
            _calc.Groups.Add(new InputData());
        }

        /// <summary>
        /// Кнопка "удалить группу" нажата
        /// </summary>
        public void DelGroup(object arg)
        {
            // The group itself is passed as sender to OnDeleteGroup, with its position in the
            // argument; if it is not in the list, IndexOf gives -1.
            int index = _calc.Groups.IndexOf((InputData)arg);
            ClearEventArgs arg1 = new ClearEventArgs(index);
            OnDeleteGroup(arg, arg1);
            if (arg1.Cansel)
            {
                return;
            }

            // The last group is swapped for a fresh empty one rather than removed, so Groups never
            // ends up empty.
            if (_calc.Groups.Count == 1)
            {
                _calc.Groups.Clear();
                _calc.Groups.Add(new InputData());
                return;
            }
            _calc.Groups.Remove((InputData)arg);
        }

        /// <summary>
        /// Кнопка вверх(UP) у TextBox'у нажата
        /// </summary>
        public void UpValue(object arg)
        {
            // The command parameter is the TextBox itself; a null parameter simply does nothing.
            TextBox tb = (TextBox)arg;
            if (tb == null)
            {
                return;
            }
            UInt32 value;
            // Unparsable text, including empty or negative input, is reset to "1" instead of being
            // stepped.
            if (UInt32.TryParse(tb.Text, out value))
            {
                value++;
                // Carries the box name, the old value and the proposed one; whatever the
                // OnCheckUpValue subscriber leaves in NewValue is what gets written back.
                UpDownEventArgs arg1 = new UpDownEventArgs(tb.Name, UInt32.Parse(tb.Text), value);
                OnCheckUpValue(arg, arg1);
                value = arg1.NewValue;
                tb.Text = value.ToString();
            }
            else
            {
                // Same reset as UpValue when the text is not an unsigned integer.
                tb.Text = "1";
            }
        }

        /// <summary>
        /// Кнопка вниз(Down) у TextBox'а нажата
        /// </summary>
        private void DownValue(object arg)
        {
            TextBox tb = (TextBox)arg;
            if (tb == null)
            {
                return;
            }
            UInt32 value;
            if (UInt32.TryParse(tb.Text, out value))
            {
                value--;
                // OnCheckDownValue can replace the decremented value through NewValue before it is
                // written back.
                UpDownEventArgs arg1 = new UpDownEventArgs(tb.Name, UInt32.Parse(tb.Text), value);
                OnCheckDownValue(arg, arg1);
                value = arg1.NewValue;
                tb.Text = value.ToString();
            }
            else
            {
                tb.Text = "1";
            }
        }

        #endregion

        #region GetSetCalc

        /// <summary>
        /// Свойство. Отдает и задает инстанцию класса Calculator.Model.CalculatorModel
        /// </summary>
        public CalculatorModel Calc
        {
            // Replaces the whole model; no property-change notification is raised here.
            set
            {
                _calc = value;
            }
            get
            {
                return _calc;
            }
        }

        #endregion

        #region Get

        /// <summary>
        /// Отдает ObservableCollection с введенными данными. 
        /// </summary>
        public ObservableCollection<InputData> Groups
        {
            // Writes through to the model's collection; the view model keeps no copy of its own.
            set
            {
                _calc.Groups = value;
            }
            get
            {
                return _calc.Groups;
            }
        }

        /// <summary>
        /// Отдает ObservableCollection с выходными данными.
        /// </summary>
        public ObservableCollection<CalcSystem> Systems
        {
            set
            {
                _calc.Systems = value;
            }
            get
            {
                return _calc.Systems;
            }
        }

        /// <summary>
        /// Отдает 'DiskSpace'(если он >0, иначе null)
        /// </summary>
        public Double? DiskSpace
        {
            get
            {
                // Solve stores -1 when there is no result, so this maps any non-positive value to
                // null for the view.
                if (_calc.DiskSpace <= 0)
                {
                    return null;
                }
                return _calc.DiskSpace;
            }
        }

        /// <summary>
        /// Отдает 'NetworkTraffic'(если он >0, иначе null)
        /// </summary>
        public Double? NetworkTraffic
        {
            get
            {
                if (_calc.NetworkTraffic <= 0)
                {
                    return null;
                }
                return _calc.NetworkTraffic;
            }
        }

        /// <summary>
        /// Отдает список сцен
        /// </summary>
        public List<string> NameScenes
        {
            get
            {
                // Returns the shared catalog list itself, not a copy.
                return CalculatorModel.Scenes.NameScenes;
            }
        }

        /// <summary>
        /// Отдает список видов кодирования
        /// </summary>
        public List<string> NameCodecs
        {
            get
            {
                return CalculatorModel.Scenes.Codecs;
            }
        }

        /// <summary>
        /// Отдает список разрешений
        /// </summary>
        public List<Size> Resolutions
        {
            get
            {
                return CalculatorModel.Scenes.MyResolutions;
            }
        }

        /// <summary>
        /// Builds a new list on each read; its order sets the order of the choices in the view.
        /// </summary>
        public List<typeRecord> Records
        {
            get
            {
                List < typeRecord > list = new List<typeRecord>();
                list.Add(typeRecord.WithOutRecord); list.Add(typeRecord.Const); list.Add(typeRecord.Detector);
                return list;
            }
        }
        public List<Display> Views
        {
            get
            {
                List<Display> list = new List<Display>();
                list.Add(Display.WithOutDisplay); list.Add(Display.WithDisplay);
                return list;
            }
        }
        public List<CameraDetector> ValueCameraDetector
        {
            get
            {
                List<CameraDetector> list = new List<CameraDetector>();
                list.Add(CameraDetector.WithCameraDetector); list.Add(CameraDetector.WithOutCameraDetector);
                return list;
            }
        }

        #endregion

        /// <summary>
        /// Counts the groups marked IsUseInSolve, for example 2 of 3 groups ticked gives 2.
        /// </summary>
        internal int GetCountCheckItems()
        {
            int count = 0;
            for (int i = 0; i < _calc.Groups.Count; i++)
            {
                if (_calc.Groups[i].IsUseInSolve)
                {
                    count++;
                }
            }
            return count;
        }

        #region Command Service
        public ICommand UpValueCommand { get; set; }
        public ICommand DownValueCommand { get; set; }
        public ICommand AddGroupCommand { get; set; }
        public ICommand DelGroupCommand { get; set; }
        public ICommand SolveCommand { get; set; }
        public ICommand ClearCommand { get; set; }
        public ICommand ToExcelCommand { get; set; }
        public ICommand FillGroupsCommand{ get; set; }

        #endregion
    }

    /// <summary>
    /// Minimal ICommand that runs a stored delegate; CanExecute ignores its parameter and returns a
    /// flag that starts true.
    /// </summary>
    public class Command : ICommand
    {
        #region public
        public Command(Action<object> action)
        {
            this.ExecuteDelegate = action;
            _canExecute = true;
        }

        public Action<object> ExecuteDelegate
        {
            get;
            set;
        }

        #endregion

        #region event
        public event EventHandler CanExecuteChanged;

        #endregion

        #region CanExecuted
        public bool CanExecuted
        {
            set
            {
                // CanExecuteChanged fires only on a real change, so setting the same value again
                // raises nothing.
                if (this._canExecute != value)
                {
                    this._canExecute = value;
                    EventHandler handler = this.CanExecuteChanged;
                    if (handler != null)
                    {
                        handler.Invoke(this, EventArgs.Empty);
                    }
                }
            }
            get
            {
                return _canExecute;
            }
        }
        #endregion

        #region Methods:CanExecute, Execute

        public bool CanExecute(object parameter)
        {
            return _canExecute;
        }

        public void Execute(object parameter)
        {
            // A null delegate makes Execute do nothing.
            if (ExecuteDelegate != null)
            {
                ExecuteDelegate(parameter);
            }
        }

        #endregion

        #region Field
        bool _canExecute;
        #endregion
    }

}
