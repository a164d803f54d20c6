/*
 * Builds the request header for one of two report kinds. The constructor picks the Req, Digits and
 * Ptype values from the report name and then sets LZMA compression. S2kid and ReqID are not filled
 * in here and stay null until set through their public setters. Req, Digits, Ptype and
 * CompressType have private setters, so only the constructor assigns them.
 */
using System;

namespace Pelralix.TradeTiger.Global.DFT
{
    /// <summary>
    /// class for the request structure for the request holding collateral structure
    /// </summary>
   public class EMFHoldingColateralReqStructure : IDFTHeader
    {
       #region PRIVATE MEMBER VARIABLE

       private Int64 _req;
       private Int32 _digits; 
       private Int32 _ptype;

       private string _s2kid;
       private string _reqid;

       private CompressTypeCode _compressType;

       #endregion 

       #region CONSTRUCTOR

       public EMFHoldingColateralReqStructure( ReportsName reportName  )
       {
           try
           {
               // A report name that matches neither branch leaves Req, Digits and Ptype at zero.
               // In both branches Req equals 2 to the power Digits minus one: 2^15 − 1 = 32767 and
               // 2^11 − 1 = 2047.
               if (reportName == ReportsName.EMFHolding)
               {
                   Req = 32767;
                   Digits = 15;
                   Ptype = 1102;
               }
               else if (reportName == ReportsName.EMFColateral)
               {
                   Req = 2047;
                   Digits = 11;
                   Ptype = 1103;
               }
           }
           catch ( Exception ex )
           {
               GlobalConstant.WriteToReferenceLog("Error while creating request string for Holding Collateral structure - " + ex );
           }
           // This runs after the try block, so every report name gets LZMA, including a name that
           // matches no branch.
           this.CompressType = CompressTypeCode.LZMA;
       }
       #endregion

       #region PUBLIC INTERFACE

       /// <summary>
       /// get or set the value for the req
       /// </summary>
       public Int64 Req
       {
           get
           {
               return _req;
           }
           private set
           {
               _req = value;
           }
       }

       public Int32 Digits
       {
           get
           {
               return _digits;
           }
           private set
           {
               _digits = value;
           }
       }

       public Int32 Ptype
       {
           get
           {
               return _ptype;
           }
           private set
           {
               _ptype = value;
           }
       }

       public string S2kid
       {
           get
           {
               return _s2kid;
           }
           set
           {
               _s2kid = value;
           }
       }

       public string ReqID
       {
           get
           {
               return _reqid;
           }
           set
           {
               _reqid = value;
           }
       }

       public CompressTypeCode CompressType
       {
           get
           {
               return _compressType;
           }
           private set
           {
               _compressType = value;
           }
       } 
       #endregion
 
    }
}
