/*
 * Exercises the group commands of CalculatorViewModel: adding, deleting, clearing and random
 * filling, using CalculateTests' helpers to build the view model and fill groups. Event handlers
 * count calls and set the cancel flag, so each test sees both the refused and the accepted path.
 */
using System.Linq;
using Calculator.Model;
using Calculator.ViewModel;
using Xunit;

namespace Calculator.Tests
{
    public class ViewModelTests
    {
        /// <summary>
        /// Fills the first group with 12 cameras and no second stream, varying only the display and
        /// form factor that later groups take over.
        /// </summary>
        private static void FillFirst(CalculatorViewModel vm, Display view, formFactor form)
        {
            CalculateTests.Fill(vm.Groups[0], 0, 1, "1920 X 1080", 25, 12, CameraDetector.NoCameraDetector, typeRecord.Const, 30,
                view, twoStream.No, form);
        }

        [Fact]
        public void AddGroupIsRefusedForAnEmptyGroupAndTakesServerSettingsFromTheFirst()
        {
            var vm = CalculateTests.NewViewModel();
            int errors = 0, added = 0;
            vm.OnErrorInput += () => errors++;
            vm.OnAddGroup += (s, e) => added++;

            // With an empty first group AddGroupCommand raises OnErrorInput and adds nothing.
            vm.AddGroupCommand.Execute(null);
            Assert.Equal(1, errors);
            Assert.Equal(0, added);
            Assert.Single(vm.Groups);

            FillFirst(vm, Display.ServerWithOutDisplay, formFactor.Server1U);
            vm.AddGroupCommand.Execute(null);
            // The new group copies the display, form factor, camera count and second stream
            // setting of the first, but not the codec.
            InputData second = vm.Groups[1];
            Assert.Equal(1, added);
            Assert.Equal(Display.ServerWithOutDisplay, second.View);
            Assert.Equal(formFactor.Server1U, second.FormFactor);
            Assert.Equal(12, second.CountCamers);
            Assert.Equal(twoStream.No, second.TwoStream);
            Assert.Null(second.Codec);

            // Changing the first group's form factor text is enough for the next added group to
            // take Server4U, though this third group has no camera count.
            vm.Groups[0].TextFormFactor = formFactor.Server4U.GetCustomDescription();
            vm.AddGroupCommand.Execute(null);
            Assert.Equal(formFactor.Server4U, vm.Groups[2].FormFactor);
            Assert.Null(vm.Groups[2].CountCamers);
        }

        [Fact]
        public void DeleteGroupAsksByIndexKeepsTheGroupWhenCancelledAndLeavesOneEmptyGroup()
        {
            var vm = CalculateTests.NewViewModel();
            bool cancel = true;
            int asked = -1, cleared = 0;
            // The handler records the asked index and answers through Cansel, so one flag drives
            // both the cancelled and the accepted delete.
            vm.OnDeleteGroup += (s, e) => { asked = e.Index; e.Cansel = cancel; };
            vm.OnClearUI += (s, e) => cleared++;
            FillFirst(vm, Display.ServerWithDisplay, formFactor.Server2U);
            vm.AddGroupCommand.Execute(null);
            InputData second = vm.Groups[1];

            vm.DelGroupCommand.Execute(second);
            Assert.Equal(1, asked);
            Assert.Equal(2, vm.Groups.Count);

            cancel = false;
            vm.DelGroupCommand.Execute(second);
            Assert.Single(vm.Groups);
            Assert.DoesNotContain(second, vm.Groups);
            Assert.Equal(0, cleared);

            // Deleting the only group replaces it with a new empty one and raises OnClearUI once,
            // so the list never goes empty.
            InputData first = vm.Groups[0];
            vm.DelGroupCommand.Execute(first);
            Assert.Single(vm.Groups);
            Assert.NotSame(first, vm.Groups[0]);
            Assert.Null(vm.Groups[0].Codec);
            Assert.Equal(1, cleared);
        }

        [Fact]
        public void ClearKeepsTheGroupsWhenCancelledAndOtherwiseLeavesOneEmptyGroup()
        {
            var vm = CalculateTests.NewViewModel();
            bool cancel = true;
            int cleared = 0;
            // Clearing asks with index -1; when cancelled, both the groups and the solved systems
            // stay.
            vm.OnDeleteAllGroup += (s, e) => { Assert.Equal(-1, e.Index); e.Cansel = cancel; };
            vm.OnClearUI += (s, e) => cleared++;
            FillFirst(vm, Display.ServerWithDisplay, formFactor.Server1U);
            vm.SolveCommand.Execute(null);
            vm.AddGroupCommand.Execute(null);
            Assert.NotEmpty(vm.Systems);

            vm.ClearCommand.Execute(null);
            Assert.Equal(2, vm.Groups.Count);
            Assert.NotEmpty(vm.Systems);
            Assert.Equal(0, cleared);

            cancel = false;
            // When accepted, the clear leaves one empty group, no systems and no disk space, and
            // raises OnClearUI once.
            vm.ClearCommand.Execute(null);
            Assert.Single(vm.Groups);
            Assert.Null(vm.Groups[0].Codec);
            Assert.Empty(vm.Systems);
            Assert.Null(vm.DiskSpace);
            Assert.Equal(1, cleared);
        }

        [Fact]
        public void FillGivesEveryGroupValuesTheListsHold()
        {
            var vm = CalculateTests.NewViewModel();
            // Fill runs on one group and again after two more are added. Every group must get
            // values from the view model's own lists and ranges, and all of them share the first
            // group's display.
            vm.FillGroupsCommand.Execute(null);
            vm.AddGroupCommand.Execute(null);
            vm.AddGroupCommand.Execute(null);
            vm.FillGroupsCommand.Execute(null);

            var resolutions = vm.Resolutions.Select(r => r.Width + " X " + r.Height).ToList();
            var detectors = vm.ValueCameraDetector.Select(d => d.GetCustomDescription()).ToList();
            Assert.Equal(3, vm.Groups.Count);
            foreach (InputData g in vm.Groups)
            {
                Assert.Contains(g.NameScene, vm.NameScenes);
                Assert.Contains(g.Codec, vm.NameCodecs);
                Assert.Contains(g.Resolution, resolutions);
                Assert.InRange(g.FPS.Value, 1, 60);
                Assert.InRange(g.CountCamers.Value, 1, 9999);
                Assert.InRange(g.CountDays.Value, 1, 3650);
                Assert.Contains(g.TypeRecord.Value, vm.Records);
                Assert.Contains(g.View.Value, vm.Views);
                Assert.Contains(g.FormFactor.Value, vm.FormFactor);
                Assert.Contains(g.TwoStream.Value, vm.TwoStream);
                Assert.Contains(g.CamerasDetector, detectors);
                Assert.Equal(g.View, vm.Groups[0].View);
            }
        }
    }
}
