// Stand-in for the serial (USB) line: the members of System.IO.Ports.SerialPort that the code
// calls, wired to a SimulatedIncubator instead of a device. The setting STANDIN_PORTS says which
// ports have an incubator: "name:deviceID:floors" entries, e.g. "COM5:2:1 COM7:4:3"; unset it is
// "COM5:2:1". Replies arrive on a background thread and raise DataReceived, as on a real port.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Threading;

namespace Stubs
{
    public class StandInSerialPort
    {
        static readonly Dictionary<string, SimulatedIncubator> incubators = new Dictionary<string, SimulatedIncubator>();

        readonly List<byte> received = new List<byte>();
        SimulatedIncubator incubator;

        public string PortName { get; set; } = "COM1";
        public int BaudRate { get; set; } = 9600;
        public int DataBits { get; set; } = 8;
        public StopBits StopBits { get; set; } = StopBits.One;
        public Parity Parity { get; set; } = Parity.None;
        /// <summary>
        /// Stored but not used: DataReceived fires once for each whole reply, whereas SerialPort
        /// raises it when at least this many bytes wait in its buffer.
        /// </summary>
        public int ReceivedBytesThreshold { get; set; } = 1;
        public bool IsOpen { get; private set; }

        public event SerialDataReceivedEventHandler DataReceived;

        static string[] Setting()
        {
            string setting = Environment.GetEnvironmentVariable("STANDIN_PORTS");
            if (string.IsNullOrWhiteSpace(setting))
                setting = "COM5:2:1";
            return setting.Split(new[] { ' ', ',', ';' }, StringSplitOptions.RemoveEmptyEntries);
        }

        public static string[] GetPortNames()
        {
            return Setting().Select(entry => entry.Split(':')[0]).ToArray();
        }

        public void Open()
        {
            if (IsOpen)
                throw new InvalidOperationException("The port is already open.");
            string entry = Setting().FirstOrDefault(e => e.Split(':')[0] == PortName);
            if (entry == null)
                throw new IOException("The port '" + PortName + "' does not exist.");
            lock (incubators)
            {
                if (!incubators.TryGetValue(entry, out incubator))
                {
                    string[] parts = entry.Split(':');
                    incubator = new SimulatedIncubator(int.Parse(parts[1]), int.Parse(parts[2]));
                    incubators[entry] = incubator;
                }
            }
            IsOpen = true;
        }

        public void Close()
        {
            IsOpen = false;
            lock (received)
                received.Clear();
        }

        public virtual void Write(byte[] buffer, int offset, int count)
        {
            if (!IsOpen)
                throw new InvalidOperationException("The port is closed.");
            byte[] frame = new byte[count];
            Array.Copy(buffer, offset, frame, 0, count);
            byte[] reply = incubator.Receive(frame);
            if (reply != null)
                ThreadPool.QueueUserWorkItem(_ => Arrive(reply));
        }

        void Arrive(byte[] reply)
        {
            lock (received)
            {
                if (!IsOpen)
                    return;
                received.AddRange(reply);
                // The handlers in the code never read the event arguments.
                if (DataReceived != null)
                    DataReceived(this, null);
            }
        }

        public int BytesToRead
        {
            get
            {
                if (!IsOpen)
                    throw new InvalidOperationException("The port is closed.");
                lock (received)
                    return received.Count;
            }
        }

        /// <summary>
        /// Returns 0 at once when nothing has arrived; SerialPort's Read instead waits for a byte
        /// until ReadTimeout and throws TimeoutException when it expires.
        /// </summary>
        public int Read(byte[] buffer, int offset, int count)
        {
            if (!IsOpen)
                throw new InvalidOperationException("The port is closed.");
            lock (received)
            {
                count = Math.Min(count, received.Count);
                received.CopyTo(0, buffer, offset, count);
                received.RemoveRange(0, count);
                return count;
            }
        }
    }
}
