/*
 * Opens an SQLite database file and loads three of its tables into one DataSet, naming each table
 * after its query.
 */
using System;
using System.IO;
using System.Data;
using System.Data.SQLite;
using System.Windows;
using System.Reflection;

namespace Calculator.SQLite {
    class SQLiteBase {
        /// <summary>
        /// Opened in the constructor and left open, so LoadSQLite can reuse it for every load.
        /// </summary>
        private SQLiteConnection connection;

        /// <summary>
        /// Конструктор объекта
        /// </summary>
        /// <param name="pathfilename">Путь к файлу базы данных</param>
        public SQLiteBase(string pathfilename) {
            // If the file is missing, a message box is shown and the process exits, so the code
            // never gets an object without an opened connection.
            if (File.Exists(pathfilename)) {
                this.connection = new SQLiteConnection(String.Format("Data Source={0};", pathfilename));
                connection.Open();
            } else {
                MessageBox.Show(@"Невозможно открыть базу данных SQLite - " + pathfilename + @".",
                    Assembly.GetExecutingAssembly().GetName().Name);
                Environment.Exit(0);
            }
        }

        /// <summary>
        /// Загрузка из SQLite
        /// </summary>
        /// <returns>Объект DataSet</returns>
        public DataSet LoadSQLite() {
            // All three SELECTs run as one batch, and Fill adds one table per result set in the
            // same order as the queries.
            SQLiteDataAdapter dataAdapter = new SQLiteDataAdapter("SELECT * FROM processors;" +
                                                                  "SELECT * FROM statistics;" +
                                                                  "SELECT * FROM processor_configurations;", connection);
            DataSet dataSet = new DataSet("statistic_processors");
            dataAdapter.Fill(dataSet);
            // Tables are renamed by position, so these names must stay in the same order as the
            // SELECTs above.
            dataSet.Tables[0].TableName = "processors";
            dataSet.Tables[1].TableName = "statistics";
            dataSet.Tables[2].TableName = "processor_configurations";
            return dataSet;
        }
    }
}
