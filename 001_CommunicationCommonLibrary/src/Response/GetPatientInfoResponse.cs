/*
 * Holds patient details as plain public fields with empty defaults; the parameterless constructor
 * fills nothing, so any values must be assigned after construction.
 */
using System;
using CommunicationCommonLibrary.Connection;
using CommunicationCommonLibrary.Util;

namespace CommunicationCommonLibrary.Response
{
    public class GetPatientInfoResponse : ResponseBase, IResponse
    {
        public byte idLength = 0;

        public String dob = String.Empty;

        public String language = String.Empty;
        
        public String idText = String.Empty;
        
        public GetPatientInfoResponse()
        {
    	
        }
    }
}
