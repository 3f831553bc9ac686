/*
 * Drives the batch-file, hex-upload and port-scan jobs of FormUSBdll through FormDriver against
 * the simulated incubators. Each test picks a file or starts a scan, runs the message loop until
 * the timer for that job stops, then checks the log window, the recorded message boxes and the
 * controls the job left behind. The STANDIN_PORTS value passed to FormDriver decides which ports
 * answer, and with which device ID and floor count.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace IncubatorShaker.Tests
{
    // Open Batch File and Find Incubator Shakers @ Com Ports
    public class BatchAndScanTests
    {
        [Fact]
        public void BatchFilePlaysEveryLineWithLoopAndFloorChange()
        {
            // COM5:2:2 gives device 2 two floors, so the floor change to 1 reaches a floor that
            // answers.
            using (FormDriver ui = new FormDriver("COM5:2:2"))
            {
                ui.OpenPort1();
                ui.FileToPick = Path.Combine(ui.Folder, "batch.txt");
                // The lines between BATCHB 0002 and BATCHE run twice and BATCHG 1 moves to floor
                // 1, so the log holds the floor 0 RFV reply, two RAT1 answers of 250 (heating is
                // off) and then the floor 1 RFV reply.
                File.WriteAllLines(ui.FileToPick, new[] { "RFV", "BATCHB 0002", "RAT1", "BATCHE", "BATCHG 1", "RFV" });
                ui.Click("bOpenBatchFile");
                Assert.True(ui.Until(() => !ui.Timer("timerBatchMode"), 20000));
                Assert.Equal("STANDIN INCUBATOR V1.0 ID2 FLOOR0" + "250" + "250" + "STANDIN INCUBATOR V1.0 ID2 FLOOR1", ui.Log);
                Assert.Equal("1", ui.Text("cmbFloor"));
            }
        }

        [Fact]
        public void UnknownControlLineShowsItsMessageAndACancelChangesNothing()
        {
            using (FormDriver ui = new FormDriver())
            {
                ui.OpenPort1();
                // FileToPick is still null, so the driver cancels the file dialog and no batch run
                // starts.
                ui.Click("bOpenBatchFile");
                Assert.False(ui.Timer("timerBatchMode"));

                ui.FileToPick = Path.Combine(ui.Folder, "batch.txt");
                File.WriteAllLines(ui.FileToPick, new[] { "BATCHQ", "RFV" });
                ui.Click("bOpenBatchFile");
                Assert.True(ui.Until(() => !ui.Timer("timerBatchMode"), 20000));
                // BATCHQ is reported in a box, and the run still goes on to send RFV and log its
                // reply.
                Assert.Equal(new[] { "Unknown Batchmode Command" }, ui.Boxes);
                Assert.Equal("STANDIN INCUBATOR V1.0 ID2 FLOOR0", ui.Log);
            }
        }

        [Fact]
        public void UploadRunsTheProgressBarToItsEnd()
        {
            using (FormDriver ui = new FormDriver())
            {
                ui.OpenPort1();
                // With cUpload checked, the chosen file is sent line by line as an upload instead
                // of being run as a batch.
                ui.Field<CheckBox>("cUpload").Checked = true;
                ui.FileToPick = Path.Combine(ui.Folder, "firmware.hex");
                File.WriteAllLines(ui.FileToPick, new[] {
                    ":10010000214601360121470136007EFE09D2190140",
                    ":100110002146017E17C20001FF5F16002148011928",
                    ":00000001FF" });
                ui.Click("bOpenBatchFile");
                Assert.True(ui.Until(() => !ui.Timer("timerBatchMode"), 20000));
                ProgressBar progress = ui.Field<ProgressBar>("progressUpload");
                Assert.Equal(3, progress.Maximum);
                Assert.Equal(3, progress.Value);
                Assert.Equal("ERR_CMD_CODE_END_OF_HEX_FILE", ui.Text("lError"));
            }
        }

        [Fact]
        public void ScanFindsTheIncubatorsAndSetsTheTabs()
        {
            // COM9 holds device 4; the scan asks for device 2, the first tab's ID
            using (FormDriver ui = new FormDriver("COM5:2:1 COM7:2:3 COM9:4:1"))
            {
                ui.Click("bInitComPorts");
                Assert.True(ui.Until(() => !ui.Timer("timerComPortScan"), 20000));
                Assert.True(ui.Timer("timerISR"));
                // Each port that answers gets one line with its floor count and the RFV reply of
                // every floor, T00 to T02 for the three-floor COM7.
                Assert.Equal("COM5: Device ID 2, 1 floor(s), T00: STANDIN INCUBATOR V1.0 ID2 FLOOR0\n"
                    + "COM7: Device ID 2, 3 floor(s), T00: STANDIN INCUBATOR V1.0 ID2 FLOOR0, "
                    + "T01: STANDIN INCUBATOR V1.0 ID2 FLOOR1, T02: STANDIN INCUBATOR V1.0 ID2 FLOOR2\n", ui.Log);
                // The ports that answer fill the tabs' port boxes in scan order.
                Assert.Equal("COM5", ui.Text("cmbPortName"));
                Assert.Equal("COM7", ui.Text("cmbPortName2"));

                // tab 2 then talks to the second incubator, the one with three floors
                ui.OpenPort1();
                // Floor 2 exists only on COM7, so a reply ending in FLOOR2 shows that tab 2 was
                // set to that port.
                ui.SetText("cmbFloor2", "2");
                ui.Click("bOpen2");
                Assert.True(ui.Until(() => ui.Log.EndsWith("ID2 FLOOR2")));
            }
        }
    }
}
