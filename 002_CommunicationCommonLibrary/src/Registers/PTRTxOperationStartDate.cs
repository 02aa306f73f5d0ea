/*
 * Date register control inheriting everything from RegisterDate; the constructor only forwards its
 * argument.
 */
using System;

namespace CommunicationCommonLibrary.Registers
{
    public class PTRTxOperationStartDate : RegisterDate
    {        
        public PTRTxOperationStartDate(Object paramArg)
            : base(paramArg)
        {
        }
    }
}
