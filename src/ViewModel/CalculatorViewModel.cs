/*
 * Connects the calculator views to a CalculatorModel. Commands built in the constructor route
 * clicks to methods that edit the input groups, run the solve, clear data, or export results to an
 * Excel file or a letter file opened by the shell. Validation and UI reactions are left to event
 * subscribers. Solve, ClearData, DelGroup and the up/down methods read back what handlers leave in
 * the event arguments (Action, Cansel, NewValue) to decide how to proceed. After the model
 * changes, RaisePropertyChanged is called by name for the bound pass-through properties.
 */
using Calculator.Exports;
using Calculator.MailUtility;
using Calculator.Model;
using Calculator.ViewModel;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Controls;
using System.Windows.Input;

namespace Calculator.ViewModel
{
    public class CalculatorViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Holds all inputs and results. The wrapper properties below read and write through it, so
        /// replacing it via Calc changes what every binding sees.
        /// </summary>
        private CalculatorModel _calc;

        public ICommand UpValueCommand { get; set; }
        public ICommand DownValueCommand { get; set; }
        public ICommand AddGroupCommand { get; set; }
        public ICommand DelGroupCommand { get; set; }
        public ICommand SolveCommand { get; set; }
        public ICommand ClearCommand { get; set; }
        public ICommand FillGroupsCommand { get; set; }
        public ICommand ToExcelCommand { get; set; }
        public ICommand SendToEmailCommand { get; set; }

        //events
        public event BeforeSolveEventHandler OnBeforeSolve;
        public event ErrorInputEventHandler OnErrorInput;
        public event ErrorInputEventHandler OnErrorNoClickToExcel, OnErrorNoClickSendEmail;
        
        public event CheckValueEventHandler OnCheckUpValue, OnCheckDownValue;
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        public event ClearUI OnClearUI;

        public event BeforeDelGroupEventHandler OnDeleteGroup, OnDeleteAllGroup;

        public event NoResultAfterSolveEvetHandler OnNoResultAfterSolve;

        public event ErrorInputEventHandler OnNoCheckedGroups;
        
        /// <summary>
        /// OnEndSolve is raised at the end of Solve on every path except the early return when
        /// solving produced nothing.
        /// </summary>
        public event AfterSolveEventHandler OnAfterSuccessSolve, OnEndSolve;

        public event AddGroupHandler OnAddGroup;

        public CalculatorViewModel()
        {
            // UpValue, DownValue and DelGroup receive the command parameter (a TextBox or an
            // InputData); the other commands ignore it.
            UpValueCommand = new Command(arg => UpValue(arg));
            DownValueCommand = new Command(arg => DownValue(arg));
            AddGroupCommand = new Command(arg => AddGroup());
            DelGroupCommand = new Command(arg => DelGroup(arg));
            SolveCommand = new Command(arg => Solve());
            ClearCommand = new Command(arg => ClearData());
            FillGroupsCommand = new Command(arg => FillData());
            ToExcelCommand = new Command(arg => ToExcel());
            SendToEmailCommand = new Command(arg => SendToEmail());

            _calc = new CalculatorModel();
            // Starts with one empty group so the input form has a row to edit.
            _calc.Groups.Add(new InputData());
            // Scenes is static, so the frame-size catalogue parsed from the embedded resource is
            // shared by all instances and reloaded by each new view model.
            CalculatorModel.Scenes = XmlUtility.XmlToObj<MyScenes>(Properties.Resources.FrameSizes);
        }

        public void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// OnBeforeSolve subscribers check the input and set e.Action, and the value they leave
        /// selects the branch. Only the Solve branch calls the model, and it clears previous
        /// results first so a failed run does not show stale systems.
        /// </summary>
        public void Solve()
        {
            SolveEventArgs e = new SolveEventArgs();
            e.Action = ActionSolve.Solve;
            OnBeforeSolve(this, e);

            if (e.Action == ActionSolve.Solve)
            {
                _calc.Systems.Clear();
                _calc.Configurations.Clear();

                _calc.Solve();
                // Short-circuit evaluation keeps Configurations[0] from being read when no system
                // was produced. A run with nothing to show resets both totals to -1, which the
                // DiskSpace and NetworkTraffic getters turn into null.
                if (_calc.Systems.Count == 0 || _calc.Configurations[0].Count == 0)
                {
                    _calc.NetworkTraffic = -1;
                    _calc.DiskSpace = -1;

                    _calc.Systems.Clear();
                    _calc.Configurations.Clear();
                    
                    RaisePropertyChanged("DiskSpace");
                    RaisePropertyChanged("NetworkTraffic");
                    RaisePropertyChanged("Systems");

                    OnNoResultAfterSolve(this, EventArgs.Empty);

                    // Returns before OnEndSolve, so end-of-solve handlers do not run on the
                    // no-result path.
                    return;
                }
                
                RaisePropertyChanged("DiskSpace");
                RaisePropertyChanged("NetworkTraffic");
                RaisePropertyChanged("Groups");
                RaisePropertyChanged("Systems");
                
                _calc.SortSystems();
                OnAfterSuccessSolve();
            }

            // Same reset as the no-result case, for the NoCheckedGroups outcome chosen by the
            // handler.
            if(e.Action == ActionSolve.NoCheckedGroups)
            {
                _calc.NetworkTraffic = -1;
                _calc.DiskSpace = -1;

                _calc.Systems.Clear();
                _calc.Configurations.Clear();

                RaisePropertyChanged("DiskSpace");
                RaisePropertyChanged("NetworkTraffic");
                RaisePropertyChanged("Systems");

                OnNoCheckedGroups();
            }

            if(e.Action == ActionSolve.ErrorInput)
            {
                OnErrorInput();
            }

            OnEndSolve();
        }

        private string CreateFilename(string filename)
        {
            // Appends the local time as day-month_year_hour-minute-second plus .xls, so repeated
            // exports get distinct default names down to the second.
            return filename + DateTime.Now.ToString("ddMM_yyyy_HHmmss") + ".xls";
        }

        public void ToExcel()
        {
            // No systems means there is no solved result to export. A single group with no codec
            // counts as an untouched form: OnBeforeSolve runs with default arguments, then the
            // input error is raised. Otherwise the export-before-solve error is raised.
            if (_calc.Systems.Count == 0)
            {
                if(_calc.Groups.Count == 1 && _calc.Groups[0].Codec == null)
                {
                    OnBeforeSolve(this, new SolveEventArgs());
                    OnErrorInput();
                    return;
                }
                    
                OnErrorNoClickToExcel();
                return;
            }

            // Proposes the user's documents folder and a timestamped name; the workbook is written
            // only if the dialog is confirmed.
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Title = "Экспорт в Excel файл";
            sfd.Filter = "Excel файлы (*.xls)|*.xls|Все файлы (*.*)|*.*";

            sfd.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            sfd.FileName = CreateFilename("configuration_");
            
            if (sfd.ShowDialog() == true)
            {
                ExcelFile excel = new ExcelFile();
                excel.Create(_calc, sfd.FileName);       
            }
        }

        public void SendToEmail()
        {
            // Same guard as ToExcel, ending in the mail-specific error.
            if (_calc.Systems.Count == 0)
            {
                if (_calc.Groups.Count == 1 && _calc.Groups[0].Codec == null)
                {
                    OnBeforeSolve(this, new SolveEventArgs());
                    OnErrorInput();
                    return;
                }
                    
                OnErrorNoClickSendEmail();
                return;
            }
                
            SendLetter letter = new SendLetter();

            // Whatever path Send returns is opened through the shell by Process.Start.
            string emlPath = letter.Send(_calc, "configuration", "someone@yourdomain.com",
                "sales@vendor.example", "Запрос цены на сервер видеонаблюдения");

            Process.Start(emlPath);
        }

        /// <summary>
        /// Fills every group with random inputs drawn from the shared Scenes lists. With one group,
        /// View and FormFactor are randomised. With several groups, every group, group 0 included,
        /// copies group 0's current View and FormFactor.
        /// </summary>
        private void FillData()
        {
            Random rand = new Random();

            foreach (var item in _calc.Groups)
            {
                item.NameScene = CalculatorModel.Scenes.NameScenes[rand.Next(0, CalculatorModel.Scenes.NameScenes.Count)];
                item.Codec = CalculatorModel.Scenes.Codecs[rand.Next(0, CalculatorModel.Scenes.Codecs.Count)];
                Size size = CalculatorModel.Scenes.GetResolution(rand.Next(0, CalculatorModel.Scenes.MyResolutions.Count));
                item.Resolution = size.Width + " X " + size.Height;
                // Next's upper bound is exclusive: FPS lands in 1..59 and TypeRecord is one of the
                // three values 0..2.
                item.FPS = rand.Next(1, 60);
                item.TypeRecord = (typeRecord)(rand.Next(0, 2 + 1));

                // Without recording, storage days are fixed at 1 and no camera detector is used.
                if (item.TypeRecord == typeRecord.WithOutRecord)
                {
                    item.CountDays = 1;
                    if (_calc.Groups.Count == 1)
                        item.View = Display.ServerWithDisplay;
                    else
                        item.View = _calc.Groups[0].View;
                    
                    item.ViewCDetector = CameraDetector.NoCameraDetector;
                }
                else
                {
                    item.CountDays = rand.Next(1, 30);
                    if (_calc.Groups.Count == 1)
                        item.View = (Display)(rand.Next(0, 2));
                    else
                        item.View = _calc.Groups[0].View;
                    
                    // Constant recording also gets no detector; only the remaining record type
                    // draws one of the first two detector values.
                    if (item.TypeRecord == typeRecord.Const)
                        item.ViewCDetector = CameraDetector.NoCameraDetector;
                    else
                        item.ViewCDetector = (CameraDetector)(rand.Next(0, 2));
                }

                if (_calc.Groups.Count == 1)
                {
                    if (item.View == Display.ServerWithDisplay || item.View == Display.ServerWithOutDisplay)
                    {
                        // Draws 1 or 2 and casts it to formFactor; other views get Server4U.
                        item.FormFactor = (formFactor)(rand.Next(1, 2 + 1));
                    }
                    else
                    {
                        item.FormFactor = formFactor.Server4U;
                    }
                }
                else
                {
                    item.FormFactor = _calc.Groups[0].FormFactor;
                }

                // With several groups, group 0 copies its own existing FormFactor, which may be
                // unset; a null form factor falls to the widest camera range.
                if (item.FormFactor != null)
                {
                    // Ranges are end-exclusive: Server1U gets 1..23 cameras, Server2U 25..124,
                    // anything else 1..124.
                    switch (item.FormFactor)
                    {
                        case formFactor.Server1U:
                            item.CountCamers = rand.Next(1, 24);
                            break;
                        case formFactor.Server2U:
                            item.CountCamers = rand.Next(25, 125);
                            break;
                        default:
                            item.CountCamers = rand.Next(1, 125);
                            break;
                    }
                }
                else
                    item.CountCamers = rand.Next(1, 125);

                // Without a display the second stream is forced off; BoolTwoStream then mirrors
                // TwoStream as a flag.
                if (item.View == Display.ServerWithOutDisplay)
                    item.TwoStream = twoStream.No;
                else
                    item.TwoStream = (twoStream)(rand.Next(0, 2));

                if (item.TwoStream == twoStream.Yes)
                    item.BoolTwoStream = true;
                else
                    item.BoolTwoStream = false;
            }
        }

        public void ClearData()
        {
            // Index -1 tells OnDeleteAllGroup handlers that the whole list is affected. A handler
            // setting Cansel stops the clear before the model is touched.
            ClearEventArgs e = new ClearEventArgs(-1);
            OnDeleteAllGroup(this, e);   //посылается событие на очистку GUI

            if (e.Cansel)
                return;

            _calc.Clear();   //очистка реальных объектов
            _calc.Groups.Add(new InputData());  //добавление новой группы, так как изначально 1 должна быть    
            // Raises all four bound names so the view rereads the totals and both collections
            // after the model reset.
            RaisePropertyChanged("DiskSpace");
            RaisePropertyChanged("NetworkTraffic");
            RaisePropertyChanged("Groups");
            RaisePropertyChanged("Systems");

            OnClearUI(this, EventArgs.Empty);
        }

        /// <summary>
        /// A lone group without a codec counts as unfilled and raises the input error instead of
        /// adding a group. A new group inherits View and FormFactor from group 0, and also its
        /// camera count when group 0 is Server1U or Server2U.
        /// </summary>
        private void AddGroup()
        {
            if(_calc.Groups.Count > 0)
            {
                if(_calc.Groups.Count == 1 && _calc.Groups[0].Codec == null)
                {
                    OnBeforeSolve(this, new SolveEventArgs());
                    OnErrorInput();
                    return;
                }

                if (_calc.Groups[0].FormFactor == formFactor.Server1U || 
                    _calc.Groups[0].FormFactor == formFactor.Server2U)
                {
                    _calc.Groups.Add(new InputData(_calc.Groups[0].View, 
                        _calc.Groups[0].FormFactor,
                        _calc.Groups[0].CountCamers));
                }
                else
                {
                    _calc.Groups.Add(new InputData(_calc.Groups[0].View, 
                        _calc.Groups[0].FormFactor));
                }
            }
            else
            {
                _calc.Groups.Add(new InputData());
            }

            OnAddGroup(this, EventArgs.Empty);
        }

        /// <summary>
        /// IndexOf runs before any removal so handlers see the group's position, or -1 if arg is
        /// not in the list. The sender passed is the group itself, not the view model. Cansel set
        /// by a handler aborts the delete.
        /// </summary>
        public void DelGroup(object arg)
        {
            ClearEventArgs e = new ClearEventArgs(_calc.Groups.IndexOf((InputData)arg));
            OnDeleteGroup(arg, e);
            
            if(e.Cansel)
                return;

            // The last group is replaced with a fresh one rather than removed, and the UI is told
            // to clear, so one input row remains.
            if(_calc.Groups.Count == 1)
            {
                _calc.Groups.Clear();
                _calc.Groups.Add(new InputData());
                OnClearUI(this, EventArgs.Empty);
                return;
            }

            _calc.Groups.Remove((InputData)arg);
        }

        /// <summary>
        /// Works on the TextBox passed as command parameter. For text "5", old value 5 and new
        /// value 6 go to OnCheckUpValue, and whatever NewValue the handler leaves is written back.
        /// Text that is not an unsigned integer becomes "1".
        /// </summary>
        public void UpValue(object arg)
        {
            TextBox tb = (TextBox)arg;
            if(tb == null)
                return;

            uint val;

            if (UInt32.TryParse(tb.Text, out val))
            {
                val++;
                UpDownEventArgs e = new UpDownEventArgs(tb.Name, UInt32.Parse(tb.Text), val);
                OnCheckUpValue(arg,e);
                val = e.NewValue;
                tb.Text = val.ToString();
            }
            else
                tb.Text = "1";
        }

        /// <summary>
        /// Mirror of UpValue: for text "5", old value 5 and new value 4 go to OnCheckDownValue, and
        /// the handler's NewValue is shown.
        /// </summary>
        private void DownValue(object arg)
        {
            TextBox tb = (TextBox)arg;
            if(tb == null)
                return;

            uint val;

            if (UInt32.TryParse(tb.Text, out val))
            {
                val--;
                UpDownEventArgs e = new UpDownEventArgs(tb.Name, UInt32.Parse(tb.Text), val);
                OnCheckDownValue(arg, e);
                val = e.NewValue;
                tb.Text = val.ToString();
            }
            else
                tb.Text = "1";
        }

        #region Get & set
        /// <summary>
        /// Groups, Systems and Configurations pass straight through to the model's collections, so
        /// item changes reach the view directly. Replacing a collection here raises no notification
        /// by itself.
        /// </summary>
        public ObservableCollection<InputData> Groups
        {
            get { return _calc.Groups; }
            set { _calc.Groups = value; }
        }

        public ObservableCollection<CalcSystem> Systems
        {
            get { return _calc.Systems; }
            set { _calc.Systems = value; }
        }

        public ObservableCollection<Configuration> Configurations
        {
            get { return _calc.Configurations; }
            set { _calc.Configurations = value; }
        }

        /// <summary>
        /// Replacing the model redirects every pass-through property at once.
        /// </summary>
        public CalculatorModel Calc
        {
            get { return _calc; }
            set { _calc = value; }   
        }

        /// <summary>
        /// Zero or negative totals, including the -1 set by Solve, read as null so the bound field
        /// shows nothing.
        /// </summary>
        public double? DiskSpace
        {
            get 
            {
                if (_calc.DiskSpace <= 0)
                    return null;

                return _calc.DiskSpace;
            }
        }

        public double? NetworkTraffic
        {
            get
            {
                if (_calc.NetworkTraffic <= 0)
                    return null;

                return _calc.NetworkTraffic;
            }
        }

        /// <summary>
        /// Reads from the static Scenes catalogue loaded in the constructor.
        /// </summary>
        public List<string> NameScenes
        {
            get
            {
                return CalculatorModel.Scenes.NameScenes;
            }
        }

        public List<string> NameCodecs
        {
            get
            {
                return CalculatorModel.Scenes.Codecs;
            }
        }

        public List<Size> Resolutions
        {
            get { return CalculatorModel.Scenes.MyResolutions; }
        }
        
        /// <summary>
        /// This and the option lists below are built anew on every read, so editing a returned list
        /// does not change later reads.
        /// </summary>
        public List<typeRecord> Records
        {
            get
            {
                List<typeRecord> rec = new List<typeRecord>();
                rec.Add(typeRecord.WithOutRecord);
                rec.Add(typeRecord.Const);
                rec.Add(typeRecord.Detector);

                return rec;
            }
        }

        public List<twoStream> TwoStream
        {
            get
            {
                List<twoStream> two = new List<twoStream>();
                two.Add(twoStream.Yes);
                two.Add(twoStream.No);

                return two;
            }
        }

        public List<formFactor> FormFactor
        {
            get
            {
                List<formFactor> form = new List<formFactor>();
                form.Add(formFactor.Server2U);
                form.Add(formFactor.Server4U);

                return form;
            }
        }

        public List<Display> Views
        {
            get
            {
                List<Display> display = new List<Display>();
                display.Add(Display.ServerWithOutDisplay);
                display.Add(Display.ServerWithDisplay);

                return display;
            }
        }
        
        public List<CameraDetector> ValueCameraDetector
        {
            get
            {
                List<CameraDetector> camDetect = new List<CameraDetector>();
                camDetect.Add(CameraDetector.HardCameraDetector);
                camDetect.Add(CameraDetector.SoftCameraDetector);
                camDetect.Add(CameraDetector.NoCameraDetector);
                
                return camDetect;
            }
        }
        #endregion
        
        /// <summary>
        /// Counts the groups whose IsUseInSolve is set; for example, three groups with two of them
        /// set gives 2.
        /// </summary>
        internal int GetCountCheckItems()
        {
            int count = 0;

            for (int i = 0; i < _calc.Groups.Count; i++)
                if (_calc.Groups[i].IsUseInSolve)
                    count++;

            return count;
        }
    }
}
