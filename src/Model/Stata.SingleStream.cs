/*
 * Answers CPU-load questions from a DataSet loaded once from statistics.db in the current
 * directory: SetParam with arguments stores one group's stream parameters, GetInfo scans the
 * "statistics" table for rows matching all of them and returns the processor name with its usage,
 * and GetProcessorList reads the "processors" table. Both constructors load the database, so the
 * query methods can run right after construction; GetInfo reflects whichever SetParam call came
 * last.
 */
using Calculator.SQLite;
using System;
using System.Collections.Generic;

namespace Calculator.Model
{
    /// <summary>
    /// Программа статистики - подсчитывает статистику нагрузки  сервера
    /// </summary>
    public class Stata : IStatistic
    {
        int _FPS;
        int _SceneID;
        int _CodecID;
        int _InsideDetector;
        String _Resolution;
        typeRecord _record;
        Display _view;
        System.Data.DataSet _db;
        /// <summary>
        /// Конструктор по умалчанию.
        /// Выполняет подгрузку файла с базой данных для статистики
        /// </summary>
        public Stata() 
        {
            SetParam();
        }
        public Stata(int FPS, int SceneID, int CodecID, int InsideDetector, typeRecord Record, Display View, String Resolution) 
        {
            SetParam(FPS, SceneID, CodecID, InsideDetector, Record, View, Resolution);
        }
        /// <summary>
        /// Функция производит поиск информации о загрузке процессоров
        /// В случае если не найдет записи то вернет пустой список
        /// </summary>
        public ICollection<InfoCPU> GetInfo()
        {
            List<InfoCPU> list = new List<InfoCPU>();
            for (int i = 0; i < _db.Tables["statistics"].Rows.Count; i++)
            {
                // Each row is copied into a string array and compared as text: column 0 processor
                // name, 1 resolution, 2 FPS, 3 scene, 4 codec, 5 record type, 6 view, 7 usage.
                String[] mass = new String[_db.Tables["statistics"].Rows[i].ItemArray.Length];
                _db.Tables["statistics"].Rows[i].ItemArray.CopyTo(mass, 0);
                // A leading newline in the processor name is stripped so the name can match a
                // Processor name when FindSolutionForGroups looks it up.
                if (mass[0][0] == '\n')
                    mass[0] = mass[0].Substring(1);
                Int32 k = 0;
                // Resolution is compared after removing spaces and lowercasing, with null treated
                // as empty; e.g. "1920 X 1080" becomes "1920x1080".
                if (mass[1] == (this._Resolution ?? "").Replace(" ", "").ToLower()) k++;
                if (mass[2] == this._FPS.ToString()) k++;
                if (mass[3] == this._SceneID.ToString()) k++;
                if (mass[4] == this._CodecID.ToString()) k++;
                String type = ((int)this._record).ToString();
                // The view column is inverted against the enum: an enum value of 0 looks for "1",
                // any other value for "0". When InsideDetector is 1 the record type column must be
                // "1" whatever _record holds.
                String view = ((int)this._view == 0) ? "1" : "0";
                if (this._InsideDetector == 1) type = "1";
                if (mass[5] == type) k++;
                if (mass[6] == view) k++;
                // Only rows matching all six columns are returned; with no match the list is
                // empty.
                if (k == 6)
                    list.Add(new InfoCPU()
                    {
                        NameProcessor = mass[0],
                        UsageCPU = Double.Parse(mass[7])
                    });
            }
            return list;
        }

        /// <summary>
        /// Функция производит подгрузку базы данных из файла с именем statistics.db 
        /// Если она вызвана повторяно то ничего не происходит.(переинициализации не происходит)
        /// </summary>
        public void SetParam() 
        {
            if (this._db == null)
                this._db = new Calculator.SQLite.SQLiteBase(System.Environment.CurrentDirectory + "\\statistics.db").LoadSQLite();
        }
        public void SetParam(int FPS, int SceneID, int CodecID, int InsideDetector, typeRecord Record, Display View, String Resolution) 
        {
            _FPS = FPS;
            _SceneID = SceneID;
            _CodecID = CodecID;
            _Resolution = Resolution;
            _record = Record;
            _view = View;
            _InsideDetector = InsideDetector;
            // Loads the database on first use only; later calls just replace the stored
            // parameters.
            if (this._db == null)
                this._db = new Calculator.SQLite.SQLiteBase(System.Environment.CurrentDirectory + "\\statistics.db").LoadSQLite();   
        }
        /// <summary>
        /// Функция выдает список процессоров для которых есть данные
        /// </summary>
        public List<Processor> GetProcessorList() 
        {
            List<Processor> list = new List<Processor>();
            System.Data.DataRow[] rows = new System.Data.DataRow[_db.Tables["processors"].Rows.Count];
            _db.Tables["processors"].Rows.CopyTo(rows, 0);
            Processor local;
            foreach (System.Data.DataRow row in rows) 
            {
                local = new Processor();
                local.Name = row["name"].ToString();
                local.AdditionalName = row["longname"].ToString();
                list.Add(local);
            }
            return list;
        }
        
    }
}
