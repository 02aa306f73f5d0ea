/*
 * Date register control that keeps every RegisterDate behavior unchanged; the base constructor
 * ignores paramArg.
 */
using System.Windows.Forms;
using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Command;
using CommunicationCommonLibrary.Response;
using CommunicationCommonLibrary.Connection.Transmitter;

namespace CommunicationCommonLibrary.Registers
{
    public class PTRCurrentDate : RegisterDate
    {

        public PTRCurrentDate(object paramArg) : base(paramArg)
        {
       
        }
    }
}
