/*
 * Drives the calculator through its view model: tests fill groups the way the window's bindings
 * would, run SolveCommand and check traffic, disk space, server variants and the ready
 * configuration against sums recomputed with the H.264 formulas. Other tests call the model
 * directly: the statistics lookup, the computer count search, the ordering of processor and group
 * pairs, the disk size converter and the Excel export. The Excel export test reuses the one-group
 * solution. NewViewModel and Fill are internal, so ViewModelTests builds its groups the same way.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Calculator.Exports;
using Calculator.Model;
using Calculator.View;
using Calculator.ViewModel;
using NPOI.HSSF.UserModel;
using Xunit;

namespace Calculator.Tests
{
    public class CalculateTests
    {
        /// <summary>
        /// Binary megabyte, the divisor H264 uses, so expected values come out in the units the
        /// model reports.
        /// </summary>
        private const double Mega = 1024.0 * 1024.0;

        // Модель представления с обработчиками, которые окно всегда подключает
        internal static CalculatorViewModel NewViewModel()
        {
            // Tests that watch an event add their own handler with += on top of these, so every
            // event has a subscriber in every test.
            var vm = new CalculatorViewModel();
            vm.OnBeforeSolve += (s, e) => { };
            vm.OnAfterSuccessSolve += () => { };
            vm.OnEndSolve += () => { };
            vm.OnNoResultAfterSolve += (s, e) => { };
            vm.OnErrorInput += () => { };
            vm.OnAddGroup += (s, e) => { };
            vm.OnClearUI += (s, e) => { };
            return vm;
        }

        // Заполнение группы так, как его делают привязки окна
        internal static void Fill(InputData g, int scene, int codec, string resolution, int fps, int cameras,
            CameraDetector detector, typeRecord record, int days, Display view, twoStream two, formFactor form)
        {
            // Scene and codec are picked by index into the model's lists, and the enum inputs are
            // written as their descriptions; ViewModelTests reads them back through the typed
            // properties.
            g.NameScene = CalculatorModel.Scenes.NameScenes[scene];
            g.Codec = CalculatorModel.Scenes.Codecs[codec];
            g.Resolution = resolution;
            g.FPS = fps;
            g.CountCamers = cameras;
            g.CamerasDetector = detector.GetCustomDescription();
            g.TextTypeRecord = record.GetCustomDescription();
            g.CountDays = days;
            g.TextDisplay = view.GetCustomDescription();
            g.TextTwoStream = two.GetCustomDescription();
            g.TextFormFactor = form.GetCustomDescription();
        }

        // Двор, H.264, 1920 X 1080: кадр 25920 байт, заголовок 97 байт; 24 часа в сутки;
        // второй поток 720 X 576: кадр 5184 байт с тем же заголовком
        private static CalculatorViewModel SolveOneGroup()
        {
            var vm = NewViewModel();
            Fill(vm.Groups[0], 0, 1, "1920 X 1080", 25, 16, CameraDetector.NoCameraDetector, typeRecord.Const, 30,
                Display.ServerWithDisplay, twoStream.Yes, formFactor.Server1U);
            vm.SolveCommand.Execute(null);
            return vm;
        }

        [Fact]
        public void SolveGivesTrafficDiskVariantsAndConfiguration()
        {
            var vm = SolveOneGroup();

            // Main stream: 25 × 26017 × 16 = 10,406,800 bytes per second. Adding the second
            // stream's 25 × 5281 × 16 = 2,112,400 and multiplying by 8 gives 100,153,600 bits,
            // about 95.51 Mbit/s.
            double bytes = 25.0 * (25920 + 97) * 16;
            Assert.Equal((bytes + 25.0 * (5184 + 97) * 16) * 8 / Mega, vm.NetworkTraffic.Value, 6);
            // 10,406,800 × 3600 × 24 × 30 / Mega is about 25,724,817 Mbyte, or 24.53 TB, the
            // figure behind the configuration count below.
            Assert.Equal(bytes * 3600 * 24 * 30 / Mega, vm.DiskSpace.Value, 3);
            Assert.Equal(3, vm.Systems.Count);
            // Each of the three variants keeps the single group on one computer, with all 16
            // cameras and the whole disk truncated to whole megabytes by the int cast.
            foreach (CalcSystem system in vm.Systems)
            {
                Assert.Equal(1, system.CountSystem);
                Assert.Equal(16, system.AverageCountCameras);
                Assert.Equal((int)vm.DiskSpace.Value, system.HardDiskSpace);
            }
            // Single also requires exactly one ready configuration; 24.53 / 8 = 3.07 is rounded up
            // to 4.
            Configuration configuration = vm.Configurations.Single();
            Assert.Equal("Видеосервер 1U i3-9100", configuration.Name);
            // 24,5 ТБ на дисках по 8 ТБ
            Assert.Equal(4, configuration.Count);
        }

        [Fact]
        public void GroupWithoutRecordAddsTrafficButNoDiskAndVariantsSplitTheDisk()
        {
            // The second group's WithOutRecord type adds its stream to the traffic but nothing to
            // the disk, so the disk sum uses only the 60 street cameras at 18 hours a day for 10
            // days.
            var vm = NewViewModel();
            // Улица, H.264, 1920 X 1080, 25 к/с, 60 камер, по детектору камер: 18 часов в сутки
            Fill(vm.Groups[0], 2, 1, "1920 X 1080", 25, 60, CameraDetector.HardCameraDetector, typeRecord.Detector, 10,
                Display.ServerWithOutDisplay, twoStream.No, formFactor.Server2U);
            vm.Groups.Add(new InputData(Display.ServerWithOutDisplay, formFactor.Server2U));
            Fill(vm.Groups[1], 1, 2, "720 X 576", 15, 20, CameraDetector.NoCameraDetector, typeRecord.WithOutRecord, 1,
                Display.ServerWithOutDisplay, twoStream.No, formFactor.Server2U);

            vm.SolveCommand.Execute(null);

            // Кадр 1920×1080×0,1×1,3/8 = 33696 байт, заголовок 97; 720×576×0,06×0,7/8 = 2177, заголовок 96
            double recorded = 25.0 * (33696 + 97) * 60;
            double viewed = 15.0 * (2177 + 96) * 20;
            // Recorded: 25 × 33793 × 60 = 50,689,500 bytes per second; viewed: 15 × 2273 × 20 =
            // 681,900, which enters only the traffic.
            Assert.Equal((recorded + viewed) * 8 / Mega, vm.NetworkTraffic.Value, 6);
            Assert.Equal(recorded * 3600 * 18 * 10 / Mega, vm.DiskSpace.Value, 3);
            Assert.Contains(vm.Systems, s => s.CountSystem > 1);
            // Each variant splits the truncated disk evenly and rounds the share per computer up,
            // so 1000 Mbyte over 3 computers would give 334.
            foreach (CalcSystem system in vm.Systems)
                Assert.Equal(Math.Ceiling((int)vm.DiskSpace.Value / (double)system.CountSystem), system.HardDiskSpace);
            Assert.NotEqual(0, vm.Configurations.Single().Count);
        }

        [Fact]
        public void GroupTooLargeForNineComputersGivesNoResult()
        {
            var vm = NewViewModel();
            // The handler is added after NewViewModel's empty one, so both run and the flag shows
            // that the event fired.
            bool noResult = false;
            vm.OnNoResultAfterSolve += (s, e) => noResult = true;
            Fill(vm.Groups[0], 3, 2, "2592 X 1944", 60, 9000, CameraDetector.SoftCameraDetector, typeRecord.Detector, 30,
                Display.ServerWithDisplay, twoStream.Yes, formFactor.Server4U);

            vm.SolveCommand.Execute(null);

            // Without a solution every output stays empty or null, traffic and disk space
            // included.
            Assert.True(noResult);
            Assert.Empty(vm.Systems);
            Assert.Empty(vm.Configurations);
            Assert.Null(vm.DiskSpace);
            Assert.Null(vm.NetworkTraffic);
        }

        [Fact]
        public void ReadyConfigurationTakesTheSmallestCountAcrossFormFactors()
        {
            var vm = NewViewModel();
            Fill(vm.Groups[0], 0, 1, "1920 X 1080", 25, 16, CameraDetector.NoCameraDetector, typeRecord.Const, 30,
                Display.ServerWithDisplay, twoStream.Yes, formFactor.Server1U);
            // The second, identical group asks for the desktop 4U form factor, so the counts for
            // both form factors are compared.
            vm.Groups.Add(new InputData(Display.ServerWithDisplay, formFactor.Server4U));
            Fill(vm.Groups[1], 0, 1, "1920 X 1080", 25, 16, CameraDetector.NoCameraDetector, typeRecord.Const, 30,
                Display.ServerWithDisplay, twoStream.Yes, formFactor.Server4U);

            vm.SolveCommand.Execute(null);

            // 49 ТБ: семь корпусов 1U по 8 ТБ или два настольных по 48 ТБ
            Configuration configuration = vm.Configurations.Single();
            // The smaller count wins over the 1U form factor the first group asked for.
            Assert.Equal(2, configuration.Count);
            Assert.StartsWith("Видеосервер настольный", configuration.Name);
        }

        [Fact]
        public void StatisticsLookUpTheSecondStreamWithoutLosingTheMainResolution()
        {
            var stata = new Stata(25, 0, 1, 0, typeRecord.Const, Display.ServerWithDisplay, "1920 X 1080");
            // Three rows come back for the main stream. The second stream gives other CPU figures.
            // A repeated main-stream call matches the first, which shows the second-stream lookup
            // leaves the stored resolution as it was.
            var main = stata.GetInfo(false).Select(i => i.UsageCPU).ToList();
            Assert.Equal(3, main.Count);
            Assert.NotEqual(main, stata.GetInfo(true).Select(i => i.UsageCPU));
            Assert.Equal(main, stata.GetInfo(false).Select(i => i.UsageCPU));

            // Без разрешения ни одна строка не подходит
            Assert.Empty(new Stata().GetInfo(false));
        }

        [Fact]
        public void ProcessorThatCannotTakeOneCameraGivesNoVariant()
        {
            var group = new Group("g1", new InputData { CountCamers = 2 });
            // 60 на камеру: ни одна камера не помещается на компьютер (до 50)
            var pair = new UniunProcGroup(new Processor { Name = "i3-9100" }, group) { UsageCPU = 2 * 60 };

            // The search signals this case with null, not with a count of zero.
            Assert.Null(new FindSolutionForGroups().GetCountSystems(new List<UniunProcGroup> { pair }));
        }

        [Fact]
        public void GroupWithoutCamerasSortsAfterLoadedOnesAndEqualToItself()
        {
            var processor = new Processor { Name = "i3-9100" };
            var empty = new UniunProcGroup(processor, new Group("g1", new InputData { CountCamers = 0 }));
            var loaded = new UniunProcGroup(processor, new Group("g2", new InputData { CountCamers = 4 })) { UsageCPU = 8 };

            // empty keeps UsageCPU at its default while loaded carries 8. The pair without cameras
            // sorts after the loaded one seen from either side, and compares equal to itself.
            Assert.Equal(0, empty.CompareTo(empty));
            Assert.Equal(1, empty.CompareTo(loaded));
            Assert.Equal(-1, loaded.CompareTo(empty));
        }

        [Fact]
        public void HardDiskBelowOneGigabyteIsShownInGigabytes()
        {
            var converter = new ByteToStringConverter { Dimension = DimensionEnum.M, IsAlign = true, IsHardDisk = true };

            // 100 Mbyte is below one gigabyte, and the hard disk converter shows it as 250 Гбайт.
            Assert.Equal("250 Гбайт", converter.Convert(100d, typeof(string), null, CultureInfo.InvariantCulture));
        }

        [Fact]
        public void ExcelExportWritesTheGroupsAndTheConfiguration()
        {
            var vm = SolveOneGroup();
            // A GUID name in the temporary folder keeps repeated runs from colliding.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xls");

            new ExcelFile().Create(vm.Calc, file);

            HSSFWorkbook wb;
            using (var stream = File.OpenRead(file))
                wb = new HSSFWorkbook(stream);
            // The using block closes the stream first, and the file is removed before the asserts,
            // so a failing check leaves nothing behind.
            File.Delete(file);
            Assert.Equal(2, wb.NumberOfSheets);
            var sheet = wb.GetSheet("Конфигурация");
            Assert.Equal("Общие сведения", sheet.GetRow(0).GetCell(0).StringCellValue);
            // Row 2 holds the 16 cameras and 30 days, row 6 the resolution, and row 10 the count 4
            // and the server name found by the first test.
            Assert.Equal(16, sheet.GetRow(2).GetCell(0).NumericCellValue);
            Assert.Equal(30, sheet.GetRow(2).GetCell(1).NumericCellValue);
            Assert.Equal("Камеры", sheet.GetRow(4).GetCell(0).StringCellValue);
            Assert.Equal("1920 X 1080", sheet.GetRow(6).GetCell(1).StringCellValue);
            Assert.Equal("Готовая конфигурация", sheet.GetRow(8).GetCell(0).StringCellValue);
            Assert.Equal(4, sheet.GetRow(10).GetCell(0).NumericCellValue);
            Assert.Equal("Видеосервер 1U i3-9100", sheet.GetRow(10).GetCell(1).StringCellValue);
            Assert.Equal("Версия калькулятора", wb.GetSheet("Версия программы").GetRow(0).GetCell(0).StringCellValue);
        }
    }
}
