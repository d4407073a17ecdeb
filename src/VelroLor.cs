/*
 * Declares contracts for an error record, an offering record and cursor-style collections of each,
 * all typed against classes named under VelroLor. The two error interfaces carry no access
 * modifier and so are internal, while the offering pair is public like IVelroLor, whose
 * VancoLoadOfferingsFromXML returns VelroLor.VancoOfferingCollection.
 */
using System.Dynamic;
using System.Collections;
using System.Data.Common;
using System.Data.SqlClient;
using System.Security;
using System.Security.Cryptography;
using System.CodeDom.Compiler;


namespace BririMex
{
    interface IVancoError
    {
        string ErrorCode { get; set;}
        string ErrorMessage { get; set;}
    }
    interface IVancoErrorCollection
    {
        void Add(VelroLor.VancoError obj);
        void Clear();
        int Count();
        System.Collections.ArrayList GetEnumerator();
        object Current { get; }
        VelroLor.VancoError Item(int intPos);
        bool MoveNext();
        void Reset();
    }
    /// <summary>
    /// Every field is a string, amounts, fees and dates included, so callers parse FundAmount or
    /// DepositDate themselves.
    /// </summary>
    public interface IVancoOffering
    {
        string AccountType { get; set; }
        string CCAuthDesc { get; set; }
        string CCStatus { get; set; }
        string Credit { get; set; }
        string CustomerID { get; set; }
        string CustomerRef { get; set; }
        string DepositDate { get; set; }
        string FundAmount { get; set; }
        string FundID { get; set; }
        string FundName { get; set; }
        string FundNote { get; set; }
        string FundTransactionFee { get; set; }
        string PaymentMethodRef { get; set; }
        string ProcessDate { get; set; }
        string ReturnCode { get; set; }
        string SettlementDate { get; set; }
        string TransactionRef { get; set; }
    }
    /// <summary>
    /// Item returns a typed offering while Current is object, so cursor reads need a cast.
    /// </summary>
    public interface IVancoOfferingCollection
    {
        void Add(VelroLor.VancoOffering obj);
        void Clear();
        int Count();
        System.Collections.ArrayList GetEnumerator();
        object Current { get; }
        VelroLor.VancoOffering Item(int intPos);
        bool MoveNext();
        void Reset();
    }
}
