/*
 * Picks one server configuration for a calculation from the processor configuration tables.
 * CreateConfiguration turns the required disk space into a number through HDiskConverter. For each
 * system and input group, it selects table rows whose processor, form factor and view match. Each
 * row becomes a Conf key (name, description, unit count) mapped to the system's spare camera
 * capacity, and the unit count grows when the row's disk is smaller than the requirement. The
 * result is the recorded configuration with the smallest unit count, with ties broken by the
 * smallest spare value.
 */
using Calculator.Model;
using Calculator.View;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;

namespace Calculator.ConfigurationsCalculation
{
    class ConfigsCalculation
    {
        public ConfigsCalculation()
        {

        }
        ~ConfigsCalculation()
        {

        }

        //конвертирует обрабатываемый объект к double
        private double HDiskConverter(ByteToStringConverter bc, object val)
        {
            // Sets the converter to megabyte dimension and byte format without alignment, then
            // splits its string output on spaces; the first token is read as the number and the
            // last token as the unit.
            bc.Dimension = DimensionEnum.M;
            bc.FormatDimension = FormatDimensionEnum.Byte;
            bc.IsAlign = false;
            bc.IsHardDisk = false;
            string[] str = ((string)bc.Convert(val, typeof(string), null,
                System.Globalization.CultureInfo.CurrentCulture))
                .Split(' ');

            double result = Convert.ToDouble(str[0]);
            result = str.Length > 2 ? result * Convert.ToDouble(str[0]) : result;

            // The unit word rescales the number: megabytes are divided by 1,000,000, gigabytes by
            // 1,000 and petabytes multiplied by 1,000, which puts all three on the terabyte scale.
            // For example, "2 Гбайт" gives 0.002 and "3 Пбайт" gives 3000; a unit absent from the
            // switch, such as "Тбайт", keeps the number unchanged.
            switch (str[str.Length - 1])
            {
                case "Мбайт":
                    {
                        result = result / (1000 * 1000);
                        break;
                    }
                case "Гбайт":
                    {
                        result = result / (1000);
                        break;
                    }
                case "Пбайт":
                    {
                        result = result * (1000);
                        break;
                    }
            }
            return result;
        }

        /// <summary>
        /// Dictionary key for a candidate configuration. Equality uses only Name and Count and the
        /// hash is Count, so two rows that differ only in Desc are the same key and the first one
        /// added wins.
        /// </summary>
        struct Conf : IEquatable<Conf>
        {
            public Conf(string name, string desc, int count)
                : this()
            {
                Name = name;
                Desc = desc;
                Count = count;
            }

            public string Name;
            public string Desc;
            public int Count;

            /// <summary>
            /// The `is Conf` test is false for null and for any other type, so those compare
            /// unequal without a cast.
            /// </summary>
            public override bool Equals(object other)
            {
                // если вторая ссылка указывает на null, то false
                if (other is Conf)
                {
                    Conf cf = (Conf)other;
                    return Equals(cf);
                }
                else return false;
            }


            public bool Equals(Conf other)
            {
                return (Name == other.Name) && (Count == other.Count);
            }


            public override int GetHashCode()
            {
                return Count; // можно комбинировать хеш-коды полей
            }
        }

        //Конвертирует количество камер к старой версии
        //Calculator.ViewModel.ConfigurationsCalculationModel
        private string EqualsCamerasCount(int cameras)
        {
            // Rounds a camera count up to the nearest bucket of 25, 50 or 75; anything above 75,
            // for example 90, maps to "125", and zero or negative counts map to "25".
            if (cameras <= 25)
            {
                return "25";
            }
            else if (cameras <= 50)
            {
                return "50";
            }
            else if (cameras <= 75)
            {
                return "75";
            }
            return "125";
        }

        //принимает количество камер из системы с минимальным количеством камер
        private int get_average_cameras_count(ObservableCollection<CalcSystem> calcSystem)
        {
            // An empty collection falls back to 25 cameras.
            if (calcSystem.Count == 0)
            {
                return 25;
            }
            else
            {
                //выбирает первый элемент из группы, учитывая что в группе все элементы одного количества камер
                return calcSystem.First().AverageCountCameras;
            }
        }
        
        //создает конфигурацию
        public Configuration CreateConfiguration(
            ObservableCollection<InputData> _groups,
            ObservableCollection<CalcSystem> _systems, double hddspace)
        {
            //логика: количество камер в колонке - количество камер в системе =несоответствующие комфигурации
            Dictionary<Conf, int> configurations = new Dictionary<Conf, int>();

            // Systems are scanned in order, and the first system with zero average cameras ends
            // the scan, so no later system is considered.
            for (int i = 0; i < _systems.Count; i++)
            {
                if (_systems[i].AverageCountCameras == 0)
                {
                    break;
                }

                // Spare capacity is the cameras one computer fits minus the cameras assigned; it
                // becomes the dictionary value and later decides ties between equal unit counts.
                int spareCameras = _systems[i].OneCompFitCams - _systems[i].AverageCountCameras;
                // The required space is converted once per system, and the same value applies to
                // every row of that system.
                double requiredHdd = HDiskConverter(new ByteToStringConverter(), hddspace);
                string processorName = _systems[i].Proc.Name;
                for (int j = 0; j < _groups.Count; j++)
                {
                    //ВЫБОРКА ИЗ ТАБЛИЦЫ ПРОЦЕССОРОВ ИМЕННО ТЕХ ПРОЦЕССОРОВ, В КОТОРЫХ
                    //КАК ФОРМ-ФАКТОР И ОТОБРАЖЕНИЕ ТОЛЬКО ОПРЕДЕЛЕННЫЕ ЗНАЧЕНИЯ
                    string formfactor = _groups[j].FormFactor.Value.ToString();
                    // FormFactor.Value and View.Value throw InvalidOperationException when the
                    // group has no value, and this happens outside the try below.
                    string serverview = _groups[j].View.Value.ToString();

                    // A system whose processor has no configuration table adds no candidates.
                    if (_systems[i].Proc.ConfigurationTable != null)
                    {
                        foreach (DataRow myRow in _systems[i].Proc.ConfigurationTable.AsEnumerable().Where
                            (myRow => myRow["Proc"].ToString() == processorName && myRow["ComputerBody"].ToString() == formfactor && myRow["View"].ToString() == serverview))
                        {
                            try
                            {
                                string configurationName = myRow.Field<string>("Configuration");
                                string description = myRow.Field<string>("Description");
                                int count = _systems[i].CountSystem;
                                double hdd = Convert.ToDouble(myRow.Field<string>("Hdd"));
                                int countByHdd = 0;
                                // Example: a requirement of 10 and a row Hdd of 4 give
                                // Ceiling(2.5) = 3 units, and with CountSystem 2 the count becomes
                                // 3. When the row's disk covers the requirement, countByHdd stays
                                // 0 and CountSystem is used.
                                if (hdd < requiredHdd)
                                {
                                    countByHdd = (int)Math.Ceiling(requiredHdd / hdd);
                                }

                                count = Math.Max(count, countByHdd);
                                // Only the first spare value seen for a key is kept, and later
                                // systems with the same name and count do not overwrite it.
                                if (!configurations.ContainsKey(new Conf(configurationName, description, count)))
                                {
                                    configurations.Add(new Conf(configurationName, description, count), spareCameras);
                                }
                            }
                            catch
                            {
                                // Any failure in the try, for example a non-numeric Hdd, falls
                                // back to the system count without the disk adjustment.
                                Conf key = new Conf(myRow.Field<string>("Configuration"), myRow.Field<string>("Description"), _systems[i].CountSystem);
                                if (!configurations.ContainsKey(key))
                                {
                                    configurations.Add(key, spareCameras);
                                }
                            }
                        }
                    }
                }
            }

            // With no matching rows, the default Configuration is returned as constructed.
            Configuration config = new Configuration();
            if (configurations.Count > 0)
            {
                //выбирается ближайшая к рассчитанной конфигурации в пределах колонки
                Dictionary<int, int> countBySpare = new Dictionary<int, int>();
                foreach (var c in configurations)
                {
                    // countBySpare maps spare cameras to unit count. On a duplicate spare value,
                    // Add throws and the smaller count is kept.
                    try
                    {
                        countBySpare.Add(c.Value, c.Key.Count);
                    }
                    catch       //ошибка, если есть несколько значений в одной колонке
                    {
                        countBySpare[c.Value] = Math.Min(countBySpare[c.Value], c.Key.Count);
                    }
                }
                // The smallest count wins; among equal counts, the smallest spare value wins. The
                // configuration is then looked up by that spare value and count. For example, {5→4,
                // 2→4, 1→6} picks spare 2 with count 4.
                var smallestCounts = countBySpare.Where(v => v.Value == countBySpare.Min(x => x.Value));
                var best = smallestCounts.Where(k => k.Key == smallestCounts.Min(x => x.Key)).First();
                // The chosen pair always exists in configurations, because Math.Min keeps a count
                // that was recorded for that spare value. When several configurations share the
                // pair, the first in dictionary enumeration order is taken.
                var chosen = configurations.Where(v => v.Value == best.Key && v.Key.Count == best.Value).First();
                config.Name = chosen.Key.Name;
                // Number is always set to 0.
                config.Number = 0;
                config.Count = chosen.Key.Count;
                config.Descr = chosen.Key.Desc;
            }
            return config;
        }
    }
}
