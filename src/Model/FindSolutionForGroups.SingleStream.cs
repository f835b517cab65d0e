using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Calculator.Model
{
    /// <summary>
    /// Класс вычисляет необходимое количество машин для текущего набора групп
    /// </summary>
    public class FindSolutionForGroups
    {
        /// <summary>
        /// One result per processor type, kept sorted by CalcSystem.SystemCompare after Find.
        /// </summary>
        List<CalcSystem> _systems;
        
        public FindSolutionForGroups()
        {
            _systems = new List<CalcSystem>();
        }
        
        /// <summary>
        /// Функция возращает все возможные комбинации сочитаний n по k
        /// </summary>
        private static List<Int32[]> Combinations(Int32 n, Int32 k)
        {
            List<Int32> MyList = new List<Int32>();
            for (Int32 i = 0; i < n; i++)
                MyList.Add(i);
            List<Int32[]> result = new List<Int32[]>();
            // Walks the Gray code of every n-bit mask and keeps those with k bits set. Each subset
            // appears once. For n=3, k=2 the order is {0,1}, {1,2}, {0,2}. Because of 1 << n, n
            // must stay below 31.
            for (Int32 i = 0; i < (1 << n); i++)
            {
                Int32 current = i ^ (i >> 1);
                if (CountBits(current) == k)
                {
                    List<Int32> local = new List<Int32>();
                    for (Int32 m = 0; m < n; m++)
                    {
                        Int32 mask = current & (1 << m);
                        if (mask != 0)
                            local.Add(MyList[m]);
                    }
                    result.Add(local.ToArray());
                }
            }
            return result;
        }
        /// <summary>
        /// Получить все возможные комбинации 2я в n
        /// </summary>
        private static List<Int32[]> AllCombo(Int32 n)
        {
            List<Int32[]> result = new List<Int32[]>();
            // Largest subsets first, from all n elements down to single elements.
            for (Int32 i = n; i > 0; i--)
                result.AddRange(Combinations(n, i));
            return result;
        }
        /// <summary>
        /// Функция вычисляет количество бит в двочином числе
        /// </summary>
        private static Int32 CountBits(Int32 n)
        {
            Int32 count = 0;
            // Only valid for non-negative n.
            while (n != 0)
            {
                count += n & 1;
                n /= 2;
            }
            return count;
        }
        /// <summary>
        /// Рассчитать необходимую память машины для группы групп
        /// </summary>
        /// <param name="CountCamers">Количество камер </param>
        /// <param name="Record">Тип записи</param>
        /// <param name="View">Есть ли отображение?</param>
        /// <param name="ConstNotView">Константная запись, без отображения, по умолчанию 54888</param>
        /// <param name="DetectorNotView">Запись по детектору, без отображения, по умолчанию 257344</param>
        /// <param name="ConstView">Константная запись, с отображением, по умолчанию 64104</param>
        /// <param name="DetectorView">Запись по детектору, с отображением, по умалчанию 351352</param>
        /// <param name="OnlyView">Только просмотр камер, по умалчанию 53176</param>
        public static int GetNeedMemory(int CountCamers, typeRecord Record, Display View, 
            int ConstNotView = 54888, int DetectorNotView = 257344, 
            int ConstView = 64104, int DetectorView = 351352,
            int OnlyView = 53176)
        {
            // Result is a plain int per camera count. For example, 10 cameras with constant
            // recording and no display need 548880. With DetectorView, more than about 6112
            // cameras overflow Int32.
            if (Record == typeRecord.Const && View == Display.WithOutDisplay)
                return CountCamers * ConstNotView;
            if (Record == typeRecord.Detector && View == Display.WithOutDisplay)
                return CountCamers * DetectorNotView;
            if (Record == typeRecord.Const && View == Display.WithDisplay)
                return CountCamers * ConstView;
            if (Record == typeRecord.Detector && View == Display.WithDisplay)
                return CountCamers * DetectorView;
            if (Record == typeRecord.NotStoring && View == Display.WithDisplay)
                return CountCamers * OnlyView;
            if (Record == typeRecord.NotStoring && View == Display.WithOutDisplay)
                //В последствии будет предложение просто не включать группу камер в рассчет
                // так как для группы нет статистических данных.
                return CountCamers * OnlyView;
            return 1;
        }
        /// <summary>
        /// Функция выполняет розчет расположения камер по машинам. В качестве результата
        /// вычисляет все варианты расположений.
        /// </summary>
        public void Find(ObservableCollection<InputData> data,IStatistic stat)
        {
            //Список процессоров для которых доступна статистика
            List<Processor> StatisticProc = stat.GetProcessorList();
            //Список групп
            List<UniunProcGroup> UnionProcGroups = new List<UniunProcGroup>();
            List<Model.Group> Groups = new List<Group>();
            
            for (Int32 i = 0; i < data.Count; i++)
            {
                Model.Group local = new Group("g" + (i + 1).ToString(), data[i]);
                Groups.Add(local);
            }
            //======================================================================
            //
            //          РАССЧЕТ ОБЩЕЙ ЗАГРУЗКИ ВСЕХ ПРОЦЕССОВ
            //        
            //======================================================================
            for (int i = 0; i < Groups.Count; i++)
            {
                if (Groups[i].Param.IsUseInSolve)
                {
                    // A missing FPS counts as 1, which rounds to 5.
                    Int32 FPS = RoundFPS(Groups[i].Param.FPS??1);
                    // Missing record type or view default to Const and WithDisplay. The detector
                    // flag is 1 only when the text equals the "with camera detector" description.
                    stat.SetParam(FPS, Groups[i].Param.SceneID, Groups[i].Param.CodecID,
                        (Groups[i].Param.CamerasDetector.Equals(ReflectionHelpers.GetCustomDescription(CameraDetector.WithCameraDetector))) ? 1 : 0,
                        (Groups[i].Param.TypeRecord??typeRecord.Const),(Groups[i].Param.View??Display.WithDisplay), Groups[i].Param.Resolution);

                    ICollection<InfoCPU> collection = stat.GetInfo();
                    foreach (InfoCPU el in collection)
                    {
                        // IndexOf uses IEquatable<Processor>, so the match is by Name alone.
                        Int32 index = StatisticProc.IndexOf(new Processor() { Name = el.NameProcessor });
                        UniunProcGroup local = new UniunProcGroup(StatisticProc[index], Groups[i]);
                        // Per-camera load times camera count. A null CountCamers gives 0.0.
                        local.UsageCPU = (el.UsageCPU * Groups[i].Param.CountCamers) ?? 0.0;
                        UnionProcGroups.Add(local);
                    }                                  
                }
            }
            //======================================================================
            //
            //          ВЫЯВЛЕНИЕ ДОСТУПНЫХ ВАРИАНТОВ  ИСПОЛНЕНИЯ РЕШЕНИЯ ГРУПП
            //
            //====================================================================== 
            this._systems.Clear();
            // Number counts down from the processor count in the order of the processor list.
            Int32 CountSystems = StatisticProc.Count;           
            for (Int32 i = 0; i < StatisticProc.Count; i++)
            {
                //Подготовка очередной матрицы объединений
                List<UniunProcGroup> bet_list = new List<UniunProcGroup>();
                foreach (UniunProcGroup local in UnionProcGroups)
                {
                    // The overloaded == compares Name only.
                    if (StatisticProc[i] == local.Proc)
                        bet_list.Add(local);
                }
                //Получаем очередную матрицу
                CalcSystem result = this.GetCountSystems(bet_list);
                if (result != null)
                {
                    result.Number = CountSystems;
                    CountSystems--;
                    //Ограничение в машин никогда не было и так и не планируется
                    //Но сложно было удержаться.
                    if (result.Count <= 9)
                        _systems.Add(result);
                }
            }
            // Results with more than nine machines were dropped above.
            _systems.Sort(CalcSystem.SystemCompare);   
        }
        /// <summary>
        /// Функция вычисляет количество машин для набора объединений с параметрами.
        /// </summary>
        public CalcSystem GetCountSystems(List<UniunProcGroup> UnionGroups)
        {
            //Класс обозначающий поднабор камер относящихся к одной группе, находящихся в одном компьютере
            //Пример: если из группы g1 нужно расположить 5 камер.
            //Мы получим массив компьютеров каждый из которых будет содержать SingleCamers в котором будет сказано 2 камеры gr - id 1
            //caunt - количество камер(2) и usage - объединенная загрузка
            CalcSystem result = new CalcSystem();
            // An empty input gives no system.
            if (UnionGroups.Count == 0)
                return null;

            result.Proc = UnionGroups[0].Proc;
            result.Count = 0;
            // Order comes from UniunProcGroup's own comparison. Placement is greedy, so this order
            // changes the outcome. GroupID values stored below index this sorted list, so it must
            // not be re-sorted before GetMaxRAM.
            UnionGroups.Sort();
            
            List<Computer> computers = new List<Computer>();


            /*******************************************************
             * текущий алгоритм следующий:
             * -> выбрать объединение на каждом шаге
             * -> найти может ли быть положена хотя бы 1 камера в текущую машину 
             *      -> если может:
             *          -> положить хотябы одну камеру 
             *          -> если может 1+ +5 и.т.д. положить несколько штук
             *      -> если не может:
             *          -> определить сколько камер можно добавить в любую машину
             *          -> вычислить сколько машин добавляя по одной камере
             *          -> добить в последниму машину оставшиеся камеры.
             *******************************************************/
            

            for (Int32 i = 0; i < UnionGroups.Count; i++)
            {
                Double _OneCamCPU = UnionGroups[i].GetOneCamCPU();
                                //для каждой камеры выяснить сколько может быть положно в одну машину         
                Int32 OneCompFitCam = (Int32)(80.0 / _OneCamCPU);
                // Not even one camera of this group fits a machine: this processor gives no system.
                if (OneCompFitCam == 0)
                    return null;
            //======================================================================
            //
            //              РАССЧИТАТЬ ОДНОГО ПРОЦЕССОРА. КОГДА НЕТ НИ ОДНОЙ МАШИНЫ
            //
            //======================================================================                
                if (computers.Count == 0)
                    AddComputer(UnionGroups, computers, i, _OneCamCPU, OneCompFitCam, UnionGroups[i].Group.Param.CountCamers ?? 0);
                else
                {
            //======================================================================
            //
            //      РАССЧИТАТЬ ОДНОГО ПРОЦЕССОРА. КОГДА ЕСТЬ ХОТЯБЫ ОДНА МАШИНА
            //
            //======================================================================
                    Boolean b = computers.Any(j => j.CurrentCPU + (_OneCamCPU * (UnionGroups[i].Group.Param.CountCamers ?? 0)) < 81.0);
                    // The whole group fits in one existing machine, so it goes into the first one
                    // that stays under 81%.
                    if (b)
                    {
                        AddToExistComp(UnionGroups, computers, i, _OneCamCPU, UnionGroups[i].Group.Param.CountCamers??0);
                        continue;
                    }
                    // Largest chunk of this group that any single existing machine can still take.
                    Int32 CountToAdd = MaxCountCamerasOnecanAdd(computers, UnionGroups[i].Group.Param.CountCamers??0, _OneCamCPU);
            //======================================================================
            //
            // РАССЧИТАТЬ ОДНОГО ЦЕЛИКОМ ПРОЦЕССОРА. КОГДА НУЖНО ДОБАВИТЬ ХОТЯБЫ ОДНУ КАМЕРУ,
            //        НО В СУЩЕСТВУЮЩИЕ МАШИНЫ ОНИ УЖЕ НЕ ВЛАЗЯТ
            //
            //======================================================================
                    //Сколько всего камер может быть положено в новые машины
                    Int32 AllCam = UnionGroups[i].Group.Param.CountCamers??0;
                    //Уже добавленное количество(начальное)
                    Int32 _AddCam = 0;

                    while (CountToAdd > 0)
                    {
                        // Counted once per chunk size, then that many chunks are placed. Each
                        // placement goes to the first machine with room.
                        Int32 ItemsCount = computers.Count(n => n.CurrentCPU + (CountToAdd * _OneCamCPU) < 81.0);
                        if (ItemsCount != 0)
                        {
                            for (Int32 ik = 0; ik < ItemsCount; ik++)
                            {
                                Int32 CamToAdd = CountToAdd;
                                // The last chunk is trimmed so the total placed never exceeds the
                                // group's camera count.
                                if (_AddCam + CountToAdd > AllCam)
                                    CamToAdd = AllCam - _AddCam;
                                _AddCam += CamToAdd;
                                AddToExistComp(UnionGroups, computers, i, _OneCamCPU, CamToAdd);
                            }
                        }
                        CountToAdd--;
                    }
                    
                    // Whatever did not fit into existing machines goes to new ones.
                    if (_AddCam == 0)
                        AddComputer(UnionGroups, computers, i, _OneCamCPU, OneCompFitCam, AllCam);
                    else
                    {
                        Int32 rest = AllCam - _AddCam;
                        if (rest != 0)
                            AddComputer(UnionGroups, computers, i, _OneCamCPU, OneCompFitCam, rest);
                    }
                }
            }
            
            result.RAM = GetMaxRAM(computers, UnionGroups);
            result.Count = computers.Count;
            foreach (Computer local in computers)
                foreach (SingleCamers sc in local.Cameras)
                    result.AverageCountCameras += sc.Count;

            // Ceiling division. For example, 17 cameras over 3 machines gives 5 remainder 2, so
            // the average is 6.
            Int32 average = result.AverageCountCameras / result.CountSystem;
            Int32 remainder = result.AverageCountCameras - average * result.CountSystem;
            result.AverageCountCameras = average;
            if (remainder != 0)
                result.AverageCountCameras += 1;
            
            return result;
        }
        /// <summary>
        /// Функция вычисляет максимальный размер необходимой памяти каждой машины(RAM) и возращает его
        /// </summary>
        private Double GetMaxRAM(List<Computer> Computers, List<UniunProcGroup> UnionGroups)
        {
            // Stays 0 when there are no computers. Otherwise it is the largest per-machine sum,
            // not a total.
            Double result = 0;
            for (Int32 i = 0; i < Computers.Count(); i++)
            {
                Double set = 0;
                foreach (SingleCamers local in Computers[i].Cameras)
                {
                    // GroupID is the index into the sorted UnionGroups list.
                    set += GetNeedMemory(local.Count,
                        UnionGroups[local.GroupID].Group.Param.TypeRecord ?? typeRecord.Const,
                        UnionGroups[local.GroupID].Group.Param.View ?? Display.WithDisplay);
                }
                if (set >= result)
                {
                    result = set;
                }
            }
            
            return result;
        }
        /// <summary>
        /// Поиск максимального количества камер, котоаре могут влезть в машины
        /// как целое число
        /// </summary>
        private Int32 MaxCountCamerasOnecanAdd(List<Computer> Computers, Int32 CountCameras, Double OneCamCPU)
        {
            Int32 result = 0;
            // With no cameras or no load, 0 means no chunk fits.
            if (CountCameras == 0 || OneCamCPU == 0)
                return result;
            
            // Stops at the first size no machine can take and returns the previous one. Sizes are
            // capped at CountCameras.
            for (Int32 i = 1; i < CountCameras + 1; i++)
            {
                Boolean b;
                b = Computers.Any(j => j.CurrentCPU + (OneCamCPU * i) < 81.0);
                if (!b)
                    break;
                result = i;
            }
            return result;           
        }
        /// <summary>
        /// Добавить камеры(с фиксированной нагрузкой на процессор) в любую(первую подходящую) машину
        /// </summary>
        private static void AddToExistComp(List<UniunProcGroup> UnionGroups, List<Computer> _comps, Int32 i, Double _OneCamCPU, Int32 _CountCameras)
        {
            for (Int32 n = 0; n < _comps.Count; n++)
            {
                // 81% is the acceptance limit for existing machines, slightly above the 80% target
                // used for new ones.
                Double CurrentCpu = _comps[n].CurrentCPU + (_OneCamCPU * _CountCameras);
                if (CurrentCpu < 81.0)
                {
                    _comps[n].CurrentCPU = CurrentCpu;
                    _comps[n].Cameras.Add(new SingleCamers() { Count = _CountCameras, GroupID = i, UsageCPU = _OneCamCPU });
                    break;
                }
            }
        }
        /// <summary>
        /// Добавить камеры, с помощью добавления новых машин. В любой случае каждая из этих машин будет кроме как с последней
        /// цельная, то потому все камеры на которые влезет машина будут добавлены
        /// </summary>
        private static void AddComputer(List<UniunProcGroup> UnionGroups, List<Computer> _comps, Int32 i, Double _OneCamCPU, Int32 _OneCompFitCam, Int32 _CountCameras)
        {
            // Strictly fewer than fit: one machine. Otherwise full machines plus one for the
            // remainder. For example, 14 cameras with 6 per machine gives two machines of 6 and
            // one of 2.
            if (_OneCompFitCam > _CountCameras)
            {
                Computer local = new Computer();
                local.CurrentCPU = _OneCamCPU * _CountCameras;
                local.Cameras.Add(new SingleCamers() { Count = _CountCameras, GroupID = i, UsageCPU = _OneCamCPU });
                _comps.Add(local);
            }
            else
            {
                Int32 k = _CountCameras / _OneCompFitCam;
                for (Int32 j = 0; j < k; j++)
                {
                    Computer local = new Computer();
                    local.CurrentCPU = _OneCamCPU * _OneCompFitCam;
                    local.Cameras.Add(new SingleCamers() { Count = _OneCompFitCam, GroupID = i, UsageCPU = _OneCamCPU });
                    _comps.Add(local);
                }
                Int32 rest = _CountCameras - (_OneCompFitCam * k);
                if (rest != 0)
                {
                    Computer local = new Computer();
                    local.CurrentCPU = _OneCamCPU * rest;
                    local.Cameras.Add(new SingleCamers() { Count = rest, GroupID = i, UsageCPU = _OneCamCPU });
                    _comps.Add(local);
                }
            }
        }    
        /// <summary>
        /// Округляет значение FPS, до целого числа к ближайшей пятерке. 7 => 10 , 11 => 15 , 32 => 35 , 20 => 20
        /// </summary>
        private static Int32 RoundFPS(Int32 FPS)
        {
            // 7 gives Truncate 1, rest 2, so 10. 20 gives rest 0, so 20. 0 stays 0.
            double a = Math.Truncate((FPS / 5.0));
            double headway = (double)(FPS % 5);
            Int32 rest = (Int32)((headway == 0.0 ? 0.0 : 1.0) + a) * 5;
            return rest;
        }

        /// <summary>
        /// Cameras from one group placed on one machine. GroupID indexes the sorted union list.
        /// </summary>
        private class SingleCamers
        {
            public int GroupID;
            public int Count;
            public double UsageCPU;
        }
        private class Computer
        {
            public Double CurrentCPU;
            public List<SingleCamers> Cameras;
            public Computer()
            {
                Cameras = new List<SingleCamers>();
            }
        }

        public List<CalcSystem> Systems
        {
            get { return _systems; }
        }
    }
}
