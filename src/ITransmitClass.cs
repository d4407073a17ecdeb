/*
 * Declares one call with the same parameters as IVelroLor.Web_CallTransmitTheDataProcedureForm,
 * though it returns int where that method returns string.
 */
using System.Security;
using System.Security.Permissions;
using System.ServiceModel;

namespace BririMex
{
    public interface ITransmitClass
    {
        int CallTransmitTheDataProcedureForm(string sGuid, string sTables2Process, string sAccessDB, string strDLL, int intStrt, int intEnd, string strVisitorTypes, string xmlLocation, byte bDebuggingFlag);
    }
}
