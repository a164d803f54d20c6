using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;

namespace Pelralix.TradeTiger.TS.MutualFund
{
    /// <summary>
    /// Customer Profile Responce
    /// </summary>
    public class CustomerProfileResponce
    {
        bool _IsParsed;

        #region Constructor
        /// <summary>
        /// Customer Profile Responce Constructor
        /// </summary>
        public CustomerProfileResponce()
        {
            // Seeds every key that a property reads, so a blank object never throws on get.
            m_Prv = new Dictionary<string, string>();

            m_Prv[StringTable.Get(510)] = string.Empty;
            m_Prv[StringTable.Get(533)] = string.Empty;
            m_Prv[StringTable.Get(550)] = string.Empty;
            m_Prv[StringTable.Get(567)] = string.Empty;
            m_Prv[StringTable.Get(584)] = string.Empty;
            m_Prv[StringTable.Get(601)] = string.Empty;
            m_Prv[StringTable.Get(622)] = string.Empty;
            m_Prv[StringTable.Get(643)] = string.Empty;
            m_Prv[StringTable.Get(664)] = string.Empty;
            m_Prv[StringTable.Get(681)] = string.Empty;
            m_Prv[StringTable.Get(710)] = string.Empty;
            m_Prv[StringTable.Get(731)] = string.Empty;
            m_Prv[StringTable.Get(1)] = string.Empty;
            m_Prv[StringTable.Get(752)] = string.Empty;
            m_Prv[StringTable.Get(759)] = string.Empty;
            m_Prv[StringTable.Get(770)] = string.Empty;
            m_Prv[StringTable.Get(777)] = string.Empty;
            m_Prv[StringTable.Get(792)] = string.Empty;
            m_Prv[StringTable.Get(825)] = string.Empty;
            m_Prv[StringTable.Get(838)] = string.Empty;
            m_Prv[StringTable.Get(845)] = string.Empty;
            m_Prv[StringTable.Get(856)] = string.Empty;
            m_Prv[StringTable.Get(871)] = string.Empty;
            m_Prv[StringTable.Get(884)] = string.Empty;
            m_Prv[StringTable.Get(895)] = string.Empty;
            m_Prv[StringTable.Get(906)] = string.Empty;
            m_Prv[StringTable.Get(933)] = string.Empty;
            m_Prv[StringTable.Get(414)] = string.Empty;
            m_Prv[StringTable.Get(319)] = string.Empty;
            m_Prv[StringTable.Get(962)] = string.Empty;
        }

        /// <summary>
        /// Loads the Customer Profile Response
        /// </summary>
        /// <param name="param"></param>
        public CustomerProfileResponce(string param)
        {
            // The reply is pipe-separated key=value segments. Segments without the separator at
            // 370 are skipped, and a key seen twice keeps its last value.
            string[] strValues = param.Split('|');            
            // This constructor seeds no keys. A property whose key was absent from the reply
            // throws KeyNotFoundException on get.
            m_Prv = new Dictionary<string, string>();
            IsParsed = false;

            foreach (string one in strValues)
            {
                try
                {
                    // The test uses the separator string, but the split is on '='. It stops at the
                    // first '=', so a value that itself holds '=' is kept whole.
                    if (one.Contains(StringTable.Get(370)))
                    {
                        string[] item = one.Split(new[] { '=' }, 2);
                        // Keys and values are trimmed, so "Name = X " is stored as "Name" mapped
                        // to "X".
                        m_Prv[item[0].Trim()] = item[1].Trim();
                        // Set true once any pair is stored. An input with no pairs leaves it
                        // false.
                        IsParsed = true;
                    }
                }
                catch (Exception ex)
                {
                    // The first bad segment, such as one ending in '=' with nothing after it,
                    // clears the flag and stops parsing. Pairs already stored stay in the map.
                    IsParsed = false;
                    SebiExceptions.ExceptionHelper.StackTrace(GeneralEvents.Reference, this, StringTable.Get(977) + ex.StackTrace + StringTable.Get(503) + ex.Message);
                    break;
                }
            }
        }
        #endregion

        #region Private Members

        Dictionary<string, string> m_Prv;

        #endregion

        #region Properties
        /// <summary>
        /// IsParsed flag is one if packet is parsed
        /// </summary>
        [Browsable(false)]
        public bool IsParsed
        {
            get { return _IsParsed; }
            set { _IsParsed = value; }
        }

        /// <summary>
        /// A reply row that carried no key=value pair holds no record.
        /// </summary>
        public bool IsCustomerProfileAvailable { get { return IsParsed; } }

        #region Data getter/setter

        /// <summary>
        /// Throws KeyNotFoundException if the object was parsed from a reply that lacked this key.
        /// All the properties below behave the same way.
        /// </summary>
        public string AccountType
        {
            get
            {
                return m_Prv[StringTable.Get(510)];
            }
            set
            {
                m_Prv[StringTable.Get(510)] = value;
            }
        }

        public string Address1
        {
            get
            {
                return m_Prv[StringTable.Get(533)];
            }
            set
            {
                m_Prv[StringTable.Get(533)] = value;
            }
        }

        public string Address2
        {
            get
            {
                return m_Prv[StringTable.Get(550)];
            }
            set
            {
                m_Prv[StringTable.Get(550)] = value;
            }
        }

        public string BankAcNo
        {
            get
            {
                return m_Prv[StringTable.Get(567)];
            }
            set
            {
                m_Prv[StringTable.Get(567)] = value;
            }
        }

        public string BankName
        {
            get
            {
                return m_Prv[StringTable.Get(584)];
            }
            set
            {
                m_Prv[StringTable.Get(584)] = value;
            }
        }

        public string BranchCity
        {
            get
            {
                return m_Prv[StringTable.Get(601)];
            }
            set
            {
                m_Prv[StringTable.Get(601)] = value;
            }
        }

        public string BranchCode
        {
            get
            {
                return m_Prv[StringTable.Get(622)];
            }
            set
            {
                m_Prv[StringTable.Get(622)] = value;
            }
        }

        public string BranchName
        {
            get
            {
                return m_Prv[StringTable.Get(643)];
            }
            set
            {
                m_Prv[StringTable.Get(643)] = value;
            }
        }

        public string CityName
        {
            get
            {
                return m_Prv[StringTable.Get(664)];
            }
            set
            {
                m_Prv[StringTable.Get(664)] = value;
            }
        }

        public string ClientCategory
        {
            get
            {
                return m_Prv[StringTable.Get(681)];
            }
            set
            {
                m_Prv[StringTable.Get(681)] = value;
            }
        }

        public string ClientCode
        {
            get
            {
                return m_Prv[StringTable.Get(710)];
            }
            set
            {
                m_Prv[StringTable.Get(710)] = value;
            }
        }

        public string ClientName
        {
            get
            {
                return m_Prv[StringTable.Get(731)];
            }
            set
            {
                m_Prv[StringTable.Get(731)] = value;
            }
        }
        
        /// <summary>
        /// The key at offset 1 is shared with the request classes' CustomerID.
        /// </summary>
        public string CustomerID
        {
            get
            {
                return m_Prv[StringTable.Get(1)];
            }
            set
            {
                m_Prv[StringTable.Get(1)] = value;
            }
        }

        public string DOB
        {
            get
            {
                return m_Prv[StringTable.Get(752)];
            }
            set
            {
                m_Prv[StringTable.Get(752)] = value;
            }
        }

        public string Email
        {
            get
            {
                return m_Prv[StringTable.Get(759)];
            }
            set
            {
                m_Prv[StringTable.Get(759)] = value;
            }
        }

        public string Fax
        {
            get
            {
                return m_Prv[StringTable.Get(770)];
            }
            set
            {
                m_Prv[StringTable.Get(770)] = value;
            }
        }

        public string InvCode
        {
            get
            {
                return m_Prv[StringTable.Get(777)];
            }
            set
            {
                m_Prv[StringTable.Get(777)] = value;
            }
        }

        public string InvestorCateory
        {
            get
            {
                return m_Prv[StringTable.Get(792)];
            }
            set
            {
                m_Prv[StringTable.Get(792)] = value;
            }
        }

        public string Mobile
        {
            get
            {
                return m_Prv[StringTable.Get(825)];
            }
            set
            {
                m_Prv[StringTable.Get(825)] = value;
            }
        }

        public string PAN
        {
            get
            {
                return m_Prv[StringTable.Get(838)];
            }
            set
            {
                m_Prv[StringTable.Get(838)] = value;
            }
        }

        public string Phone
        {
            get
            {
                return m_Prv[StringTable.Get(845)];
            }
            set
            {
                m_Prv[StringTable.Get(845)] = value;
            }
        }

        public string PinCode
        {
            get
            {
                return m_Prv[StringTable.Get(856)];
            }
            set
            {
                m_Prv[StringTable.Get(856)] = value;
            }
        }

        public string RmCode
        {
            get
            {
                return m_Prv[StringTable.Get(871)];
            }
            set
            {
                m_Prv[StringTable.Get(871)] = value;
            }
        }

        public string S2kID
        {
            get
            {
                return m_Prv[StringTable.Get(884)];
            }
            set
            {
                m_Prv[StringTable.Get(884)] = value;
            }
        }

        public string State
        {
            get
            {
                return m_Prv[StringTable.Get(895)];
            }
            set
            {
                m_Prv[StringTable.Get(895)] = value;
            }
        }

        public string TaxStatusCode
        {
            get
            {
                return m_Prv[StringTable.Get(906)];
            }
            set
            {
                m_Prv[StringTable.Get(906)] = value;
            }
        }

        public string TaxDescription
        {
            get
            {
                return m_Prv[StringTable.Get(933)];
            }
            set
            {
                m_Prv[StringTable.Get(933)] = value;
            }
        }

        /// <summary>
        /// Key 414 is seeded here but is absent from CancelSIP. UpdateUser, by contrast, shares key
        /// 319 with CancelSIP.
        /// </summary>
        public string UpdateDate
        {
            get
            {
                return m_Prv[StringTable.Get(414)];
            }
            set
            {
                m_Prv[StringTable.Get(414)] = value;
            }
        }

        public string UpdateUser
        {
            get
            {
                return m_Prv[StringTable.Get(319)];
            }
            set
            {
                m_Prv[StringTable.Get(319)] = value;
            }
        }

        public string KycFlag
        {
            get
            {
                return m_Prv[StringTable.Get(962)];
            }
            set
            {
                m_Prv[StringTable.Get(962)] = value;
            }
        }
        #endregion /*Data getter/setter*/
        #endregion

        #region Override Members
        /// <summary>
        /// Returns string representation of Customer Profile Response
        /// </summary>
        /// <returns>String value</returns>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();

            try
            {
                /* Adding Values */
                foreach (KeyValuePair<string, string> entry in m_Prv)
                {
                    builder.Append(entry.Key).Append(StringTable.Get(370)).Append(entry.Value).Append(StringTable.Get(373));
                }
              
                string result = builder.ToString();
                builder.Remove(0, builder.Length);
                return result;
            }
            catch (Exception ex)
            {
                SebiExceptions.ExceptionHelper.StackTrace(GeneralEvents.Reference, this, ex.ToString());
                // On error, logs and returns an empty string.
                return "";
            }
        }
        #endregion
    }
}
