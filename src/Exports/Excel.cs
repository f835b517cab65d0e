/*
 * Exports a calculator model to a legacy .xls workbook with NPOI. Create asks ToList for four row
 * lists (summary, camera groups, ready configurations, program version). Each list holds
 * CalcSystems items whose Parameters pair a column title with a cell value. CreateTableInExcel
 * writes each list as a block: a filled title row, an optional filled header row taken from the
 * first item's titles, then one row per item. It returns the next free row, so the three blocks
 * stack down the first sheet. The version block goes on a second sheet, and the workbook is then
 * written to the given path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Reflection;

using Calculator.View;
using Calculator.Model;

using NPOI.SS.UserModel;
using NPOI.HSSF.UserModel;
using NPOI.HSSF.Util;
using NPOI.HPSF;
using NPOI.XSSF.UserModel;
using NPOI.POIFS.FileSystem;
using NPOI.Util;
using System.Globalization;

namespace Calculator.Exports
{
    /// <summary>
    /// Класс, который описывает экспорт конфигурации в excel-файл.
    /// </summary>
    public class ExcelFile
    {
        /// <summary>
        /// Selects which block ToList builds; only General, Cameras, Tordezo and Version are
        /// requested by Create.
        /// </summary>
        private enum TypeData { Version, Groups, Systems, Net, TwoStream, General, Cameras, Configuration, Tordezo } //тип данных для экспорта в excel

        /// <summary>
        /// Конструктор
        /// </summary>
        public ExcelFile()
        {
        }

        /// <summary>
        /// Деструктор
        /// </summary>
        ~ExcelFile()
        {
        }


        /// <summary>
        /// Each converter sets every converter property it relies on before calling Convert,
        /// because one converter instance is shared by all conversions in a ToList call and keeps
        /// whatever the previous call left.
        /// </summary>
        private string RAMConverter(ByteToStringConverter bc, Object val)
        {
            bc.Dimension = DimensionEnum.K;
            bc.FormatDimension = FormatDimensionEnum.Byte;
            bc.IsAlign = true;
            bc.IsHardDisk = false;
            bc.AlignValue = 2097152d;
            // The result depends on CultureInfo.CurrentCulture, so number formatting follows the
            // machine running the export.
            return (string)bc.Convert(val, typeof(String), null, CultureInfo.CurrentCulture);
        }

        private string HDiskConverter(ByteToStringConverter bc, Object val)
        {
            // Unlike HDiskServerConverter, this variant turns both IsAlign and IsHardDisk on, with
            // the same AlignValue.
            bc.Dimension = DimensionEnum.M;
            bc.FormatDimension = FormatDimensionEnum.Byte;
            bc.IsAlign = true;
            bc.IsHardDisk = true;
            bc.AlignValue = 30720d;
            return (string)bc.Convert(val, typeof(String), null, CultureInfo.CurrentCulture);
        }

        private string HDiskServerConverter(ByteToStringConverter bc, Object val)
        {
            bc.Dimension = DimensionEnum.M;
            bc.FormatDimension = FormatDimensionEnum.Byte;
            bc.IsAlign = false;
            bc.IsHardDisk = false;
            bc.AlignValue = 30720d;
            return (string)bc.Convert(val, typeof(String), null, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// AlignValue is not set here, so it keeps the last value another converter assigned;
        /// IsAlign is false for this call. "{0}/сек" is handed to Convert as its parameter
        /// argument.
        /// </summary>
        private string NetWorkConverter(ByteToStringConverter bc, Object val)
        {
            bc.Dimension = DimensionEnum.M;
            bc.FormatDimension = FormatDimensionEnum.Bit;
            bc.IsAlign = false;
            bc.IsHardDisk = false;
            return (string)bc.Convert(val, typeof(String), "{0}/сек", CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Метод, который преобразует входные параметры калькулятора в выходной список (ячейки excel-файла)
        /// </summary>
        /// <param name="calc">калькулятор</param>
        /// <param name="typedata">тип данных, который нужно преобразовать</param>
        /// <returns>список ячеек excel-файла</returns>
        private List<CalcSystems> ToList(CalculatorModel calc, TypeData typedata)
        {
            string[] arrVersion = { "Калькулятор, версия" };
            string[] arrGroups = { "Сцена", "Кодек", "Разрешение", "Частота кадров","Количество камер", "Дней в архиве",  "Тип записи","Режим просмотра", "Второй видеопоток", "Детектор движения камер" };
            string[] arrSystems = { "№", "Количество камер", "Количество компьютеров", "Место на диске", "Необходимое количество памяти", "Процессор" };
            string[] arrNet = {"Сетевой трафик (Мбит/с)", "Архив"};
            string[] arrGeneral = { "Количество камер", "Дней в архиве (макс.)", "Архив", "Трафик" };
            string[] arrCameras = { "Количество камер", "Разрешение", "Кодек", "Частота кадров", "Дней в архиве", "Тип записи", "Режим просмотра", "Второй видеопоток", "Форм-фактор"};
            string[] arrTordezo = { "Количество серверов","Комплектация", "Описание"}; 
            // A single converter instance is reused for every converted cell in this call, which
            // is why each helper reassigns its settings.
            ByteToStringConverter btsc = new ByteToStringConverter();
            
            List<CalcSystems> list = new List<CalcSystems>();

            // A TypeData value with no case here (TwoStream, Configuration) falls through and
            // returns an empty list. CreateTableInExcel then writes only the title and header rows
            // for it.
            switch (typedata)
            {
                case TypeData.Version:
                    CalcSystems calcVer = new CalcSystems(arrVersion);
                    // The version of the assembly containing this code, as the four-part string
                    // from Version.ToString.
                    calcVer.Parameters[0].Value = Assembly.GetExecutingAssembly().GetName().Version.ToString();
                    list.Add(calcVer);
                    break;

                case TypeData.Groups:
                    // One CalcSystems per group, in group order. Parameter indexes must stay in
                    // step with the order of titles in arrGroups.
                    for (int i = 0; i < calc.Groups.Count; i++)
                    {
                        CalcSystems calcSys = new CalcSystems(arrGroups);
                        calcSys.Parameters[0].Value = calc.Groups[i].NameScene;
                        calcSys.Parameters[1].Value = calc.Groups[i].Codec;
                        calcSys.Parameters[2].Value = calc.Groups[i].Resolution;
                        calcSys.Parameters[3].Value = calc.Groups[i].FPS;
                        calcSys.Parameters[4].Value = calc.Groups[i].CountCamers;
                        calcSys.Parameters[5].Value = calc.Groups[i].CountDays;
                        calcSys.Parameters[6].Value = calc.Groups[i].TextTypeRecord;
                        calcSys.Parameters[7].Value = calc.Groups[i].TextDisplay;
                        calcSys.Parameters[8].Value = calc.Groups[i].TextTwoStream;
                        calcSys.Parameters[9].Value = calc.Groups[i].CamerasDetector;
                        list.Add(calcSys);
                    }
                    break;

                case TypeData.Systems:
                    for (int i = 0; i < calc.Systems.Count; i++)
                    {
                        CalcSystems calcSys = new CalcSystems(arrSystems);
                        calcSys.Parameters[0].Value = calc.Systems[i].NumberSystem;
                        calcSys.Parameters[1].Value = calc.Systems[i].AverageCountCameras;
                        calcSys.Parameters[2].Value = calc.Systems[i].CountSystem;
                        // Disk and RAM values are converted to strings, so they land in text cells
                        // rather than numeric ones.
                        calcSys.Parameters[3].Value = HDiskConverter(btsc, calc.Systems[i].HardDiskSpace);
                        calcSys.Parameters[4].Value = RAMConverter(btsc, calc.Systems[i].NeedRAM);
                        calcSys.Parameters[5].Value = calc.Systems[i].Processor;
                        list.Add(calcSys);
                    }
                    break;

                case TypeData.Net:
                    CalcSystems calcNet = new CalcSystems(arrNet);
                    // Rounded to two decimals but kept a double, so it is written as a numeric
                    // cell.
                    calcNet.Parameters[0].Value = Math.Round(calc.NetworkTraffic, 2);
                    calcNet.Parameters[1].Value = NetWorkConverter(btsc, calc.DiskSpace);
                    list.Add(calcNet);
                    break;

                case TypeData.General:
                    // Cameras are summed and days take the maximum. For groups of 10 cameras/30
                    // days and 5 cameras/14 days, this gives 15 and 30; with no groups both stay
                    // 0.
                    int countCameras = 0;
                    int countDays = 0;
                    for (int i = 0; i < calc.Groups.Count; i++)
                    {
                        countCameras += calc.Groups[i].CountCamers.Value;
                        if (calc.Groups[i].CountDays.Value > countDays)
                            countDays = calc.Groups[i].CountDays.Value;
                    }
                    CalcSystems calcGen = new CalcSystems(arrGeneral);
                    calcGen.Parameters[0].Value = countCameras;
                    calcGen.Parameters[1].Value = countDays;
                    calcGen.Parameters[2].Value = HDiskServerConverter(btsc, calc.DiskSpace);
                    calcGen.Parameters[3].Value = NetWorkConverter(btsc, calc.NetworkTraffic);
                    list.Add(calcGen);
                    break;

                // Same group data as the Groups case but in the arrCameras column order, ending
                // with form factor instead of the motion detector.
                case TypeData.Cameras:
                    for (int i = 0; i < calc.Groups.Count; i++)
                    {
                        CalcSystems calcCams = new CalcSystems(arrCameras);
                        calcCams.Parameters[0].Value = calc.Groups[i].CountCamers;
                        calcCams.Parameters[1].Value = calc.Groups[i].Resolution;
                        calcCams.Parameters[2].Value = calc.Groups[i].Codec;
                        calcCams.Parameters[3].Value = calc.Groups[i].FPS;
                        calcCams.Parameters[4].Value = calc.Groups[i].CountDays;
                        calcCams.Parameters[5].Value = calc.Groups[i].TextTypeRecord;
                        calcCams.Parameters[6].Value = calc.Groups[i].TextDisplay;
                        calcCams.Parameters[7].Value = calc.Groups[i].TextTwoStream;
                        calcCams.Parameters[8].Value = calc.Groups[i].TextFormFactor;
                        list.Add(calcCams);
                    }
                    break;

                case TypeData.Tordezo:
                    // One row per ready configuration: count, name and description.
                    for (int i = 0; i < calc.Configurations.Count; i++)
                    {
                        CalcSystems calcTordezo = new CalcSystems(arrTordezo);
                        calcTordezo.Parameters[0].Value = calc.Configurations[i].Count;
                        calcTordezo.Parameters[1].Value = calc.Configurations[i].Name;
                        calcTordezo.Parameters[2].Value = calc.Configurations[i].Descr;
                        list.Add(calcTordezo);
                    }
                    break;
            }

            return list;
        }

        /// <summary>
        /// Builds a fresh font and cell style in the workbook on every call. With no backcolor it
        /// yields the data style (justified, wrapped text). With a backcolor it yields a centered,
        /// solid-filled style for title and header cells.
        /// </summary>
        private HSSFCellStyle newstyle(HSSFWorkbook wb, short fontsize, short fontweight, params Object[] backcolor)
        {
            IFont font = wb.CreateFont();
            font.FontHeightInPoints = fontsize;
            font.FontName = "Calibri";
            font.Boldweight = fontweight;

            ICellStyle style = wb.CreateCellStyle();
            
            if (backcolor.Length == 0)
            {
                style.VerticalAlignment = VerticalAlignment.Justify;
                style.WrapText = true;
            }
            else
            {
                style.Alignment = HorizontalAlignment.Center;
                // Only the first extra argument is used, converted to a short palette index.
                style.FillForegroundColor = Convert.ToInt16(backcolor[0]);
                style.FillPattern = FillPattern.SolidForeground;
            }
            style.SetFont(font);
            return (HSSFCellStyle)style;
        }

        /// <summary>
        /// Метод, который создает отдельную таблицу в excel по определенному списку
        /// </summary>
        /// <param name="x">№ первой строки</param>
        /// <param name="y">№ первого столбца</param>
        /// <param name="list">список ячеек</param>
        /// <param name="wb">книга excel</param>
        /// <param name="sh">лист excel</param>
        /// <param name="width">ширина ячейки</param>
        /// <param name="height">высота ячейки</param>
        /// <param name="colorbacktitle">цвет заднего фона для заголовков</param>
        /// <param name="titlename">название таблицы</param>
        /// <param name="colorbackname">цвет заднего фона для названия таблицы</param>
        /// <param name="count">количество столбиков в таблице</param>
        /// <returns>возвращает новый№ первую строку</returns>
        private int CreateTableInExcel(int x,int y, List<CalcSystems> list, HSSFWorkbook wb, HSSFSheet sh, int width, short height, short colorbacktitle, string titlename, short colorbackname, int count) 
        {
            // Row offset trace: with -2 the loop starts at i=-2 (title), then i=-1 (header), then
            // data from i=0. With -1 there is no header row and data follows the title directly.
            int maxRow = -2; //с -2 для того, чтобы добавить в эксель таблицу замерзки + заголовок, с -1 для того, чтобы добавить в эксель таблицу замерзки
            int maxCell = 0; //для того, что не вылететь, если не хватает данных в список для экспорта в excel
            string titleName = null; //для названия таблицы, которое вставляем не каждую строчку, а одинарную
            if (colorbacktitle == -1) maxRow = -1; //если не заморочки, а только название таблицы

            for(int i = maxRow; i < list.Count; i++) //строки
            {
                // Row index is i - maxRow + y. With maxRow=-2 and y=4: i=-2 goes to row 4, i=-1 to
                // row 5, i=0 to row 6.
                IRow row = sh.CreateRow(i + maxRow*-1 + y);
                for(int j = 0; j < count; j++)//столбцы
                {
                    // Columns beyond the first item's parameter count, or every column when the
                    // list is empty, get maxCell -1. They still get a cell and width but no header
                    // text or value.
                    if (list.Count == 0 || j >= list[0].Parameters.Count) maxCell = -1; 
                    else maxCell = j;

                    // Widths are set again on every row and by every table, so on a shared sheet
                    // the width from the last table written wins. The unit is 1/256 of a character
                    // width.
                    sh.SetColumnWidth(j+x, width);
                    // Cells are placed at column j, so x only shifts which column widths are set.
                    ICell cell = row.CreateCell(j);
                    // Title row: the toggle gives the title text only to column 0. For j=0
                    // titleName is null and becomes the title; on every later column it is
                    // non-null and is cleared before writing. Every title cell still gets the
                    // colorbackname fill.
                    if (i == maxRow)
                    {
                        if(titleName != null)
                        {
                            titleName = null;
                        }
                        else
                        {
                            titleName = titlename; //тайтл нужно только в первый цикл
                        }
                        cell.CellStyle = newstyle(wb, 11, 400, colorbackname);
                        cell.SetCellValue(titleName);
                        titleName = titlename;
                    }
                    // Header row exists only when colorbacktitle is a real color, since only then
                    // does the loop start at -2 and reach -1 as a non-title row.
                    if(i == -1 && colorbacktitle > -1)
                    {
                        cell.CellStyle = newstyle(wb, 11, 400, colorbacktitle);
                        if (maxCell != -1)
                        {
                            cell.SetCellValue(list[0].Parameters[maxCell].Title); //если не заморочки, а только название таблицы, то нужна замерзка
                        }
                    }
                    // The title row keeps its text even when the list is empty.
                    if (maxCell == -1 && i != maxRow) cell.SetCellValue("");
                    // Data cells: i indexes the list item and maxCell its parameter.
                    if (i >= 0 && maxCell >= 0)
                    {
                        // Null values are written as the text "NULL" without the data style or row
                        // height, because the continue skips those steps.
                        if (list[i].Parameters[maxCell].Value == null) //если значение нуловое
                        {
                            cell.SetCellValue("NULL");
                            continue;
                        }
                        cell.CellStyle = newstyle(wb, 11, 400);
                        // Height is in twentieths of a point, so 300 gives 15 pt rows.
                        cell.Row.Height = height;
                        // Dispatches on the runtime type name. Int32 and Double become numeric
                        // cells (the int widens to the double overload), and every other type is
                        // written as its ToString text.
                        switch (list[i].Parameters[maxCell].Value.GetType().Name)
                        {
                            case "Int32":
                                cell.SetCellValue((int)list[i].Parameters[maxCell].Value);
                                continue;
                            case "Double":
                                cell.SetCellValue((double)list[i].Parameters[maxCell].Value);
                                continue;
                            case "String":
                                cell.SetCellValue(list[i].Parameters[maxCell].Value.ToString());
                                continue;
                            default:
                                cell.SetCellValue(list[i].Parameters[maxCell].Value.ToString());
                                continue;
                        }
                    }
                }
            }

            // Returns the row just past the title, header and data rows. For y=0 and one item,
            // rows 0 to 2 are used and 3 is returned; the caller adds 1 to leave a blank row.
            return y + (list.Count+2);
        }


        /// <summary>
        /// Метод, который создает excel-файл
        /// </summary>
        /// <param name="calc">калькулятор</param>
        /// <param name="filename">имя файла для сохранения</param>
        public void Create(CalculatorModel calc, string filename)
        {
            // All four lists are built before any sheet is created, so each reads the model's
            // state at the same moment.
            List<CalcSystems> listGeneral = ToList(calc, TypeData.General); //общие сведения
            List<CalcSystems> listCams = ToList(calc, TypeData.Cameras); //сведения по камерам
            List<CalcSystems> listTordezo = ToList(calc, TypeData.Tordezo); //готовая конфигурация
            List<CalcSystems> listVersion = ToList(calc, TypeData.Version); //версия калькулятора

            // HSSF produces the binary .xls format, whose style and palette limits apply here.
            HSSFWorkbook wb = HSSFWorkbook.Create(NPOI.HSSF.Model.InternalWorkbook.CreateWorkbook());
            HSSFSheet sh = (HSSFSheet)wb.CreateSheet("Конфигурация");

            int lastRow;

            // Ten columns are requested although the lists carry fewer parameters (4, 9, 3), so
            // the extra columns are written as empty cells.
            lastRow = CreateTableInExcel(0, 0, listGeneral, wb, sh, 7400, 300, 47, "Общие сведения", 44, 10);
            // Example: if the summary block returned 3, the camera block starts at row 4, leaving
            // row 3 blank.
            lastRow = CreateTableInExcel(0, lastRow+1, listCams, wb, sh, 7400, 300, 47, "Камеры", 44, 10);
            // Taller rows (4800, i.e. 240 pt) give wrapped descriptions room. The 7800 width also
            // overrides the earlier tables' widths for these columns.
            lastRow = CreateTableInExcel(0, lastRow + 1, listTordezo, wb, sh, 7800, 4800, 47, "Готовая конфигурация", 50, 10);

            sh = (HSSFSheet)wb.CreateSheet("Версия программы");
            // Passing -1 as colorbacktitle drops the header row, so this sheet has only the title
            // in row 0 and the version in row 1. The returned row is not needed.
            CreateTableInExcel(0, 0, listVersion, wb, sh, 6800, 300, -1, "Версия калькулятора", 44, 10);

            // FileMode.Create overwrites an existing file at this path.
            using (var fileData = new FileStream(filename, FileMode.Create))
            {
                wb.Write(fileData);
                fileData.Close();
            }
        }
    }

    /// <summary>
    /// Класс, который описывает один столбец excel-файла
    /// </summary>
    public class CalcSystems
    {
        /// <summary>
        /// One entry per column of a table row, in the order of the titles given to the
        /// constructor. ToList fills each entry's Value by index afterwards.
        /// </summary>
        public List<Cells> Parameters; //коллекция столбцов excel

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="titles">Заголовки в столбцах excel</param>
        public CalcSystems(string[] titles)
        {
            // The parameter count equals the titles length, so any index ToList writes must be
            // below the length of the title array it passed.
            Parameters = new List<Cells>();
            for (int i = 0; i < titles.Count(); i++)
            {
                Cells Parameter = new Cells();
                Parameter.Title = titles[i];
                Parameters.Add(Parameter);
            }
        }

        /// <summary>
        /// Деструктор
        /// </summary>
        ~CalcSystems()
        {
        }
    }
}
