/*
 * Test parallelization is off because the reader device keeps its nodes in static state shared by
 * all tests. The constructor removes every node, Start installs the number of readers a test needs
 * before the form opens, and the helpers find controls by name to read the log and state label or
 * press buttons. Changes that depend on time, such as the two-second phone answer and discovery
 * timeouts, are awaited with WaitFor, which keeps pumping messages so the form can update.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using DriverControl;
using selmelia;
using selmelia.Stubs;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Security.Tests
{
    /// <summary>
    /// Drives MainForm as a user does, against the reader device stand-in; each test starts with the
    /// readers it installs.
    /// </summary>
    public class DriverControlTests : IDisposable
    {
        private MainForm form;

        /// <summary>
        /// A new instance is made for each test, so each one starts with no nodes.
        /// </summary>
        public DriverControlTests()
        {
            foreach (var driver in SmartphoneDriver.getDriversList())
            {
                driver.removeDevice();
            }
        }

        public void Dispose()
        {
            if (form != null) form.Dispose();
        }

        private void Start(int readers)
        {
            for (int i = 0; i < readers; ++i)
            {
                // Readers and drivers are both listed in node install order, so reader i and
                // driver i stand for the same node.
                SmartphoneDriver.installDevice();
            }
            form = new MainForm();
            form.Show();
            // Processes the messages queued by showing the form before the test reads its
            // controls.
            Application.DoEvents();
        }

        private T Get<T>(string name) where T : Control
        {
            // The search covers nested controls such as those on tab pages; a missing name fails
            // on the index.
            return (T)form.Controls.Find(name, true)[0];
        }

        private string Log
        {
            get { return Get<TextBox>("logText").Text; }
        }

        private string State
        {
            get { return Get<Label>("stateLbl").Text; }
        }

        private void Click(string button)
        {
            Get<Button>(button).PerformClick();
        }

        private static bool WaitFor(Func<bool> done)
        {
            // Six seconds leaves room for the two-second phone answer and the two-second discovery
            // timeouts used below.
            var until = DateTime.UtcNow.AddSeconds(6);
            while (!done())
            {
                // Returns false rather than throwing, so the calling assert reports the failure.
                if (DateTime.UtcNow > until) return false;
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return true;
        }

        private static SmartphoneReader OpenReader(int index)
        {
            var reader = SmartphoneReader.getReadersList()[index];
            // Opens the node; the calls that need an open node are refused until then.
            reader.Open();
            return reader;
        }

        private static void PairByEcdh(SmartphoneReader reader)
        {
            string label = null;
            // doDHPairing waits for the phone's answer and returns the code, and approving that
            // same code makes the phone the reader's card.
            reader.approveDHCode(reader.doDHPairing(10, ref label));
        }

        [Fact]
        public void Start_ConnectsToTheFirstReaderOrSaysThereIsNone()
        {
            Start(0);
            Assert.Contains("No devices found, stopping!", Log);
            // Start overwrites the form field, so this form is disposed here, as Dispose reaches
            // only the last one.
            form.Dispose();

            Start(2);
            var first = SmartphoneReader.getReadersList()[0].devName;
            Assert.Contains("Found device: " + first, Log);
            Assert.Contains("Connected to device. Card state: ABSENT", Log);
            Assert.Equal(first, Get<ComboBox>("devList").SelectedItem.ToString());
        }

        [Fact]
        public void AddDevice_InstallsAReaderAndListsIt()
        {
            Start(0);
            Click("addBtn");
            Assert.Contains("Device installation result: 0", Log);
            Assert.Contains("Smartphone Virtual Reader discovery", VirtualReaderDevice.FirewallRules);
            Assert.Contains("Smartphone Virtual Reader pairing", VirtualReaderDevice.FirewallRules);
            Assert.Single(Get<ComboBox>("devList").Items);
            Assert.Contains("Connected to device.", Log);
        }

        [Fact]
        public void PickingAReader_ConnectsToItAndClosesThePrevious()
        {
            Start(2);
            Get<ComboBox>("devList").SelectedIndex = 1;
            // Splitting on the phrase gives one more piece than it has occurrences: 3 pieces mean
            // two connections, one at start and one after the pick.
            Assert.Equal(2, Log.Split(new[] { "Connected to device." }, StringSplitOptions.None).Length - 1);
            var readers = SmartphoneReader.getReadersList();
            // The form closed node 0, so a state query on it is refused and haveCard throws.
            Assert.Throws<InvalidOperationException>(() => readers[0].haveCard());
            Assert.False(readers[1].haveCard());
        }

        [Fact]
        public void StateLabel_FollowsTheReader()
        {
            Start(1);
            Assert.True(WaitFor(() => State == "ABSENT"));
            PairByEcdh(OpenReader(0));
            Assert.True(WaitFor(() => State == "PRESENT"));
            Assert.Equal(VirtualReaderDevice.PhoneName, Get<Label>("deviceName").Text);
            SmartphoneDriver.getDriversList()[0].removeDevice();
            // With the node removed, every state query is refused, which the label shows as
            // UNKNOWN.
            Assert.True(WaitFor(() => State == "UNKNOWN"));
        }

        [Fact]
        public void Discovery_EndsAtItsTimeoutOrWhenDisabled()
        {
            Start(1);
            Get<TabControl>("pairingTabs").SelectedIndex = 1;
            // A two-second discovery ends on its own, so the label falls back to ABSENT without a
            // click.
            Get<NumericUpDown>("discTimeout").Value = 2;
            Click("discEnable");
            Assert.True(WaitFor(() => State == "DISCOVER"));
            Assert.True(WaitFor(() => State == "ABSENT"));

            Get<NumericUpDown>("discTimeout").Value = 60;
            Click("discEnable");
            Assert.True(WaitFor(() => State == "DISCOVER"));
            Click("discDisable");
            Assert.True(WaitFor(() => State == "ABSENT"));
            Assert.Contains("Disabling discovery", Log);
        }

        [Fact]
        public void Ecdh_ApprovedCodePairsThePhoneAndStopEndsThePairing()
        {
            Start(1);
            var reader = OpenReader(0);
            string label = null;

            // No: the handler stops the pairing.
            reader.doDHPairing(10, ref label);
            reader.stopPairing();
            // stopPairing clears the pairing's end time, so no pairing is in progress.
            Assert.False(reader.pairingInProgress());

            // Yes: the handler approves the code.
            uint code = reader.doDHPairing(10, ref label);
            Assert.Equal(VirtualReaderDevice.PhoneName, label);
            // The code is a hash value taken modulo 1000000.
            Assert.InRange(code, 0u, 999999u);
            reader.approveDHCode(code);
            Assert.True(reader.haveCard());
            Assert.Equal(label, reader.pairingName);

            // ECDH Stop while the pairing waits for the phone.
            var pairing = Task.Run(() => { string l = null; return reader.doDHPairing(10, ref l); });
            // Waiting until the pairing has begun makes sure the Stop click ends this pairing and
            // is not taken before it starts.
            Assert.True(WaitFor(() => reader.pairingInProgress()));
            Get<TabControl>("pairingTabs").SelectedIndex = 1;
            Click("ecdhStop");
            // The stop wakes the waiting pairing, which finds its end time changed and is refused;
            // the task's exception arrives wrapped in AggregateException.
            var error = Assert.Throws<AggregateException>(() => pairing.Wait());
            Assert.Equal("Reader doDHPairing failed", error.InnerException.Message);
            Assert.Contains("Stopping pairing", Log);
        }

        [Fact]
        public void EjectKey_RemovesTheCardAndLogsWhenThereIsNone()
        {
            Start(1);
            var reader = OpenReader(0);
            PairByEcdh(reader);
            Click("ejectBtn");
            Assert.False(reader.haveCard());
            Click("ejectBtn");
            // The first eject removed the card, so the second is refused and the form logs the
            // error.
            Assert.Contains("Error: Reader eject failed", Log);
        }

        [Fact]
        public void RemoveDevice_StopsPairingAndRemovesTheConnectedReader()
        {
            Start(2);
            var second = SmartphoneReader.getReadersList()[1].devName;
            Click("pairingBtn");
            // Removing the device while pairing runs stops the pairing first, which the log and
            // the button text show.
            Click("removeBtn");
            Assert.Contains("Stopping pairing", Log);
            Assert.Equal("&Start pairing", Get<Button>("pairingBtn").Text);
            Assert.Single(SmartphoneDriver.getDriversList());
            // Once node 0 is gone, the old second reader is the only one left and is selected.
            Assert.Equal(second, Get<ComboBox>("devList").SelectedItem.ToString());
        }

        [Fact]
        public void Clear_EmptiesTheLog()
        {
            Start(0);
            Click("clearBtn");
            Assert.Equal("", Log);
        }

        [Fact]
        public void JpakePairing_ShowsTheSeedUntilThePhoneCompletesIt()
        {
            Start(1);
            Click("pairingBtn");
            var seed = Get<Label>("pairingSeedLbl").Text;
            // The seed is 6 random bytes in hex without dashes, 12 uppercase digits.
            Assert.Matches("^[0-9A-F]{12}$", seed);
            Assert.NotNull(Get<PictureBox>("pairingSeedQrCode").Image);
            Assert.Equal("&Stop pairing", Get<Button>("pairingBtn").Text);
            Assert.True(WaitFor(() => State == "PAIRING"));
            // The JPAKE pairing completes when the node is next looked up after the answer delay,
            // and the phone becomes the card.
            Assert.True(WaitFor(() => State == "PRESENT"));
            Assert.Equal(VirtualReaderDevice.PhoneName, Get<Label>("deviceName").Text);

            Click("pairingBtn");
            Assert.Equal("&Start pairing", Get<Button>("pairingBtn").Text);
            Assert.Equal("", Get<Label>("pairingSeedLbl").Text);
            Click("pairingBtn");
            // Each start hands back a fresh random seed.
            Assert.NotEqual(seed, Get<Label>("pairingSeedLbl").Text);
        }

        [Fact]
        public void RefusedReaderCalls_Throw()
        {
            // No form is opened here, so the reader stays closed until Open below.
            SmartphoneDriver.installDevice();
            var reader = SmartphoneReader.getReadersList()[0];
            var error = Assert.Throws<InvalidOperationException>(() => reader.haveCard());
            Assert.Equal("Reader haveCard failed", error.Message);

            reader.Open();
            // With no paired phone the native name is null.
            Assert.Throws<InvalidOperationException>(() => reader.pairingName);
            // No pairing is running, so the code is refused.
            Assert.Throws<InvalidOperationException>(() => reader.approveDHCode(0));
            string label = null;
            // A one-second timeout ends before the two-second answer delay, so the pairing is
            // refused.
            Assert.Throws<InvalidOperationException>(() => reader.doDHPairing(1, ref label));

            uint code = reader.doDHPairing(10, ref label);
            // A wrong code is refused, and the approval ends the pairing first, so it is over and
            // no card is present.
            Assert.Throws<InvalidOperationException>(() => reader.approveDHCode((code + 1) % 1000000));
            Assert.False(reader.pairingInProgress());
            Assert.False(reader.haveCard());

            var driver = SmartphoneDriver.getDriversList()[0];
            driver.removeDevice();
            // After removal the node is gone, so opening it and removing it again are both
            // refused.
            Assert.Throws<InvalidOperationException>(() => reader.Open());
            error = Assert.Throws<InvalidOperationException>(() => driver.removeDevice());
            Assert.Equal("Reader removeDevice failed", error.Message);
        }
    }
}
