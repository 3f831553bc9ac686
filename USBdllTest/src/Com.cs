using System;
using System.IO.Ports;
using System.Windows.Forms;

namespace USBdllTest
{
    //-------- Klasse Com: benutzt die serielle Schnittstelle ComPort zur Kommunikation mit dem USB-Stub
    public class Com
    {
        public string Befehl1 = "REF";

        public SerialPort comport = new SerialPort();           //serielle ComPort
        public SerialDataReceivedEventHandler RecHdl = new SerialDataReceivedEventHandler(port_DataReceived);       //Receive-Interrupthandler

        private byte crc = 161;              //CRC-Berechnung für die Telegramme

        //-------
        private static void port_DataReceived(object sender, System.IO.Ports.SerialDataReceivedEventArgs e)        //Serial port receive interrupt handler
        {
        }
        //------
        public int openCom(string PortName)       //öffnet den seriellen Port: USB Communication system
        {
            // A second open call does not reconfigure the port; it returns 0xff, so callers can
            // tell "already open" apart from success (0x4d) and failure (0xaa).
            if (comport.IsOpen)
                return 0xff;
            else
            {
                try
                {
                    String logstr = "logfileIncUSB";
                    logstr = logstr + System.DateTime.Now.Year + "-" + System.DateTime.Now.Month + "-" + System.DateTime.Now.Day + "_" + System.DateTime.Now.Hour + "h" + System.DateTime.Now.Minute;
                    logstr += ".txt";
                    logstr = "Selnovik Incubator logfile ";
                    logstr = logstr + System.DateTime.Now + '\n';
                }
                catch { }

                comport.BaudRate = 19200;                               //serieller ComPort
                comport.DataBits = 8;
                comport.StopBits = StopBits.One;
                comport.Parity = (Parity)Enum.Parse(typeof(Parity), "None");
                comport.PortName = PortName;
                try
                {
                    comport.Open();
                }
                catch
                {
                    return 0xaa;                        //Error-->COM Port configuration Error!
                }
                // With a threshold of 255 bytes the DataReceived event fires only after that many
                // bytes arrive, so short replies are collected by polling readCom.
                comport.ReceivedBytesThreshold = 0xff;
                return 0x4d;                            //Success!
            }
        }
        public void StartInterrupt()        //startet den Interrupt
        {
        }
        public int closeCom()             //schließt den seriellen Port: USB Communication system
        {
            comport.Close();
            return 0x63;
        }

        //CRC-Telegramm wird konstruiert
        public int sendMsgconCS(byte[] instruction, byte MsgLength, byte DeviceID, byte StackFloor)
        {
            byte[] para = new byte[128];    //das Telegramm, um es in den seriellen COM Port schreiben

            //------ Header
            para[0] = 0x06;              // length
            // Byte addition wraps silently, so the header holds 6 plus MsgLength only while that
            // stays below 256. For example, MsgLength 3 gives length byte 9.
            para[0] += MsgLength;
            para[1] = 0x30;              // Device Address
            // The device address and the stack floor are sent as ASCII digits: adding 0x30 makes
            // 0..9 into '0'..'9', so DeviceID 2 becomes 0x32.
            para[1] += DeviceID;
            para[2] = 0xc3;              // SYS WRITE
            // This wraps for MsgLength above 60.
            para[2] += MsgLength;
            para[3] = 0x54;              // WTC
            para[4] = 0x30;              // SumPara
            para[5] = 0x30;              // StackFloor
            para[5] += StackFloor;
            //------order
            for (byte para_ctr = 0; para_ctr < MsgLength; para_ctr++)
            {
                // The instruction must hold at least MsgLength bytes, and MsgLength must be at
                // most 121 so that the CRC at index MsgLength+6 still fits in the 128-byte buffer.
                para[para_ctr + 6] = instruction[para_ctr];
                // Every byte above 0x60 is shifted down by 0x20, not only letters, so '{' becomes
                // '['.
                if (para[para_ctr + 6] > 0x60)
                    para[para_ctr + 6] -= 0x20;   //wenn Instruction  kleingeschrieben, wird es großgeschrieben rechnen
            }

            //------ CRC control:
            crc = 161;
            //Calculates the CRC of current message
            for (int crc_ctr = 0; crc_ctr < MsgLength + 6; crc_ctr++)
            {
                crc8(para[crc_ctr]);
            }
            // For MsgLength 3, bytes 0..8 are covered by the CRC and the CRC lands at index 9.
            para[MsgLength + 6] = crc;      //Addiert CRC in para

            //senden das Telegramm
            if (comport.IsOpen)
            {
                // The length byte does not count the CRC, so one extra byte is written (10 bytes
                // when MsgLength is 3).
                comport.Write(para, 0, para[0] + 1);            // Länge + 1 Byte
            }

            // 0x58 is returned even when the port is closed and nothing was sent.
            return 0x58;
        }
        //Telegram ohne crc wird konstruiert ohne CRC
        public int sendMsg(byte[] instruction, byte MsgLength, byte DeviceID, byte StackFloor)
        {
            byte[] para = new byte[128];
            String logstr = "Q >: ";

            //--------Header
            para[0] = 0x06;              // length
            para[0] += MsgLength;
            logstr = logstr + (char)para[0];
            para[1] = 0x30;              // Device Address
            para[1] += DeviceID;
            logstr = logstr + (char)para[1];
            para[2] = 0xc3;              // SYS WRITE
            para[2] += MsgLength;
            logstr = logstr + (char)para[2];
            para[3] = 0x54;              // WTC
            logstr = logstr + (char)para[3];
            para[4] = 0x30;
            logstr = logstr + (char)para[4];
            para[5] = 0x30;
            para[5] += StackFloor;
            logstr = logstr + (char)para[5];
            //--------befehle transportieren
            for (int para_ctr = 0; para_ctr < MsgLength; para_ctr++)
            {
                para[para_ctr + 6] = instruction[para_ctr];
                if (para[para_ctr + 6] > 0x60)
                    para[para_ctr + 6] -= 0x20;   //Kleinbuchstaben werden großgeschrieben
                logstr = logstr + (char)instruction[para_ctr];
            }

            //---- Send
            if (comport.IsOpen)
            {
                // Without a CRC the frame is exactly para[0] bytes long.
                comport.Write(para, 0, para[0]);
                logstr = logstr + '\n';
            }
            return 0x58;
        }

        public string[] GetPortNames() //liest den Namen der seriellen Ports
        {
            return SerialPort.GetPortNames();
        }
        public string readCom()       //liest die Antworten den seriellen COMPort
        {
            int numByte;
            try
            {
                numByte = comport.BytesToRead;
            }
            catch
            {
                return "Error: no byte to read";
            }
            byte[] bufferRx = new byte[numByte];
            // Only bytes already buffered are read, so this call does not wait for more data.
            comport.Read(bufferRx, 0, numByte);
            //-------
            string strTemp_readCom = "";
            if (bufferRx.Length > 0)    //wenn der Buffer nicht leer ist
            {
                for (int i = 0; i < numByte; i++)
                {
                    // Each byte maps directly to one char, with no encoding applied.
                    strTemp_readCom += (char)bufferRx[i];
                }
                strTemp_readCom += '\n';
            }
            else
                strTemp_readCom = "";
            return strTemp_readCom;
        }
        //-------- CRC-Kalkulieren
        private void crc8(byte data)
        {     
            byte loop_cnt = 8;  // Loop counter 8 Bits/Byte
            do
            {
                // This is a bit-serial, LSB-first update: whenever the low bits of data and crc
                // differ, 0x18 is folded in before the shift, and the top bit is then set.
                if (((data ^ crc) & 0x01) == 1)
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
            } while (--loop_cnt > 0);   //solange loop_cnt größer 0 ist
        }

    }// classe com
}   //namespace
