/*
 * Holds one customer's profile as plain strings: identifiers, name and address, contact details,
 * tax data, bank account, a KYC flag and an update date. The constructor copies each of its
 * twenty-three arguments into the matching property without checking, trimming or converting it,
 * so nulls and empty strings are kept as given. Every property has a public setter, so any value
 * can be changed after construction.
 */
using Pelralix.TradeTiger.TS;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Pelralix.TradeTiger.TS.MutualFund;
using Pelralix.TradeTiger.DataModel;
namespace Pelralix.TradeTiger.MFOrder
{
    public class CustomerProfileWindow
    {
        /// <summary>
        /// Callers pass every field by position, so argument order matters: mobile comes before dob
        /// and phone here, even though the assignments below set DateofBirth before Mobile.
        /// Swapping two adjacent strings would still compile and store each value in the wrong
        /// property.
        /// </summary>
        public CustomerProfileWindow (string customerId, string s2kID, string mfInstCode,
        string clientName, string address1, string address2, string city, string state, string pinCode,
        string mobile, string dob,string phone, string fax, string email, string pan, string taxDescription,
        string bankName, string bankAcNo, string acType, string brName, string branchCity, string kycFlag,string updateDate)
        {
            this.CustomerID = customerId;
            this.S2kID = s2kID;
            this.MFInstCode = mfInstCode;
            this.ClientName = clientName;
            this.Address1 = address1;
            this.Address2 = address2;
            this.City = city;
            this.State = state;
            this.PinCode = pinCode;
            // The birth date is stored as the caller's text with no parsing, so its format depends
            // on whoever builds the object.
            this.DateofBirth = dob;
            this.Phone = phone;
            this.Mobile = mobile;
            this.Fax = fax;
            this.Email = email;
            this.PAN = pan;
            this.TaxDescription = taxDescription;
            this.BankName = bankName;
            this.BankAcNo = bankAcNo;
            this.AcType = acType;
            this.BrName = brName;
            this.BranchCity = branchCity;
            this.KYCFlag = kycFlag;
            this.UpdateDate = updateDate;
        }
        public string CustomerID { get; set; }
        public string S2kID { get; set; }
        public string MFInstCode { get; set; }

        public string ClientName { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string PinCode { get; set; }
        public string DateofBirth { get; set; }
        public string Phone { get; set; }
        public string Mobile { get; set; }
        public string Fax { get; set; }
        public string Email { get; set; }
        public string PAN { get; set; }
        public string TaxDescription { get; set; }
        public string BankName { get; set; }
        public string BankAcNo { get; set; }
        public string AcType { get; set; }
        public string BrName { get; set; }
        public string BranchCity { get; set; }
        /// <summary>
        /// KYCFlag and UpdateDate also stay raw strings, so comparisons against them are plain
        /// string comparisons.
        /// </summary>
        public string KYCFlag { get; set; }
        public string UpdateDate { get; set; }
    }
}
