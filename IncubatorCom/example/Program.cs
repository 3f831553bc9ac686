// Example of a COM client's part: talks to an incubator through SelnovikIncubatorInterface.
using System;
using System.Text;
using System.Threading;
using IncubatorCom;

class Program
{
    static void Main()
    {
        SelnovikIncubatorInterface incubator = new Com();

        Console.WriteLine("GetPortNames: " + string.Join(" ", incubator.GetPortNames()));
        Console.WriteLine("openCom(\"COM5\"): " + incubator.openCom("COM5"));

        byte[] instruction = Encoding.ASCII.GetBytes("RFV");
        Console.WriteLine("sendMsg(RFV, device 2, floor 0): " + incubator.sendMsg(instruction, (byte)instruction.Length, 2, 0));
        Thread.Sleep(200);
        // the reply: [length] [payload] [status] 96 [crc]
        Console.WriteLine("readCom: " + incubator.readCom());

        Console.WriteLine("openCom(\"COM5\") again: " + incubator.openCom("COM5"));
        Console.WriteLine("closeCom: " + incubator.closeCom());
    }
}
