/*
 * Combo collects processor-group pairs and, through Update, totals their CPU load and RAM.
 * CalcSystem holds one sizing result for a processor: the computer count, RAM, average cameras and
 * cameras that fit one computer. AllocateRAM divides the total RAM field by Count and overwrites
 * it with a rounded per-computer figure, so it must run only once, after RAM and Count are set.
 */
using System;
using System.Collections.Generic;

namespace Calculator.Model
{
    /// <summary>
    /// Одна комбинация: процессор с группами.
    /// </summary>
    public class Combo : ICloneable
    {
        /// <summary>
        /// Список групп.
        /// </summary>
        public List<UniunProcGroup> Groups;
        /// <summary>
        /// Сумма загрузки процессора при работе со всеми группами.
        /// </summary>
        public double SumUsageCPU;
        /// <summary>
        /// Объем памяти требуемой для работы со всеми группами.
        /// </summary>
        public double RAM;

        public Combo() {
            Groups = new List<UniunProcGroup>(); 
        }


        /// <summary>
        /// Both totals are zeroed before summing, so repeated calls do not accumulate; the fields
        /// reflect Groups only as of the last call.
        /// </summary>
        public void Update()
        {
            SumUsageCPU = 0;
            RAM = 0;
            foreach(UniunProcGroup element in Groups)
            {
                SumUsageCPU += element.UsageCPU;
                RAM += element.NeedRAM;
            }
        }

        public int Count
        {
            get { return Groups.Count; }
        }

        /// <summary>
        /// Определяет тип как копируемый
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            Combo newObj = new Combo();
            newObj.SumUsageCPU = SumUsageCPU;
            foreach (UniunProcGroup element in Groups)
            {
                element.Clone();
                newObj.Groups.Add(element);
            }
            return newObj;
        }

        public override string ToString()
        {
            string names = "";
            double sum = 0;
            foreach (UniunProcGroup element in Groups)
            {
                names += element.Group.Name + " ";
                // The division yields null when CountCamers is null, and that group then adds 1;
                // for example, UsageCPU 12 with 4 cameras adds 3.
                double? value = element.UsageCPU / element.Group.Param.CountCamers;
                sum += (value != null) ? value.Value : 1;
            }

            return names + ": " + sum;
        }

        /// <summary>
        /// Сравнивает экземпляр класса с заданными группами _Groups.
        /// Используется при поиске группы, наиболее подходящей к процессору,
        /// </summary>
        /// <param name="_Groups">Заданные группы для сравнения</param>
        /// <returns>True - совпадает, false - не совпадает</returns>
        internal bool IncludeOnlyThisGroups(List<UniunProcGroup> _Groups)
        {
            int count = 0;
            // The count grows only when both lists have the same length, and each element of
            // _Groups is looked up through UniunProcGroup.Equals, which compares Proc and Group by
            // reference. An empty _Groups makes count equal 0, so it returns true.
            if (_Groups.Count == Groups.Count)
            {
                foreach (UniunProcGroup element in _Groups)
                {
                    if (Groups.IndexOf(element) != -1)
                        count++;
                }
            }
            if (count != _Groups.Count)
                return false;
            return true;
        }
        
    }

    public class CalcSystem : ICloneable
    {
        public Processor Proc;
        public int Count;

        // Переменные для вывода расчетов в XML
        public double RAM; // Потребность в ОЗУ
        public int Number;  // Количество подходящих процессоров
        private int _AverageCountCameras; // Среднее количество камер
        public int OneCompFitCams;  // Количество камер, помещающихся на одном компьютере

        private int _HardDisk;


        /// <summary>
        /// Sorts ascending by computer count, so systems needing the fewest computers come first.
        /// </summary>
        public static int SystemCompare(CalcSystem sys1, CalcSystem sys2)
        {
            return sys1.Count.CompareTo(sys2.Count);
        }

        /// <summary>
        /// Divides by 1024 up to twice and rounds up with headroom. For 3000, one division gives
        /// about 2.93, which becomes 1024 + 512 = 1536 and returns 1.5. For 500 there is no
        /// division, giving 2048 and a return of 2. For 2,000,000 two divisions give about 1.91,
        /// which becomes 1024 + 2 × 1024 = 3072 and returns 3.
        /// </summary>
        private double UpdateRam(double RAM)
        {
            double result = 0;
            double megabytes = 0;
            double divisions = 0;
            if (RAM >= 1024)
            {
                result = RAM / 1024.0;
                divisions++;
            }
            if (result >= 1024)
            {
                result = result / 1024.0;
                divisions++;
            }
            if (divisions == 1)
            {
                // With one division, the step is 512.
                megabytes = 1024 + ((Math.Truncate(result / 512) + 1) * 512);
            }
            else
            {
                // Covers both zero and two divisions, with steps of 1024.
                megabytes = 1024 + ((Math.Truncate(result) + 1) * 1024);
            }
            return megabytes / 1024;
        }

        public void AllocateRAM()
        {
            // RAM holds the total before this line and the rounded per-computer amount after it.
            double perComputer = RAM / Count;
            RAM = UpdateRam(perComputer);
        }

        public int NumberSystem
        {
            get { return Number; }
        }

        public int CountSystem
        {
            get { return Count; }
        }

        public String Processor
        {
            get { return Proc.ToString(); }
        }

        public double NeedRAM
        {
            get { return RAM; }
        }

        public int AverageCountCameras
        {
            get { return _AverageCountCameras; }
            set { _AverageCountCameras = value; }
        }

        public double HardDiskSpace
        {
            get { return _HardDisk; }
            // The cast truncates the value, so 2.9 is stored and read back as 2.
            set { _HardDisk = (int)value; }
        }

        public override string ToString()
        {
            // For example, "[name]x3"; a null Proc gives "[]x3".
            return String.Format("[{0}]x{1}", Proc?.Name ?? "", Count);
        }

        /// <summary>
        /// Определяет тип как копируемый
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            return new CalcSystem()
            {
                Proc = Proc,
                Count = Count,
                RAM = RAM,
                OneCompFitCams = OneCompFitCams
            };
        }
    }
}
