using System;
using System.Collections.ObjectModel;
using Calculator.Core;
using Calculator.ConfigurationsCalculation;
using System.Linq;



namespace Calculator.Model
{
    /// <summary>
    /// Класс, реализующий модель калькулятора низкоуровневых ресурсов
    /// <remarks>
    /// Данные, полученные с формы введения параметров, поступают в соответствующие группы задач объекта этого класса 
    /// <seealso cref="InputData"/>, отработав, класс возвращает заполненные данные о нагрузках на все системы 
    /// </remarks>
    /// </summary>
    public class CalculatorModel
    {
        public static MyScenes Scenes;  ///Сцены

        private ObservableCollection<InputData> _groups;            //Группы задач

        private ObservableCollection<CalcSystem> _systems;          //Прорассчитанные системы
        private ObservableCollection<Configuration> _configurations;//Прорассчитанные конфигурации

        public CalculatorModel()
        {
            _groups = new ObservableCollection<InputData>();
            _systems = new ObservableCollection<CalcSystem>();
            _configurations = new ObservableCollection<Configuration>();

            
            
        }

        /// <summary>
        /// Решение задач
        /// </summary>
        public void Solve()
        {
            // Totals are accumulated with += below, and Clear leaves them at -1, so they must be
            // reset to zero first.
            _NetworkTraffic = 0;
            _DiskSpace = 0;

            FindSolutionForGroups findSolutionForGroups = new FindSolutionForGroups();


            foreach (var item in _groups)
                if (item != null)
                {
                    ICalculating model;

                    // Changes the group itself, so a workstation is treated as a server with
                    // display from now on.
                    if (item.View == Display.WorkStation)
                            item._View = Display.ServerWithDisplay;

                    // Runs for every non-null group, including ones left out of the solve, because
                    // Find below receives all groups.
                    UpdatingAdditionalSettings(item);

                    if (item.IsUseInSolve)
                    {
                        // Codec index 0 picks MJpeg and 2 picks H265; anything else, including -1
                        // for an unknown codec, falls back to H264.
                        switch (Scenes.Codecs.IndexOf(item.Codec)) 
                        {
                            case 0: model = new MJpeg(); break;
                            case 2: model = new H265(); break;
                            default: model = new H264(); break;
                        }

                        model.Compute(
                            item.FPS.Value, item.CountCamers.Value, item.FrameSize, item.PackageLengh, item.CountDays.Value, 
                            item.HoursOfrecording, item.BoolTwoStream, item.TwoFrameSize);

                        _NetworkTraffic += model.Traffic;
                        // Groups without recording still add network traffic but no disk space.
                        if (item.TypeRecord != typeRecord.WithOutRecord) _DiskSpace += model.DiskSpace;
                    }
                }
            
            findSolutionForGroups.Find(_groups, new Stata());
            for (int i = 0; i < findSolutionForGroups.Systems.Count; i++)
            {
                // Each variant is a whole alternative, so the total is split over that variant's
                // own computers and HardDiskSpace is the disk of one of them, rounded up. The cast
                // applies to _DiskSpace before the division, so the fraction is dropped: 10.7 on 3
                // computers gives diskPerComputer = 3, the remainder is 1, and each computer gets 4.
                // Every variant has at least one computer.
                int count = findSolutionForGroups.Systems[i].CountSystem;
                int diskPerComputer = (int)_DiskSpace / count;

                double remainder = (int)_DiskSpace - diskPerComputer * count;
                findSolutionForGroups.Systems[i].HardDiskSpace = remainder == 0 ? diskPerComputer : diskPerComputer + 1;
                // Results are appended; earlier systems stay unless Clear was called before.
                _systems.Add(findSolutionForGroups.Systems[i]);
            }


            Configuration c = new ConfigsCalculation().CreateConfiguration(_groups, _systems, _DiskSpace);
            _configurations.Add(c);
        }



        /// <summary>
        /// Обновление дополнительных параметров задачи (ID сцены и кодека, размер кадра, часы записи, длина пакета)
        /// </summary>
        /// <param name="item"></param>
        private void UpdatingAdditionalSettings(InputData item)
        {
            // Runs before the null check; Solve only passes non-null groups.
            var resID = Scenes.GetResolutionID(item.Resolution);


            if (item != null)
            {
                item.SceneID = Scenes.NameScenes.IndexOf(item.NameScene);
                item.CodecID = Scenes.Codecs.IndexOf(item.Codec);
                item.FrameSize = Scenes.FindFrameSize(item.SceneID, item.CodecID, resID);
                // The second stream is always sized at 720 X 576, whatever the main resolution is.
                item.TwoFrameSize = Scenes.FindFrameSize(item.SceneID, item.CodecID, Scenes.GetResolutionID("720 X 576"));
                // Outside constant recording, hours follow scene index 0..3 as 4, 8, 18 and 24.
                // Any other index, including -1, keeps the previous value.
                if (item.TypeRecord == typeRecord.Const) item.HoursOfrecording = 24;
                else
                    switch (item.SceneID)
                    {
                        case 0: item.HoursOfrecording = 4; break;
                        case 1: item.HoursOfrecording = 8; break;
                        case 2: item.HoursOfrecording = 18; break;
                        case 3: item.HoursOfrecording = 24; break;
                    }
                // Depends on FrameSize, so it has to come after it is set.
                item.PackageLengh = Scenes.GetPackageLength(item.CodecID, item.FrameSize);
            }

        }

       #region Свойства

        /// <summary>
        /// Общий сетевой трафик
        /// </summary>
        public double NetworkTraffic
        {
            get { return _NetworkTraffic; }
            set
            {
                _NetworkTraffic = value;
            }
        }

        /// <summary>
        /// Общее требуемое дисковое пространство
        /// </summary>
        public double DiskSpace
        {
            get { return _DiskSpace; }
            set
            {
                _DiskSpace = value;
            }
        }

        /// <summary>
        /// Прорассчитанные системы
        /// </summary>
        public ObservableCollection<CalcSystem> Systems
        {
            get { return _systems; }
            set
            {
                _systems = value;
               
            }
        }

        /// <summary>
        /// Группы задач
        /// </summary>
        public ObservableCollection<InputData> Groups
        {
            get { return _groups; }
            set
            {
                _groups = value;

            }
        }

        /// <summary>
        /// Прорассчитанные конфигурации
        /// </summary>
        public ObservableCollection<Configuration> Configurations
        {
            get { return _configurations; }
            set
            {
                _configurations = value;

            }
        }

        #endregion

        private double _NetworkTraffic;
        private double _DiskSpace;
        
        
        
        /// <summary>
        /// Сортировка прорассчитанных систем
        /// </summary>
        public void SortSystems()
        {
            int i = 0;

            // OrderBy buffers the whole source before yielding, so writing items back into
            // _systems does not break the loop. Systems are renumbered 1..n in order of their old
            // numbers.
            foreach (CalcSystem item in _systems.OrderBy(s => s.Number))
            {
                item.Number = i + 1;
                _systems[i] = item;
                i++;
            }
        }

        /// <summary>
        /// Очистка модели калькулятора
        /// </summary>
        internal void Clear()
        {
            _groups.Clear();
            _systems.Clear();
            _configurations.Clear();
            // -1 marks totals as not computed; Solve starts again from zero.
            _DiskSpace = -1;
            _NetworkTraffic = -1;
                                                 
        }




    }
}
