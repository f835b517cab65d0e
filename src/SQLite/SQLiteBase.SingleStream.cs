/*
 * Opens a SQLite database file and reads its processors and statistics tables into one DataSet.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Reflection;
using System.Windows;

namespace Calculator.SQLite
{
  internal class SQLiteBase
  {
    private SQLiteConnection connection;

    public SQLiteBase(string pathfilename)
    {
      if (File.Exists(pathfilename))
      {
        this.connection = new SQLiteConnection(string.Format("Data Source={0};", pathfilename));
        this.connection.Open();
      }
      else
      {
        // A missing file shows a message and ends the process with exit code 0, so any constructed
        // instance holds an open connection.
        MessageBox.Show("Невозможно открыть базу данных SQLite - " + pathfilename + ".", Assembly.GetExecutingAssembly().GetName().Name);
        Environment.Exit(0);
      }
    }

    public DataSet LoadSQLite()
    {
      SQLiteDataAdapter dataAdapter = new SQLiteDataAdapter("SELECT * FROM processors;SELECT * FROM statistics;", this.connection);
      DataSet dataSet = new DataSet("statistics");
      dataAdapter.Fill(dataSet);
      // The adapter fills tables in query order, so positions 0 and 1 are renamed to match their
      // queries.
      dataSet.Tables[0].TableName = "processors";
      dataSet.Tables[1].TableName = "statistics";
      return dataSet;
    }
  }
}
