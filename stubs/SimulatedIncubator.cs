// Stand-in for an incubator shaker stack at the end of the serial line: it takes the frames that
// Com.sendMsg / Com.sendMsgconCS write and answers from what it receives and its own state.
// Frame in:  [6+n] [0x30+device] [0xC3+n] 'T' '0' [0x30+floor] [n command bytes] ([crc])
// Reply:     [length] [payload] [status] 96 [crc]; status ' ' is "Msg OK"
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Stubs
{
    public class SimulatedIncubator
    {
        class Floor
        {
            public readonly Dictionary<string, int> settings = new Dictionary<string, int>();
            public bool drawerOpen, heating, shaking;

            public int Setting(string name)
            {
                int value;
                return settings.TryGetValue(name, out value) ? value : 0;
            }
        }

        readonly int deviceID;
        readonly Floor[] floors;

        public SimulatedIncubator(int deviceID, int nrOfFloors)
        {
            this.deviceID = deviceID;
            floors = new Floor[nrOfFloors];
            for (int i = 0; i < nrOfFloors; i++)
                floors[i] = new Floor();
        }

        static byte Crc8(IEnumerable<byte> bytes)
        {
            byte crc = 0xA1;
            foreach (byte value in bytes)
            {
                byte data = value;
                for (int bit = 0; bit < 8; bit++, data >>= 1)
                    crc = (byte)(((data ^ crc) & 1) == 1 ? ((crc ^ 0x18) >> 1) | 0x80 : crc >> 1);
            }
            return crc;
        }

        /// <summary>Returns the reply to one frame, or null when the frame is not for this device.</summary>
        public byte[] Receive(byte[] frame)
        {
            if (frame.Length < 6 || frame[1] - 0x30 != deviceID)
                return null;
            int length = frame[0];
            bool withCrc = frame.Length == length + 1;
            if (length < 6 || (frame.Length != length && !withCrc) || (withCrc && Crc8(frame.Take(length)) != frame[length]))
                return Reply("", '$');
            int floor = frame[5] - 0x30;
            if (floor == 40)    // 'X': the master
                floor = 0;
            if (floor < 0 || floor >= floors.Length)
                return Reply("", '.');
            string command = Encoding.ASCII.GetString(frame, 6, length - 6);
            lock (floors[floor])
                return Execute(floors[floor], floor, command);
        }

        byte[] Execute(Floor state, int floor, string command)
        {
            if (command.StartsWith(":"))
                return IntelHexLine(command);
            if (command.StartsWith("RFV"))
                return Reply("STANDIN INCUBATOR V1.0 ID" + deviceID + " FLOOR" + floor, ' ');
            string name = command.Length >= 3 ? command.Substring(0, 3) : command;
            string operand = command.Substring(name.Length);
            int number;
            bool isNumber = int.TryParse(operand, NumberStyles.None, CultureInfo.InvariantCulture, out number);
            switch (command)
            {
                case "AID": return Reply("", ' ');
                case "AOD": state.drawerOpen = true; return Reply("", ' ');
                case "ACD": state.drawerOpen = false; return Reply("", ' ');
                case "RAT":
                case "RAT1":
                case "RAT2":
                case "RAT3":
                    return Reply((state.heating ? state.Setting("STT") : 250).ToString(CultureInfo.InvariantCulture), ' ');
                case "SHE1": state.heating = true; return Reply("", ' ');
                case "SHE0": state.heating = false; return Reply("", ' ');
                case "ASE1": state.shaking = true; return Reply("", ' ');
                case "ASE0": state.shaking = false; return Reply("", ' ');
                case "RFX1": return Reply((state.shaking ? state.Setting("SFX") : 0).ToString(CultureInfo.InvariantCulture), ' ');
                case "RFY1": return Reply((state.shaking ? state.Setting("SFY") : 0).ToString(CultureInfo.InvariantCulture), ' ');
                case "REF": return Reply(ErrorFlags(state).ToString(CultureInfo.InvariantCulture), ' ');
                case "RLR": return Reply(state.drawerOpen ? "1" : "0", ' ');
            }
            switch (name)
            {
                case "SMT":
                case "STT":
                case "SAX":
                case "SAY":
                case "SFX":
                case "SFY":
                case "SPS":
                    if (!isNumber)
                        return Reply("", '#');
                    state.settings[name] = number;
                    return Reply("", ' ');
            }
            return Reply("", '"');
        }

        static int ErrorFlags(Floor state)
        {
            int flags = 0;
            if (state.shaking && state.Setting("SAX") == 0)
                flags |= 262144;    // no shaker movement X-Axis
            if (state.shaking && state.Setting("SAY") == 0)
                flags |= 524288;    // no shaker movement Y-Axis
            return flags;
        }

        // One line of an upload: ':' then hex pairs whose sum, checksum included, is 0 mod 256.
        static byte[] IntelHexLine(string line)
        {
            string hex = line.Substring(1);
            byte[] bytes = new byte[hex.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
                if (!byte.TryParse(hex.Substring(2 * i, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out bytes[i]))
                    return Reply("", '+');
            if (hex.Length % 2 != 0 || bytes.Length < 5 || bytes.Sum(b => b) % 256 != 0)
                return Reply("", '+');
            return Reply("", bytes[3] == 1 ? 'R' : 'U');
        }

        static byte[] Reply(string payload, char status)
        {
            List<byte> reply = new List<byte>();
            reply.Add((byte)(payload.Length + 3));
            reply.AddRange(Encoding.ASCII.GetBytes(payload));
            reply.Add((byte)status);
            reply.Add(96);
            reply.Add(Crc8(reply));
            return reply.ToArray();
        }
    }
}
