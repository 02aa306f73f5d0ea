/*
 * Maps reader response IDs to response classes and parses flash register replies. The static
 * constructor fills a hashtable from ResponseID to each response type's full name.
 * GetResponseObject reads the ID from the first body byte, looks up the name, and creates that
 * type from the assembly defining IResponse, passing the message to its constructor.
 * ValidateReaderResponse classifies a reply as OK, READER_RETURNED_ERROR or ERROR.
 * ProcessFlashRegisterResponse turns a register read or write reply into text.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Collections;
using System.Reflection;

using CommunicationCommonLibrary.Util;
using CommunicationCommonLibrary.Command;
using CommunicationCommonLibrary.Connection;

namespace CommunicationCommonLibrary.Response
{
    public static class ResponseFactory
    {
        #region Variables

        /// <summary>
        /// Keys are ResponseID values and values are type names stored as strings, so a lookup
        /// needs a cast and an unknown key yields null.
        /// </summary>
        private static Hashtable hashtable = null;

        /// <summary>
        /// Mapped names are resolved only in this assembly; asmbly.GetType returns null for a name
        /// it does not contain.
        /// </summary>
        private static Assembly asmbly = null;
        #endregion

        #region Constructor

        /// <summary>
        /// Runs once, before the class is first used. The table must be created before
        /// InitializeHashtable adds to it.
        /// </summary>
        static ResponseFactory()
        {
            hashtable = new Hashtable();
            asmbly = typeof(IResponse).Assembly;
            InitializeHashtable();
        }

        #endregion

        #region Hashtable

        /// <summary>
        /// Hashtable.Add throws ArgumentException on a duplicate key, so calling this public method
        /// again after the static constructor fails on the first entry.
        /// </summary>
        public static void InitializeHashtable()
        {
            hashtable.Add(ResponseID.RSP_PING, typeof(PingReaderResponse).FullName);
            hashtable.Add(ResponseID.RSP_RESET_READER_USB, typeof(ResetReaderResponse).FullName);
            hashtable.Add(ResponseID.RSP_CLEAR_ERROR_FLAGS_USB, typeof(ClearErrorFlagsResponse).FullName);
            hashtable.Add(ResponseID.RSP_START_SELF_TEST_SEQUENCE_USB, typeof(StartSelfTestSequenceResponse).FullName);
            hashtable.Add(ResponseID.RSP_LINK_READER_TO_SENSOR_USB, typeof(LinkReaderToSensorResponse).FullName);
            hashtable.Add(ResponseID.RSP_READ_ALL_AVAILABLE_SENSOR_IDS_USB, typeof(ReadAllAvailableSensorIdsResponse).FullName);
            hashtable.Add(ResponseID.RSP_SET_CURRENT_READER_DATE_TIME_USB, typeof(SetCurrentReaderDateTimeUsbResponse).FullName);
            hashtable.Add(ResponseID.RSP_GET_CURRENT_READER_DATE_TIME_USB, typeof(ReadCurrentDateTimeResponse).FullName);

            hashtable.Add(ResponseID.RSP_GET_LARGE_SEGMENT_DATA_MEMORY, typeof(GetLargeSegmentDataMemoryResponse).FullName);
            

            //Registers 
            #region Custom Commands
            hashtable.Add(ResponseID.RSP_READ_SINGLEBYTE_SERIAL_FLASH_REGISTER, typeof(ReadSingleByteSerialFlashRegisterResponse).FullName);
            hashtable.Add(ResponseID.RSP_WRITE_SINGLEBYTE_SERIAL_FLASH_REGISTER, typeof(WriteSingleByteSerialFlashRegisterResponse).FullName);

            hashtable.Add(ResponseID.RSP_READ_TWOBYTE_SERIAL_FLASH_REGISTER, typeof(ReadTwoByteSerialFlashRegisterResponse).FullName);
            hashtable.Add(ResponseID.RSP_WRITE_TWOBYTE_SERIAL_FLASH_REGISTER, typeof(WriteTwoByteSerialFlashRegisterResponse).FullName);

            hashtable.Add(ResponseID.RSP_READ_FOURBYTE_SERIAL_FLASH_REGISTER, typeof(ReadFourByteSerialFlashRegisterResponse).FullName);
            hashtable.Add(ResponseID.RSP_WRITE_FOURBYTE_SERIAL_FLASH_REGISTER, typeof(WriteFourByteSerialFlashRegisterResponse).FullName);

            // ProcessFlashRegisterResponse picks its parser by the caller's byte count, not by
            // which of these read or write IDs arrived.
            hashtable.Add(ResponseID.RSP_READ_NBYTE_SERIAL_FLASH_REGISTER, typeof(ReadNByteSerialFlashRegisterResponse).FullName);
            hashtable.Add(ResponseID.RSP_WRITE_NBYTE_SERIAL_FLASH_REGISTER, typeof(WriteNByteSerialFlashRegisterResponse).FullName);
            #endregion

            //LSM
            hashtable.Add(ResponseID.RSP_BLOCK_ERASE_MEMORY, typeof(BlockEraseMemoryResponse).FullName);
        }

        #endregion

        #region Methods
        /// <summary>
        /// Creates response objects that inherit from ResponseBase class.
        /// </summary>
        /// <param name="tcpMessage"></param>
        public static IResponse GetResponseObject(TCPMessage tcpMessage)
        {
            ResponseID responseId;            
            List<Byte> msgBody = tcpMessage.messageBody;
            // An empty body throws ArgumentOutOfRangeException here, and this method does not
            // catch it.
            responseId = (ResponseID)msgBody[0];
            // An ID with no mapping, such as the reader's error reply, gives no response object.
            string strResponseClassname = (string)hashtable[responseId];
            if (strResponseClassname == null) return null;
            Type objType = asmbly.GetType(strResponseClassname);
            // CreateInstance uses the type's constructor that takes a TCPMessage. The as cast
            // yields null if the type does not implement IResponse.
            IResponse response = Activator.CreateInstance(objType, tcpMessage) as IResponse;
            return response;
        }

        /// <summary>
        /// Checks whether a reader's response to a command is ERROR or something else.
        /// </summary>
        /// <param name="tcpMessage"></param>
        public static ResponseStatus ValidateReaderResponse(TCPMessage tcpMessage)
        {
            try
            {
                ResponseID responseID;
                // The base constructor swallows its own exceptions and would leave the default
                // ResponseID in the header, so an empty body is refused here.
                if (tcpMessage.messageBody.Count == 0) return ResponseStatus.ERROR;
                // Byte 0 becomes the header's ResponseID. Any ID other than RSP_ERROR counts as
                // OK, including IDs with no entry in the hashtable.
                ResponseBase responseBase = new ResponseBase(tcpMessage);
                responseID = responseBase.responseHeader.ResponseID;
                if (responseID == ResponseID.RSP_ERROR)
                {
                    return ResponseStatus.READER_RETURNED_ERROR;
                }
                return ResponseStatus.OK;
            }
            catch (Exception)
            {
                // Any exception, such as one from a null message, becomes ERROR instead of
                // propagating.
                return ResponseStatus.ERROR;
            }
        }

        /// <summary>
        /// Parses flash register response
        /// </summary>
        /// <param name="tcpMessage"></param>
        /// <param name="noOfBytes"></param>
        public static string ProcessFlashRegisterResponse(TCPMessage tcpMessage, int noOfBytes)
        {
            // Takes the ID from the tcpMessage argument, and the typed responses below are built
            // from the same message.
            ResponseID responseID;
            ResponseBase responseBase = new ResponseBase(tcpMessage);
            responseID = responseBase.responseHeader.ResponseID;
            String strRespMessage = string.Empty;
            switch(responseID)
            {
                case ResponseID.RSP_READ_SINGLEBYTE_SERIAL_FLASH_REGISTER:
                case ResponseID.RSP_READ_TWOBYTE_SERIAL_FLASH_REGISTER:
                case ResponseID.RSP_READ_FOURBYTE_SERIAL_FLASH_REGISTER:
                case ResponseID.RSP_READ_NBYTE_SERIAL_FLASH_REGISTER:
                    // The reply ID only selects read or write; the parser comes from noOfBytes.
                    // For example, a read reply with noOfBytes 2 is parsed by
                    // ReadTwoByteSerialFlashRegisterResponse, and its RegValue is turned into text
                    // by Convert.ToString.
                    switch (noOfBytes)
                    {
                        case 1:
                            ReadSingleByteSerialFlashRegisterResponse respSingleByte = new ReadSingleByteSerialFlashRegisterResponse(tcpMessage);
                            strRespMessage = Convert.ToString(respSingleByte.RegValue);
                            break;
                        case 2:
                            ReadTwoByteSerialFlashRegisterResponse respTwoByte = new ReadTwoByteSerialFlashRegisterResponse(tcpMessage);
                            strRespMessage = Convert.ToString(respTwoByte.RegValue);
                            break;
                        case 4:
                            ReadFourByteSerialFlashRegisterResponse respFourByte = new ReadFourByteSerialFlashRegisterResponse(tcpMessage);
                            strRespMessage = Convert.ToString(respFourByte.RegValue);
                            break;
                        default:
                            // Any other width, such as 16, is parsed as an N-byte value and
                            // converted with Helper.BytesToASCII instead of as a number.
                            ReadNByteSerialFlashRegisterResponse respNbyte = new ReadNByteSerialFlashRegisterResponse(tcpMessage);
                            strRespMessage = Helper.BytesToASCII(respNbyte.RegValue);
                            break;
                    }
                    break;
                case ResponseID.RSP_WRITE_SINGLEBYTE_SERIAL_FLASH_REGISTER:
                case ResponseID.RSP_WRITE_TWOBYTE_SERIAL_FLASH_REGISTER:
                case ResponseID.RSP_WRITE_FOURBYTE_SERIAL_FLASH_REGISTER:
                case ResponseID.RSP_WRITE_NBYTE_SERIAL_FLASH_REGISTER:
                    switch (noOfBytes)
                    {
                        case 1:
                            WriteSingleByteSerialFlashRegisterResponse respSingleByte = new WriteSingleByteSerialFlashRegisterResponse(tcpMessage);
                            strRespMessage = Convert.ToString(respSingleByte.RegValue);
                            break;
                        case 2:
                            WriteTwoByteSerialFlashRegisterResponse respTwoByte = new WriteTwoByteSerialFlashRegisterResponse(tcpMessage);
                            strRespMessage = Convert.ToString(respTwoByte.RegValue);
                            break;
                        case 4:
                            WriteFourByteSerialFlashRegisterResponse respFourByte = new WriteFourByteSerialFlashRegisterResponse(tcpMessage);
                            strRespMessage = Convert.ToString(respFourByte.RegValue);
                            break;
                        // Write replies of widths other than 1, 2 or 4 give an empty string, the
                        // same text an unmatched ID produces.
                        default:
                            strRespMessage = String.Empty;
                            break;
                    }
                    break;
                default:
                    // Any other ID, including RSP_ERROR, returns an empty string. The register
                    // classes check for an OK status before calling this.
                    strRespMessage = String.Empty;
                    break;
            };
            return strRespMessage;
        }

        #endregion
    }
}
