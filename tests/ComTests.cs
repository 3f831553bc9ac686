/*
 * Checks the library Com through its SelnovikIncubatorInterface: the codes its calls return and
 * the reply text readCom gives. It also compares the bytes that the library Com and the form's Com
 * write for one RFV command with a fixed frame. Recording ports take the place of comport, so the
 * written bytes can be inspected instead of reaching a simulated incubator.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading;
using IncubatorCom;
using Xunit;

namespace IncubatorShaker.Tests
{
    // The COM object and the frames that both Com classes write.
    public class ComTests
    {
        // RFV to device 2, floor 0: length 6+3, '2', 0xC3+3, 'T', '0', '0', "RFV", CRC (seed 0xA1)
        static readonly byte[] RfvFrame = { 0x09, 0x32, 0xC6, 0x54, 0x30, 0x30, 0x52, 0x46, 0x56, 0x04 };

        class RecordingPort : IncubatorCom.SerialPort
        {
            public byte[] Written;
            public override void Write(byte[] buffer, int offset, int count) { Written = buffer.Skip(offset).Take(count).ToArray(); }
        }

        class FormRecordingPort : USBdllTest.SerialPort
        {
            public byte[] Written;
            public override void Write(byte[] buffer, int offset, int count) { Written = buffer.Skip(offset).Take(count).ToArray(); }
        }

        [Fact]
        public void ComClientOpensSendsReadsAndCloses()
        {
            Environment.SetEnvironmentVariable("STANDIN_PORTS", "COM5:2:1");
            SelnovikIncubatorInterface incubator = new Com();
            Assert.Equal(new[] { "COM5" }, incubator.GetPortNames());
            // COM9 is not listed in STANDIN_PORTS, so opening it fails with 170. COM5 then opens
            // with 77, a second open of it returns 255, and closeCom later gives 99.
            Assert.Equal(170, incubator.openCom("COM9"));
            Assert.Equal(77, incubator.openCom("COM5"));
            try
            {
                Assert.Equal(255, incubator.openCom("COM5"));
                Assert.Equal(0x58, incubator.sendMsg(Encoding.ASCII.GetBytes("RFV"), 3, 2, 0));
                string reply = "";
                // The reply comes in on a thread-pool thread, so readCom is polled every 10 ms,
                // for about 2 s at most, until it returns text.
                for (int i = 0; i < 200 && reply == ""; i++)
                {
                    Thread.Sleep(10);
                    reply = incubator.readCom();
                }
                // [length] [payload] [status] 96 [crc], then the '\n' readCom adds
                Assert.StartsWith("$STANDIN INCUBATOR V1.0 ID2 FLOOR0 `", reply);
                // The length byte is 33 payload bytes + 3 = 36, shown as '$'. With the status, the
                // 96 shown as '`' and the CRC, the reply is 37 bytes, and 38 characters with the
                // newline.
                Assert.Equal(36 + 2, reply.Length);
            }
            finally
            {
                Assert.Equal(99, incubator.closeCom());
            }
            // Closing cleared the received bytes, so nothing is left to read.
            Assert.Equal("Error: no byte to read", incubator.readCom());
        }

        [Fact]
        public void BothComClassesFrameACommandWithTheCrc()
        {
            // Both Com objects are built while only COM5 is listed. COM7 is added before the ports
            // open, because StandInSerialPort.Open reads the setting on each call.
            Environment.SetEnvironmentVariable("STANDIN_PORTS", "COM5:2:1");
            Com library = new Com();
            RecordingPort port = new RecordingPort { PortName = "COM5" };
            // Each Com's public comport field is swapped for a recording port, so the written
            // frames end up in Written.
            library.comport = port;
            USBdllTest.Com form = new USBdllTest.Com();
            FormRecordingPort formPort = new FormRecordingPort { PortName = "COM7" };
            form.comport = formPort;
            Environment.SetEnvironmentVariable("STANDIN_PORTS", "COM5:2:1 COM7:2:1");
            port.Open();
            formPort.Open();
            try
            {
                library.sendMsg(Encoding.ASCII.GetBytes("RFV"), 3, 2, 0);
                Assert.Equal(RfvFrame, port.Written);
                // sendMsgconCS raises lower-case bytes; sendMsg sends the frame without the CRC
                Assert.Equal(0x58, form.sendMsgconCS(Encoding.ASCII.GetBytes("rfv"), 3, 2, 0));
                Assert.Equal(RfvFrame, formPort.Written);
                form.sendMsg(Encoding.ASCII.GetBytes("rfv"), 3, 2, 0);
                // Take(9) drops only the CRC, so the two methods agree on every other byte.
                Assert.Equal(RfvFrame.Take(9), formPort.Written);
            }
            finally
            {
                port.Close();
                formPort.Close();
            }
        }
    }
}
