/*
 * Save result codes: zero means success, negative values name failures.
 */
namespace Renvozo.Turin.Model.Enumerations
{
    public enum AgentServerServiceResult
    {
        DataSaved = 0,
        GeneralErrorSavingData = -1,
        InvalidUserCredentials = -2,
        InvalidDeviceType = -3
    }
}
