using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using USBdllTest;
using Xunit;

namespace IncubatorShaker.Tests
{
    // The jobs of FormUSBdll on the stand-in incubator (COM5, device 2 unless a test says else).
    public class FormJobTests
    {
        [Fact]
        public void StartShowsTheMainWindowWithFiveTabs()
        {
            using (FormDriver ui = new FormDriver())
            {
                Assert.Equal("Incubator Shaker Control", ui.Form.Text);
                Assert.True(ui.Form.Visible);
                Assert.Equal(5, ui.Field<TabControl>("tabControl").TabPages.Count);
                Assert.NotNull(ui.Form.Icon);
                Assert.NotNull(ui.Field<PictureBox>("pictureBox1").Image);
            }
        }

        [Fact]
        public void OpenAndClosePort1WritesTheLogFile()
        {
            using (FormDriver ui = new FormDriver("COM7:2:1"))
            {
                // COM5, the default, has no incubator here
                ui.Click("bOpen");
                // The failure shows a box, which the driver records and closes, and the send
                // buttons stay disabled.
                Assert.Contains(ui.Boxes, b => b.StartsWith("Error opening file or port"));
                Assert.False(ui.Field<Button>("bDllRFV").Enabled);

                // After the pick the form rebuilds the list from the ports that exist, leaving
                // COM7 as its only item.
                ui.SelectPort("cmbPortName", "COM7");
                Assert.Equal(new object[] { "COM7" }, ui.Field<ComboBox>("cmbPortName").Items.Cast<object>());
                ui.OpenPort1();
                Assert.True(ui.Field<Button>("bClose").Enabled && ui.Field<Button>("bDllRFV").Enabled && ui.Field<Button>("bShake").Enabled);
                // Opening port 1 creates exactly one file, in the current directory that
                // FormDriver set to the test folder.
                string file = Directory.GetFiles(ui.Folder).Single();
                Assert.Matches(@"^logfileIncUSB\d{4}-\d{1,2}-\d{1,2}_\d{1,2}h\d{1,2}\.txt$", Path.GetFileName(file));
                ui.SendCom("RFV");

                ui.Click("bClose");
                Assert.True(ui.Field<Button>("bOpen").Enabled);
                Assert.False(ui.Field<Button>("bClose").Enabled || ui.Field<Button>("bDllRFV").Enabled || ui.Field<Button>("bShake").Enabled);
                // FileShare.ReadWrite is needed because the form's writer still holds the log
                // open; FormDriver disposes that writer only at the end.
                using (FileStream stream = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    string log = new StreamReader(stream).ReadToEnd();
                    Assert.StartsWith("Selnovik Incubator logfile", log);
                    Assert.Contains("RFV, Msg OK, STANDIN INCUBATOR V1.0 ID2 FLOOR0", log);
                }
            }
        }

        [Fact]
        public void FreeCommandShowsTheReplyAndItsStatus()
        {
            using (FormDriver ui = new FormDriver())
            {
                ui.OpenPort1();
                // The log shows only the reply's payload after a newline, without the length byte,
                // status, end marker or CRC; status ' ' is shown as Msg OK.
                Assert.Equal("\nSTANDIN INCUBATOR V1.0 ID2 FLOOR0", ui.SendCom("RFV"));
                Assert.Equal("Msg OK", ui.Text("lError"));

                // Enter with '+' sends AOD
                int before = ui.Log.Length;
                // OnKeyPress is protected, so reflection is used to deliver the '+' key. The AOD
                // reply has an empty payload, which leaves only a newline after the arrow.
                typeof(Control).GetMethod("OnKeyPress", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(ui.Field<TextBox>("textCommand"), new object[] { new KeyPressEventArgs('+') });
                Assert.True(ui.Until(() => ui.Log.Length > before + "AOD --> ".Length));
                Assert.Equal("AOD --> \n", ui.Log.Substring(before));

                // T0X sends floor 'X', the master, whatever the floor box says
                ui.SetText("cmbFloor", "3");
                ui.Field<CheckBox>("cBT0X").Checked = true;
                Assert.EndsWith("FLOOR0", ui.SendCom("RFV"));
                Assert.Equal("Msg OK", ui.Text("lError"));
                ui.Field<CheckBox>("cBT0X").Checked = false;
                ui.SetText("cmbFloor", "0");

                ui.Field<CheckBox>("cbChecksum").Checked = false;
                Assert.EndsWith("FLOOR0", ui.SendCom("RFV"));
                Assert.Equal("Msg OK", ui.Text("lError"));

                // Hex Output shows the whole reply: ... status ' ' (20), end marker 96 (60), CRC
                ui.Field<CheckBox>("cbHex").Checked = true;
                // The length byte reads 03, that is, no payload plus 3. Every byte is printed as
                // two hex digits and a space.
                Assert.Matches(@"^\n03 20 60 [0-9A-F]{2} $", ui.SendCom("AID"));
            }
        }

        [Fact]
        public void DrawerSequencesOpenAndCloseTheDrawer()
        {
            using (FormDriver ui = new FormDriver())
            {
                ui.OpenPort1();
                ui.Sequence("bOpenDrawer");
                // RLR reads back the drawer state that the sequences set: 1 for open, 0 for
                // closed.
                Assert.Equal("\n1", ui.SendCom("RLR"));
                ui.Sequence("bCloseDrawer");
                Assert.Equal("\n0", ui.SendCom("RLR"));
            }
        }

        [Fact]
        public void ShakeStartsAndStopsTheShaker()
        {
            using (FormDriver ui = new FormDriver())
            {
                ui.OpenPort1();
                // Reading back gives 175 on both axes while shaking, so the frequency set before
                // Shake ends up in both SFX and SFY.
                ui.SetText("textBFrequ", "175");
                ui.Sequence("bShake");
                Assert.Equal("Stop Shaking", ui.Text("bShake"));
                ui.Sequence("bReadFrequ");
                Assert.Equal("175", ui.Text("textBXAxis"));
                Assert.Equal("175", ui.Text("textBYAxis"));

                // The stop runs on timerSimpleReply, not timerPollCom, so the test waits for that
                // timer.
                ui.Click("bShake");
                Assert.True(ui.Until(() => !ui.Timer("timerSimpleReply")));
                Assert.Equal("Shake", ui.Text("bShake"));
                ui.Sequence("bReadFrequ");
                Assert.Equal("0", ui.Text("textBXAxis"));
            }
        }

        [Fact]
        public void HeatStartsAndStopsTheHeater()
        {
            using (FormDriver ui = new FormDriver())
            {
                ui.OpenPort1();
                // RAT answers with the STT value, 372, only while heating is on, and with 250
                // otherwise.
                ui.SetText("textBTemp", "372");
                ui.Sequence("bHeat");
                Assert.Equal("Stop Heating", ui.Text("bHeat"));
                ui.Sequence("bReadTemp");
                Assert.Equal("372", ui.Text("textBSensor1"));

                ui.Click("bHeat");
                Assert.True(ui.Until(() => !ui.Timer("timerSimpleReply")));
                ui.Sequence("bReadTemp");
                Assert.Equal("250", ui.Text("textBSensor1"));
            }
        }

        [Fact]
        public void ReadFrequenciesFillsTheXAndYAxis()
        {
            using (FormDriver ui = new FormDriver())
            {
                ui.OpenPort1();
                ui.SendCom("SFX100");
                ui.SendCom("SFY120");
                ui.SendCom("ASE1");
                ui.Sequence("bReadFrequ");
                Assert.Equal("100", ui.Text("textBXAxis"));
                Assert.Equal("120", ui.Text("textBYAxis"));
                // Stops the shaker again, so this shared incubator is left in its starting state.
                ui.SendCom("ASE0");
            }
        }

        [Fact]
        public void ReadTemperaturesFillsTheThreeSensors()
        {
            using (FormDriver ui = new FormDriver())
            {
                ui.OpenPort1();
                ui.Sequence("bReadTemp");
                Assert.Equal(new[] { "250", "250", "250" }, new[] { ui.Text("textBSensor1"), ui.Text("textBSensor2"), ui.Text("textBSensor3") });
            }
        }

        [Fact]
        public void ReportErrorFlagsDecodesTheDeviceFlags()
        {
            using (FormDriver ui = new FormDriver())
            {
                ui.OpenPort1();
                ui.SetText("textBAmplitude", "0");
                ui.Sequence("bShake");
                // Clearing lREF first makes the wait see the new decode rather than an earlier
                // text.
                ui.SetText("lREF", "");
                ui.Click("bREF");
                Assert.True(ui.Until(() => ui.Text("lREF") != ""));
                Assert.Equal("No Shaker movement X-Axis detected\nNo Shaker movement Y-Axis detected\n", ui.Text("lREF"));

                // Stopping the shaker clears both flags, which decodes as No Error.
                ui.Click("bShake");
                Assert.True(ui.Until(() => !ui.Timer("timerSimpleReply")));
                ui.Click("bREF");
                Assert.True(ui.Until(() => ui.Text("lREF") == "No Error"));
            }
        }

        [Fact]
        public void Port2OpensSendsAndCloses()
        {
            // COM7 holds device 4 with three floors, so that device's floor 2 answers only through
            // port 2.
            using (FormDriver ui = new FormDriver("COM5:2:1 COM7:4:3"))
            {
                // port 2 before port 1, whose open creates the log file: the reply still shows
                ui.SelectPort("cmbPortName2", "COM7");
                ui.SetText("cmbDeviceID2", "4");
                ui.SetText("cmbFloor2", "2");
                ui.Click("bOpen2");
                Assert.True(ui.Until(() => ui.Log.EndsWith("STANDIN INCUBATOR V1.0 ID4 FLOOR2")));
                Assert.True(ui.Field<Button>("bSend2").Enabled);
                ui.OpenPort1();

                int before = ui.Log.Length;
                ui.SetText("tBSend2", "RLR");
                ui.Click("bSend2");
                Assert.True(ui.Until(() => ui.Log.Length > before + "RLR --> ".Length));
                // This device's drawer has never been opened, so RLR answers 0.
                Assert.Equal("RLR --> \n0", ui.Log.Substring(before));

                ui.Click("bClose2");
                Assert.False(ui.Field<Button>("bSend2").Enabled);
                Assert.True(ui.Field<Button>("bOpen2").Enabled);
            }
        }

        [Fact]
        public void LightBarrierShowsTheDrawerState()
        {
            using (FormDriver ui = new FormDriver())
            {
                ui.OpenPort1();
                // The drawer is closed first, since an earlier test on the same shared incubator
                // may have left it open.
                ui.Sequence("bCloseDrawer");
                // The button switches RLR polling on and off. With the drawer closed the indicator
                // shows a green '+' and the picture's top-left pixel has a red value of 255.
                ui.Click("bLichtSchranke");
                Assert.True(ui.Until(() => ui.Text("bLSShow") == "+"));
                Assert.Equal(Color.Green, ui.Field<Button>("bLSShow").BackColor);
                Assert.Equal(255, ((Bitmap)ui.Field<PictureBox>("pictureBox1").Image).GetPixel(0, 0).R);
                ui.Click("bLichtSchranke");
                ui.Until(() => false, 300);     // the last RLR reply comes in

                ui.Sequence("bOpenDrawer");
                ui.Click("bLichtSchranke");
                Assert.True(ui.Until(() => ui.Text("bLSShow") == "-"));
                Assert.Equal(Color.Red, ui.Field<Button>("bLSShow").BackColor);
                // With the drawer open the indicator turns to a red '-' and the pixel's red value
                // drops to 128.
                Assert.Equal(128, ((Bitmap)ui.Field<PictureBox>("pictureBox1").Image).GetPixel(0, 0).R);
                ui.Click("bLichtSchranke");
                // Closing the drawer again restores the starting state for later tests.
                ui.Sequence("bCloseDrawer");
            }
        }

        [Fact]
        public void TheLinkOpensTheAboutBox()
        {
            using (FormDriver ui = new FormDriver())
            {
                LinkLabel link = ui.Field<LinkLabel>("linkSELNOVIK");
                // OnLinkClicked is protected, so reflection raises the click. The About box is
                // found open after the call returns, so it was not shown modally, and the driver,
                // which closes only modal boxes, leaves it alone.
                typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(link, new object[] { new LinkLabelLinkClickedEventArgs(link.Links[0]) });
                AboutSelnovik about = Application.OpenForms.OfType<AboutSelnovik>().Single();
                Assert.True(about.Visible);
                Assert.Contains(about.Controls.Cast<Control>(), c => c.Text == "SELNOVIK.com");
                about.Controls.OfType<Button>().Single().PerformClick();
                Assert.True(ui.Until(() => !Application.OpenForms.OfType<AboutSelnovik>().Any()));
            }
        }

        [Fact]
        public void NoAnswerTimesOutAndReleasesTheButtons()
        {
            using (FormDriver ui = new FormDriver())
            {
                ui.OpenPort1();
                ui.SetText("cmbDeviceID", "7");
                ui.Click("bReadTemp");
                Assert.True(ui.Until(() => !ui.Timer("timerPollCom"), 60000));
                Assert.StartsWith("Timeout Communication PollCom", ui.Text("lError"));

                // After the timeout the buttons work again: a read with the right ID fills the
                // sensors, and no box says the form is busy.
                ui.SetText("cmbDeviceID", "2");
                ui.Sequence("bReadTemp");
                Assert.Equal("250", ui.Text("textBSensor3"));
                Assert.Empty(ui.Boxes);
            }
        }

        [Fact]
        public void ErrorHandlerMapsStatusCodesAndAnUnknownCodeBlocksSends()
        {
            using (FormDriver ui = new FormDriver())
            {
                ui.OpenPort1();
                // An unknown command gets status '"', shown as invalid command. STTA has a
                // non-numeric operand and gets '#', invalid operand. Floor 1 does not exist on
                // this device and gets '.', Floor Id error.
                ui.SendCom("XYZ");
                Assert.Equal("invalid command", ui.Text("lError"));
                ui.SendCom("STTA");
                Assert.Equal("invalid operand", ui.Text("lError"));
                ui.SetText("cmbFloor", "1");
                ui.SendCom("RFV");
                Assert.Equal("Floor Id error", ui.Text("lError"));

                ui.Call("errorHandler", '?');
                Assert.Equal("unexpected errorcode", ui.Text("lError"));
                ui.Click("bDllRFV");
                Assert.Equal(new[] { "I am busy" }, ui.Boxes);
            }
        }

        [Fact]
        public void ErrorFlagsListsEverySetBit()
        {
            using (FormDriver ui = new FormDriver())
            {
                // 132 is 128 + 4, so two bits are set and two lines appear; both zero and an empty
                // value give No Error.
                ui.Call("ErrorFlags", "132");
                Assert.Equal("Over swing over warning level of sensor 2 during t1-t2. Additional Bit 13 will be set\n"
                    + "Temperature difference between sensor 1 and 2 reaches warning level\n", ui.Text("lREF"));
                ui.Call("ErrorFlags", "0");
                Assert.Equal("No Error", ui.Text("lREF"));
                ui.Call("ErrorFlags", "");
                Assert.Equal("No Error", ui.Text("lREF"));
            }
        }
    }
}
