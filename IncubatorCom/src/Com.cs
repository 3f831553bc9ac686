using System;
using System.IO.Ports;
using System.Runtime.InteropServices;

namespace IncubatorCom
{
    //defines Implementation
    [Guid("80B67656-8A71-496b-82B9-AFFD1578BF77")]
    public interface SelnovikIncubatorInterface
    {

        [DispId(1)]
        int openCom(string PortName);

        [DispId(2)]
        int closeCom();

        [DispId(3)]
        int sendMsg(byte[] instruction, byte MsgLength, byte DeviceID, byte StackFloor);

        [DispId(4)]
        string readCom();

        [DispId(5)]
        string[] GetPortNames();


    }

    //defines the events a COM client can sink; Com raises none yet
    [
        Guid("FED7860A-0E8D-445C-B2FD-7FD3FEE02DA6"),
        InterfaceType(ComInterfaceType.InterfaceIsIDispatch)
    ]
    public interface SelnovikIncubatorEvents
    {
    }

        //
        // This Com Object abstracts the communication via the standard USB <--> IC 2 - Interface
        //
        // on error following error codes are returned:
        // 170 == Port cannot be opened (check also free ports)
        // 255 == Port already open
        // 

    //
    //defines GUIDs for Com
    // 
     [
        ClassInterface(ClassInterfaceType.None),
        Guid("4032AEE2-5276-4a13-BB60-31D7028EF20E"),        
        ComSourceInterfaces(typeof(SelnovikIncubatorEvents))
    ]
    public class Com : SelnovikIncubatorInterface
    {
     
        //
        //if port could be operated: initialize class members with each parameter
        //
       
        public int openCom(string PortName)
        {
            // An already open port is left untouched and its settings are kept.
            if (comport.IsOpen == true)
                return 255;

            try
            {
                string filename = "logfileIVDDUSB";
                filename += DateTime.Now.DayOfYear;
                filename += ".log";

                // logfile header
                string tempString = "IVDD Incubator logfile ";
                tempString += DateTime.Now;
                tempString += '\n';
            }
            catch (Exception)
            {
            }
            
            comport.BaudRate = 19200;
            comport.DataBits = 8;
            comport.StopBits = (StopBits)Enum.Parse(typeof(StopBits), "One");
            comport.Parity = (Parity)Enum.Parse(typeof(Parity), "None");
            comport.PortName = PortName;
            try
            {
                comport.Open();
            }
            catch
            {
                return 170;
            }

            // The threshold affects only DataReceived events; readCom polls BytesToRead and
            // ignores it.
            comport.ReceivedBytesThreshold = 255;//wanted 14 Bytes -> no possibility to set to 14 Bytes
            
            // 77 means opened; 170 and 255 are the error codes.
            return 77;
        }
        

        public int closeCom()
        {
            comport.Close();
            return 99;
        }

        public int sendMsg(byte[] instruction, byte MsgLength, byte DeviceID, byte StackFloor)
        {

            // Fixed 128-byte frame; a payload over 121 bytes overruns the array, and MsgLength
            // above 249 wraps the byte sums.
            byte[] sendinstruction = new byte[128];
            string answer="Q >: ";

            //Instruction frameS
                sendinstruction[0] = 0x06; //DLENB
                // The length byte is 6 plus the payload length, which is also the byte count after
                // it; Write sends that plus one, so the CRC byte goes out as the last byte.
                sendinstruction[0] += MsgLength;
                answer += (char)sendinstruction[0];

                sendinstruction[1] = 0x30; //MID 30->Q
                sendinstruction[1] += DeviceID;
                answer += (char)sendinstruction[1];

                sendinstruction[2] = 0xc3; //CMDCMD C3 -> rm (ENDB.ST1.ST2) -> Refs
                sendinstruction[2] += MsgLength;
                answer += (char)sendinstruction[2];

                sendinstruction[3] = 0x54; //ZID1 'T'
                answer += (char)sendinstruction[3];

                sendinstruction[4] = 0x30; //ZID2 '0'
                answer += (char)sendinstruction[4];

                sendinstruction[5] = 0x30; //ZIDSTACKFLOOR; '0:0'
                sendinstruction[5] += StackFloor;
                answer += (char)sendinstruction[5];

                // Copies exactly MsgLength bytes, so instruction must hold at least that many or
                // an exception is thrown.
                for (int i = 0; i < MsgLength; i++)
                {
                    sendinstruction[i + 6] = instruction[i];
                    answer += (char)instruction[i];
                }
                // The checksum always starts from 0xa1 and covers the six header bytes plus the
                // payload, but not itself; the receiver must use the same seed.
                crc = 0xa1;

                for (int i = 0; i < MsgLength + 6; i++)
                {
                    crc8(sendinstruction[i]);
                }

                sendinstruction[MsgLength + 6] = crc;


                // When the port is closed nothing is sent, yet the same code is returned.
                if (comport.IsOpen == true)
                {
                    comport.Write(sendinstruction, 0, sendinstruction[0]+1);
                }

                return 0x0058;
        }

      
        
        public string[] GetPortNames()
        {
            return SerialPort.GetPortNames();
        }


        public string readCom()
        {
            int cntByte;
            
            //Check number of bytes in interface buffer, if no byte available responde error string
            try
            {
                // On an empty buffer this returns an empty string, not the error text; the error
                // text is returned only when BytesToRead throws.
                cntByte = comport.BytesToRead;
            }
            catch
            {
                string error = "Error: no byte to read";
                return error;
            }
            // set up temporary storage to gather data from serial port
            byte[] recvData = new byte[cntByte];
            //Read Bytes
            comport.Read(recvData, 0, cntByte);
            string comdata = "";
            int i;
            // if there are some save them up to a string object
            if (recvData.Length > 0)
            {
                for (i = 0; i < cntByte; i++)
                {
                    // Each byte becomes one char of the same value, so binary reply bytes survive
                    // unchanged.
                    comdata += (char)recvData[i];
                }
                comdata += '\n';
            }
            else comdata = "";
            
            return comdata;
        }

        byte crc;
        /// <summary>
        /// Processes one byte LSB first, updating the shared crc field, so calls must run in frame
        /// order with crc seeded beforehand.
        /// </summary>
        void crc8(byte data)
        {
            byte i = 8;
            do
            {
                // When the low bit of data XOR crc is set, the register is XORed with 0x18 and
                // shifted right, and the top bit is set.
                if ((((data ^ crc) & 1) == 1))
                {
                    crc ^= 0x18;
                    crc >>= 1;
                    crc |= 0x80;
                }
                else
                {
                    crc >>= 1;
                }
                data >>= 1;    
            } while (--i > 0);
        }
        
        public string Befehl1 = "REF";
    
       public SerialPort comport = new SerialPort();
    }
    
}
