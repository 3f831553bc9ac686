// Stand-in for System.IO.Ports.SerialPort in the StandIn build: a type of the enclosing namespace
// wins over the one brought in by "using System.IO.Ports;", so Com.comport in both parts binds to
// these thin classes over the shared StandInSerialPort.
namespace USBdllTest
{
    public class SerialPort : Stubs.StandInSerialPort
    {
    }
}

namespace IncubatorCom
{
    public class SerialPort : Stubs.StandInSerialPort
    {
    }
}
