using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.Text.RegularExpressions;

namespace Calculator.Model
{
    public class FindSolutionForGroups
    {
        private List<CalcSystem> _systems;

        public FindSolutionForGroups()
        {
            _systems = new List<CalcSystem>();
        }

        /// <summary>
        /// One placement of Count cameras from the pair at index GroupID of the sorted list passed
        /// to GetCountSystems.
        /// </summary>
        private class SingleCamers
        {
            public int GroupID;  // ID группы камер от 0 до n.
            public int Count;    // количество камер этого типа записи, вида и разрешения;   
            public double UsageCPU; // затраты на запись заданного вида и типа записи и расширения;
        }

        /// <summary>
        /// Load is in the same units as the 50 and 51 limits used while packing.
        /// </summary>
        private class Computer
        {
            public double CurrentCPU;  // текущие, заполненные процессорные вычисления.
            public List<SingleCamers> Cameras;
            public Computer()
            {
                Cameras = new List<SingleCamers>();
            }
        }
       
        /// <summary>
        /// Walks all n-bit masks in Gray-code order. Since bits ^ (bits &gt;&gt; 1) is a bijection
        /// on 0..2^n-1, every subset of size k appears exactly once, as ascending indices. n must
        /// stay below 31 for 1 &lt;&lt; n. Example: n = 3, k = 2 gives {0,1}, {1,2}, {0,2}.
        /// </summary>
        static List<int[]> Combinations(int n, int k)
        {
            List<int> list = new List<int>();
            for (int i = 0; i < n; ++i) list.Add(i);
            List<int[]> result = new List<int[]>();
            for (int bits = 0; bits < (1 << n); ++bits)
            {
                int gray = bits ^ (bits >> 1);
                if (CountBits(gray) != k) continue;
                List<int> comb = new List<int>();
                for (int j = 0; j < n; ++j)
                    if ((gray & (1 << j)) != 0) comb.Add(list[j]);
                result.Add(comb.ToArray());
            }
            return result;
        }

        /// <summary>
        /// All non-empty subsets, largest first. n = 3 gives 1 + 3 + 3 = 7 arrays.
        /// </summary>
        static List<int[]> AllCombo(int n)
        {
            List<int[]> result = new List<int[]>();
            for (int k = n; k > 0; --k)
                result.AddRange(Combinations(n, k));
            return result;
        }

        /// <summary>
        /// Meant for non-negative input, as the masks from Combinations are.
        /// </summary>
        static int CountBits(int n)
        {
            int count = 0;
            while (n != 0)
            {
                count += n & 1;
                n /= 2;
            }
            return count;
        }

        /// <summary>
        /// Возвращается потребность в памяти заданного количества камер в килобайтах (в бинарной системе, 1 Kb = 1024 bytes)
        /// </summary>
        /// <param name="CountCamers">Количество камер</param>
        /// <param name="Record">Тип записи: записывать только константные потоки, так и только детектор, или и то, и другое</param>
        /// <param name="View">Вид: смотреть выводя на монитор сервера или рабочей станции</param>
        /// <param name="ConstNotView">Константа: Запись потоков без просмотра</param>
        /// <param name="DetectorNotView">Константа: Запись детектора без просмотра</param>
        /// <param name="ConstView">Константа: Запись константных потоков с просмотром</param>
        /// <param name="DetectorView">Константа: Запись детектора с просмотром</param>
        /// <param name="OnlyView">Константа: Просмотр без записи</param>
        /// <returns>Потребность в памяти заданного количества камер</returns>
        public static int GetNeedMemory(int CountCamers, typeRecord Record, Display View,
            int ConstNotView = 54888, int DetectorNotView = 257344, int ConstView = 64104,
            int DetectorView = 351352, int OnlyView = 53176)
        {
            // The result is in KB as an int product, so with DetectorView it passes int.MaxValue
            // above 6112 cameras. Example: 10 cameras recording constant streams without display
            // need 548880 KB.
            if (Record == typeRecord.Const && View == Display.ServerWithOutDisplay)
            {
                return CountCamers * ConstNotView;
            }

            if (Record == typeRecord.Detector && View == Display.ServerWithOutDisplay)
            {
                return CountCamers * DetectorNotView;
            }

            // && binds tighter than ||, so this reads as (Const and ServerWithDisplay) or
            // (Const and WorkStation).
            if (Record == typeRecord.Const && View == Display.ServerWithDisplay || Record == typeRecord.Const && View == Display.WorkStation)
            {
                return CountCamers * ConstView;
            }
            if (Record == typeRecord.Detector && View == Display.ServerWithDisplay || Record == typeRecord.Detector && View == Display.WorkStation)
            {
                return CountCamers * DetectorView;
            }

            if (Record == typeRecord.WithOutRecord && View == Display.ServerWithDisplay || Record == typeRecord.WithOutRecord && View == Display.WorkStation)
            {
                return CountCamers * OnlyView;
            }

            // View-only cameras cost OnlyView whatever the display.
            if (Record == typeRecord.WithOutRecord && View == Display.ServerWithOutDisplay)
            {
                return CountCamers * OnlyView;
            }
            // A combination matched by none of the branches gives 1, not 0.
            return 1;
        }

        /// <summary>
        /// Заполняет список систем, позволяющих отвечать результирующему в data.
        /// </summary>
        /// <param name="data">Данные из таблицы данных</param>
        /// <param name="stat">Вычислитель</param>
        public void Find(ObservableCollection<InputData> data, IStatistic stat)
        {
            // Получаем список процессоров.
            List<Processor> Processors = stat.GetProcessorList();
            // Список уникальных пар процессор - группа камер.
            // Содержит утилизацию процессора и необходимую память для обработки данных от заданного количества камер данного типа.
            List<UniunProcGroup> UnionGroups = new List<UniunProcGroup>();
            // Список групп камер.
            // Содержит количество камер в группе, нагрузку создаваемую одной камерой (утилизацию процессора одной камерой),
            // необходимый обьем памяти для обработки данных от одной камеры.
            List<Group> Groups = new List<Group>();

            // Для каждой строки созадем группу.
            for (int i = 0; i < data.Count; i++)
            {
                // Groups holds every row, so names follow row numbers (g1, g2, ...), even for rows
                // skipped below.
                Group gr = new Group("g" + (i + 1).ToString(), data[i]);
                Groups.Add(gr);
            }

            for (int i = 0; i < Groups.Count; i++)
            {
                if (Groups[i].Param.IsUseInSolve)
                {
                    // Вычисляем процессорную тяжесть от заданных параметров.
                    int Fps = RoundFPS(Groups[i].Param.FPS ?? 1);
                    // FPS is first rounded up to a multiple of 5, and a missing value becomes 5.
                    // The detector argument is 1 only for a hardware camera detector.
                    stat.SetParam(Fps, Groups[i].Param.SceneID,
                        Groups[i].Param.CodecID, 
                        Groups[i].Param.CamerasDetector.Equals(ReflectionHelpers.GetCustomDescription(CameraDetector.HardCameraDetector))?1:0,
                        Groups[i].Param.TypeRecord ?? typeRecord.Const, Groups[i].Param.View ?? Display.ServerWithDisplay,
                        Groups[i].Param.Resolution);

                    // Processors.IndexOf below matches by name through Processor.Equals. A name
                    // missing from the list gives -1, and the indexer then throws. The pair keeps
                    // the instance from Processors, which the reference test further down relies
                    // on.
                    bool UseTwoStream = Groups[i].Param.BoolTwoStream;

                    // Для разных типов процессоров заполняем процессорную тяжесть - считаем разные типы на разных процессорах.
                    foreach (InfoCPU cpuInfo in stat.GetInfo(UseTwoStream))
                    {
                        // Поиск процессора по имени.
                        int FindProcInListIdx = Processors.IndexOf(new Processor() { Name = cpuInfo.NameProcessor });
                        // Добавление процессора и группы камер в UnionGroups.
                        UniunProcGroup pair = new UniunProcGroup(Processors[FindProcInListIdx], Groups[i]);
                        // Если групп двойных потоков записи константный и детектор, то учитывку их особо.
                        if (UseTwoStream)
                        {
                            // A missing usage or camera count makes the product null, which counts
                            // as 0. With two streams, the group's load is the sum of both streams
                            // over all cameras.
                            double? value = cpuInfo.UsageCPU * Groups[i].Param.CountCamers;
                            double? twoValue = cpuInfo.TwoUsageCPU * Groups[i].Param.CountCamers;
                            pair.UsageCPU = ((value != null) ? value.Value : 0) + ((twoValue != null) ? twoValue.Value : 0);
                        }
                        else
                        {
                            double? value = cpuInfo.UsageCPU * Groups[i].Param.CountCamers;
                            pair.UsageCPU = (value != null) ? value.Value : 0;
                        }
                        UnionGroups.Add(pair);
                    }
                }
            }

            // Each call rebuilds the list from scratch.
            _systems.Clear();

            // Для пары процессор - группа находим минимально возможное количество систем.
            int k = Processors.Count;
            List<UniunProcGroup> InsertingProc;
            for (int i = 0; i < Processors.Count; i++)
            {
                InsertingProc = new List<UniunProcGroup>();
                foreach (UniunProcGroup element in UnionGroups)
                {
                    // Reference comparison. It holds because every pair was built with the
                    // instance taken from Processors.
                    if (Processors[i] == element.Proc)
                    {
                        InsertingProc.Add(element);
                    }
                }
                // GetCountSystems returns null for a processor with no pairs, or one that cannot
                // take even one camera of a group.
                CalcSystem sys = GetCountSystems(InsertingProc);

                if (sys != null)
                {
                    // Numbers count down in processor order: the first processor gets
                    // Processors.Count.
                    sys.Number = k;
                    k--;
                    // Solutions needing more than 9 computers are dropped.
                    if (sys.Count <= 9)
                    {
                        _systems.Add(sys);
                    }
                }
            }
            // Ascending by computer count. List.Sort is unstable, so equal counts may come out in
            // any order.
            _systems.Sort(CalcSystem.SystemCompare);
        }

        // Возвращет необходимое количество компьютеров для данных групп на заданном процессоре
        public CalcSystem GetCountSystems(List<UniunProcGroup> UnionGroups)
        {
            CalcSystem sys = new CalcSystem();
            // An empty list gives no system.
            if (UnionGroups.Count == 0) { return null; }
            // Заполнение общих данных о системе.
            sys.Proc = UnionGroups[0].Proc;
            sys.Count = 0;
            // Sorts the caller's list in place, heaviest per-camera load first (see
            // UniunProcGroup.CompareTo), so the largest items are placed first. The GroupID values
            // stored below are indices into this sorted order.
            UnionGroups.Sort();

            //Формирование компбьютеров
            List<Computer> _comps = new List<Computer>();
            for (int i = 0; i < UnionGroups.Count; i++)
            {
                // Процессорная тяжесть от одной камеры.
                double _OneCamCPU = UnionGroups[i].GetOneCamCPU();

                // New computers are filled to at most 50 units, while existing ones accept load as
                // long as the total stays under 51. Example: 7.5 per camera gives 6 cameras (45).
                int OneCompFitCam = (int)(50 / _OneCamCPU);

                // Overwritten on each pass, so it ends with the value of the last, lightest pair.
                sys.OneCompFitCams = OneCompFitCam;
                if (_comps.Count == 0)
                {
                    // Because the list is sorted heaviest first, a zero fit here means not even
                    // one camera of the heaviest group fits a computer, so this processor gives no
                    // system.
                    if (OneCompFitCam != 0)
                    {
                        AddComputer(UnionGroups, _comps, i, _OneCamCPU, OneCompFitCam, UnionGroups[i].Group.Param.CountCamers ?? 0);
                    }
                    else
                    {
                        return null;
                    }
                }
                // Первый случай: если возможно добавить все камеры данной группы в один из имеющихся компьюетров.
                else if (_comps.Any(j => j.CurrentCPU + _OneCamCPU * (UnionGroups[i].Group.Param.CountCamers ?? 0) < 51))
                {
                    // Добавить все камеры
                    AddToExistComp(UnionGroups, _comps, i, _OneCamCPU, UnionGroups[i].Group.Param.CountCamers ?? 0);
                }
                // Второй и третий случай: первый если после добавления всего количества камер данной группы
                // есть компьютеры, на которые можно добавить камер (причем тут обязательно более одной камеры).
                // Иначе третий случай.
                else
                {
                    // Для одного из компьютеров от максимального количества камер, которое можно добавить, до одной
                    int MaxAtMinCPULoad = MaxCountCamerasOnecanAdd(_comps, (UnionGroups[i].Group.Param.CountCamers ?? 0), _OneCamCPU);
                    // This case is reached only when no single computer takes the whole group, so
                    // MaxAtMinCPULoad is below the group size. Example: computers at 40 and 44, 3
                    // per camera, 10 cameras. The maximum is 3 (40 + 9 = 49). k = 3 puts 3 on the
                    // first (49), k = 2 puts 2 on the second (50), and k = 1 finds none. The other
                    // 5 go to one new computer at 15, since 50 / 3 gives a fit of 16.
                    int SummAdding = 0;
                    int AllCamsInGroup = UnionGroups[i].Group.Param.CountCamers ?? 0;
                    // countComp is taken before the additions for this k, and each addition goes
                    // to the first computer that still takes k cameras.
                    for (int k = MaxAtMinCPULoad; k > 0; k--)
                    {
                        // Хранит количество компьютеров на которые можно добавить k-камер
                        int countComp = _comps.Count(n => n.CurrentCPU + k * _OneCamCPU < 51);
                        if (countComp != 0)
                        {
                            for (int l = 0; l < countComp; l++)
                            {
                                int AddingCams = k;
                                if (SummAdding + k > AllCamsInGroup)
                                {
                                    AddingCams = AllCamsInGroup - SummAdding;
                                }
                                SummAdding += AddingCams;
                                AddToExistComp(UnionGroups, _comps, i, _OneCamCPU, AddingCams);
                            }
                        }   
                    }
                    // Если ни одной камеры не удалось добавить
                    if (SummAdding == 0)
                    {
                        AddComputer(UnionGroups, _comps, i, _OneCamCPU, OneCompFitCam, AllCamsInGroup);
                    }
                    else if (AllCamsInGroup - SummAdding != 0)
                    {
                        AddComputer(UnionGroups, _comps, i, _OneCamCPU, OneCompFitCam, AllCamsInGroup - SummAdding);
                    }
                }
            }
            // Memory is the largest need of any one computer, in KB. It relies on GroupID still
            // indexing this sorted list.
            sys.RAM = GetMaxRAM(_comps, UnionGroups);
            sys.Count = _comps.Count;
            // AverageCountCameras first collects the total camera count and then becomes its
            // ceiling average. Example: 17 cameras on 3 computers give 5 remainder 2, so 6.
            // CountSystem is at least 1 here, because the first pair always opens a computer when
            // it gets this far.
            foreach (Computer comp in _comps)
                foreach (SingleCamers camers in comp.Cameras)
                    sys.AverageCountCameras += camers.Count;
            // суммирование камер в компе и получение среднего количества
            int Division = (sys.AverageCountCameras / sys.CountSystem);
            int Mod = (((sys.AverageCountCameras) - (Division * sys.CountSystem)));
            sys.AverageCountCameras = Division;
            if (Mod != 0)
                sys.AverageCountCameras++;
            return sys;
        }
        
        // Вычисляет для данного набора групп (для всего набора скопом) на одном процессоре 
        // ориентировочное требование по памяти. 
        private double GetMaxRAM(List<Computer> Computers, List<UniunProcGroup> UnionGroups)
        {
            // Returns the largest per-computer need, not a total, and 0 when there are no
            // computers.
            double needRAM = 0;
            for (int i = 0; i < Computers.Count; i++)
            {
                double ram = 0;
                foreach (SingleCamers element in Computers[i].Cameras)
                {
                    // GroupID indexes the sorted pair list. A missing record type and view default
                    // to Const and ServerWithDisplay.
                    ram += GetNeedMemory(element.Count, UnionGroups[element.GroupID].Group.Param.TypeRecord ?? typeRecord.Const, UnionGroups[element.GroupID].Group.Param.View ?? Display.ServerWithDisplay);
                }
                if (ram >= needRAM)
                {
                    needRAM = ram;
                }
            }
            return needRAM;
        }

        // Узнаем сколько камер максимум можно добавить в один из компьютеров.
        private int MaxCountCamerasOnecanAdd(List<Computer> Computers, int CountCameras, double OneCamCPU)
        {
            int MaxCamersOneComp = 0;
            if (CountCameras == 0 || OneCamCPU == 0)
            {
                return MaxCamersOneComp;
            }

            // Load grows with i, so the scan stops at the first i that no computer can take. The
            // result never exceeds CountCameras.
            for (int i = 1; i < (CountCameras + 1); i++)
            {
                if (!Computers.Any(j => j.CurrentCPU + OneCamCPU * i < 51))
                {
                    break;
                }
                MaxCamersOneComp = i;
            }            

            return MaxCamersOneComp;
        }

        //Добавление в существующий комп.
        private static void AddToExistComp(List<UniunProcGroup> UnionGroups, List<Computer> _comps, int i, double _OneCamCPU, int _CountCameras)
        {
            // First fit in list order. If no computer takes the cameras, nothing is added, so
            // callers check beforehand.
            for (int j = 0; j < _comps.Count; j++)
            {
                double summ = _comps[j].CurrentCPU + _OneCamCPU * _CountCameras;
                if (summ < 51)
                {
                    _comps[j].CurrentCPU = summ;
                    _comps[j].Cameras.Add(new SingleCamers() { Count = _CountCameras, GroupID = i, UsageCPU = _OneCamCPU });
                    return;
                }
            }
        }

        //Добавление в новый комп.
        private static void AddComputer(List<UniunProcGroup> UnionGroups, List<Computer> _comps, int i, double _OneCamCPU, int _OneCompFitCam, int _CountCameras)
        {
            Computer comp;
            // A group smaller than the fit goes to one computer. Otherwise it fills full computers
            // of _OneCompFitCam cameras plus one for the remainder. Example: 20 cameras with a fit
            // of 6 give three computers of 6 and one of 2. A group equal to the fit gives one full
            // computer.
            if (_OneCompFitCam > _CountCameras)
            {
                comp = new Computer();
                comp.CurrentCPU = _OneCamCPU*_CountCameras;
                comp.Cameras.Add(new SingleCamers()
                {
                    Count = _CountCameras,
                    GroupID = i,
                    UsageCPU = _OneCamCPU
                });
                _comps.Add(comp);
                return;
            }
            int countPairFullComp = (_CountCameras / _OneCompFitCam);
            for (int j = 0; j < countPairFullComp; j++)
            {
                comp = new Computer();
                comp.CurrentCPU = _OneCamCPU*_OneCompFitCam;
                comp.Cameras.Add(new SingleCamers()
                {
                    Count = _OneCompFitCam,
                    GroupID = i,
                    UsageCPU = _OneCamCPU
                });
                _comps.Add(comp);
            }
            int mod = _CountCameras - (_OneCompFitCam * countPairFullComp);
            if (mod != 0)
            {
                comp = new Computer();
                comp.CurrentCPU = _OneCamCPU*mod;
                comp.Cameras.Add(new SingleCamers()
                {
                    Count = mod,
                    GroupID = i,
                    UsageCPU = _OneCamCPU
                });
                _comps.Add(comp);
            }
        }

        /// <summary>
        /// Rounds up to a multiple of 5: 12 → 15, 15 → 15, 1 → 5, 0 → 0.
        /// </summary>
        private static int RoundFPS(int FPS)
        {
            double temp = Math.Truncate(FPS / 5D);
            return (int)(((((FPS % 5) == 0) ? 0 : 1) + temp) * 5);
        }

        public List<CalcSystem> Systems
        {
            get { return _systems; }
        }
    }    
}
