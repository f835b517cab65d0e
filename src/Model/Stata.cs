/*
 * Answers processor lookups from the SQLite file statistics.db in the working directory, which is
 * loaded once into a DataSet that both lookups share. The parameterised SetParam stores the task
 * parameters, and GetInfo then scans the statistics table and returns each processor row whose six
 * key columns all equal them. GetProcessorList reads the processors table and attaches each
 * processor's rows from processor_configurations.
 */
using Calculator.SQLite;
using System;using Calculator.Exports;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Globalization;

namespace Calculator.Model
{
    /// <summary>
    /// Произодительности разных процессоров
    /// </summary>
    public class Stata : IStatistic
    {
        private int _FPS;
        private int _SceneID;
        private int _CodecID;
        private int _InsideDetector;
        private string _Resolution;
        private typeRecord _record;            //Запись по детектору
        private Display _view;                 //Показ   
        /// <summary>
        /// Loaded on the first SetParam call and reused afterwards, so every later call reads the
        /// same data.
        /// </summary>
        private DataSet _db;    
            
        /// <summary>
        /// Only loads the database. The parameterised SetParam must run before GetInfo finds any
        /// row.
        /// </summary>
        public Stata()
        {
            SetParam();
        }

        public Stata( int FPS, int SceneID, int CodecID, int InsideDetector, typeRecord Record, Display View, string Resolution)
        {
            // Stores all the lookup parameters and loads the database, so GetInfo can run straight
            // away.
            SetParam(FPS, SceneID, CodecID, InsideDetector,Record, View, Resolution);
        }

        #region Методы
        /// <summary>
        /// Получить значения загрузки процессора 
        /// </summary>
        /// <param name="twostream"></param>
        /// <returns></returns>
        public ICollection<InfoCPU> GetInfo(bool twostream)
        {

            List<InfoCPU> cpuInfos = new List<InfoCPU>();
            // The second stream is looked up at 720 X 576; the stored resolution stays as it was.
            string resolution = twostream ? "720 X 576" : _Resolution;

            // Each row is checked on its own, so several processors can match and be returned
            // together.
            for (int i = 0; i < _db.Tables["statistics"].Rows.Count; i++ )
            {
                string[] col = new string[_db.Tables["statistics"].Rows[i].ItemArray.Length];
                
                // Copying into a string array lets the key columns be compared as text with ==.
                _db.Tables["statistics"].Rows[i].ItemArray.CopyTo(col,0);
                
                NumberFormatInfo format = new NumberFormatInfo();
                format.NumberDecimalSeparator = ",";
                // Column 7 holds the usage with a comma as the decimal separator, so "12,5" is
                // read as 12.5.
                double usageCPU = Convert.ToDouble(_db.Tables["statistics"].Rows[i].ItemArray[7], format);
                // Drops a leading line break from the processor name before it is returned.
                if (col[0][0] == '\n') col[0] = col[0].Substring(1);

                int matches = 0;
                // The resolution is compared without spaces and in lower case, so "720 X 576"
                // matches "720x576". A missing resolution matches no row.
                if (col[1]== (resolution ?? "").Replace(" ", "").ToLower()) matches++;
                if (col[2]== _FPS.ToString()) matches++;
                if (col[3]== _SceneID.ToString()) matches++;
                if (col[4]== _CodecID.ToString()) matches++;
                // The record type is compared by its integer value written as text.
                String rec = ((int)_record).ToString();
                // ServerWithDisplay and WorkStation count as display mode "1"; every other mode
                // counts as "0".
                String view = ((_view == Display.ServerWithDisplay) || (_view == Display.WorkStation) )?"1":"0";
                // An inside detector forces record mode "1", whatever the record type is.
                if (_InsideDetector == 1) rec = "1";
                if (col[5] == rec) matches++;
                if (col[6] == view) matches++;

                // Only rows where all six key columns (1 to 6) match are kept, and TwoUsageCPU is
                // left at 0.
                if (matches == 6) 
                    cpuInfos.Add(new InfoCPU(){ NameProcessor=col[0], UsageCPU=usageCPU, TwoUsageCPU=0 });
                
            }
            return cpuInfos;       
        }
        #endregion

        public void SetParam()
        {
             if (_db == null) _db = new SQLiteBase(Environment.CurrentDirectory + "\\statistics.db").LoadSQLite();
                  
        }

        public void SetParam(int FPS
              , int SceneID
              , int CodecID
            , int InsideDetector
              , typeRecord Record
              , Display View
            , string Resolution)
        {
            _FPS = FPS;
            _SceneID = SceneID;
            _CodecID = CodecID;
            _Resolution = Resolution;
            _record = Record;
            _view = View;
            _InsideDetector = InsideDetector;

            // If a database is already loaded, it is kept and only the parameters change.
            if (_db == null) _db = new SQLiteBase(Environment.CurrentDirectory + "\\statistics.db").LoadSQLite();
        }


        public List<Processor> GetProcessorList()
        {
            List<Processor> pList = new List<Processor>();
            DataRow[] pRows = new DataRow[_db.Tables["processors"].Rows.Count];
            _db.Tables["processors"].Rows.CopyTo(pRows, 0);
            
            foreach (DataRow item in pRows)
            {
                Processor processor = new Processor();
                processor.Name = item["name"].ToString();
                processor.AdditionalName = item["longname"].ToString();
                processor.Rating = Convert.ToDouble(item["rating"]);
                // Links configurations through the Proc column, which must equal the processor's
                // short name.
                var myConf = from DataRow myRow in _db.Tables["processor_configurations"].Rows
                             where myRow["Proc"].ToString() == processor.Name
                             select myRow;
                // CopyToDataTable throws on an empty sequence, so processors without
                // configurations keep ConfigurationTable unset.
                if (myConf.Count() > 0)
                    processor.ConfigurationTable = myConf.CopyToDataTable();
                pList.Add(processor);
            }
            return pList;     
        }
    }
}
